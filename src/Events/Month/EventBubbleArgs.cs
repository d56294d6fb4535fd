/*
 * Describes the event for which a month-view bubble is requested, read from the nested "object"
 * key. The handler supplies the bubble's content by setting BubbleHtml.
 */
using DayPilot.Web.Mvc.Json;
using System;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class EventBubbleArgs : DayPilotArgs
    {

        private EventBubbleArgs()
        {

        }

        /// <summary>
        /// The event id is read from the "value" key of the object, not from "id". All fields come
        /// from the same nested object.
        /// </summary>
        private EventBubbleArgs(JsonData parameters, string[] fields, JsonData data)
        {
            Id = (string)parameters["object"]["value"];
            Start = (DateTime)parameters["object"]["start"];
            End = (DateTime)parameters["object"]["end"];
            Text = (string)parameters["object"]["text"];
            Tag = new TagCollection(parameters["object"]["tag"]);
            Data = data;
        }

        internal static EventBubbleArgs FromJson(JsonData parameters, string[] fields, JsonData data)
        {
            return new EventBubbleArgs(parameters, fields, data);
        }

        public string BubbleHtml { get; set; }

        public string Id { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }
    }
}
