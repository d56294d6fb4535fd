/*
 * Wraps a Gantt task click: the constructor reads id, start, end, text and tag from top-level keys
 * of the parameters and keeps the data payload. Every property has a private setter, so values are
 * fixed once FromJson has built the object.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class TaskClickArgs : DayPilotArgs
    {
        private TaskClickArgs() { }

        private TaskClickArgs(JsonData parameters, JsonData data) 
        {
            Id = (string)parameters["id"];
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

        internal static TaskClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskClickArgs(parameters, data);
        }
    }
}
