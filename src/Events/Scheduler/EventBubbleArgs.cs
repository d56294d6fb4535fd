/*
 * Describes an event whose bubble is being requested, built from the "object" entry of the client
 * parameters. It carries back the HTML that the handler sets. Instances come only from FromJson,
 * because both constructors are private.
 */
using System;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Events.Scheduler;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class EventBubbleArgs : DayPilotArgs
    {

        private EventBubbleArgs()
        {
        }

        private EventBubbleArgs(JsonData parameters, JsonData data)
        {
            // All event fields are nested under parameters["object"], and the id comes from its
            // "value" key.
            Id = (string)parameters["object"]["value"];
            Start = (DateTime)parameters["object"]["start"];
            End = (DateTime)parameters["object"]["end"];
            Text = (string)parameters["object"]["text"];
            Resource = (string)parameters["object"]["resource"];
            Tag = new TagCollection(parameters["object"]["tag"]);
            Data = data;
        }

        internal static EventBubbleArgs FromJson(JsonData parameters, JsonData data)
        {
            return new EventBubbleArgs(parameters, data);
        }

        /// <summary>
        /// This is the one settable member: the handler writes the bubble's HTML here.
        /// </summary>
        public string BubbleHtml { get; set; }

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
    }
}
