/*
 * Drives a month view subclass through whole callbacks: Host.Post builds the request, CallBack
 * runs the matching handler, and Host.Answer parses the JSON reply. MyMonth keeps its items in a
 * list and edits them in the move and resize handlers. It reloads them through Load, which ends in
 * Update so that the reply carries the events. The tests check event changes, the Notify queue, a
 * rule supplied by a handler, and the cells and headers of a month without weekends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events;
using DayPilot.Web.Mvc.Events.Month;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Recurrence;
using Xunit;

namespace Backend.Tests
{
    public class MonthTests
    {
        private class MyMonth : DayPilotMonth
        {
            public readonly List<Item> Items = new List<Item>
            {
                new Item("1", "Trip", new DateTime(2024, 3, 5), new DateTime(2024, 3, 7)),
                new Item("w", "Standup", new DateTime(2024, 3, 4, 9, 0, 0), new DateTime(2024, 3, 4, 9, 15, 0))
            };
            /// <summary>
            /// Collects the type names of the actions queued in a Notify callback, in queue order.
            /// </summary>
            public readonly List<string> Handled = new List<string>();

            public MyMonth()
            {
                StartDate = new DateTime(2024, 3, 1);
                WeekStarts = WeekStarts.Monday;
            }

            /// <summary>
            /// Finds the one item with the id, changes its times and reloads; Single throws if the
            /// id is absent.
            /// </summary>
            private void Change(string id, DateTime start, DateTime end)
            {
                var item = Items.Single(i => i.Id == id);
                item.Start = start;
                item.End = end;
                Load();
            }

            public void Load()
            {
                var mappings = Item.Mappings();
                // The recurrence field is cleared, so rules come from OnBeforeEventRecurrence
                // instead.
                mappings.RecurrenceField = null;
                EventsFromEnumerable(Items, mappings);
                Update();
            }

            protected override void OnInit(InitArgs e)
            {
                Load();
            }

            protected override void OnEventMove(EventMoveArgs e)
            {
                Change(e.Id, e.NewStart, e.NewEnd);
            }

            protected override void OnEventResize(EventResizeArgs e)
            {
                Change(e.Id, e.NewStart, e.NewEnd);
            }

            protected override void OnNotify(NotifyArgs e)
            {
                Handled.AddRange(e.Queue.Select(a => a.GetType().Name));
            }

            protected override void OnBeforeEventRecurrence(BeforeEventRecurrenceArgs e)
            {
                if (e.Value == "w")
                {
                    // Only the standup, whose value is w, gets a weekly rule of three occurrences.
                    e.Rule = RecurrenceRule.Weekly().Times(3);
                }
            }

            protected override void OnBeforeCellRender(BeforeCellRenderArgs e)
            {
                if (e.Start.Day == 15)
                {
                    e.BackgroundColor = "#ffcccc";
                }
            }

            protected override void OnBeforeHeaderRender(BeforeHeaderRenderArgs e)
            {
                // Headers show the first two letters of the day name, such as Mo.
                e.Html = e.DayOfWeek.ToString().Substring(0, 2);
            }
        }

        /// <summary>
        /// The posted trip carries its id under value.
        /// </summary>
        private const string Trip = "{'value': '1', 'start': '2024-03-05T00:00:00', 'end': '2024-03-07T00:00:00', 'text': 'Trip'}";

        private static JsonData Event(JsonData answer, string id)
        {
            return answer["events"].Cast<JsonData>().Single(e => (string)e["id"] == id);
        }

        [Fact]
        public void EventMoveAndResizeReachTheirHandlersAndAnswerWithTheUpdatedEvents()
        {
            var answer = Host.Answer(new MyMonth().CallBack(Host.Post("EventMove", "{'e': " + Trip + ", 'newStart': '2024-03-12T00:00:00', 'newEnd': '2024-03-14T00:00:00'}")));
            Assert.Equal("2024-03-12T00:00:00", (string)Event(answer, "1")["start"]);
            answer = Host.Answer(new MyMonth().CallBack(Host.Post("EventResize", "{'e': " + Trip + ", 'newStart': '2024-03-05T00:00:00', 'newEnd': '2024-03-09T00:00:00'}")));
            Assert.Equal("2024-03-09T00:00:00", (string)Event(answer, "1")["end"]);

            var month = new MyMonth();
            // Notify hands both actions to OnNotify as one queue; since that handler calls no
            // Update, the reply's updateType is None.
            answer = Host.Answer(month.CallBack(Host.Post("Notify", "{'actions': [{'name': 'EventMove', 'params': {'e': " + Trip + ", 'newStart': '2024-03-12T00:00:00', 'newEnd': '2024-03-14T00:00:00'}}, {'name': 'Command', 'params': {'command': 'x'}}]}")));
            Assert.Equal(new[] { "EventMoveArgs", "CommandArgs" }, month.Handled);
            Assert.Equal("None", (string)answer["updateType"]);
            // An unknown action name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new MyMonth().CallBack(Host.Post("EventFly", "{}")));
        }

        [Fact]
        public void AHandlerMadeRuleExpandsAnEventIntoItsOccurrences()
        {
            var answer = Host.Answer(new MyMonth().CallBack(Host.Post("Init", "{}")));
            var standups = answer["events"].Cast<JsonData>().Where(e => (string)e["recurrentMasterId"] == "w").Select(e => (string)e["start"]);
            // The weekly rule from the Monday 9:00 start gives three Mondays, and with the trip
            // that makes four events.
            Assert.Equal(new[] { "2024-03-04T09:00:00", "2024-03-11T09:00:00", "2024-03-18T09:00:00" }, standups);
            Assert.Equal(4, answer["events"].Count);
        }

        [Fact]
        public void CellsAndHeadersFollowTheWeekAndWeekendSettings()
        {
            var month = new MyMonth { ShowWeekend = false };
            // The header's startDate replaces the one set in the constructor and is echoed back.
            var answer = Host.Answer(month.CallBack(Host.Post("Init", "{}", "{'startDate': '2024-03-20T00:00:00'}")));
            Assert.Equal(new[] { "Mo", "Tu", "We", "Th", "Fr" }, answer["headers"].Cast<JsonData>().Select(h => (string)h["html"]));
            Assert.Equal("2024-03-20T00:00:00", (string)answer["startDate"]);
            var cells = answer["cells"].Cast<JsonData>().ToList();
            // Without weekends the grid has five columns; Monday Feb 26 to Sunday Mar 31 is five
            // weeks, so there are 25 cells.
            Assert.Equal(25, cells.Count);
            Assert.Equal("2024-02-26T00:00:00", (string)cells[0]["start"]);
            // cells[4] is Friday the 1st, the first day of the month, whose header shows the month
            // name.
            Assert.Equal("March 1", (string)cells[4]["headerHtml"]);
            Assert.Equal("#ffcccc", (string)cells.Single(c => (string)c["start"] == "2024-03-15T00:00:00")["backColor"]);
            // Cells that OnBeforeCellRender leaves alone carry no backColor.
            Assert.Null(cells[0]["backColor"]);
        }
    }
}
