/*
 * Formats a time as hours and minutes: the current culture picks the clock through
 * Hour.DetectTimeFormat, but the invariant culture writes the digits and the AM or PM.
 */
using System;
using System.Globalization;
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc.Utils
{
    internal class TimeFormatter
    {
        /// <summary>
        /// "9:30 AM" on a 12-hour clock, "09:30" on a 24-hour clock.
        /// </summary>
        internal static string GetHourMinutes(DateTime time, TimeFormat format)
        {
            if (Hour.DetectTimeFormat(format) == TimeFormat.Clock12Hours)
            {
                return time.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }
            return time.ToString("HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
