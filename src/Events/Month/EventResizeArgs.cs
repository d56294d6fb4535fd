/*
 * Describes a month-view resize. The event's previous start and end, plus id, text, tag and master
 * id, are parsed from the nested "e" object. The resulting times come from the top-level
 * "newStart" and "newEnd" keys. Unlike a move, no position is read.
 */
using System;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventResizeArgs : DayPilotArgs
    {
        private EventResizeArgs() { }

        private EventResizeArgs(JsonData parameters, JsonData data)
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
        }

        public string Id { get; private set; }

        public DateTime OldStart { get; private set; }

        public DateTime OldEnd { get; private set; }

        public DateTime NewStart { get; private set; }

        public DateTime NewEnd { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// Requires both a master id and an own id. An occurrence with a master id but a null id
        /// counts as Recurrent, not as RecurrentException.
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
        internal static EventResizeArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventResizeArgs(parameters, data);
        }
    }
}
