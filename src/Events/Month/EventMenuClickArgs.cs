/*
 * Combines a month-view event-menu selection. The event's fields come from the nested "e" object,
 * the chosen command comes from the top-level "command" key, and extra data is kept as Data.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventMenuClickArgs : DayPilotArgs
    {

        /// <summary>
        /// The event id sits under "value" inside "e". Only Command is read from the outer
        /// parameters; every other field is read from "e".
        /// </summary>
        private EventMenuClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["e"]["value"];
            Start = (DateTime)parameters["e"]["start"];
            End = (DateTime)parameters["e"]["end"];
            Text = (string)parameters["e"]["text"];

            Tag = new TagCollection(parameters["e"]["tag"]);

            Command = (string)parameters["command"];
            Data = data;
        }

        /// <summary>
        /// Menu command
        /// </summary>
        public string Command { get; private set; }

        /// <summary>
        /// Event id 
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Event start date/time
        /// </summary>
        public DateTime Start { get; private set; }

        /// <summary>
        /// Event end date/time
        /// </summary>
        public DateTime End { get; private set; }

        /// <summary>
        /// Event tag
        /// </summary>
        public TagCollection Tag { get; private set; }

        /// <summary>
        /// Event text
        /// </summary>
        public string Text { get; private set; }

        internal static EventMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventMenuClickArgs(parameters, data);
        }
    }
}
