/*
 * Arguments for a task's context-menu click and for a task bubble. Both read the task id from
 * "value", plus start, end, text and tag, from a nested object: "e" for the menu click and
 * "object" for the bubble. Start and end are cast to DateTime and the tag is wrapped in a
 * TagCollection. The menu click adds the command name, and the bubble adds the resource plus a
 * settable BubbleHtml for the handler to fill.
 */
using System;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class TaskMenuClickArgs : DayPilotArgs
    {
        private TaskMenuClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["e"]["value"];
            Start = (DateTime)parameters["e"]["start"];
            End = (DateTime)parameters["e"]["end"];
            Text = (string)parameters["e"]["text"];
            // The raw tag data is wrapped in a TagCollection, and Command is read from the top
            // level, outside "e".
            Tag = new TagCollection(parameters["e"]["tag"]);
            Command = (string)parameters["command"];
            Data = data;
        }

        public string Command { get; private set; }

        public string Id { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        internal static TaskMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskMenuClickArgs(parameters, data);
        }
    }

    public class TaskBubbleArgs : DayPilotArgs
    {
        private TaskBubbleArgs()
        {
        }

        private TaskBubbleArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["object"]["value"];
            Start = (DateTime)parameters["object"]["start"];
            End = (DateTime)parameters["object"]["end"];
            Text = (string)parameters["object"]["text"];
            Resource = (string)parameters["object"]["resource"];
            Tag = new TagCollection(parameters["object"]["tag"]);
            Data = data;
        }

        internal static TaskBubbleArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskBubbleArgs(parameters, data);
        }

        /// <summary>
        /// Starts out null; an event handler sets it to the html of the bubble.
        /// </summary>
        public string BubbleHtml { get; set; }

        public string Id { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Resource { get; private set; }

        public string Text { get; private set; }
    }
}
