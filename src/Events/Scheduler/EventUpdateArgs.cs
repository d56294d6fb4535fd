/*
 * Pairs the event before and after an update, parsed from the "oldEvent" and "newEvent"
 * parameters, with the extra payload in Data.
 */
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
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
