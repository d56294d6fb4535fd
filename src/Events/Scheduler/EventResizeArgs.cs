/*
 * Turns the JSON parameters of a scheduler resize callback into typed values: the event's old
 * start and end, its resource, text, tag and recurrence master, plus the new start and end. The
 * client's extra data goes into the inherited Data property. Instances come only from FromJson.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventResizeArgs : DayPilotArgs
    {
        private EventResizeArgs(JsonData parameters, JsonData data)
        {
            // The event as it was sits under "e", with the id under "value"; the new span is at
            // the top level.
            Id = (string)parameters["e"]["value"];
            OldStart = (DateTime)parameters["e"]["start"];
            OldEnd = (DateTime)parameters["e"]["end"];
            // Only one resource is read, because a resize changes the event's times and the row
            // stays the same.
            Resource = (string)parameters["e"]["resource"];
            Text = (string)parameters["e"]["text"];
            RecurrentMasterId = (string)parameters["e"]["recurrentMasterId"];
            // The tag is read from the event's "tag" entry, whatever the client sent there.
            Tag = new TagCollection(parameters["e"]["tag"]);
            NewStart = (DateTime)parameters["newStart"];
            NewEnd = (DateTime)parameters["newEnd"];
            Data = data;
        }

        public string Id { get; private set; }
        public DateTime OldStart { get; private set; }
        public DateTime OldEnd { get; private set; }
        public DateTime NewStart { get; private set; }
        public DateTime NewEnd { get; private set; }
        public string Resource { get; private set; }
        public TagCollection Tag { get; private set; }
        public string Text { get; private set; }
        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// A generated occurrence has a master id but a null Id and gives false; one with its own
        /// id gives true.
        /// </summary>
        public bool RecurrentException
        {
            get { return Recurrent && Id != null; }
        }

        /// <summary>
        /// Any non-null master id counts, even an empty string.
        /// </summary>
        public bool Recurrent
        {
            get { return RecurrentMasterId != null; }
        }

        internal static EventResizeArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventResizeArgs(parameters, data);
        }
    }
}
