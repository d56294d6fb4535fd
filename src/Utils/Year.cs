using System.Threading;

namespace DayPilot.Web.Mvc.Utils
{
    internal class Year
    {
        /// <summary>
        /// The month's full name in the current culture; month is 1 to 12.
        /// </summary>
        internal static string GetMonthName(int month)
        {
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }
    }
}
