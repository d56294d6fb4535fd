/*
 * Tests the calendar image export and the event layout of one day. Export fixes the shared
 * settings (no header, no all-day row, weeks from Monday, a red duration bar) and renders the
 * items to a PNG bitmap. BarAt probes one pixel for that red. Layout loads events into one day and
 * reports each part's column start and width in percent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Calendar;
using DayPilot.Web.Mvc.Export;
using Xunit;

namespace Backend.Tests
{
    public class CalendarExportTests
    {
        private static readonly DateTime Wednesday = new DateTime(2024, 3, 6);

        private static Bitmap Export(DayPilotCalendarConfig config, params Item[] items)
        {
            // A test that sets its own width keeps it. Otherwise 745px is the 45px hour column
            // plus seven 100px columns, which matches BarAt's spacing.
            config.Width = config.Width ?? "745px";
            config.ShowHeader = false;
            config.ShowAllDayEvents = false;
            config.WeekStarts = WeekStarts.Monday;
            var exporter = new CalendarExporter(config, new CalendarExportTheme { DurationBarColor = Color.Red });
            exporter.EventsFromEnumerable(items, Item.Mappings());
            return new Bitmap(exporter.Export(ImageFormat.Png));
        }

        // The duration bar of an event at 10:00 in the given column (100px columns after the 45px
        // hour column, 40px per hour).
        private static bool BarAt(Bitmap image, int column)
        {
            // The probe sits 3px into the column at y 420, which is 10.5 hours at 40px per hour,
            // inside the bar of an event starting at 10:00.
            return image.GetPixel(45 + 100 * column + 3, 420).ToArgb() == Color.Red.ToArgb();
        }

        [Fact]
        public void ExportDrawsTimedEventsInTheirDayAndResourceColumns()
        {
            var meeting = new Item("1", "Meeting", Wednesday.AddHours(10), Wednesday.AddHours(12)) { Resource = "r2" };
            using (var image = Export(new DayPilotCalendarConfig { ViewType = ViewType.Days, Days = 3, StartDate = Wednesday.AddDays(-2), HeightSpec = HeightSpec.Full, Width = "345px" }, meeting))
            {
                Assert.Equal(345, image.Width);
                Assert.Equal(24 * 40 + 2, image.Height);
                // StartDate is two days before the event, so with three days shown the event falls
                // in column index 2.
                Assert.True(BarAt(image, 2));
                Assert.False(BarAt(image, 1));
            }
            var config = new DayPilotCalendarConfig { ViewType = ViewType.Resources, StartDate = Wednesday, HeightSpec = HeightSpec.Full, Width = "245px" };
            config.Columns.Add(new Column("Room 1", "r1"));
            config.Columns.Add(new Column("Room 2", "r2"));
            using (var image = Export(config, meeting))
            {
                // In the resource view the event goes to the column whose id matches its Resource,
                // r2, which is the second column.
                Assert.True(BarAt(image, 1));
                Assert.False(BarAt(image, 0));
            }
        }

        [Theory]
        [InlineData(ViewType.Day, 2)]
        [InlineData(ViewType.Week, 0)]
        [InlineData(ViewType.WorkWeek, 0)]
        public void ViewTypesStartOnTheirFirstDay(ViewType viewType, int startOffset)
        {
            // Each case places the event on the view's first column. For the day view, offset 2
            // gives the Wednesday itself; for the week views, offset 0 gives the Monday two days
            // earlier.
            var start = Wednesday.AddDays(startOffset - 2);
            // The work week gets a Sunday as its start date yet still begins on the Monday before,
            // since a Sunday belongs to the preceding week.
            var config = new DayPilotCalendarConfig { ViewType = viewType, StartDate = viewType == ViewType.WorkWeek ? Wednesday.AddDays(4) : Wednesday, HeightSpec = HeightSpec.Full };
            // Monday Mar 4 is the first column of the week views; the day view shows Wednesday.
            using (var image = Export(config, new Item("1", "a", start.AddHours(10), start.AddHours(11))))
            {
                Assert.True(BarAt(image, 0));
            }
        }

        [Theory]
        [InlineData(HeightSpec.Fixed, 300)]
        [InlineData(HeightSpec.Full, 960)]
        [InlineData(HeightSpec.BusinessHours, 360)]
        [InlineData(HeightSpec.BusinessHoursNoScroll, 360)]
        public void HeightSpecsSetTheImageHeight(HeightSpec spec, int height)
        {
            using (var image = Export(new DayPilotCalendarConfig { HeightSpec = spec, StartDate = Wednesday }))
            {
                // Fixed gives 300px, 24 hours at 40px gives 960, and the business-hours specs give
                // 360, nine hours at 40px; each image is 2px taller.
                Assert.Equal(height + 2, image.Height);
            }
        }

        private static List<EventPart> Layout(params int[] hours)
        {
            var day = new Day(Wednesday, Wednesday.AddDays(1), "day", null, 30, null, new List<SortField>());
            var events = new List<Event>();
            for (int i = 0; i < hours.Length; i += 2)
            {
                // Hours come in start and end pairs, and each event's id is the index of its start
                // hour, so the ids are 0, 2 and 4.
                events.Add(new Event(Wednesday.AddHours(hours[i]), Wednesday.AddHours(hours[i + 1]), i.ToString(), null, null, null, null, false));
            }
            day.Load(events);
            return day.eventParts.OrderBy(p => p.Event.Id).ToList();
        }

        private static string Columns(List<EventPart> parts)
        {
            return String.Join(" ", parts.Select(p => p.EvColumn.StartsAtPct + "/" + p.EvColumn.WidthPct));
        }

        [Fact]
        public void OverlappingEventsShareTheColumnAndTouchingOnesDoNot()
        {
            // The events 9 to 11 and 10 to 12 overlap, so each takes half the width, the second
            // starting at 50%.
            Assert.Equal("0/50 50/50", Columns(Layout(9, 11, 10, 12)));
            // Of two that start together, the longer one takes the column to the left.
            Assert.Equal("0/33 66/33 33/33", Columns(Layout(9, 12, 10, 11, 10, 13)));
            // The first event ends at 10:00 as the second starts; touching is not overlap, so both
            // keep the full width.
            Assert.Equal("0/100 0/100", Columns(Layout(9, 10, 10, 11)));
            // A chain of overlaps is one block; the third event reuses the first column.
            Assert.Equal("0/50 50/50 0/50", Columns(Layout(9, 11, 10, 13, 11, 12)));
        }
    }
}
