/*
 * Covers image export of the month view, sort expressions, recurrence expansion and the errors
 * raised while loading data. Item is the data class that the other test classes also load, through
 * the field mappings it returns. MonthExporter renders a bitmap whose pixels are checked, while
 * the other tests call EventDataLoader, SortExpression and the recurrence classes directly. Starts
 * turns an encoded rule plus exceptions into a list of occurrence starts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Export;
using DayPilot.Web.Mvc.Recurrence;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Property names match the fields that Mappings lists; Priority has no mapping and is reached
    /// by name in sort expressions.
    /// </summary>
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Resource { get; set; }
        public bool AllDay { get; set; }
        public string Recurrence { get; set; }
        public int Priority { get; set; }

        public Item(string id, string text, DateTime start, DateTime end)
        {
            Id = id;
            Text = text;
            Start = start;
            End = end;
        }

        public static EventFieldMappings Mappings()
        {
            return new EventFieldMappings { IdField = "Id", TextField = "Text", StartField = "Start", EndField = "End", ResourceField = "Resource", AllDayField = "AllDay", RecurrenceField = "Recurrence" };
        }
    }

    public class MonthExportTests
    {
        [Fact]
        public void ExportDrawsEachEventInItsDayCell()
        {
            var config = new DayPilotMonthConfig { StartDate = new DateTime(2024, 3, 1), WeekStarts = WeekStarts.Monday, Width = "700px" };
            var theme = new MonthExportTheme { EventBackColor = Color.Red };
            var exporter = new MonthExporter(config, theme);
            exporter.EventsFromEnumerable(new[] { new Item("1", "Tuesday", new DateTime(2024, 3, 5), new DateTime(2024, 3, 6)) }, Item.Mappings());
            using (var image = new Bitmap(exporter.Export(ImageFormat.Png)))
            {
                // Feb 26 to Mar 31: five week rows of 100px below a 20px header.
                Assert.Equal(700, image.Width);
                Assert.Equal(520, image.Height);
                // Tuesday Mar 5: second column, second row, under the 16px cell header.
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(104, 150).ToArgb());
                // At x 204, in the Wednesday column, nothing is painted red, since the event ends
                // at that day's midnight.
                Assert.NotEqual(Color.Red.ToArgb(), image.GetPixel(204, 150).ToArgb());
            }
        }

        [Fact]
        public void SortExpressionsAreCheckedAndGiveTheirOrder()
        {
            // Fields are separated by commas, each with an optional asc or desc; other direction
            // words and empty entries fail, and the exporter's setter throws ArgumentException on
            // an invalid expression.
            Assert.True(SortExpression.IsValid("start asc, end desc"));
            Assert.True(SortExpression.IsValid("Priority"));
            Assert.False(SortExpression.IsValid("start up"));
            Assert.False(SortExpression.IsValid("start,,end"));
            Assert.Throws<ArgumentException>(() => new MonthExporter().EventSortExpression = "start;");

            var day = new DateTime(2024, 3, 5);
            // d is the occurrence on that day of a weekly event; it sorts by its master's values.
            var items = new[] { new Item("a", "b", day, day.AddHours(1)) { Priority = 2 }, new Item("b", "a", day, day.AddHours(2)) { Priority = 1 }, new Item("c", "c", day.AddHours(-1), day) { Priority = 3 },
                new Item("d", "d", day.AddDays(-7), day.AddDays(-7).AddHours(3)) { Priority = 9, Recurrence = RecurrenceRule.Weekly().Times(2).Encode() } };
            // Loads the items for the one day with the given sort fields, sorts them and joins
            // their ids.
            Func<string, string> order = expr =>
            {
                var mappings = Item.Mappings();
                mappings.SortFields = SortExpression.Parse(expr);
                // c ends exactly at the window's start and still appears in every result; of d's
                // two weekly occurrences, only the second falls inside.
                var events = EventDataLoader.Load(items, mappings, e => null, DayOfWeek.Monday, day, day.AddDays(1));
                events.Sort(new EventComparerCustom(mappings.SortFields.Directions));
                // The occurrence of d has no Id of its own, so its master's id stands in.
                return String.Join("", events.Select(e => e.Id ?? e.RecurrentMasterId));
            };
            // c starts at 23:00 the day before and leads; a, b and d tie at midnight, and the
            // expected order is d, b, a, longest first.
            Assert.Equal("cdba", order("start"));
            Assert.Equal("cdab", order("start asc, text desc"));
            // Field names match regardless of case: priorities 1, 2, 3 and 9 give b, a, c, d, with
            // d's 9 taken from its master.
            Assert.Equal("bacd", order("priority"));
            Assert.Equal("dcab", order("Priority desc"));
        }

        private static List<DateTime> Starts(RecurrenceRule rule, DateTime start, params RecurEx[] exceptions)
        {
            // The master has id m, lasts one hour and counts weeks from Monday; exceptions are
            // attached before occurrences are listed up to 2030.
            var master = (RecurEvent)RecurInfo.Parse(rule.Encode(), "m", start, start.AddHours(1), null);
            master.FirstDayOfWeek = DayOfWeek.Monday;
            foreach (var ex in exceptions)
            {
                master.AddRecurexSilent(ex);
            }
            return master.Occurrences(new DateTime(2030, 1, 1)).Select(o => o.Start).ToList();
        }

        [Fact]
        public void RecurrenceRepeatsByKindWithCountOrEnd()
        {
            var start = new DateTime(2024, 1, 31, 9, 0, 0);
            // From Wednesday Jan 31, every second day three times gives the 31st, Feb 2 and Feb 4;
            // a rule ending two days later still yields three, so the end day is included.
            Assert.Equal(new[] { start, start.AddDays(2), start.AddDays(4) }, Starts(RecurrenceRule.Daily().Interval(2).Times(3), start));
            Assert.Equal(3, Starts(RecurrenceRule.Daily().Until(start.AddDays(2)), start).Count);
            // Wednesday Jan 31, then Mondays and Wednesdays every other week.
            Assert.Equal(new[] { 31, 12, 14 }, Starts(RecurrenceRule.Weekly(DayOfWeek.Monday, DayOfWeek.Wednesday).Interval(2).Times(3), start).Select(d => d.Day));
            // With no days given, the weekly rule keeps the start's weekday, and the end, itself a
            // Wednesday at 9:00, is included.
            Assert.Equal(new[] { 31, 7, 14 }, Starts(RecurrenceRule.Weekly().Until(new DateTime(2024, 2, 14, 9, 0, 0)), start).Select(d => d.Day));
            // A monthly rule from the 31st still yields an occurrence in February, which has no
            // 31st.
            Assert.Equal(new[] { 1, 2, 3 }, Starts(RecurrenceRule.Monthly().Times(3), start).Select(d => d.Month));
            Assert.Equal(new[] { 2024, 2025 }, Starts(RecurrenceRule.Yearly().Until(new DateTime(2025, 6, 1)), start).Select(d => d.Year));
        }

        [Fact]
        public void RecurrenceTextReadsBackWithDeletedAndModifiedOccurrences()
        {
            var rule = RecurrenceRule.Weekly(DayOfWeek.Monday).Times(3);
            Assert.Equal("FREQ=WEEKLY;INTERVAL=1;BYDAY=MO;COUNT=3", rule.Encode());
            Assert.Equal(RecurType.None, RecurInfo.Parse(null, "1", DateTime.Today, DateTime.Today, null).Type);
            Assert.Throws<FormatException>(() => RecurInfo.Parse("FREQ=HOURLY", "1", DateTime.Today, DateTime.Today, null));

            var start = new DateTime(2024, 3, 4, 9, 0, 0);
            // Of the three Mondays, the second is deleted and the third is moved a day later;
            // other names another master, so it leaves this series untouched.
            var deleted = (RecurEx)RecurInfo.Parse(RecurrenceRule.EncodeException("m", start.AddDays(7), true), "d", start.AddDays(7), start.AddDays(7), null);
            var moved = (RecurEx)RecurInfo.Parse(RecurrenceRule.EncodeException("m", start.AddDays(14), false), "x", start.AddDays(15), start.AddDays(15).AddHours(1), "moved");
            var other = (RecurEx)RecurInfo.Parse(RecurrenceRule.EncodeException("other", start, true), "o", start, start, null);
            Assert.Equal(RecurType.Deleted, deleted.Type);
            Assert.Equal(RecurType.Modified, moved.Type);
            Assert.Equal(new[] { start, start.AddDays(15) }, Starts(rule, start, deleted, moved, other));
        }

        [Fact]
        public void DataLoadingNamesTheSettingOfAMissingField()
        {
            var table = new DataTable();
            table.Columns.Add("Id");
            table.Columns.Add("Start", typeof(DateTime));
            table.Columns.Add("End", typeof(DateTime));
            table.Rows.Add("1", DateTime.Today, DateTime.Today);
            var mappings = new EventFieldMappings { IdField = "Id", TextField = "Name", StartField = "Start", EndField = "End" };
            // The table has no Name column, so loading fails with a message naming the
            // DataTextField setting and the missing field; an object without a Title property
            // fails the same way.
            var error = Assert.Throws<ArgumentException>(() => new MonthExporter().EventsFromEnumerable(table.Rows, mappings));
            Assert.Contains("DataTextField", error.Message);
            Assert.Contains("Name", error.Message);
            mappings.TextField = "Title";
            error = Assert.Throws<ArgumentException>(() => EventDataLoader.ParseDataItem(new Item("1", "a", DateTime.Today, DateTime.Today), mappings));
            Assert.Contains("DataTextField", error.Message);
        }
    }
}
