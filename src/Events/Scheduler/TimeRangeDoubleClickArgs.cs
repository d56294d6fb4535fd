/*
 * Carries a double-clicked time range: its start, end and resource row id, read from the top level
 * of the parameters, plus the payload in Data. Unlike the event arguments, its factory is public.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler {
    public class TimeRangeDoubleClickArgs : DayPilotArgs
    {

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public String Resource { get; private set; }

        public static TimeRangeDoubleClickArgs FromJson(JsonData parameters, JsonData data)
        {
            TimeRangeDoubleClickArgs args = new TimeRangeDoubleClickArgs();
            args.Start = (DateTime)parameters["start"];
            args.End = (DateTime)parameters["end"];
            args.Resource = (String)parameters["resource"];
            args.Data = data;
            return args;
        }
        
    }


}
