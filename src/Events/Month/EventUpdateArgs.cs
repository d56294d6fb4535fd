/*
 * Carries a month-view event update as two parsed snapshots. Event holds the prior state from
 * "oldEvent", and New holds the updated state from "newEvent".
 */
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventUpdateArgs : DayPilotArgs
    {
        public EventData Event { get; private set; }
        public EventData New { get; private set; }

        public EventUpdateArgs(JsonData parameters, JsonData data)
        {
            Data = data;
            Event = EventData.FromJson(parameters["oldEvent"]);
            New = EventData.FromJson(parameters["newEvent"]);
        }
    }
}
