/*
 * Describes a month-view drag move. The event's original times, id, text, tag and master id come
 * from the nested "e" object. The target times come from the top-level "newStart" and "newEnd"
 * keys. Recurrence is derived from the master id in the same way as for the other event types.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventMoveArgs : DayPilotArgs
    {
        private EventMoveArgs()
        {

        }

        private EventMoveArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["e"]["value"];
            OldStart = (DateTime)parameters["e"]["start"];
            OldEnd = (DateTime)parameters["e"]["end"];
            Text = (string)parameters["e"]["text"];
            RecurrentMasterId = (string)parameters["e"]["recurrentMasterId"];
            Tag = new TagCollection(parameters["e"]["tag"]);

            Data = data;
            NewStart = (DateTime)parameters["newStart"];
            NewEnd = (DateTime)parameters["newEnd"];

            // Position is optional. When parameters["position"] yields null, Position stays at 0,
            // so 0 cannot tell a missing value apart from an explicit zero.
            if (parameters["position"] != null)
            {
                Position = (int)parameters["position"];
            }
        }

        internal static EventMoveArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventMoveArgs(parameters, data);
        }

        public string Id { get; private set; }

        public DateTime OldStart { get; private set; }

        public DateTime OldEnd { get; private set; }

        public DateTime NewStart { get; private set; }

        public DateTime NewEnd { get; private set; }

        public int Position { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// True only for an event that has both a master id and its own id. A series occurrence
        /// without an own id gives false here but true for Recurrent.
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                return Recurrent && Id != null;
            }
        }

        public bool Recurrent
        {
            get
            {
                return RecurrentMasterId != null;
            }
        }
    }
}
