/*
 * Wraps a month-view event-add action. The new event is parsed from the "e" key, and extra data is
 * kept as Data.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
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
