/*
 * Holds the start and end of a double-clicked month-view time range, read from top-level keys,
 * along with extra data as Data. Instances are built through FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class TimeRangeDoubleClickArgs : DayPilotArgs
    {
        private TimeRangeDoubleClickArgs()
        {
        }

        private TimeRangeDoubleClickArgs(JsonData parameters, JsonData data)
        {
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Data = data;
        }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        internal static TimeRangeDoubleClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TimeRangeDoubleClickArgs(parameters, data);
        }
    }
}
