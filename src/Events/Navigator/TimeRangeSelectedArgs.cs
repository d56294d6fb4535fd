/*
 * Holds the start and end of a date range selected in the navigator, read from the "start" and
 * "end" keys, with extra data stored as Data. Instances are created through FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Navigator
{
    public class TimeRangeSelectedArgs : DayPilotArgs
    {
        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        private TimeRangeSelectedArgs(JsonData parameters, JsonData data)
        {
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Data = data;
        }

        internal static TimeRangeSelectedArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TimeRangeSelectedArgs(parameters, data);
        }
    }
}
