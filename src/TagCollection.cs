using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// An event's or task's tag values by name, as the browser sends them or as the data item's
    /// tag fields give them.
    /// </summary>
    public class TagCollection : Dictionary<string, string>
    {
        /// <summary>
        /// A missing or null tag gives an empty collection.
        /// </summary>
        public TagCollection(JsonData data)
        {
            if (data == null || data.IsNull)
            {
                return;
            }
            foreach (string key in data.Keys)
            {
                this[key] = (string)data[key];
            }
        }

        /// <summary>
        /// Pairs each field name with the value at the same position; values past the last name
        /// are left out.
        /// </summary>
        public TagCollection(string[] fields, List<string> values)
        {
            for (int i = 0; i < Math.Min(fields.Length, values.Count); i++)
            {
                this[fields[i]] = values[i];
            }
        }

        internal JsonData ToJson()
        {
            var result = new JsonData();
            result.SetJsonType(JsonType.Object);
            foreach (var pair in this)
            {
                result[pair.Key] = pair.Value;
            }
            return result;
        }
    }
}
