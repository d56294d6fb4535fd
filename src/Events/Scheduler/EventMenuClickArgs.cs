/*
 * Describes a context menu item chosen on an event. The event's fields come from the nested "e"
 * object, and the chosen item's command comes from the top-level "command" key. There is no
 * parameterless constructor, so FromJson is the only way to create one.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventMenuClickArgs : DayPilotArgs
    {
        private EventMenuClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["e"]["value"];
            Start = (DateTime)parameters["e"]["start"];
            End = (DateTime)parameters["e"]["end"];
            Text = (string)parameters["e"]["text"];
            Resource = (string)parameters["e"]["resource"];
            RecurrentMasterId = (string) parameters["e"]["recurrentMasterId"];
            Tag = new TagCollection(parameters["e"]["tag"]);
            // Command is read from the parameters root, next to "e", and tells the handler which
            // menu item was picked.
            Command = (string) parameters["command"];
            Data = data;
        }

        public String Command
        {
            get;
            private set;
        }


        public String Id
        {
            get;
            private set;
        }

        public DateTime Start
        {
            get;
            private set;
        }

        public DateTime End
        {
            get;
            private set;
        }

        public TagCollection Tag
        {
            get;
            private set;
        }

        public String Resource
        {
            get;
            private set;
        }


        public String Text
        {
            get;
            private set;
        }

        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// Same rule as the other event arguments: a master id plus the event's own id marks an
        /// exception.
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                return this.Recurrent && this.Id != null;
            }
        }


        public bool Recurrent
        {
            get
            {
                return RecurrentMasterId != null;
            }
        }

        internal static EventMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventMenuClickArgs(parameters, data);
        }
    }

}
