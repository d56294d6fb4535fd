/*
 * Reports a month-view selection change. The event is parsed from "e" through EventInfo, the
 * direction of the change comes from the "change" string, and extra data is kept as Data.
 */
using System;
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventSelectArgs : DayPilotArgs
    {

        public EventInfo Event { get; private set; }

        public EventSelectChange Change { get; private set; }

        internal EventSelectArgs()
        {

        }

        internal EventSelectArgs(JsonData parameters, JsonData data)
        {
            Event = EventInfo.FromJson(parameters["e"]);
            Change = ParseChange(parameters["change"]);
            Data = data;
        }

        internal static EventSelectArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventSelectArgs(parameters, data);
        }

        /// <summary>
        /// Matching ignores case, so "selected" and "SELECTED" both map to Selected. Any other
        /// string throws, and so does a null string, at ToUpperInvariant.
        /// </summary>
        private EventSelectChange ParseChange(JsonData src)
        {
            var value = (string)src;
            switch (value.ToUpperInvariant())
            {
                case "SELECTED":
                    return EventSelectChange.Selected;
                case "DESELECTED":
                    return EventSelectChange.Deselected;
                default:
                    throw new Exception("Unable to parse EventSelectChange value.");
            }
        }
    }
}
