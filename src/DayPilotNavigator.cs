using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Navigator;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The date navigator control: ShowMonths small months from the month of StartDate. An
    /// application derives from it, overrides the handlers it needs and returns CallBack(this)
    /// from the controller action that the navigator calls back.
    /// </summary>
    public class DayPilotNavigator
    {
        private bool _update;
        private List<Event> _events = new List<Event>();

        public DateTime StartDate { get; set; }
        public int ShowMonths { get; set; }
        public WeekStarts WeekStarts { get; set; }

        public DayPilotNavigator()
        {
            StartDate = DateTime.Today;
            ShowMonths = 1;
            WeekStarts = WeekStarts.Auto;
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

        /// <summary>
        /// The start of the week that holds the first day of the first month.
        /// </summary>
        public DateTime VisibleStart
        {
            get { return Utils.Week.FirstDayOfWeek(new DateTime(StartDate.Year, StartDate.Month, 1), ResolvedWeekStart); }
        }

        /// <summary>
        /// The end of the week that holds the last day of the last month.
        /// </summary>
        public DateTime VisibleEnd
        {
            get { return Utils.Week.FirstDayOfWeek(new DateTime(StartDate.Year, StartDate.Month, 1).AddMonths(ShowMonths).AddDays(6), ResolvedWeekStart); }
        }

        /// <summary>
        /// Loads the events whose days show as busy; recurring ones are expanded within the
        /// visible range, through OnBeforeEventRecurrence when no recurrence field is set.
        /// </summary>
        public void EventsFromEnumerable(IEnumerable items, EventFieldMappings mappings)
        {
            _events = items == null ? new List<Event>() : EventDataLoader.Load(items, mappings, DoBeforeEventRecurrence, ResolvedWeekStart, VisibleStart, VisibleEnd);
        }

        /// <summary>
        /// Handles the navigator's callback: reads the request, takes the start date and the
        /// number of months from its header, calls the handler of its action and answers with
        /// JSON.
        /// </summary>
        public ActionResult CallBack(Controller controller)
        {
            var request = CallBackRequest.Read(controller);
            StartDate = request.HeaderDate("startDate", StartDate);
            ShowMonths = request.HeaderInt("showMonths", ShowMonths);
            _update = false;
            switch (request.Action)
            {
                case "TimeRangeSelected":
                    OnTimeRangeSelected(TimeRangeSelectedArgs.FromJson(request.Parameters, request.Data));
                    break;
                case "VisibleRangeChanged":
                    OnVisibleRangeChanged(VisibleRangeChangedArgs.FromJson(request.Parameters, request.Data));
                    break;
                default:
                    throw request.UnknownAction();
            }
            var answer = new Hashtable();
            answer["updateType"] = _update ? CallBackUpdateType.Full.ToString() : CallBackUpdateType.None.ToString();
            if (_update)
            {
                answer["busy"] = BusyDays();
                answer["cells"] = RenderCells();
            }
            return CallBackRequest.Answer(answer, null);
        }

        /// <summary>
        /// Sends the busy days and the customized cells with the answer.
        /// </summary>
        protected void Update()
        {
            _update = true;
        }

        /// <summary>
        /// The visible days that an event touches, in order.
        /// </summary>
        private List<string> BusyDays()
        {
            var days = new SortedSet<DateTime>();
            foreach (var e in _events)
            {
                for (var day = e.Start.Date; day < e.End || day == e.Start.Date; day = day.AddDays(1))
                {
                    if (day >= VisibleStart && day < VisibleEnd)
                    {
                        days.Add(day);
                    }
                }
            }
            var result = new List<string>();
            foreach (var day in days)
            {
                result.Add(day.ToString("s"));
            }
            return result;
        }

        /// <summary>
        /// The visible days whose cell OnBeforeCellRender changed; the others are left out.
        /// </summary>
        private List<Hashtable> RenderCells()
        {
            var result = new List<Hashtable>();
            for (var day = VisibleStart; day < VisibleEnd; day = day.AddDays(1))
            {
                var e = new BeforeCellRenderArgs();
                e.Start = day;
                e.End = day.AddDays(1);
                OnBeforeCellRender(e);
                if (!e.IsDirty)
                {
                    continue;
                }
                var cell = new Hashtable();
                cell["start"] = e.Start.ToString("s");
                CallBackRequest.Put(cell, "cssClass", e.CssClass);
                CallBackRequest.Put(cell, "html", e.InnerHTML);
                result.Add(cell);
            }
            return result;
        }

        private Recurrence.RecurrenceRule DoBeforeEventRecurrence(Event ev)
        {
            var e = new BeforeEventRecurrenceArgs(ev.Source, ev.Start, ev.End, ev.Id);
            OnBeforeEventRecurrence(e);
            return e.Rule;
        }

        protected virtual void OnTimeRangeSelected(TimeRangeSelectedArgs e) { }
        protected virtual void OnVisibleRangeChanged(VisibleRangeChangedArgs e) { }
        protected virtual void OnBeforeEventRecurrence(BeforeEventRecurrenceArgs e) { }
        protected virtual void OnBeforeCellRender(BeforeCellRenderArgs e) { }
    }
}
