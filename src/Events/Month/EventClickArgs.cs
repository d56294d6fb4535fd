/*
 * Holds a clicked month-view event together with the caller's extra data. Its fields are read from
 * top-level keys of the parameters rather than from a nested object. The id comes from the "value"
 * key, and instances are made through FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventClickArgs : DayPilotArgs
    {
        private EventClickArgs()
        {

        }

        private EventClickArgs(JsonData parameters, JsonData data)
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

        internal static EventClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventClickArgs(parameters, data);
        }
    }
}
