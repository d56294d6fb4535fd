/*
 * Represents an event passed between server and client. FromJson and ListFromJson parse it from
 * JSON, and ToJson writes it back using the same keys. Create and CreateRecurring build partial
 * instances: one carries only an id, the other a master id plus a start. Properties have private
 * setters, so values are set only through these paths.
 */
using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Common
{
    public class EventInfo
    {
        private EventInfo(JsonData parameters)
        {
            Id = (string)parameters["id"];
            Start = (DateTime)parameters["start"];
            End = (DateTime)parameters["end"];
            Text = (string)parameters["text"];
            ResourceId = (string)parameters["resource"];
            IsAllDay = (bool)parameters["isAllDay"];
            Tag = new TagCollection(parameters["tag"]);
            RecurrentMasterId = (string)parameters["recurrentMasterId"];
        }

        public static EventInfo FromJson(JsonData parameters)
        {
            return new EventInfo(parameters);
        }

        /// <summary>
        /// Writes the same keys that FromJson reads. Start and end use the sortable "s" pattern
        /// yyyy-MM-ddTHH:mm:ss, with no offset. The tag key is left out when Tag is null, which is
        /// always the case for instances from Create or CreateRecurring.
        /// </summary>
        public JsonData ToJson()
        {
            var result = new JsonData();
            result.SetJsonType(JsonType.Object);
            result["id"] = Id;
            result["start"] = Start.ToString("s");
            result["end"] = End.ToString("s");
            result["text"] = Text;
            result["resource"] = ResourceId;
            result["isAllDay"] = IsAllDay;
            if (Tag != null)
            {
                result["tag"] = Tag.ToJson();
            }
            result["recurrentMasterId"] = RecurrentMasterId;
            return result;
        }

        private EventInfo()
        {
        }

        /// <summary>
        /// Gives an instance identified only by id. The other fields keep their defaults
        /// (DateTime.MinValue, null, false), and ToJson writes those defaults out.
        /// </summary>
        public static EventInfo Create(string id)
        {
            var result = new EventInfo();
            result.Id = id;
            return result;

        }

        /// <summary>
        /// Identifies one occurrence of a series by master id and start. Id stays null, so the
        /// result is Recurrent-style data with no own id.
        /// </summary>
        public static EventInfo CreateRecurring(string recurrentMasterId, DateTime start)
        {
            var result = new EventInfo();
            result.RecurrentMasterId = recurrentMasterId;
            result.Start = start;
            return result;
        }

        public string Id { get; private set; }

        [Obsolete("Use .Id instead.")]
        public string Value { get { return Id; } }

        public TagCollection Tag { get; private set; }

        public string Text { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public string ResourceId { get; private set; }

        public bool IsAllDay { get; private set; }

        public string RecurrentMasterId { get; private set; }


        /// <summary>
        /// A null or non-array input yields an empty list rather than an exception. Otherwise each
        /// element is parsed with FromJson, in array order.
        /// </summary>
        internal static List<EventInfo> ListFromJson(JsonData array)
        {
            if (array == null || !array.IsArray)
            {
                return new List<EventInfo>();
            }
            var result = new List<EventInfo>();
            for (int i = 0; i < array.Count; i++)
            {
                result.Add(FromJson(array[i]));
            }
            return result;
        }
    }
}
