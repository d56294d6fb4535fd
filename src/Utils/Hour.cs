using System.Threading;
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc.Utils
{
    internal class Hour
    {
        /// <summary>
        /// Auto becomes the clock of the current culture: 12 hours when its short time pattern
        /// has an AM/PM designator.
        /// </summary>
        internal static TimeFormat DetectTimeFormat(TimeFormat format)
        {
            if (format != TimeFormat.Auto)
            {
                return format;
            }
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t") ? TimeFormat.Clock12Hours : TimeFormat.Clock24Hours;
        }
    }
}
