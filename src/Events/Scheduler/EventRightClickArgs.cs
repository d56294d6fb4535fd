/*
 * Reads the right-clicked event from the top level of the client parameters, using the same keys
 * as the click and double-click arguments, and stores the payload in Data. Its only constructor is
 * private, so FromJson is the entry point.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventRightClickArgs : DayPilotArgs
    {

        private EventRightClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["value"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            Resource = (string)parameters["resource"];
            // The master id decides the recurrence flags below; null means a plain event.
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

        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// For example, master "m1" with id "e5" makes this true, while a null id with the same
        /// master leaves only Recurrent true.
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

        internal static EventRightClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventRightClickArgs(parameters,data);
        }

    }
}
