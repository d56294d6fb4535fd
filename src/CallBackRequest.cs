using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// A control's AJAX callback as the browser posts it:
    /// {"action": "EventMove", "parameters": {...}, "data": ..., "header": {...}}. The action is
    /// the name of its argument class without "Args"; the header carries the browser's view
    /// state.
    /// </summary>
    internal class CallBackRequest
    {
        internal string Action { get; private set; }
        internal JsonData Parameters { get; private set; }
        internal JsonData Data { get; private set; }
        internal JsonData Header { get; private set; }

        internal static CallBackRequest Read(Controller controller)
        {
            var input = controller.Request.InputStream;
            input.Position = 0;
            var json = JsonData.Parse(new StreamReader(input, Encoding.UTF8).ReadToEnd());
            var request = new CallBackRequest();
            request.Action = (string)json["action"];
            request.Parameters = json["parameters"] ?? new JsonData(null);
            request.Data = json["data"];
            request.Header = json["header"] ?? new JsonData(null);
            return request;
        }

        /// <summary>
        /// True when the header holds a non-null value under key.
        /// </summary>
        internal bool Has(string key)
        {
            return Header[key] != null && !Header[key].IsNull;
        }

        /// <summary>
        /// The header's date under key, or current when the header has none.
        /// </summary>
        internal DateTime HeaderDate(string key, DateTime current)
        {
            return Has(key) ? (DateTime)Header[key] : current;
        }

        /// <summary>
        /// The header's number under key, or current when the header has none.
        /// </summary>
        internal int HeaderInt(string key, int current)
        {
            return Has(key) ? (int)Header[key] : current;
        }

        internal ArgumentException UnknownAction()
        {
            return new ArgumentException(String.Format("Unknown callback action: '{0}'.", Action));
        }

        /// <summary>
        /// Writes value under key unless it is null or an empty string.
        /// </summary>
        internal static void Put(Hashtable h, string key, object value)
        {
            if (value != null && !"".Equals(value))
            {
                h[key] = value;
            }
        }

        /// <summary>
        /// The JSON answer; a bubble handler's HTML goes with it.
        /// </summary>
        internal static ActionResult Answer(Hashtable answer, string bubbleHtml)
        {
            Put(answer, "bubbleHtml", bubbleHtml);
            var result = new ContentResult();
            result.Content = SimpleJsonSerializer.Serialize(answer);
            result.ContentType = "application/json";
            result.ContentEncoding = Encoding.UTF8;
            return result;
        }
    }
}
