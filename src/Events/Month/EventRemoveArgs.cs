/*
 * Wraps a month-view event removal. The removed event is parsed from the "e" key, and extra data
 * is stored as Data.
 */
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventRemoveArgs : DayPilotArgs
    {
        public EventData Event { get; private set; }

        public EventRemoveArgs(JsonData parameters, JsonData data)
        {
            Data = data;
            Event = EventData.FromJson(parameters["e"]);
        }
    }
}
