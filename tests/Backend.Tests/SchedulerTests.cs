/*
 * Drives a timeline scheduler subclass through callbacks and checks the JSON it answers with.
 * MyScheduler starts on a fixed Monday with rows A, B (with its child B1) and C. Its handlers move
 * events, advance the start date, move rows, add a child on demand and color one cell per day.
 * Each test posts an action, often with a header that sets dates and days, then reads events,
 * resources, cells, the timeline and headers from the reply, or checks the Notify queue and its
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events;
using DayPilot.Web.Mvc.Events.Scheduler;
using DayPilot.Web.Mvc.Json;
using Xunit;

namespace Backend.Tests
{
    public class SchedulerTests
    {
        private static readonly DateTime Monday = new DateTime(2024, 3, 4);

        private class MyScheduler : DayPilotScheduler
        {
            /// <summary>
            /// One two-hour meeting in row A, from 10:00 to 12:00 on the Monday.
            /// </summary>
            public readonly List<Item> Items = new List<Item> { new Item("1", "Meeting", Monday.AddHours(10), Monday.AddHours(12)) { Resource = "A" } };
            public readonly List<string> Handled = new List<string>();

            public MyScheduler()
            {
                StartDate = Monday;
                // The 24-hour format gives hour headers such as 09:00.
                TimeFormat = TimeFormat.Clock24Hours;
                Resources.Add(new Resource("Room A", "A"));
                Resources.Add(new Resource("Room B", "B"));
                // Row indexes count the child too: A is 0, B is 1, B1 is 2 and C is 3.
                Resources[1].Children.Add(new Resource("Desk 1", "B1"));
                Resources.Add(new Resource("Room C", "C"));
            }

            protected override void OnInit(InitArgs e)
            {
                EventsFromEnumerable(Items, Item.Mappings());
                Update();
            }

            protected override void OnCommand(CommandArgs e)
            {
                // Days comes from the posted header, so days 2 moves the start two days on.
                StartDate = StartDate.AddDays(Days);
                Update();
            }

            protected override void OnEventMove(EventMoveArgs e)
            {
                var item = Items.Single(i => i.Id == e.Id);
                item.Start = e.NewStart;
                item.End = e.NewEnd;
                item.Resource = e.NewResource;
                EventsFromEnumerable(Items, Item.Mappings());
                // Passing EventsOnly makes the reply's updateType read EventsOnly.
                Update(CallBackUpdateType.EventsOnly);
            }

            protected override void OnNotify(NotifyArgs e)
            {
                foreach (var action in e.Queue)
                {
                    // The test queues only Command, EventResize and EventRemove actions, and each
                    // is labeled with its command or event id.
                    Handled.Add(action is CommandArgs ? ((CommandArgs)action).Command : action is EventResizeArgs ? "resize " + ((EventResizeArgs)action).Id : "remove " + ((EventRemoveArgs)action).Event.Id);
                }
            }

            protected override void OnRowMove(RowMoveArgs e)
            {
                // Move applies the posted row move to Resources before the tree is sent back.
                e.Move();
                Update();
            }

            protected override void OnLoadNode(LoadNodeArgs e)
            {
                // The requested node gets a child, Desk 3, and is expanded.
                e.Resource.Children.Add(new Resource("Desk 3", "C3"));
                e.Resource.Expanded = true;
                Update();
            }

            protected override void OnBeforeCellRender(BeforeCellRenderArgs e)
            {
                // Only row C at 12:00 is changed, one cell per day.
                if (e.ResourceId == "C" && e.Start.Hour == 12)
                {
                    e.BackgroundColor = "#ff0000";
                }
            }

            protected override void OnBeforeEventRender(BeforeEventRenderArgs e)
            {
                e.BackgroundColor = "#00ff00";
                e.EventDeleteEnabled = false;
            }
        }

        private const string Event = "{'value': '1', 'start': '2024-03-04T10:00:00', 'end': '2024-03-04T12:00:00', 'resource': 'A', 'text': 'Meeting'}";

        [Fact]
        public void EventMoveReachesItsHandlerAndAnswersWithTheUpdatedEvents()
        {
            var scheduler = new MyScheduler();
            // The header's selected row with id B1 resolves to the Desk 1 resource and is echoed
            // back.
            var answer = Host.Answer(scheduler.CallBack(Host.Post("EventMove", "{'e': " + Event + ", 'newStart': '2024-03-04T14:00:00', 'newEnd': '2024-03-04T16:00:00', 'newResource': 'B1'}", "{'startDate': '2024-03-04T00:00:00', 'days': 1, 'selectedRows': [{'id': 'B1', 'start': '2024-03-04T00:00:00', 'index': 2}]}")));
            Assert.Equal("EventsOnly", (string)answer["updateType"]);
            var e = answer["events"][0];
            Assert.Equal("2024-03-04T14:00:00", (string)e["start"]);
            Assert.Equal("B1", (string)e["resource"]);
            Assert.Equal("#00ff00", (string)e["backColor"]);
            Assert.True((bool)e["deleteDisabled"]);
            // The handler never set moveDisabled, so it is absent from the event.
            Assert.Null(e["moveDisabled"]);
            Assert.Equal("Desk 1", scheduler.SelectedRows[0].Resource.Name);
            Assert.Equal("B1", (string)answer["selectedRows"][0]["id"]);
            Assert.Throws<ArgumentException>(() => new MyScheduler().CallBack(Host.Post("EventFly", "{}")));
        }

        [Fact]
        public void NotifyHandsOverItsQueueInOrder()
        {
            var scheduler = new MyScheduler();
            scheduler.CallBack(Host.Post("Notify", "{'actions': [{'name': 'Command', 'params': {'command': 'first'}}, {'name': 'EventResize', 'params': {'e': " + Event + ", 'newStart': '2024-03-04T10:00:00', 'newEnd': '2024-03-04T13:00:00'}}, {'name': 'EventRemove', 'params': {'e': {'id': '9', 'start': '2024-03-04T10:00:00', 'end': '2024-03-04T11:00:00'}}}]}"));
            Assert.Equal(new[] { "first", "resize 1", "remove 9" }, scheduler.Handled);

            // Parses Notify parameters directly and counts the actions; a missing or null actions
            // list gives an empty queue.
            Func<string, int> queue = parameters => NotifyArgs.FromJson(JsonData.Parse(parameters.Replace('\'', '"')), null).Queue.Count;
            Assert.Equal(0, queue("{}"));
            Assert.Equal(0, queue("{'actions': null}"));
            // Assert.Throws matches the exact type, so a non-array list and an unknown action name
            // both throw a plain Exception.
            Assert.Throws<Exception>(() => queue("{'actions': {}}"));
            Assert.Throws<Exception>(() => queue("{'actions': [{'name': 'Command', 'params': {}}, {'name': 'Fly', 'params': {}}]}"));
        }

        private static string Ids(JsonData resources)
        {
            // Writes the ids separated by commas, each followed by its children's ids in
            // parentheses, such as B(B1).
            return String.Join(",", resources.Cast<JsonData>().Select(r => (string)r["id"] + (r["children"] != null ? "(" + Ids(r["children"]) + ")" : "")));
        }

        [Fact]
        public void RowMoveAndLoadNodeAnswerWithTheNewTree()
        {
            // Source index 0 is A and target index 3 is C, so A becomes a child of C.
            var answer = Host.Answer(new MyScheduler().CallBack(Host.Post("RowMove", "{'source': {'index': 0}, 'target': {'index': 3}, 'position': 'child'}")));
            Assert.Equal("B(B1),C(A)", Ids(answer["resources"]));
            // Index 3 is C, which gains C3.
            answer = Host.Answer(new MyScheduler().CallBack(Host.Post("LoadNode", "{'index': 3}")));
            Assert.Equal("A,B(B1),C(C3)", Ids(answer["resources"]));
            Assert.True((bool)answer["resources"][2]["expanded"]);
        }

        [Fact]
        public void AnswerCarriesTheChangedCellsAndTheTimeHeaders()
        {
            var answer = Host.Answer(new MyScheduler().CallBack(Host.Post("Init", "{}", "{'startDate': '2024-03-04T00:00:00', 'days': 2}")));
            var cells = answer["cells"].Cast<JsonData>().ToList();
            // Only the two changed cells, row C at noon on each day, are sent.
            Assert.Equal(2, cells.Count);
            Assert.Equal("C", (string)cells[0]["resource"]);
            Assert.Equal("2024-03-05T12:00:00", (string)cells[1]["start"]);
            // Two days give 48 timeline cells, one per hour.
            Assert.Equal(48, answer["timeline"].Count);
            var header = answer["timeHeader"].Cast<JsonData>().ToList();
            // Level 0 holds one header per day, labeled with the day number; level 1 holds the
            // hours, so the tenth is 09:00.
            Assert.Equal(new[] { "4", "5" }, header.Where(c => (int)c["level"] == 0).Select(c => (string)c["innerHTML"]));
            Assert.Equal("2024-03-05T00:00:00", (string)header.First(c => (int)c["level"] == 0)["end"]);
            Assert.Equal("09:00", (string)header.Where(c => (int)c["level"] == 1).ElementAt(9)["innerHTML"]);

            answer = Host.Answer(new MyScheduler().CallBack(Host.Post("Init", "{}", "{'startDate': '2024-03-04T00:00:00', 'days': 1, 'scale': 'Minute'}")));
            // The Minute scale gives 24 × 60 = 1440 cells for one day, starting at midnight.
            Assert.Equal(1440, answer["timeline"].Count);
            Assert.Equal("2024-03-04T00:00:00", (string)answer["timeline"][0]["start"]);

            // The start date that a handler moves comes back in the header of the next callback.
            answer = Host.Answer(new MyScheduler().CallBack(Host.Post("Command", "{'command': 'next'}", "{'startDate': '2024-03-04T00:00:00', 'days': 2}")));
            // OnCommand moves the start from Mar 4 by the two posted days.
            Assert.Equal("2024-03-06T00:00:00", (string)answer["startDate"]);
            Assert.Equal(2, (int)answer["days"]);
        }
    }
}
