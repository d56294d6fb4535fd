/*
 * Runs the Gantt chart's callback handling with no web server. Post puts a JSON body into a
 * stand-alone controller, hands it to a new MyGantt's CallBack and prints the JSON answer. Main
 * posts an Init and then a TaskMove, and finally prints the HTML helper's output for a config with
 * the same dates, tasks and link. Each Post builds a fresh MyGantt, so the TaskMove starts from
 * the tasks the constructor adds, not from anything an earlier post changed.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Events.Gantt;

namespace Example
{
    /// <summary>
    /// The application's Gantt chart: two tasks and a link, and handlers for Init and TaskMove.
    /// </summary>
    class MyGantt : DayPilotGantt
    {
        public MyGantt()
        {
            StartDate = new DateTime(2024, 3, 1);
            Days = 7;
            Tasks.Add(new Task { Id = "1", Text = "Design", Start = new DateTime(2024, 3, 1), End = new DateTime(2024, 3, 3) });
            Tasks.Add(new Task { Id = "2", Text = "Build", Start = new DateTime(2024, 3, 3), End = new DateTime(2024, 3, 6) });
            Links.Add(new Link("1", "2"));
        }

        protected override void OnInit(InitArgs e)
        {
            Update();
        }

        protected override void OnTaskMove(TaskMoveArgs e)
        {
            var task = Tasks.FindById(e.Id);
            // With the TaskMove that Main posts, task "2" moves from 3–6 March to 4–7 March.
            task.Start = e.NewStart;
            task.End = e.NewEnd;
            Update(DayPilot.Web.Mvc.Enums.CallBackUpdateType.EventsOnly);
        }
    }

    /// <summary>
    /// Plays the web server's part: a controller whose request body is the posted JSON.
    /// </summary>
    class HostController : Controller
    {
        class Request : HttpRequestBase
        {
            private readonly Stream _body;
            /// <summary>
            /// The body is encoded as UTF-8, the encoding that CallBackRequest.Read uses to decode
            /// the input stream after rewinding it to position 0.
            /// </summary>
            public Request(string body) { _body = new MemoryStream(Encoding.UTF8.GetBytes(body)); }
            public override Stream InputStream { get { return _body; } }
        }

        class Context : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public Context(string body) { _request = new Request(body); }
            public override HttpRequestBase Request { get { return _request; } }
        }

        public HostController(string body)
        {
            // Controller.Request is read through this context, so the controller's request stream
            // holds the posted JSON.
            ControllerContext = new ControllerContext(new Context(body), new RouteData(), this);
        }
    }

    class Program
    {
        static string Post(string json)
        {
            Console.WriteLine("> " + json);
            // The cast throws InvalidCastException if CallBack returns any ActionResult other than
            // a ContentResult.
            var answer = (ContentResult)new MyGantt().CallBack(new HostController(json));
            Console.WriteLine("< " + answer.Content);
            Console.WriteLine();
            return answer.Content;
        }

        static void Main()
        {
            Post("{\"action\": \"Init\", \"parameters\": {}, \"header\": {\"startDate\": \"2024-03-01T00:00:00\", \"days\": 7}}");
            // "e" carries the task's current times and "newStart"/"newEnd" its new ones, each one
            // day later.
            Post("{\"action\": \"TaskMove\", \"parameters\": {\"e\": {\"id\": \"2\", \"start\": \"2024-03-03T00:00:00\", \"end\": \"2024-03-06T00:00:00\", \"text\": \"Build\"}, \"newStart\": \"2024-03-04T00:00:00\", \"newEnd\": \"2024-03-07T00:00:00\"}}");

            // These are the same start date, days, tasks and link as MyGantt's constructor, so the
            // rendered chart matches the one the callbacks act on.
            var config = new DayPilotGanttConfig { StartDate = new DateTime(2024, 3, 1), Days = 7, BackendUrl = "/Gantt/Backend" };
            config.Tasks.Add(new Task { Id = "1", Text = "Design", Start = new DateTime(2024, 3, 1), End = new DateTime(2024, 3, 3) });
            config.Tasks.Add(new Task { Id = "2", Text = "Build", Start = new DateTime(2024, 3, 3), End = new DateTime(2024, 3, 6) });
            config.Links.Add(new Link("1", "2"));
            var html = new HtmlHelper(new ViewContext(), new ViewPage());
            Console.WriteLine(html.DayPilotGantt("dpg", config));
        }
    }
}
