using System;

namespace DayPilot.Web.Mvc.Utils
{
    internal class Week
    {
        /// <summary>
        /// The day on or before date that falls on weekStart, at midnight.
        /// </summary>
        internal static DateTime FirstDayOfWeek(DateTime date, DayOfWeek weekStart)
        {
            int diff = ((int)date.DayOfWeek - (int)weekStart + 7) % 7;
            return date.Date.AddDays(-diff);
        }

        /// <summary>
        /// The Monday of the week that holds date; a Sunday belongs to the week before it.
        /// </summary>
        internal static DateTime FirstWorkingDayOfWeek(DateTime date)
        {
            return FirstDayOfWeek(date, DayOfWeek.Monday);
        }
    }
}
