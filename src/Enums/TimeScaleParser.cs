/*
 * Turns a time scale name into a TimeScale value and maps each TimeScale to the GroupBy used for
 * grouping. Parse throws ArgumentException for any name it does not know, and ToGroupBy throws
 * ArgumentOutOfRangeException for any value outside the enum's listed members.
 */
using System;
using DayPilot.Web.Mvc.Enums.Scheduler;

namespace DayPilot.Web.Mvc.Enums
{
    class TimeScaleParser
    {
        internal static TimeScale Parse(string input)
        {
            // The name is upper-cased with the invariant culture, so the match ignores case and
            // does not depend on the current culture: "hour", "Hour" and "HOUR" all give
            // TimeScale.Hour.
            switch (input.ToUpperInvariant())
            {
                case "MINUTE":
                    return TimeScale.Minute;
                case "HOUR":
                    return TimeScale.Hour;
                case "DAY":
                    return TimeScale.Day;
                case "WEEK":
                    return TimeScale.Week;
                case "MONTH":
                    return TimeScale.Month;
                case "YEAR":
                    return TimeScale.Year;
                case "CELLDURATION":
                    return TimeScale.CellDuration;
                case "MANUAL":
                    return TimeScale.Manual;
                default:
                    throw new ArgumentException("Unrecognized TimeScale value.");
            }
        }

        internal static GroupBy ToGroupBy(TimeScale scale)
        {
            switch (scale)
            {
                case TimeScale.Minute:
                    return GroupBy.None;
                case TimeScale.Hour:
                    return GroupBy.Hour;
                case TimeScale.Day:
                    return GroupBy.Day;
                case TimeScale.Week:
                    return GroupBy.Week;
                case TimeScale.Month:
                    return GroupBy.Month;
                case TimeScale.Year:
                    return GroupBy.Year;
                // CellDuration and Manual have no grouping of their own, so, like Minute, they map
                // to GroupBy.None.
                case TimeScale.CellDuration:
                    return GroupBy.None;
                case TimeScale.Manual:
                    return GroupBy.None;
                default:
                    throw new ArgumentOutOfRangeException("scale");
            }            
        }
    }
}
