/*
 * Wraps a scheduler event-add action. The new event is parsed from the "e" key, and extra data is
 * stored as Data.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventAddArgs : DayPilotArgs
    {
        public Common.EventData Event { get; private set; }

        public EventAddArgs(JsonData parameters, JsonData data)
        {
            Data = data;
            Event = Common.EventData.FromJson(parameters["e"]);
        }
    }
}
