/*
 * Uses the same field layout as the single-click arguments. The double-clicked event's id, times,
 * text, resource, tags and recurrence master id come from the top level of the client parameters,
 * and the extra payload goes to Data.
 */
using DayPilot.Web.Mvc.Json;
using System;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventDoubleClickArgs : DayPilotArgs
    {
        private EventDoubleClickArgs()
        {
        }

        private EventDoubleClickArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["value"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            Resource = (string)parameters["resource"];
            // A null master id marks a plain, non-recurring event, which makes both recurrence
            // flags false.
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
        /// True only when both the master id and the event's own id are non-null.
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


        internal static EventDoubleClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventDoubleClickArgs(parameters, data);
        }


    }
}
