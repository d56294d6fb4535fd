/*
 * HTML-encodes text through HttpUtility, so "<b>" becomes "&lt;b&gt;".
 */
using System.Web;

namespace DayPilot.Web.Mvc.Utils
{
    internal class Encoder
    {
        internal static string HtmlEncode(string s)
        {
            return HttpUtility.HtmlEncode(s);
        }
    }
}
