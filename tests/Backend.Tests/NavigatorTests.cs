/*
 * Drives a date picker subclass through callbacks. MyNavigator loads five items whenever the
 * visible range changes, among them a weekly series and an exception that moves one of its
 * occurrences. The reply lists the busy days and the cells that OnBeforeCellRender changed.
 * Selecting a range only reaches its handler, which stores the arguments for the test.
 */
using System;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Navigator;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Recurrence;
using Xunit;

namespace Backend.Tests
{
    public class NavigatorTests
    {
        private class MyNavigator : DayPilotNavigator
        {
            /// <summary>
            /// Keeps the arguments of the last range selection so the test can read them.
            /// </summary>
            public TimeRangeSelectedArgs Selected;

            public MyNavigator()
            {
                WeekStarts = WeekStarts.Monday;
            }

            protected override void OnVisibleRangeChanged(VisibleRangeChangedArgs e)
            {
                // Old falls before March; Review repeats on ten Mondays from Apr 1, ending Jun 3,
                // and item 5 moves that last one to Friday May 31.
                var items = new[]
                {
                    new Item("1", "Trip", new DateTime(2024, 3, 5, 10, 0, 0), new DateTime(2024, 3, 7)),
                    new Item("2", "Gym", new DateTime(2024, 3, 19, 18, 0, 0), new DateTime(2024, 3, 19, 19, 0, 0)) { Recurrence = RecurrenceRule.Weekly().Encode() },
                    new Item("3", "Old", new DateTime(2024, 1, 5), new DateTime(2024, 1, 6)),
                    new Item("4", "Review", new DateTime(2024, 4, 1, 9, 0, 0), new DateTime(2024, 4, 1, 10, 0, 0)) { Recurrence = RecurrenceRule.Weekly(DayOfWeek.Monday).Times(10).Encode() },
                    new Item("5", "Review", new DateTime(2024, 5, 31, 9, 0, 0), new DateTime(2024, 5, 31, 10, 0, 0)) { Recurrence = RecurrenceRule.EncodeException("4", new DateTime(2024, 6, 3, 9, 0, 0), false) }
                };
                EventsFromEnumerable(items, Item.Mappings());
                Update();
            }

            protected override void OnTimeRangeSelected(TimeRangeSelectedArgs e)
            {
                Selected = e;
            }

            protected override void OnBeforeCellRender(BeforeCellRenderArgs e)
            {
                if (e.Start == new DateTime(2024, 3, 8))
                {
                    e.CssClass = "payday";
                }
            }
        }

        [Fact]
        public void VisibleRangeChangedAnswersWithBusyDaysAndCustomizedCells()
        {
            // The header gives the first visible month and how many months to show.
            var answer = Host.Answer(new MyNavigator().CallBack(Host.Post("VisibleRangeChanged", "{}", "{'startDate': '2024-03-01T00:00:00', 'showMonths': 1}")));
            // The trip covers Mar 5 and 6; the weekly gym repeats until the last visible day, the
            // Sunday Mar 31.
            Assert.Equal(new[] { "2024-03-05T00:00:00", "2024-03-06T00:00:00", "2024-03-19T00:00:00", "2024-03-26T00:00:00" }, answer["busy"].Cast<JsonData>().Select(d => (string)d));
            // Only the cell that received a CSS class is sent, not the whole month.
            Assert.Equal(1, answer["cells"].Count);
            Assert.Equal("2024-03-08T00:00:00", (string)answer["cells"][0]["start"]);
            Assert.Equal("payday", (string)answer["cells"][0]["cssClass"]);

            // The review of Monday Jun 3, after the visible range, was moved into it.
            answer = Host.Answer(new MyNavigator().CallBack(Host.Post("VisibleRangeChanged", "{}", "{'startDate': '2024-05-01T00:00:00', 'showMonths': 1}")));
            Assert.Contains("2024-05-31T00:00:00", answer["busy"].Cast<JsonData>().Select(d => (string)d));
        }

        [Fact]
        public void TimeRangeSelectedReachesItsHandlerWithItsRange()
        {
            var navigator = new MyNavigator();
            var answer = Host.Answer(navigator.CallBack(Host.Post("TimeRangeSelected", "{'start': '2024-03-11T00:00:00', 'end': '2024-03-18T00:00:00'}")));
            Assert.Equal(new DateTime(2024, 3, 11), navigator.Selected.Start);
            Assert.Equal(new DateTime(2024, 3, 18), navigator.Selected.End);
            // OnTimeRangeSelected calls no Update, so the reply has updateType None and no busy
            // list.
            Assert.Equal("None", (string)answer["updateType"]);
            Assert.Null(answer["busy"]);
            // Scroll is not an action the navigator handles, so CallBack throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new MyNavigator().CallBack(Host.Post("Scroll", "{}")));
        }
    }
}
