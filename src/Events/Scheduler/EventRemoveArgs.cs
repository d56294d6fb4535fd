/*
 * Holds the event being removed, parsed from the "e" parameter, plus the extra payload; unlike
 * most of these arguments, it is built with a public constructor.
 */
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler {
    public class EventRemoveArgs : DayPilotArgs {
        public EventData Event { get; private set; }

        public EventRemoveArgs(JsonData parameters, JsonData data)
        {
            Data = data;
            Event = EventData.FromJson(parameters["e"]);
        }
    }


}
