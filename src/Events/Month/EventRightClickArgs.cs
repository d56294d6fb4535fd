/*
 * Holds a right-clicked month-view event read from top-level keys, with the id under "value" and
 * extra data as Data. Only the parameterised constructor exists, and it is reached through
 * FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventRightClickArgs : DayPilotArgs
    {
        private EventRightClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["value"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            Tag = new TagCollection(parameters["tag"]);
            Data = data;
        }

        public string Id { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        internal static EventRightClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventRightClickArgs(parameters, data);
        }
    }
}
