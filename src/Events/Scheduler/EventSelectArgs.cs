/*
 * Reports a selection change on one event. The event is read from "e", and the direction of the
 * change is parsed from the "change" string into an enum value.
 */
using System;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler {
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

        private EventSelectChange ParseChange(JsonData src)
        {
            string value = (string) src;

            // Matching ignores case, so "selected" and "Selected" both map to Selected; any other
            // text falls through to the exception.
            switch (value.ToUpperInvariant())
            {
                case "SELECTED":
                    return EventSelectChange.Selected;
                case "DESELECTED":
                    return EventSelectChange.Deselected;
            }
            throw new Exception("Unable to parse EventSelectChange value.");

        }
    }

}
