/*
 * Stores a resource's tags as string pairs. ToJson copies them into a Hashtable, and FromJson
 * rebuilds a collection from JSON data.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Represents a collection of tags for a resource.
    /// </summary>
    public class ResourceTagCollection : Dictionary<string, string>
    {
        internal Hashtable ToJson()
        {
            // An empty collection gives null, not an empty table.
            if (this.Count == 0)
            {
                return null;
            }

            var result = new Hashtable();

            var keys = this.Keys.ToList();

            for (int i = 0; i < keys.Count; i++)
            {
                var key = keys[i];
                result[key] = this[key];
            }

            return result;
        }

        internal static ResourceTagCollection FromJson(JsonData data)
        {
            var result = new ResourceTagCollection();

            // A JSON null gives an empty collection rather than null.
            if (data.IsNull)
            {
                return new ResourceTagCollection();
            }

            foreach (string property in data.Keys)
            {
                // A missing or JSON-null value keeps its key with a null value, so the key count
                // matches the JSON object.
                if (data[property] == null || data[property].IsNull)
                {
                    result[property] = null;
                }
                else
                {
                    result[property] = (string)data[property];
                }
            }
            return result;
        }
    }
}
