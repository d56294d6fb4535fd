/*
 * Wraps a right-clicked Gantt task: the private constructor, reached only through FromJson, copies
 * start, end and text from top-level keys and wraps "tag" in a TagCollection, keeping the data
 * payload as is.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class TaskRightClickArgs : DayPilotArgs
    {
        private TaskRightClickArgs(JsonData parameters, JsonData data)
        {
            // The id comes from the "value" key rather than from "id".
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

        internal static TaskRightClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskRightClickArgs(parameters, data);
        }
    }
}
