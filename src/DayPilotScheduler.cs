using System;
using System.Globalization;
using System.Threading;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Scheduler;
using DayPilot.Web.Mvc.Events.Scheduler;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The resource scheduler control: resources as rows, time from left to right. An
    /// application derives from it and overrides the handlers it needs.
    /// </summary>
    public class DayPilotScheduler
    {
        public DateTime StartDate { get; set; }
        public int Days { get; set; }
        public TimeScale Scale { get; set; }
        public int CellDuration { get; set; }
        public int CellWidth { get; set; }
        public CellWidthSpec CellWidthSpec { get; set; }
        public GroupBy CellGroupBy { get; set; }
        public TimeHeaderCollection TimeHeaders { get; set; }
        public TimeCellCollection Timeline { get; set; }
        public ViewType ViewType { get; set; }
        public string HourNameBackColor { get; set; }
        public bool ShowNonBusiness { get; set; }
        public int BusinessBeginsHour { get; set; }
        public int BusinessEndsHour { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public WeekStarts WeekStarts { get; set; }
        public ResourceCollection Resources { get; set; }

        public DayPilotScheduler()
        {
            StartDate = DateTime.Today;
            Days = 1;
            Scale = TimeScale.CellDuration;
            CellDuration = 60;
            CellWidth = 40;
            CellWidthSpec = CellWidthSpec.Fixed;
            CellGroupBy = GroupBy.Day;
            ViewType = ViewType.Resources;
            ShowNonBusiness = true;
            BusinessBeginsHour = 9;
            BusinessEndsHour = 18;
            TimeFormat = TimeFormat.Auto;
            WeekStarts = WeekStarts.Auto;
            Resources = new ResourceCollection();
        }

        /// <summary>
        /// Days after StartDate, or the end of the last Timeline cell for the Manual scale.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (Scale == TimeScale.Manual && Timeline != null && Timeline.Count > 0)
                {
                    return Timeline[Timeline.Count - 1].End;
                }
                return StartDate.AddDays(Days);
            }
        }

        internal DateTime VisibleStart
        {
            get
            {
                if (Scale == TimeScale.Manual && Timeline != null && Timeline.Count > 0)
                {
                    return Timeline[0].Start;
                }
                return StartDate;
            }
        }

        internal DateTime VisibleEnd
        {
            get { return EndDate; }
        }

        /// <summary>
        /// TimeHeaders when set, else two rows: the cells grouped by CellGroupBy above the cells.
        /// </summary>
        internal TimeHeaderCollection TimeHeadersResolved
        {
            get
            {
                if (TimeHeaders != null && TimeHeaders.Count > 0)
                {
                    return TimeHeaders;
                }
                var headers = new TimeHeaderCollection();
                headers.Add(new TimeHeader(CellGroupBy));
                headers.Add(new TimeHeader(GroupBy.Cell));
                return headers;
            }
        }

        internal DayOfWeek ResolvedWeekStart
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

        internal DateTimeFormatInfo DateTimeFormatInfo
        {
            get { return Thread.CurrentThread.CurrentCulture.DateTimeFormat; }
        }

        internal Calendar Calendar
        {
            get { return Thread.CurrentThread.CurrentCulture.Calendar; }
        }

        internal void DoBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs ea)
        {
            OnBeforeTimeHeaderRender(ea);
        }

        internal void DoIncludeCell(IncludeCellArgs ea)
        {
            OnIncludeCell(ea);
        }

        protected virtual void OnBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs e)
        {
        }

        protected virtual void OnIncludeCell(IncludeCellArgs e)
        {
        }
    }
}
