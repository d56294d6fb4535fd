using System;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// An event read from one of the application's data items.
    /// </summary>
    internal class Event
    {
        internal Event()
        {
        }

        internal Event(DateTime start, DateTime end, string id, string text, string resourceId, string[] tags, string[] serverTags, bool allDay)
        {
            Start = start;
            End = end;
            Id = id;
            Text = text;
            ResourceId = resourceId;
            Tags = tags;
            ServerTags = serverTags;
            AllDay = allDay;
        }

        public string Id { get; set; }
        public string Text { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string ResourceId { get; set; }
        public string[] Tags { get; set; }
        public string[] ServerTags { get; set; }
        public bool AllDay { get; set; }

        /// <summary>
        /// The values of the sort fields that are not event fields, by field name.
        /// </summary>
        public object Sort { get; set; }

        /// <summary>
        /// The data item the event was read from.
        /// </summary>
        public object Source { get; set; }

        public string RecurrentMasterId { get; set; }
        public bool Recurrent { get; set; }
    }
}
