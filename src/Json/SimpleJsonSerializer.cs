/*
 * Converts plain .NET values into Json.NET tokens and then into compact JSON text, going down
 * through dictionaries and lists. The order of the type checks matters, because strings and
 * dictionaries are also IEnumerable. HtmlHelperExtensions uses this to write setting values into
 * the page script.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DayPilot.Web.Mvc.Json
{
    /// <summary>
    /// Writes the library's answers: Hashtables, lists, strings, numbers, booleans, DateTime in
    /// the sortable "s" form, JsonData and null.
    /// </summary>
    internal class SimpleJsonSerializer
    {
        internal static string Serialize(object o)
        {
            return ToToken(o).ToString(Formatting.None);
        }

        internal static JToken ToToken(object o)
        {
            if (o == null)
            {
                return JValue.CreateNull();
            }
            if (o is JsonData)
            {
                // A JsonData is used as it stands; one with no token is written as null.
                return ((JsonData)o).Token ?? JValue.CreateNull();
            }
            if (o is DateTime)
            {
                // The "s" form drops fractions of a second and any time zone.
                return new JValue(((DateTime)o).ToString("s"));
            }
            // A string is checked before IEnumerable, or it would be written as an array of its
            // characters.
            if (o is string)
            {
                return new JValue((string)o);
            }
            // A dictionary is checked before IEnumerable, so it becomes an object and not an array
            // of entries. Keys go through Convert.ToString, and for two keys that give the same
            // text the later one wins.
            if (o is IDictionary)
            {
                var result = new JObject();
                foreach (DictionaryEntry entry in (IDictionary)o)
                {
                    result[Convert.ToString(entry.Key)] = ToToken(entry.Value);
                }
                return result;
            }
            if (o is IEnumerable)
            {
                var result = new JArray();
                foreach (var item in (IEnumerable)o)
                {
                    result.Add(ToToken(item));
                }
                return result;
            }
            // An enum is written as its name, not its number.
            if (o is Enum)
            {
                return new JValue(o.ToString());
            }
            return new JValue(o);
        }
    }
}
