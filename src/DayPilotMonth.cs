/*
 * Serves the month view's callbacks and builds its JSON answers. EventsFromEnumerable loads the
 * application's events into _events and keeps the tag fields that the bubble, render and
 * recurrence args later use. CallBack takes the start date from the request header and runs the
 * overridable handler for the action. Depending on the type that handler set through Update,
 * GetAnswer sends nothing, the events, or the events with day cells and weekday headers. The cells
 * and headers cover the visible range that MonthExporter computes, and each item passes through an
 * overridable hook before it is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Month;
using DayPilot.Web.Mvc.Export;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The month view control. An application derives from it, overrides the handlers it needs
    /// and returns CallBack(this) from the controller action that the month view calls back.
    /// </summary>
    public class DayPilotMonth : DayPilotMonthConfig
    {
        /// <summary>
        /// Set to None at the start of each callback; it stays None unless a handler calls Update.
        /// </summary>
        private CallBackUpdateType _updateType;
        /// <summary>
        /// Empty until EventsFromEnumerable runs, so an Update before any loading sends an empty
        /// event list.
        /// </summary>
        private List<Event> _events = new List<Event>();
        /// <summary>
        /// Holds the tag field names from the mappings, or an empty array when the mappings give
        /// none, so the args built from it never get null.
        /// </summary>
        private string[] _tagFields = new string[0];

        /// <summary>
        /// The first day shown, as in the image export.
        /// </summary>
        public DateTime VisibleStart
        {
            // A new MonthExporter is built on every read instead of being cached, so the range is
            // recomputed from the settings as they are at that moment.
            get { return new MonthExporter(this).VisibleStart; }
        }

        /// <summary>
        /// The day after the last day shown, as in the image export.
        /// </summary>
        public DateTime VisibleEnd
        {
            get { return new MonthExporter(this).VisibleEnd; }
        }

        /// <summary>
        /// Loads the events from the application's data items; recurring ones are expanded
        /// within the visible range, through OnBeforeEventRecurrence when no recurrence field is
        /// set.
        /// </summary>
        public void EventsFromEnumerable(IEnumerable items, EventFieldMappings mappings)
        {
            // The tag fields are stored before loading because DoBeforeEventRecurrence, which the
            // loader calls back, builds its args from them.
            _tagFields = mappings.TagFields ?? new string[0];
            // Loading uses the visible range of the current settings, so recurring events are
            // expanded for the month set at the time of the call. A null items gives an empty
            // list.
            _events = items == null ? new List<Event>() : EventDataLoader.Load(items, mappings, DoBeforeEventRecurrence, ResolvedWeekStart, VisibleStart, VisibleEnd);
        }

        /// <summary>
        /// Handles the month view's callback: reads the request, takes the start date from its
        /// header, calls the handler of its action and answers with JSON.
        /// </summary>
        public ActionResult CallBack(Controller controller)
        {
            var request = CallBackRequest.Read(controller);
            // Only the start date is taken from the header, and it is taken before the handler, so
            // events loaded in the handler use the client's month.
            StartDate = request.HeaderDate("startDate", StartDate);
            _updateType = CallBackUpdateType.None;
            var p = request.Parameters;
            var d = request.Data;
            string bubbleHtml = null;
            switch (request.Action)
            {
                case "Init":
                    OnInit(new InitArgs());
                    break;
                case "Command":
                    OnCommand(CommandArgs.FromJson(p, d));
                    break;
                case "Notify":
                    OnNotify(NotifyArgs.FromJson(p, d));
                    break;
                case "EventClick":
                    OnEventClick(EventClickArgs.FromJson(p, d));
                    break;
                case "EventDoubleClick":
                    OnEventDoubleClick(EventDoubleClickArgs.FromJson(p, d));
                    break;
                case "EventRightClick":
                    OnEventRightClick(EventRightClickArgs.FromJson(p, d));
                    break;
                case "EventMenuClick":
                    OnEventMenuClick(EventMenuClickArgs.FromJson(p, d));
                    break;
                case "EventBubble":
                    // Only the bubble args get the tag fields, and only this action fills
                    // bubbleHtml.
                    var bubble = EventBubbleArgs.FromJson(p, _tagFields, d);
                    OnEventBubble(bubble);
                    bubbleHtml = bubble.BubbleHtml;
                    break;
                case "EventSelect":
                    OnEventSelect(EventSelectArgs.FromJson(p, d));
                    break;
                case "EventDelete":
                    OnEventDelete(EventDeleteArgs.FromJson(p, d));
                    break;
                case "EventMove":
                    OnEventMove(EventMoveArgs.FromJson(p, d));
                    break;
                case "EventResize":
                    OnEventResize(EventResizeArgs.FromJson(p, d));
                    break;
                case "HeaderClick":
                    OnHeaderClick(HeaderClickArgs.FromJson(p, d));
                    break;
                case "TimeRangeSelected":
                    OnTimeRangeSelected(TimeRangeSelectedArgs.FromJson(p, d));
                    break;
                case "TimeRangeDoubleClick":
                    OnTimeRangeDoubleClick(TimeRangeDoubleClickArgs.FromJson(p, d));
                    break;
                default:
                    throw request.UnknownAction();
            }
            return CallBackRequest.Answer(GetAnswer(), bubbleHtml);
        }

        /// <summary>
        /// Sends the events, the day cells and the headers with the answer.
        /// </summary>
        protected void Update()
        {
            Update(CallBackUpdateType.Full);
        }

        /// <summary>
        /// EventsOnly sends the events; Full also sends the start date, the day cells and the
        /// headers.
        /// </summary>
        protected void Update(CallBackUpdateType updateType)
        {
            // Only the last call made during the handler counts.
            _updateType = updateType;
        }

        private Hashtable GetAnswer()
        {
            var answer = new Hashtable();
            answer["updateType"] = _updateType.ToString();
            if (_updateType == CallBackUpdateType.None)
            {
                return answer;
            }
            // Each event passes through RenderEvent, and so through OnBeforeEventRender, on every
            // answer other than None.
            answer["events"] = _events.ConvertAll(RenderEvent);
            if (_updateType == CallBackUpdateType.EventsOnly)
            {
                return answer;
            }
            answer["startDate"] = StartDate.ToString("s");
            answer["cells"] = RenderCells();
            answer["headers"] = RenderHeaders();
            return answer;
        }

        private Hashtable RenderEvent(Event ev)
        {
            // Everything sent is read back from the args after the hook, so any change the hook
            // makes ends up in the answer.
            var e = new BeforeEventRenderArgs(ev, _tagFields);
            OnBeforeEventRender(e);
            var h = new Hashtable();
            h["id"] = e.Id;
            h["text"] = e.Text;
            h["start"] = e.Start.ToString("s");
            h["end"] = e.End.ToString("s");
            // Put carries the optional keys, while id, text, start and end are always written
            // directly.
            CallBackRequest.Put(h, "recurrentMasterId", e.RecurrentMasterId);
            if (e.Tag != null)
            {
                h["tag"] = e.Tag.ToJson();
            }
            CallBackRequest.Put(h, "html", e.Html);
            CallBackRequest.Put(h, "toolTip", e.ToolTip);
            CallBackRequest.Put(h, "backColor", e.BackgroundColor);
            CallBackRequest.Put(h, "cssClass", e.CssClass);
            CallBackRequest.Put(h, "bubbleHtml", e.BubbleHtml);
            CallBackRequest.Put(h, "contextMenu", e.ContextMenuClientName);
            CallBackRequest.Put(h, "barColor", e.EventBarColor);
            CallBackRequest.Put(h, "areas", e.Areas.GetList());
            // barHidden is sent only when the bar is hidden; a visible bar adds no key.
            if (!e.EventBarVisible)
            {
                h["barHidden"] = true;
            }
            return h;
        }

        private List<Hashtable> RenderCells()
        {
            var result = new List<Hashtable>();
            var end = VisibleEnd;
            // The end is exclusive, so the loop covers each day from VisibleStart to the day
            // before VisibleEnd. A 42-day range gives 42 cells, or fewer when weekends are hidden.
            for (var d = VisibleStart; d < end; d = d.AddDays(1))
            {
                // A hidden weekend day produces no cell at all, so the list then has fewer entries
                // than the range has days.
                if (!ShowWeekend && IsWeekend(d))
                {
                    continue;
                }
                var e = new BeforeCellRenderArgs();
                e.Start = d;
                e.End = d.AddDays(1);
                // Weekdays start as business days and weekend days start as non-business; the hook
                // can change this.
                e.IsBusiness = !IsWeekend(d);
                // The first day of a month shows the month name and the day, as "<month name> 1";
                // any other day shows only its number, as "15".
                e.HeaderHtml = d.Day == 1 ? String.Format("{0} {1}", Utils.Year.GetMonthName(d.Month), d.Day) : d.Day.ToString();
                OnBeforeCellRender(e);
                var cell = new Hashtable();
                cell["start"] = e.Start.ToString("s");
                cell["business"] = e.IsBusiness;
                cell["headerHtml"] = e.HeaderHtml;
                CallBackRequest.Put(cell, "backColor", e.BackgroundColor);
                CallBackRequest.Put(cell, "headerBackColor", e.HeaderBackColor);
                CallBackRequest.Put(cell, "cssClass", e.CssClass);
                CallBackRequest.Put(cell, "html", e.InnerHtml);
                CallBackRequest.Put(cell, "backImage", e.BackgroundImage);
                CallBackRequest.Put(cell, "backRepeat", e.BackgroundRepeat);
                result.Add(cell);
            }
            return result;
        }

        private List<Hashtable> RenderHeaders()
        {
            var result = new List<Hashtable>();
            var start = VisibleStart;
            // Seven days from VisibleStart give one header per weekday, in the grid's starting
            // order, minus the weekend days when ShowWeekend is off.
            for (int i = 0; i < 7; i++)
            {
                var d = start.AddDays(i);
                if (!ShowWeekend && IsWeekend(d))
                {
                    continue;
                }
                var e = new BeforeHeaderRenderArgs();
                e.DayOfWeek = d.DayOfWeek;
                // Day names come from the current thread's culture.
                e.Html = Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetDayName(d.DayOfWeek);
                OnBeforeHeaderRender(e);
                var header = new Hashtable();
                // Sent as the DayOfWeek number, where 0 is Sunday.
                header["dayOfWeek"] = (int)e.DayOfWeek;
                header["html"] = e.Html;
                CallBackRequest.Put(header, "backColor", e.BackgroundColor);
                result.Add(header);
            }
            return result;
        }

        /// <summary>
        /// Passed to the loader as the recurrence callback; it returns whatever rule the hook left
        /// in the args.
        /// </summary>
        private Recurrence.RecurrenceRule DoBeforeEventRecurrence(Event ev)
        {
            var e = new BeforeEventRecurrenceArgs(ev, _tagFields);
            OnBeforeEventRecurrence(e);
            return e.Rule;
        }

        /// <summary>
        /// The default handlers do nothing; an override that does not call Update gets an answer
        /// holding only the update type.
        /// </summary>
        protected virtual void OnInit(InitArgs e) { }
        protected virtual void OnCommand(CommandArgs e) { }
        protected virtual void OnNotify(NotifyArgs e) { }
        protected virtual void OnEventClick(EventClickArgs e) { }
        protected virtual void OnEventDoubleClick(EventDoubleClickArgs e) { }
        protected virtual void OnEventRightClick(EventRightClickArgs e) { }
        protected virtual void OnEventMenuClick(EventMenuClickArgs e) { }
        protected virtual void OnEventBubble(EventBubbleArgs e) { }
        protected virtual void OnEventSelect(EventSelectArgs e) { }
        protected virtual void OnEventDelete(EventDeleteArgs e) { }
        protected virtual void OnEventMove(EventMoveArgs e) { }
        protected virtual void OnEventResize(EventResizeArgs e) { }
        protected virtual void OnHeaderClick(HeaderClickArgs e) { }
        protected virtual void OnTimeRangeSelected(TimeRangeSelectedArgs e) { }
        protected virtual void OnTimeRangeDoubleClick(TimeRangeDoubleClickArgs e) { }
        protected virtual void OnBeforeEventRecurrence(BeforeEventRecurrenceArgs e) { }
        protected virtual void OnBeforeEventRender(BeforeEventRenderArgs e) { }
        protected virtual void OnBeforeCellRender(BeforeCellRenderArgs e) { }
        protected virtual void OnBeforeHeaderRender(BeforeHeaderRenderArgs e) { }
    }
}
