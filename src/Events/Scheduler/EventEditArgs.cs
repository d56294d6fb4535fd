/*
 * Carries an inline text edit. The edited event's original fields come from the nested "e" object,
 * and the text the user entered comes from the top-level "newText" parameter.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventEditArgs : DayPilotArgs
    {
        private EventEditArgs()
        {
        }

        private EventEditArgs(JsonData parameters, JsonData data)
        {
            Id = (string)parameters["e"]["value"];
            Start = (DateTime)parameters["e"]["start"];
            End = (DateTime)parameters["e"]["end"];
            Text = (string)parameters["e"]["text"];
            Resource = (string)parameters["e"]["resource"];
            RecurrentMasterId = (string) parameters["e"]["recurrentMasterId"];
            Tag = new TagCollection(parameters["e"]["tag"]);
            // NewText sits beside "e", not inside it, so Text keeps the old value and NewText
            // holds the new one. For example, renaming "Meeting" to "Review" gives Text "Meeting"
            // and NewText "Review".
            NewText = (string) parameters["newText"];
            Data = data;
        }

        public String NewText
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
        /// True only when RecurrentMasterId and Id are both non-null.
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


        internal static EventEditArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventEditArgs(parameters, data);
        }


    }

}
