/*
 * Drives a Gantt subclass through its callback path and its page script. MyGantt seeds three
 * tasks, with the third a child of the second, and overrides the event handlers. Each test posts
 * an action that CallBack passes to the matching handler, then reads the JsonData that Host.Answer
 * returns. Init builds a fresh gantt, applies a setup and answers an Init call.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Events.Gantt;
using DayPilot.Web.Mvc.Json;
using Xunit;

namespace Backend.Tests
{
    public class GanttTests
    {
        private class MyGantt : DayPilotGantt
        {
            /// <summary>
            /// Keeps the last move arguments so a test can check what the handler received.
            /// </summary>
            public TaskMoveArgs Moved;

            public MyGantt()
            {
                StartDate = new DateTime(2024, 3, 4);
                Days = 7;
                TimeFormat = TimeFormat.Clock24Hours;
                Tasks.Add(new Task { Id = "1", Text = "Design", Start = StartDate, End = StartDate.AddDays(2) });
                Tasks.Add(new Task { Id = "2", Text = "Build", Start = StartDate.AddDays(2), End = StartDate.AddDays(4) });
                Tasks[1].Children.Add(new Task { Id = "3", Text = "Part", Start = StartDate.AddDays(3), End = StartDate.AddDays(6) });
            }

            protected override void OnInit(InitArgs e)
            {
                // Update without a type sends the timeline and headers as well as the tasks, and
                // the header tests read these.
                Update();
            }

            protected override void OnCommand(CommandArgs e)
            {
                // Any other command, such as refresh, calls no Update, so the answer's update type
                // is None and it holds no tasks.
                if (e.Command == "next")
                {
                    // Moves the view one page forward; with Days at 7, the start moves forward a
                    // week.
                    StartDate = StartDate.AddDays(Days);
                    Update();
                }
            }

            protected override void OnTaskMove(TaskMoveArgs e)
            {
                Moved = e;
                var task = Tasks.FindById(e.Id);
                task.Start = e.NewStart;
                task.End = e.NewEnd;
                // EventsOnly sends the tasks but no timeline, as the first test checks.
                Update(CallBackUpdateType.EventsOnly);
            }

            protected override void OnRowMove(RowMoveArgs e)
            {
                // Move rearranges the tree by the posted source, target and position before Update
                // sends it.
                e.Move();
                Update();
            }

            protected override void OnBeforeTaskRender(BeforeTaskRenderArgs e)
            {
                foreach (var version in e.VersionBoxes)
                {
                    // Html set here on version boxes reaches the client unencoded.
                    version.Html = "<i>plan</i>";
                }
            }

            protected override void OnIncludeCell(IncludeCellArgs e)
            {
                // Drops Sunday cells from the timeline, which leaves six cells in a seven-day view
                // at day scale.
                if (e.Start.DayOfWeek == DayOfWeek.Sunday)
                {
                    e.Visible = false;
                }
            }

            protected override void OnBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs e)
            {
                if (e.Level == 0)
                {
                    e.InnerHtml = "<b>" + e.InnerHtml + "</b>";
                }
            }
        }

        [Fact]
        public void CallBackHandsTheActionToItsHandlerAndAnswersWithTheTasks()
        {
            var gantt = new MyGantt();
            // Moves task 1 one day later; e carries the task as the client last saw it, including
            // its text.
            var answer = Host.Answer(gantt.CallBack(Host.Post("TaskMove", "{'e': {'id': '1', 'start': '2024-03-04T00:00:00', 'end': '2024-03-06T00:00:00', 'text': 'Design'}, 'newStart': '2024-03-05T00:00:00', 'newEnd': '2024-03-07T00:00:00'}")));
            Assert.Equal("Design", gantt.Moved.Text);
            Assert.Equal("EventsOnly", (string)answer["updateType"]);
            Assert.Equal("2024-03-05T00:00:00", (string)answer["tasks"][0]["start"]);
            Assert.Equal("2024-03-07T00:00:00", (string)answer["tasks"][0]["end"]);
            Assert.Null(answer["timeline"]);

            answer = Host.Answer(new MyGantt().CallBack(Host.Post("Command", "{'command': 'refresh'}")));
            Assert.Equal("None", (string)answer["updateType"]);
            Assert.Null(answer["tasks"]);
            answer = Host.Answer(new MyGantt().CallBack(Host.Post("Command", "{'command': 'next'}")));
            // The next command moved StartDate forward by Days, so the answer carries the new
            // start and the same seven days.
            Assert.Equal("2024-03-11T00:00:00", (string)answer["startDate"]);
            Assert.Equal(7, (int)answer["days"]);

            // The task's and version's own text is encoded on the right of the bar; Html that a
            // handler sets on a version box is sent as it is.
            gantt = new MyGantt();
            gantt.Tasks[0].Text = "<b>Design</b>";
            gantt.Tasks[0].Versions.Add(new TaskVersion(gantt.StartDate, gantt.StartDate.AddDays(1)) { Text = "<b>v1</b>" });
            answer = Host.Answer(gantt.CallBack(Host.Post("Init", "{}")));
            Assert.Equal("&lt;b&gt;Design&lt;/b&gt;", (string)answer["tasks"][0]["box"]["htmlRight"]);
            Assert.Equal("&lt;b&gt;v1&lt;/b&gt;", (string)answer["tasks"][0]["versions"][0]["htmlRight"]);
            Assert.Equal("<i>plan</i>", (string)answer["tasks"][0]["versions"][0]["html"]);
            // An action that has no handler fails with an ArgumentException that names the action.
            var error = Assert.Throws<ArgumentException>(() => new MyGantt().CallBack(Host.Post("TaskFly", "{}")));
            Assert.Contains("TaskFly", error.Message);
        }

        [Fact]
        public void RowMoveChildAnswersWithTheTaskUnderItsNewParent()
        {
            // Task 1 becomes a child of task 3, which sits under task 2, so only task 2 stays at
            // the top level, with task 1 two levels down.
            var answer = Host.Answer(new MyGantt().CallBack(Host.Post("RowMove", "{'source': {'id': '1'}, 'target': {'id': '3'}, 'position': 'child'}")));
            Assert.Equal(1, answer["tasks"].Count);
            Assert.Equal("1", (string)answer["tasks"][0]["children"][0]["children"][0]["id"]);
            // Task 3 now has a child, so it is sent as a group even though it was created as a
            // plain task.
            Assert.Equal("Group", (string)answer["tasks"][0]["children"][0]["type"]);
        }

        [Fact]
        public void PageScriptSetsTheSettingsAndHandsOverTheData()
        {
            var config = new DayPilotGanttConfig { CellWidth = 55, TaskClickJavaScript = "alert(args.task.id());" };
            config.Tasks.Add(new Task { Id = "t1", Text = "Design" });
            config.Links.Add(new Link("t1", "t2"));
            // Renders the config through the HtmlHelper extension into a div followed by an inline
            // script that builds the client object.
            var page = new HtmlHelper(new ViewContext(), new ViewPage()).DayPilotGantt("dpg", config).ToString();
            Assert.StartsWith("<div id=\"dpg\"></div>", page);
            Assert.Contains("var v = new DayPilot.Gantt(\"dpg\");", page);
            Assert.Contains("v.cellWidth = 55;", page);
            Assert.Contains("v.onTaskClick = function(args) { alert(args.task.id()); };", page);
            // Searching from the list assignment onward checks that the task data went into
            // tasks.list.
            Assert.Contains("\"id\":\"t1\"", page.Substring(page.IndexOf("v.tasks.list = ")));
            Assert.Contains("\"from\":\"t1\"", page.Substring(page.IndexOf("v.links.list = ")));
            // The config sets no time headers, yet two rows, Month then Day, are written.
            Assert.Contains("v.timeHeaders = [{\"groupBy\":\"Month\"},{\"groupBy\":\"Day\"}];", page);
            Assert.EndsWith("v.init();\nwindow[\"dpg\"] = v;\n})();\n</script>", page);
            Assert.DoesNotContain("v.width", page);
        }

        private static JsonData Init(Action<MyGantt> setup)
        {
            var gantt = new MyGantt();
            setup(gantt);
            return Host.Answer(gantt.CallBack(Host.Post("Init", "{}")));
        }

        private static string[] Header(JsonData answer, int level)
        {
            // Each timeHeader entry carries its row in level, so filtering one level keeps that
            // row's cell labels in order.
            return answer["timeHeader"].Cast<JsonData>().Where(c => (int)c["level"] == level).Select(c => (string)c["innerHTML"]).ToArray();
        }

        [Fact]
        public void TimeHeadersGroupTheTimelineCells()
        {
            // Day scale: Mar 4 to 10 without the Sunday that OnIncludeCell drops.
            var answer = Init(g => { });
            Assert.Equal(6, answer["timeline"].Count);
            // All six days fall in one month, so the top row holds a single group, bolded by the
            // render handler.
            Assert.Equal(new[] { "<b>March 2024</b>" }, Header(answer, 0));
            Assert.Equal(new[] { "4", "5", "6", "7", "8", "9" }, Header(answer, 1));

            answer = Init(g => { g.Scale = TimeScale.Hour; g.Days = 2; g.TimeHeaders[0].GroupBy = GroupBy.Day; g.TimeHeaders[1].GroupBy = GroupBy.Hour; });
            // Two days of 24 hourly cells; neither day is a Sunday, so none is dropped.
            Assert.Equal(48, answer["timeline"].Count);
            Assert.Equal(new[] { "<b>4</b>", "<b>5</b>" }, Header(answer, 0));
            // The first day group ends at the next midnight, where its 24 hour cells stop.
            Assert.Equal("2024-03-05T00:00:00", (string)answer["timeHeader"][0]["end"]);
            // Hour labels are two-digit 24-hour values because the constructor sets Clock24Hours.
            Assert.Equal(Enumerable.Range(0, 24).Select(h => h.ToString("00")), Header(answer, 1).Take(24));
        }

        [Fact]
        public void NonBusinessCellsAreOfferedHiddenToIncludeCell()
        {
            // Hidden non-business cells reach OnIncludeCell already not visible and stay out,
            // which leaves nine business hours starting at 09:00.
            var answer = Init(g => { g.ShowNonBusiness = false; g.Scale = TimeScale.Hour; g.Days = 1; });
            Assert.Equal(9, answer["timeline"].Count);
            Assert.Equal("2024-03-04T09:00:00", (string)answer["timeline"][0]["start"]);
        }

        [Fact]
        public void AutoGroupModeTakesTheGroupSpanFromTheChildren()
        {
            var gantt = new MyGantt();
            // In the default group mode, a task with children becomes a group whose span is its
            // children's, days 3 to 6, not its own days 2 to 4.
            var group = BeforeTaskRenderArgs.FromTask(gantt.Tasks[1], gantt);
            Assert.Equal(TaskType.Group, group.Type);
            Assert.Equal(gantt.StartDate.AddDays(3), group.Start);
            Assert.Equal(gantt.StartDate.AddDays(6), group.End);
            gantt.TaskGroupMode = TaskGroupMode.Manual;
            // Manual mode keeps the task's own start, day 2.
            Assert.Equal(gantt.StartDate.AddDays(2), BeforeTaskRenderArgs.FromTask(gantt.Tasks[1], gantt).Start);
        }
    }
}
