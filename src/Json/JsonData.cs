/*
 * Wraps a Json.NET token as a loosely typed JSON value for the library's callbacks. Indexers read
 * and build objects and arrays, and a setter or Add turns the value into the needed container,
 * dropping what it held before. Explicit casts read strings, dates, ints and booleans with
 * invariant culture, and implicit casts wrap strings, ints and booleans. SimpleJsonSerializer
 * writes a JsonData by taking its Token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DayPilot.Web.Mvc.Json
{
    /// <summary>
    /// A JSON value: object, array, string, number, boolean or null. Reading a missing key gives
    /// C# null, reading a JSON null gives an instance whose IsNull is true. Setting a key on a new
    /// instance makes it an object. (string) of a number gives its text and of null gives null;
    /// (bool) of null is false; (DateTime) reads the sortable "s" form that the library writes.
    /// </summary>
    public class JsonData : IEnumerable
    {
        /// <summary>
        /// Token is null only on an instance made with the parameterless constructor; IsNull and
        /// ToString treat that as JSON null.
        /// </summary>
        internal JToken Token { get; private set; }

        public JsonData()
        {
        }

        internal JsonData(JToken token)
        {
            // A null token is stored as a JSON null, so instances made from tokens never hold a C#
            // null.
            Token = token ?? JValue.CreateNull();
        }

        /// <summary>
        /// Reads JSON text, such as a request body. Date-like strings stay strings.
        /// </summary>
        internal static JsonData Parse(string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)))
            {
                // With date parsing off, a date keeps its exact string, and the DateTime cast
                // below parses it.
                reader.DateParseHandling = DateParseHandling.None;
                return new JsonData(JToken.ReadFrom(reader));
            }
        }

        public bool IsNull
        {
            // Undefined is treated as null too, so casts on it give null, false or an exception
            // just as for a JSON null.
            get { return Token == null || Token.Type == JTokenType.Null || Token.Type == JTokenType.Undefined; }
        }

        public bool IsArray
        {
            get { return Token is JArray; }
        }

        public int Count
        {
            // Objects count their properties and arrays their items; a plain value or null gives
            // 0.
            get { return Token is JContainer ? ((JContainer)Token).Count : 0; }
        }

        public ICollection<string> Keys
        {
            get
            {
                var obj = Token as JObject;
                return obj == null ? new List<string>() : obj.Properties().Select(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// The old token is replaced, so the instance's previous content is dropped; any type other
        /// than Object or Array makes it null.
        /// </summary>
        public void SetJsonType(JsonType type)
        {
            switch (type)
            {
                case JsonType.Object:
                    Token = new JObject();
                    break;
                case JsonType.Array:
                    Token = new JArray();
                    break;
                default:
                    Token = JValue.CreateNull();
                    break;
            }
        }

        public JsonData this[string prop]
        {
            get
            {
                var obj = Token as JObject;
                JToken value;
                // Indexing a value that isn't an object, such as a string or an array, also gives
                // C# null, so chained reads like ["e"]["start"] fail only when a null result is
                // indexed again.
                if (obj == null || !obj.TryGetValue(prop, out value))
                {
                    return null;
                }
                return new JsonData(value);
            }
            set
            {
                // Setting a key on an array or plain value first replaces it with an empty object,
                // so the earlier content is lost.
                if (!(Token is JObject))
                {
                    SetJsonType(JsonType.Object);
                }
                // A C# null or an empty JsonData is stored as a JSON null, not as a missing key.
                Token[prop] = value == null ? JValue.CreateNull() : value.Token ?? JValue.CreateNull();
            }
        }

        internal void Add(JsonData item)
        {
            // Adding to a value that isn't an array first replaces it with an empty array.
            if (!(Token is JArray))
            {
                SetJsonType(JsonType.Array);
            }
            ((JArray)Token).Add(item == null ? JValue.CreateNull() : item.Token);
        }

        public JsonData this[int index]
        {
            // This indexer assumes an array: on any other value the cast or the lookup throws, and
            // an index out of range throws as well.
            get { return new JsonData(((JArray)Token)[index]); }
        }

        public IEnumerator GetEnumerator()
        {
            var container = Token as JArray;
            // Enumerating an object or a plain value yields nothing; only array items are
            // returned, each wrapped again.
            if (container == null)
            {
                yield break;
            }
            foreach (var item in container)
            {
                yield return new JsonData(item);
            }
        }

        public override string ToString()
        {
            // This gives compact JSON, so a string value comes out with its quotes.
            return Token == null ? "null" : Token.ToString(Formatting.None);
        }

        /// <summary>
        /// A plain value goes through Convert.ToString with invariant culture, so the number 1.5
        /// gives "1.5" and true gives "True". An object or array gives its compact JSON text.
        /// </summary>
        public static explicit operator string(JsonData data)
        {
            if (data == null || data.IsNull)
            {
                return null;
            }
            var value = data.Token as JValue;
            if (value == null)
            {
                return data.ToString();
            }
            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        public static explicit operator DateTime(JsonData data)
        {
            // A JSON null or missing value throws instead of giving a default date.
            var s = (string)data;
            if (s == null)
            {
                throw new InvalidCastException("A date string was expected.");
            }
            // RoundtripKind keeps the zone the text has: the "s" form has none, so Kind is
            // Unspecified, while a trailing Z gives Utc.
            return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public static explicit operator int(JsonData data)
        {
            if (data == null || data.IsNull)
            {
                throw new InvalidCastException("A number was expected.");
            }
            // Convert.ToInt32 also accepts a numeric string and rounds a fraction to the nearest
            // even number, so 2.5 gives 2. An object or array fails at the JValue cast.
            return Convert.ToInt32(((JValue)data.Token).Value, CultureInfo.InvariantCulture);
        }

        public static explicit operator bool(JsonData data)
        {
            if (data == null || data.IsNull)
            {
                return false;
            }
            // A number converts as nonzero true, and a string must be "true" or "false" in any
            // case; other strings throw.
            return Convert.ToBoolean(((JValue)data.Token).Value, CultureInfo.InvariantCulture);
        }

        public static implicit operator JsonData(string data)
        {
            // A null string becomes a JSON null, so an assignment can store null explicitly.
            return new JsonData(data == null ? JValue.CreateNull() : new JValue(data));
        }

        public static implicit operator JsonData(int data)
        {
            return new JsonData(new JValue(data));
        }

        public static implicit operator JsonData(bool data)
        {
            return new JsonData(new JValue(data));
        }
    }
}
