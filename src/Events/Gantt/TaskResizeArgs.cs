/*
 * Describes a Gantt task resize as old and new time spans: the task's details come from the nested
 * "e" object and the resized span from top-level "newStart" and "newEnd". The constructor is
 * internal, so code in the same assembly can also build it without FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{

    public class TaskResizeArgs : DayPilotArgs
    {
        internal TaskResizeArgs(JsonData parameters, JsonData data)
        {
            // The id is read from the "value" key of "e", not from an "id" key.
            this.Id = (string)parameters["e"]["value"];
            this.OldStart = (DateTime) parameters["e"]["start"];
            this.OldEnd = (DateTime)parameters["e"]["end"];
            this.Text = (string) parameters["e"]["text"];
            this.Tag = new TagCollection(parameters["e"]["tag"]);

            this.Data = data;

            this.NewStart = (DateTime)parameters["newStart"];
            this.NewEnd = (DateTime)parameters["newEnd"];
        }

        public string Id { get; private set; }

        public DateTime OldStart { get; private set; }

        public DateTime OldEnd { get; private set; }

        public DateTime NewStart { get; private set; }

        public DateTime NewEnd { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        internal static TaskResizeArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskResizeArgs(parameters, data);
        }
    }
}
