/*
 * Holds a read-only snapshot of one event parsed from a client JSON object: id, text, resource,
 * times, all-day flag, tag and recurrence master id. Instances are made only through FromJson,
 * which reads every key eagerly in the private constructor.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Common
{
    public class EventData
    {

        [Obsolete("Use .Id instead.")]
        public string Value { get { return Id; } }

        public string Id { get; private set; }

        public string Text { get; private set; }

        public string Resource { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        public bool IsAllDay { get; private set; }

        public string RecurrentMasterId { get; private set; }

        private EventData(JsonData data)
        {
            Id = (string)data["id"];
            Start = (DateTime)data["start"];
            End = (DateTime)data["end"];
            Text = (string)data["text"];
            Resource = (string)data["resource"];
            IsAllDay = (bool)data["isAllDay"];
            Tag = new TagCollection(data["tag"]);
            RecurrentMasterId = (string)data["recurrentMasterId"];
        }

        public static EventData FromJson(JsonData data)
        {
            return new EventData(data);
        }

        /// <summary>
        /// True only when the event has a master id and also carries its own id. An occurrence with
        /// a master id but a null id is Recurrent but not an exception.
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                return Recurrent && Id != null;
            }
        }

        /// <summary>
        /// An event counts as recurring whenever a master id is present, whatever its own id is.
        /// </summary>
        public bool Recurrent
        {
            get
            {
                return RecurrentMasterId != null;
            }
        }

    }
}
