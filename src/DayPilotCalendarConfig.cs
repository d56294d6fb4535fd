using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Calendar;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Settings of a day/week calendar: days side by side (or resources, from Columns) with the
    /// hours of the day from top to bottom.
    /// </summary>
    public class DayPilotCalendarConfig
    {
        public ViewType ViewType { get; set; }
        public DateTime StartDate { get; set; }
        public int Days { get; set; }
        public WeekStarts WeekStarts { get; set; }
        public ColumnCollection Columns { get; set; }
        public int HeaderLevels { get; set; }
        public string HeaderDateFormat { get; set; }
        public bool ShowHeader { get; set; }
        public int HeaderHeight { get; set; }
        public bool ShowAllDayEvents { get; set; }
        public int AllDayEventHeight { get; set; }
        public DateTimeSpec AllDayEnd { get; set; }
        public int CellDuration { get; set; }
        public int CellHeight { get; set; }
        public int DayBeginsHour { get; set; }
        public int DayEndsHour { get; set; }
        public int BusinessBeginsHour { get; set; }
        public int BusinessEndsHour { get; set; }
        public HeightSpec HeightSpec { get; set; }
        public int Height { get; set; }
        public int? ScrollPositionHour { get; set; }
        public bool HideFreeCells { get; set; }
        public int HourWidth { get; set; }
        public int ColumnMarginRight { get; set; }
        public bool DurationBarVisible { get; set; }
        public UseBoxes UseEventBoxes { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public string Width { get; set; }

        public DayPilotCalendarConfig()
        {
            ViewType = ViewType.Days;
            StartDate = DateTime.Today;
            Days = 1;
            WeekStarts = WeekStarts.Auto;
            Columns = new ColumnCollection();
            HeaderLevels = 1;
            HeaderDateFormat = "d";
            ShowHeader = true;
            HeaderHeight = 21;
            ShowAllDayEvents = true;
            AllDayEventHeight = 25;
            AllDayEnd = DateTimeSpec.DateTime;
            CellDuration = 30;
            CellHeight = 20;
            DayBeginsHour = 0;
            DayEndsHour = 24;
            BusinessBeginsHour = 9;
            BusinessEndsHour = 18;
            HeightSpec = HeightSpec.BusinessHours;
            ScrollPositionHour = 9;
            Height = 300;
            HourWidth = 45;
            ColumnMarginRight = 5;
            DurationBarVisible = true;
            UseEventBoxes = UseBoxes.Always;
            TimeFormat = TimeFormat.Auto;
            Width = "100%";
        }
    }

    /// <summary>
    /// A column of the resources view. Children make the header levels below it.
    /// </summary>
    [Serializable()]
    public class Column
    {
        public Column()
        {
            Children = new ColumnCollection();
        }

        public Column(string name, string id) : this()
        {
            Name = name;
            Id = id;
        }

        public string Name { get; set; }
        public string Id { get; set; }
        public string ToolTip { get; set; }

        /// <summary>
        /// The day the column shows; DateTime.MinValue (unset) means the calendar's start date.
        /// </summary>
        public DateTime Date { get; set; }
        public ColumnCollection Children { get; private set; }

        /// <summary>
        /// The number of leaf columns under this one within levels header levels (1 for a column
        /// without children).
        /// </summary>
        public int GetChildrenCount(int levels)
        {
            if (Children.Count == 0 || levels <= 1)
            {
                return 1;
            }
            int count = 0;
            foreach (Column child in Children)
            {
                count += child.GetChildrenCount(levels - 1);
            }
            return count;
        }
    }

    public class ColumnCollection : List<Column>
    {
        /// <summary>
        /// The columns at header level (1 is the top), left to right. With leavesOnly, a column
        /// without children above that level stands in for the level too.
        /// </summary>
        public List<Column> GetColumns(int level, bool leavesOnly)
        {
            var result = new List<Column>();
            foreach (Column column in this)
            {
                if (level <= 1 || (leavesOnly && column.Children.Count == 0))
                {
                    result.Add(column);
                }
                else
                {
                    result.AddRange(column.Children.GetColumns(level - 1, leavesOnly));
                }
            }
            return result;
        }
    }
}

namespace DayPilot.Web.Mvc.Enums.Calendar
{
    /// <summary>
    /// Fixed uses Height; Full shows the whole day; BusinessHours shows business hours and
    /// scrolls to ScrollPositionHour; BusinessHoursNoScroll shows only business hours.
    /// </summary>
    public enum HeightSpec
    {
        Fixed,
        Full,
        BusinessHours,
        BusinessHoursNoScroll
    }

    /// <summary>
    /// Days shows Days days from StartDate; Resources shows one column per leaf of Columns.
    /// </summary>
    public enum ViewType
    {
        Day,
        Days,
        Week,
        WorkWeek,
        Resources
    }
}
