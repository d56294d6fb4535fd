/*
 * Builds the argument object for a context-menu command on a selected calendar time range. The
 * selection's start, end and resource are read from the nested "selection" object, and the command
 * name from the top level of the parameters.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Calendar
{
    public class TimeRangeMenuClickArgs : DayPilotArgs
    {
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public string Resource { get; private set; }
        public string Command { get; private set; }
        public static TimeRangeMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            var e = new TimeRangeMenuClickArgs();
            e.Start = (DateTime)parameters["selection"]["start"];
            e.End = (DateTime)parameters["selection"]["end"];
            e.Resource = (string)parameters["selection"]["resource"];
            e.Command = (string)parameters["command"];
            e.Data = data;
            return e;
        }
    }
}
