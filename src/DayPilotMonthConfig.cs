using System;
using System.Threading;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Month;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Settings of a month view: the month of StartDate, shown in whole weeks.
    /// </summary>
    public class DayPilotMonthConfig
    {
        public DateTime StartDate { get; set; }
        public WeekStarts WeekStarts { get; set; }
        public bool ShowWeekend { get; set; }
        public int CellHeaderHeight { get; set; }
        public int HeaderHeight { get; set; }
        public int MinCellHeight { get; set; }
        public int EventHeight { get; set; }
        public bool EventStartTime { get; set; }
        public bool EventEndTime { get; set; }
        public StackingMode EventStackingMode { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public string Width { get; set; }

        public DayPilotMonthConfig()
        {
            StartDate = DateTime.Today;
            WeekStarts = WeekStarts.Auto;
            ShowWeekend = true;
            CellHeaderHeight = 16;
            HeaderHeight = 20;
            MinCellHeight = 100;
            EventHeight = 20;
            EventStartTime = false;
            EventEndTime = false;
            EventStackingMode = StackingMode.Row;
            TimeFormat = TimeFormat.Auto;
            Width = "100%";
        }

        /// <summary>
        /// Auto follows the culture of the current thread.
        /// </summary>
        public DayOfWeek ResolvedWeekStart
        {
            get
            {
                if (WeekStarts == WeekStarts.Auto)
                {
                    return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                }
                return (DayOfWeek)WeekStarts;
            }
        }

        public DateTime FirstDayOfMonth
        {
            get { return new DateTime(StartDate.Year, StartDate.Month, 1); }
        }

        /// <summary>
        /// The first day shown: the week start on or before the first of the month, moved on to
        /// a working day when weekends are hidden.
        /// </summary>
        public DateTime FirstDay
        {
            get
            {
                var day = Utils.Week.FirstDayOfWeek(FirstDayOfMonth, ResolvedWeekStart);
                while (!ShowWeekend && IsWeekend(day))
                {
                    day = day.AddDays(1);
                }
                return day;
            }
        }

        /// <summary>
        /// The number of weeks from FirstDay that cover the whole month.
        /// </summary>
        public int GetRowCount()
        {
            var end = FirstDayOfMonth.AddMonths(1);
            return (int)Math.Ceiling((end - FirstDay).TotalDays / 7);
        }

        public int GetColCount()
        {
            return ShowWeekend ? 7 : 5;
        }

        public bool IsWeekend(DateTime d)
        {
            return d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday;
        }
    }

    /// <summary>
    /// Settings of a menu; the menu themes apply to it.
    /// </summary>
    public class DayPilotMenuConfig
    {
    }
}
