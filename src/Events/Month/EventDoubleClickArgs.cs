/*
 * Holds a double-clicked month-view event, using the same key layout as a single click. The id
 * comes from "value", and start, end, text and tag are read from the top level of the parameters.
 * Extra data is stored unchanged as Data.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventDoubleClickArgs : DayPilotArgs
    {

        private EventDoubleClickArgs()
        {

        }

        private EventDoubleClickArgs(JsonData parameters, JsonData data)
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

        internal static EventDoubleClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventDoubleClickArgs(parameters, data);
        }
    }
}
