/*
 * Describes a Gantt task move with both its old and new time span. The task's id, old start, old
 * end, text and tag are read from the nested "e" object. Instances come only from the internal
 * FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{

    public class TaskMoveArgs : DayPilotArgs
    {
        private TaskMoveArgs(JsonData parameters, JsonData data)
        {
            this.Id = (string)parameters["e"]["id"];
            this.OldStart = (DateTime) parameters["e"]["start"];
            this.OldEnd = (DateTime)parameters["e"]["end"];
            this.Text = (string)parameters["e"]["text"];
            this.Tag = new TagCollection(parameters["e"]["tag"]);

            this.Data = data;

            // Unlike the values above, the new span is read from the top level of the parameters,
            // from "newStart" and "newEnd", not from inside "e".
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

        internal static TaskMoveArgs FromJson(JsonData parameters, JsonData data)
        {
            return new TaskMoveArgs(parameters, data);
        }
    }
}
