/*
 * Describes a menu item chosen on a selected time range. Start, end and resource come from the
 * nested "selection" object, the chosen item's command comes from the top-level "command" key, and
 * the extra payload goes to Data.
 */
using DayPilot.Web.Mvc.Json;
using System;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class TimeRangeMenuClickArgs : DayPilotArgs
    {
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public String Resource { get; private set; }
        public String Command { get; private set; }

        public static TimeRangeMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            TimeRangeMenuClickArgs args = new TimeRangeMenuClickArgs();
            args.Start = (DateTime)parameters["selection"]["start"];
            args.End = (DateTime)parameters["selection"]["end"];
            args.Resource = (String)parameters["selection"]["resource"];
            args.Command = (String)parameters["command"];
            args.Data = data;
            return args;
        }

    }


}
