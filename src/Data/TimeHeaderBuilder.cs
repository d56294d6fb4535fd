using System;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Builds the timeline and the time header rows of a Gantt chart or a scheduler from the
    /// settings its ITimeHeaderParent gives.
    /// </summary>
    internal class TimeHeaderBuilder
    {
        private readonly ITimeHeaderParent _parent;

        internal TimeHeaderBuilder(ITimeHeaderParent parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// The given Timeline for the Manual scale; else cells of the scale's size from
        /// VisibleStart to EndDate (one day in days mode). A cell is kept where DoIncludeCell
        /// says so; it is offered as hidden when it is outside business time and ShowNonBusiness
        /// is off.
        /// </summary>
        private TimeCellCollection GetTimeline()
        {
            var result = new TimeCellCollection();
            if (_parent.Scale == TimeScale.Manual)
            {
                if (_parent.Timeline != null)
                {
                    result.AddRange(_parent.Timeline);
                }
                return result;
            }
            var end = _parent.DaysMode ? _parent.VisibleStart.AddDays(1) : _parent.EndDate;
            var unit = TimeScaleParser.ToGroupBy(_parent.Scale);
            var start = unit == GroupBy.None ? _parent.VisibleStart : GroupStart(_parent.VisibleStart, unit);
            while (start < end)
            {
                var cellEnd = NextCell(start);
                bool visible = _parent.ShowNonBusiness || IsBusiness(start, cellEnd);
                if (_parent.DoIncludeCell(start, cellEnd, visible))
                {
                    result.Add(_parent.FixedCellWidth ? new TimeCell(start, cellEnd, _parent.CellWidth) : new TimeCell(start, cellEnd));
                }
                start = cellEnd;
            }
            return result;
        }

        /// <summary>
        /// One row of cells for each TimeHeader, the timeline cells grouped by its GroupBy, each
        /// passed to DoBeforeTimeHeaderRender.
        /// </summary>
        private List<TimeHeaderCell> GetHeaders(TimeCellCollection timeline)
        {
            var result = new List<TimeHeaderCell>();
            var headers = _parent.TimeHeadersResolved;
            if (headers == null)
            {
                return result;
            }
            for (int level = 0; level < headers.Count; level++)
            {
                var groupBy = headers[level].GroupBy == GroupBy.Default ? _parent.CellGroupBy : headers[level].GroupBy;
                TimeHeaderCell cell = null;
                foreach (var timeCell in timeline)
                {
                    if (cell != null && groupBy != GroupBy.Cell && GroupStart(timeCell.Start, groupBy) == GroupStart(cell.Start, groupBy))
                    {
                        cell.End = timeCell.End;
                        continue;
                    }
                    cell = new TimeHeaderCell();
                    cell.Start = timeCell.Start;
                    cell.End = timeCell.End;
                    cell.Level = level;
                    cell.IsColGroup = level < headers.Count - 1;
                    cell.BackColor = _parent.HourNameBackColor;
                    cell.InnerHtml = Name(timeCell.Start, groupBy);
                    result.Add(cell);
                }
            }
            foreach (var cell in result)
            {
                _parent.DoBeforeTimeHeaderRender(Events.Scheduler.BeforeTimeHeaderRenderArgs.FromCell(cell));
            }
            return result;
        }

        /// <summary>
        /// Writes the timeline and the time header cells into a callback answer; returns the
        /// timeline.
        /// </summary>
        internal TimeCellCollection AddTo(Hashtable answer)
        {
            var timeline = GetTimeline();
            answer["timeline"] = timeline.GetJson();
            answer["timeHeader"] = GetHeaders(timeline).ConvertAll(c => c.ToJson());
            return timeline;
        }

        /// <summary>
        /// A cell of a day or longer is business time on a weekday; a shorter one also needs to
        /// start within the business hours.
        /// </summary>
        internal bool IsBusiness(DateTime start, DateTime end)
        {
            if (start.DayOfWeek == DayOfWeek.Saturday || start.DayOfWeek == DayOfWeek.Sunday)
            {
                return false;
            }
            return (end - start).TotalDays >= 1 || (start.Hour >= _parent.BusinessBeginsHour && start.Hour < _parent.BusinessEndsHour);
        }

        private DateTime NextCell(DateTime start)
        {
            switch (_parent.Scale)
            {
                case TimeScale.Minute:
                    return start.AddMinutes(1);
                case TimeScale.Hour:
                    return start.AddHours(1);
                case TimeScale.Day:
                    return start.AddDays(1);
                case TimeScale.Week:
                    return start.AddDays(7);
                case TimeScale.Month:
                    return start.AddMonths(1);
                case TimeScale.Year:
                    return start.AddYears(1);
                default:
                    return start.AddMinutes(_parent.CellDuration);
            }
        }

        private DateTime GroupStart(DateTime time, GroupBy groupBy)
        {
            switch (groupBy)
            {
                case GroupBy.Minute:
                    return time.Date.AddMinutes(Math.Floor(time.TimeOfDay.TotalMinutes));
                case GroupBy.Hour:
                    return time.Date.AddHours(time.Hour);
                case GroupBy.Day:
                    return time.Date;
                case GroupBy.Week:
                    return Week.FirstDayOfWeek(time, _parent.ResolvedWeekStart);
                case GroupBy.Month:
                    return new DateTime(time.Year, time.Month, 1);
                case GroupBy.Year:
                    return new DateTime(time.Year, 1, 1);
                case GroupBy.None:
                    return DateTime.MinValue;
                default:
                    return time;
            }
        }

        private string Name(DateTime start, GroupBy groupBy)
        {
            var format = _parent.DateTimeFormatInfo;
            // A cell of the timeline is named as its scale unit; cells of a set duration by the
            // time they start.
            if (groupBy == GroupBy.Cell && TimeScaleParser.ToGroupBy(_parent.Scale) != GroupBy.None)
            {
                groupBy = TimeScaleParser.ToGroupBy(_parent.Scale);
            }
            switch (groupBy)
            {
                case GroupBy.Hour:
                    return start.ToString(Hour.DetectTimeFormat(_parent.TimeFormat) == TimeFormat.Clock12Hours ? "h tt" : "HH", format);
                case GroupBy.Day:
                    return start.Day.ToString();
                case GroupBy.Week:
                    return _parent.Calendar.GetWeekOfYear(start, format.CalendarWeekRule, _parent.ResolvedWeekStart).ToString();
                case GroupBy.Month:
                    return format.GetMonthName(start.Month) + " " + start.Year;
                case GroupBy.Year:
                    return start.Year.ToString();
                case GroupBy.None:
                    return "";
                default:
                    return TimeFormatter.GetHourMinutes(start, _parent.TimeFormat);
            }
        }
    }
}
