/*
 * Describes a deleted scheduler event: the id comes from the "value" key, and start, end, text,
 * resource, recurrentMasterId and tag from their own top-level keys, with the data payload stored
 * as given. The recurrence flags are derived from the stored ids on every read.
 */
using System;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventDeleteArgs : DayPilotArgs
    {
        private EventDeleteArgs() { }

        private EventDeleteArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["value"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            Resource = (string)parameters["resource"];
            RecurrentMasterId = (string)parameters["recurrentMasterId"];
            Tag = new TagCollection(parameters["tag"]);

            Data = data;
        }

        public string Id { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Resource { get; private set; }

        public string Text { get; private set; }
        public string RecurrentMasterId { get; private set; }
        /// <summary>
        /// Needs both values set: master "m1" with id "e5" gives true, master "m1" with a null id
        /// gives false, and a null master gives false whatever the id.
        /// </summary>
        public bool RecurrentException { get { return this.Recurrent && this.Id != null; } }
        public bool Recurrent { get { return this.RecurrentMasterId != null; } }

        internal static EventDeleteArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventDeleteArgs(parameters, data);
        }
    }
}
