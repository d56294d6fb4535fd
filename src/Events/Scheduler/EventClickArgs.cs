/*
 * Carries the clicked event's fields, read from the top level of the client parameters, together
 * with recurrence flags derived from the master id. Only the static FromJson creates instances.
 */
using DayPilot.Web.Mvc.Json;
using System;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventClickArgs : DayPilotArgs
    {
        private EventClickArgs()
        {
        }

        private EventClickArgs(JsonData parameters, JsonData data)
        {
            // The event id arrives under the key "value", not "id".
            Id = (string)parameters["value"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            Resource = (string)parameters["resource"];
            RecurrentMasterId = (string)parameters["recurrentMasterId"];
            Tag = new TagCollection(parameters["tag"]);
            Data = data;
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

        public string RecurrentMasterId { get;  private set; }


        /// <summary>
        /// An event counts as an exception when it has both a master id and its own id. For
        /// example, master "m1" with id "e5" gives true, while master "m1" with a null id gives
        /// Recurrent true but RecurrentException false.
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                return Recurrent && this.Id != null;
            }
        }

        public bool Recurrent
        {
            get
            {
                return RecurrentMasterId != null;
            }
        }


        internal static EventClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventClickArgs(parameters, data);
        }
    }
}
