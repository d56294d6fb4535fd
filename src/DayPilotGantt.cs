using System;
using System.Globalization;
using System.Threading;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Gantt;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The Gantt chart control. An application derives from it and overrides the handlers it
    /// needs.
    /// </summary>
    public class DayPilotGantt : DayPilotGanttConfig
    {
        /// <summary>
        /// The end of the chart: Days after StartDate, or the end of the last Timeline cell for
        /// the Manual scale.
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

        internal DayOfWeek ResolvedWeekStart
        {
            get { return (DayOfWeek)WeekStartsJavaScript(); }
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
