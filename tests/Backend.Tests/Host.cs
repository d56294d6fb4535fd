using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using DayPilot.Web.Mvc.Json;

namespace Backend.Tests
{
    /// <summary>
    /// Plays the web server's part: a controller whose request body is the posted JSON.
    /// </summary>
    public class Host : Controller
    {
        class Request : HttpRequestBase
        {
            private readonly Stream _body;
            public Request(string body) { _body = new MemoryStream(Encoding.UTF8.GetBytes(body)); }
            public override Stream InputStream { get { return _body; } }
        }

        class Context : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public Context(string body) { _request = new Request(body); }
            public override HttpRequestBase Request { get { return _request; } }
        }

        public Host(string body)
        {
            ControllerContext = new ControllerContext(new Context(body), new RouteData(), this);
        }

        /// <summary>
        /// The body of a callback request; single quotes stand for double ones.
        /// </summary>
        public static Host Post(string action, string parameters, string header = "{}")
        {
            return new Host(("{'action': '" + action + "', 'parameters': " + parameters + ", 'header': " + header + "}").Replace('\'', '"'));
        }

        public static JsonData Answer(ActionResult result)
        {
            return JsonData.Parse(((ContentResult)result).Content);
        }
    }
}
