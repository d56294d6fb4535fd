/*
 * Server side of a resource scheduler that answers the browser's callbacks. CallBack reads the
 * request, copies the view state from its header into the properties through LoadHeader, resets
 * the update level to None, and passes the action to one of the empty virtual handlers that a
 * subclass overrides. A handler typically loads data with EventsFromEnumerable and raises the
 * update level with Update. GetAnswer then builds a Hashtable whose size follows that level, from
 * the selections alone up to events, resources, time headers and cells. Each event, resource
 * header and cell goes through an OnBefore…Render hook, so a subclass can restyle it before it is
 * serialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Enums.Scheduler;
using DayPilot.Web.Mvc.Events.Scheduler;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The resource scheduler control: resources as rows, time from left to right. An
    /// application derives from it, overrides the handlers it needs and returns CallBack(this)
    /// from the controller action that the scheduler calls back.
    /// </summary>
    public class DayPilotScheduler
    {
        /// <summary>
        /// Reset to None at the start of every callback and raised only through Update, so a
        /// handler that never calls Update gets an answer with just the update type and the
        /// selections.
        /// </summary>
        private CallBackUpdateType _updateType;
        /// <summary>
        /// Replaced as a whole by EventsFromEnumerable; GetAnswer renders it only when the update
        /// level is EventsOnly or Full.
        /// </summary>
        private List<Event> _events = new List<Event>();
        /// <summary>
        /// Kept from the last mappings so that both event rendering and recurrence expansion see
        /// the same tag fields; it starts as an empty array rather than null.
        /// </summary>
        private string[] _tagFields = new string[0];

        public DateTime StartDate { get; set; }
        public int Days { get; set; }
        public TimeScale Scale { get; set; }
        public int CellDuration { get; set; }
        public int CellWidth { get; set; }
        public CellWidthSpec CellWidthSpec { get; set; }
        public GroupBy CellGroupBy { get; set; }
        /// <summary>
        /// When null or empty, TimeHeadersResolved falls back to a default pair of header rows.
        /// </summary>
        public TimeHeaderCollection TimeHeaders { get; set; }
        /// <summary>
        /// Read only when Scale is Manual and it holds at least one cell; its first and last items
        /// then set the visible range.
        /// </summary>
        public TimeCellCollection Timeline { get; set; }
        public Enums.Scheduler.ViewType ViewType { get; set; }
        public string HourNameBackColor { get; set; }
        public bool ShowNonBusiness { get; set; }
        public int BusinessBeginsHour { get; set; }
        public int BusinessEndsHour { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public WeekStarts WeekStarts { get; set; }
        /// <summary>
        /// A tree: RenderResources and RenderCells recurse into each resource's Children, and the
        /// row and resource actions also receive it when their arguments are parsed.
        /// </summary>
        public ResourceCollection Resources { get; set; }

        /// <summary>
        /// The events selected in the browser, as its header says; a handler may change them.
        /// </summary>
        public List<EventInfo> SelectedEvents { get; private set; }

        /// <summary>
        /// The rows selected in the browser, as its header says; a handler may change them.
        /// </summary>
        public List<RowInfo> SelectedRows { get; private set; }

        /// <summary>
        /// Defaults only; during a callback LoadHeader overwrites StartDate, Days, CellDuration,
        /// CellWidth and, when the header has them, Scale and CellWidthSpec.
        /// </summary>
        public DayPilotScheduler()
        {
            StartDate = DateTime.Today;
            Days = 1;
            Scale = TimeScale.CellDuration;
            CellDuration = 60;
            CellWidth = 40;
            CellWidthSpec = CellWidthSpec.Fixed;
            CellGroupBy = GroupBy.Day;
            ViewType = Enums.Scheduler.ViewType.Resources;
            ShowNonBusiness = true;
            BusinessBeginsHour = 9;
            BusinessEndsHour = 18;
            TimeFormat = TimeFormat.Auto;
            WeekStarts = WeekStarts.Auto;
            Resources = new ResourceCollection();
            SelectedEvents = new List<EventInfo>();
            SelectedRows = new List<RowInfo>();
        }

        /// <summary>
        /// Loads the events from the application's data items; recurring ones are expanded
        /// within the visible range, through OnBeforeEventRecurrence when no recurrence field is
        /// set.
        /// </summary>
        public void EventsFromEnumerable(IEnumerable items, EventFieldMappings mappings)
        {
            // A null TagFields becomes an empty array. The mappings object is read before items is
            // checked, so mappings must not be null even when items is.
            _tagFields = mappings.TagFields ?? new string[0];
            // VisibleStart and VisibleEnd are read at call time, so calling this from a handler,
            // after LoadHeader, expands recurrences over the range the browser is showing rather
            // than the constructor defaults.
            _events = items == null ? new List<Event>() : EventDataLoader.Load(items, mappings, DoBeforeEventRecurrence, ResolvedWeekStart, VisibleStart, VisibleEnd);
        }

        /// <summary>
        /// Handles the scheduler's callback: reads the request, takes the view state from its
        /// header, calls the handler of its action and answers with JSON.
        /// </summary>
        public ActionResult CallBack(Controller controller)
        {
            var request = CallBackRequest.Read(controller);
            // Runs before the handler so that StartDate, Days, the scale and the selections
            // already hold the browser's values when the handler reads them.
            LoadHeader(request);
            // Reset after the header is read, so an Update call can only come from the handler run
            // for this request.
            _updateType = CallBackUpdateType.None;
            var p = request.Parameters;
            var d = request.Data;
            // Only the EventBubble action fills this; every other action passes null to Answer.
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
                    var bubble = EventBubbleArgs.FromJson(p, d);
                    OnEventBubble(bubble);
                    bubbleHtml = bubble.BubbleHtml;
                    break;
                case "EventSelect":
                    OnEventSelect(EventSelectArgs.FromJson(p, d));
                    break;
                case "EventEdit":
                    OnEventEdit(EventEditArgs.FromJson(p, d));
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
                case "TimeRangeDoubleClick":
                    OnTimeRangeDoubleClick(TimeRangeDoubleClickArgs.FromJson(p, d));
                    break;
                case "TimeRangeMenuClick":
                    OnTimeRangeMenuClick(TimeRangeMenuClickArgs.FromJson(p, d));
                    break;
                case "RowClick":
                    // The row and resource actions get Resources as well, unlike the event and
                    // time range actions.
                    OnRowClick(RowClickArgs.FromJson(p, d, Resources));
                    break;
                case "RowDoubleClick":
                    OnRowDoubleClick(RowDoubleClickArgs.FromJson(p, d, Resources));
                    break;
                case "RowEdit":
                    OnRowEdit(RowEditArgs.FromJson(p, d, Resources));
                    break;
                case "RowMenuClick":
                    OnRowMenuClick(RowMenuClickArgs.FromJson(p, d, Resources));
                    break;
                case "RowMove":
                    OnRowMove(RowMoveArgs.FromJson(p, d, Resources));
                    break;
                case "RowSelect":
                    OnRowSelect(RowSelectArgs.FromJson(p, d, Resources));
                    break;
                case "RowCreate":
                    OnRowCreate(RowCreateArgs.FromJson(p, d, Resources));
                    break;
                case "ResourceHeaderMenuClick":
                    OnResourceHeaderMenuClick(ResourceHeaderMenuClickArgs.FromJson(p, d, Resources));
                    break;
                case "ResourceExpand":
                    OnResourceExpand(ResourceExpandArgs.FromJson(p, d, Resources));
                    break;
                case "ResourceCollapse":
                    OnResourceCollapse(ResourceCollapseArgs.FromJson(p, d, Resources));
                    break;
                case "LoadNode":
                    OnLoadNode(LoadNodeArgs.FromJson(p, d, Resources));
                    break;
                case "LinkCreate":
                    OnLinkCreate(LinkCreateArgs.FromJson(p, d));
                    break;
                default:
                    // An unknown action ends the callback with the exception that UnknownAction
                    // returns, so no answer is built.
                    throw request.UnknownAction();
            }
            return CallBackRequest.Answer(GetAnswer(), bubbleHtml);
        }

        /// <summary>
        /// Sends the events, resources and the rest of the scheduler with the answer.
        /// </summary>
        protected void Update()
        {
            // Full is the highest level and includes everything EventsOnly sends.
            Update(CallBackUpdateType.Full);
        }

        /// <summary>
        /// EventsOnly sends the events; Full also sends the start date, days, resources, timeline,
        /// time headers and cells.
        /// </summary>
        protected void Update(CallBackUpdateType updateType)
        {
            // The last call wins: a handler that calls Update() and then
            // Update(CallBackUpdateType.EventsOnly) ends with EventsOnly.
            _updateType = updateType;
        }

        private void LoadHeader(CallBackRequest request)
        {
            // Each value passes the current property as the fallback, so a header without that key
            // leaves the property as it was.
            StartDate = request.HeaderDate("startDate", StartDate);
            Days = request.HeaderInt("days", Days);
            CellDuration = request.HeaderInt("cellDuration", CellDuration);
            CellWidth = request.HeaderInt("cellWidth", CellWidth);
            // Scale and CellWidthSpec are replaced only when their key is present; the header
            // value is cast to string before parsing.
            if (request.Has("scale"))
            {
                Scale = TimeScaleParser.Parse((string)request.Header["scale"]);
            }
            if (request.Has("cellWidthSpec"))
            {
                CellWidthSpec = CellWidthSpecParser.Parse((string)request.Header["cellWidthSpec"]);
            }
            // Unlike the values above, the selections are replaced on every callback from whatever
            // the header holds under these keys.
            SelectedEvents = EventInfo.ListFromJson(request.Header["selected"]);
            SelectedRows = RowInfo.ListFromJson(this, request.Header["selectedRows"]);
        }

        /// <summary>
        /// Builds the answer in three levels. Example: after Update(EventsOnly) the answer holds
        /// updateType, selected, selectedRows and events; after Update() it also holds resources,
        /// startDate, days, the time header data and cells.
        /// </summary>
        private Hashtable GetAnswer()
        {
            var answer = new Hashtable();
            answer["updateType"] = _updateType.ToString();
            // The selections are always sent back, so changes a handler makes to SelectedEvents or
            // SelectedRows reach the browser even when the update level is None.
            answer["selected"] = SelectedEvents.ConvertAll(e => e.ToJson());
            answer["selectedRows"] = SelectedRows.ConvertAll(r => r.ToJson());
            if (_updateType == CallBackUpdateType.None)
            {
                return answer;
            }
            // OnBeforeEventRender runs once for each loaded event, and only when the level is
            // above None.
            answer["events"] = _events.ConvertAll(RenderEvent);
            if (_updateType == CallBackUpdateType.EventsOnly)
            {
                return answer;
            }
            answer["resources"] = RenderResources(Resources);
            // The "s" format is the sortable ISO 8601 pattern, without time zone or fraction of a
            // second.
            answer["startDate"] = StartDate.ToString("s");
            answer["days"] = Days;
            var builder = new TimeHeaderBuilder(new SchedulerTimeHeaderParent(this));
            // AddTo writes the time header data into the answer and returns the timeline that the
            // cells are then rendered against.
            var timeline = builder.AddTo(answer);
            var cells = new List<Hashtable>();
            // Walks the resource tree depth first and fills one flat list for all rows.
            RenderCells(Resources, timeline, builder, cells);
            answer["cells"] = cells;
            return answer;
        }

        /// <summary>
        /// The Hashtable is built from the arguments after the handler has run, not from ev, so
        /// whatever OnBeforeEventRender changes is what the browser receives.
        /// </summary>
        private Hashtable RenderEvent(Event ev)
        {
            var e = new BeforeEventRenderArgs(ev, _tagFields);
            OnBeforeEventRender(e);
            var h = new Hashtable();
            h["id"] = e.Id;
            h["text"] = e.Text;
            h["start"] = e.Start.ToString("s");
            h["end"] = e.End.ToString("s");
            h["resource"] = e.Resource;
            CallBackRequest.Put(h, "recurrentMasterId", e.RecurrentMasterId);
            // The tag key is added only when the arguments hold a Tag.
            if (e.Tag != null)
            {
                h["tag"] = e.Tag.ToJson();
            }
            CallBackRequest.Put(h, "html", e.Html);
            CallBackRequest.Put(h, "toolTip", e.ToolTip);
            CallBackRequest.Put(h, "backColor", e.BackgroundColor);
            CallBackRequest.Put(h, "backImage", e.BackgroundImage);
            CallBackRequest.Put(h, "backRepeat", e.BackgroundRepeat);
            CallBackRequest.Put(h, "borderColor", e.BorderColor);
            CallBackRequest.Put(h, "fontColor", e.FontColor);
            CallBackRequest.Put(h, "barColor", e.DurationBarColor);
            CallBackRequest.Put(h, "barImageUrl", e.DurationBarImageUrl);
            CallBackRequest.Put(h, "cssClass", e.CssClass);
            CallBackRequest.Put(h, "bubbleHtml", e.BubbleHtml);
            CallBackRequest.Put(h, "contextMenu", e.ContextMenuClientName);
            CallBackRequest.Put(h, "container", e.Container);
            CallBackRequest.Put(h, "line", e.Line);
            CallBackRequest.Put(h, "areas", e.Areas.GetList());
            // A PercentComplete of zero sends no key, so zero and an unset value look the same in
            // the answer.
            if (e.PercentComplete != 0)
            {
                h["complete"] = e.PercentComplete;
            }
            // Only the switched-off interactions are sent; the browser takes the rest as enabled.
            if (!e.EventClickEnabled)
            {
                h["clickDisabled"] = true;
            }
            if (!e.EventDoubleClickEnabled)
            {
                h["doubleClickDisabled"] = true;
            }
            if (!e.EventRightClickEnabled)
            {
                h["rightClickDisabled"] = true;
            }
            if (!e.EventDeleteEnabled)
            {
                h["deleteDisabled"] = true;
            }
            if (!e.EventResizeEnabled)
            {
                h["resizeDisabled"] = true;
            }
            if (!e.EventMoveEnabled)
            {
                h["moveDisabled"] = true;
            }
            // Vertical and horizontal moving have their own keys, apart from moveDisabled.
            if (!e.EventMoveVerticalEnabled)
            {
                h["moveVDisabled"] = true;
            }
            if (!e.EventMoveHorizontalEnabled)
            {
                h["moveHDisabled"] = true;
            }
            if (!e.DurationBarVisible)
            {
                h["barHidden"] = true;
            }
            // The reverse of the flags above: this key is sent only when DedicatedLine is true.
            if (e.DedicatedLine)
            {
                h["dedicatedLine"] = true;
            }
            return h;
        }

        /// <summary>
        /// Recurses into Children, so the answer keeps the resource tree's nesting and
        /// OnBeforeResHeaderRender runs once for every node.
        /// </summary>
        private List<Hashtable> RenderResources(ResourceCollection resources)
        {
            var result = new List<Hashtable>();
            foreach (Resource r in resources)
            {
                var e = new BeforeResHeaderRenderArgs();
                e.Id = r.Id;
                e.Name = r.Name;
                e.Start = StartDate;
                e.DataItem = new DataItemWrapper(r.DataItem);
                e.Tags = r.Tags;
                // A new list, so a handler that adds or removes columns in e.Columns does not
                // change r.Columns.
                e.Columns = new List<ResourceColumn>(r.Columns);
                // Html starts as the resource name; a handler that leaves it alone sends the name
                // as the header's html.
                e.Html = r.Name;
                OnBeforeResHeaderRender(e);
                var h = new Hashtable();
                h["id"] = e.Id;
                h["name"] = e.Name;
                CallBackRequest.Put(h, "html", e.Html);
                CallBackRequest.Put(h, "toolTip", e.ToolTip);
                CallBackRequest.Put(h, "backColor", e.BackgroundColor);
                CallBackRequest.Put(h, "cssClass", e.CssClass);
                CallBackRequest.Put(h, "minHeight", e.MinHeight);
                CallBackRequest.Put(h, "marginBottom", e.MarginBottom);
                CallBackRequest.Put(h, "eventHeight", e.EventHeight);
                CallBackRequest.Put(h, "areas", e.Areas.GetList());
                CallBackRequest.Put(h, "tags", e.Tags == null ? null : e.Tags.ToJson());
                // Each column sends only its html, and the key is left out when there are no
                // columns.
                if (e.Columns.Count > 0)
                {
                    h["columns"] = e.Columns.ConvertAll(c => new Hashtable { { "html", c.Html } });
                }
                if (!e.MoveEnabled)
                {
                    h["moveDisabled"] = true;
                }
                // A leaf resource sends neither expanded nor children; only resources with
                // children carry their expanded state.
                if (r.Children.Count > 0)
                {
                    h["expanded"] = r.Expanded;
                    h["children"] = RenderResources(r.Children);
                }
                result.Add(h);
            }
            return result;
        }

        /// <summary>
        /// Adds the cells of each row that OnBeforeCellRender changed.
        /// </summary>
        private void RenderCells(ResourceCollection resources, TimeCellCollection timeline, TimeHeaderBuilder builder, List<Hashtable> cells)
        {
            // The area value of an empty collection, compared below to tell whether a handler
            // added areas to a cell.
            var noAreas = new AreaCollection().GetHash();
            foreach (Resource r in resources)
            {
                foreach (TimeCell cell in timeline)
                {
                    var e = new BeforeCellRenderArgs(cell.Start, cell.End, r.Id);
                    // The business flag is computed first and kept in business so that the check
                    // below can tell whether the handler changed it.
                    bool business = builder.IsBusiness(cell.Start, cell.End);
                    e.IsBusiness = business;
                    OnBeforeCellRender(e);
                    // Cells the handler left at their defaults are skipped. Example: three
                    // resources and a 24-cell timeline give 72 handler calls; if the handler sets
                    // CssClass on two cells, the list holds two entries.
                    if (e.BackgroundColorEquals(null) && e.IsBusiness == business && e.InnerHtml == null && e.CssClass == null && e.BackgroundImage == null && e.BackgroundRepeat == null && !e.Disabled && e.Areas.GetHash() == noAreas)
                    {
                        continue;
                    }
                    var h = new Hashtable();
                    h["start"] = e.Start.ToString("s");
                    h["end"] = e.End.ToString("s");
                    h["resource"] = e.ResourceId;
                    h["business"] = e.IsBusiness;
                    CallBackRequest.Put(h, "backColor", e.BackgroundColor);
                    CallBackRequest.Put(h, "html", e.InnerHtml);
                    CallBackRequest.Put(h, "cssClass", e.CssClass);
                    CallBackRequest.Put(h, "backImage", e.BackgroundImage);
                    CallBackRequest.Put(h, "backRepeat", e.BackgroundRepeat);
                    CallBackRequest.Put(h, "areas", e.Areas.GetList());
                    if (e.Disabled)
                    {
                        h["disabled"] = true;
                    }
                    cells.Add(h);
                }
                // Child rows come after their parent's cells; the recursion covers every child
                // whether or not its parent is expanded.
                RenderCells(r.Children, timeline, builder, cells);
            }
        }

        /// <summary>
        /// Handed to EventDataLoader as the callback for events without a recurrence field; it
        /// returns whatever Rule the handler left in the arguments.
        /// </summary>
        private Recurrence.RecurrenceRule DoBeforeEventRecurrence(Event ev)
        {
            var e = new BeforeEventRecurrenceArgs(ev, _tagFields);
            OnBeforeEventRecurrence(e);
            return e.Rule;
        }

        /// <summary>
        /// Days after StartDate, or the end of the last Timeline cell for the Manual scale.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // A Manual scale with an empty or null Timeline falls back to StartDate plus Days.
                // Example: StartDate at midnight with Days 7 ends at midnight seven days later.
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
                // Takes the first Timeline cell as the start and EndDate takes the last as the
                // end, so a Manual Timeline is read in time order.
                if (Scale == TimeScale.Manual && Timeline != null && Timeline.Count > 0)
                {
                    return Timeline[0].Start;
                }
                return StartDate;
            }
        }

        /// <summary>
        /// The same value as EndDate, so events are loaded up to the end of the shown range.
        /// </summary>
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
                // Example of the default: with CellGroupBy set to Day, the top row groups the
                // cells by day and the bottom row shows one header per cell.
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
                // Auto reads the culture of the current thread at the time of the call; other
                // values are cast straight to DayOfWeek, so they are read by their numbers.
                if (WeekStarts == WeekStarts.Auto)
                {
                    return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                }
                return (DayOfWeek)WeekStarts;
            }
        }

        /// <summary>
        /// Both this and Calendar follow the culture of the thread that reads them, like
        /// ResolvedWeekStart.
        /// </summary>
        internal DateTimeFormatInfo DateTimeFormatInfo
        {
            get { return Thread.CurrentThread.CurrentCulture.DateTimeFormat; }
        }

        internal Calendar Calendar
        {
            get { return Thread.CurrentThread.CurrentCulture.Calendar; }
        }

        /// <summary>
        /// This and DoIncludeCell let other code in the assembly raise the protected handlers.
        /// </summary>
        internal void DoBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs ea)
        {
            OnBeforeTimeHeaderRender(ea);
        }

        internal void DoIncludeCell(IncludeCellArgs ea)
        {
            OnIncludeCell(ea);
        }

        /// <summary>
        /// The handlers do nothing by default; an override has to call Update for its changes to be
        /// sent back.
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
        protected virtual void OnEventEdit(EventEditArgs e) { }
        protected virtual void OnEventDelete(EventDeleteArgs e) { }
        protected virtual void OnEventMove(EventMoveArgs e) { }
        protected virtual void OnEventResize(EventResizeArgs e) { }
        protected virtual void OnTimeRangeDoubleClick(TimeRangeDoubleClickArgs e) { }
        protected virtual void OnTimeRangeMenuClick(TimeRangeMenuClickArgs e) { }
        protected virtual void OnRowClick(RowClickArgs e) { }
        protected virtual void OnRowDoubleClick(RowDoubleClickArgs e) { }
        protected virtual void OnRowEdit(RowEditArgs e) { }
        protected virtual void OnRowMenuClick(RowMenuClickArgs e) { }
        protected virtual void OnRowMove(RowMoveArgs e) { }
        protected virtual void OnRowSelect(RowSelectArgs e) { }
        protected virtual void OnRowCreate(RowCreateArgs e) { }
        protected virtual void OnResourceHeaderMenuClick(ResourceHeaderMenuClickArgs e) { }
        protected virtual void OnResourceExpand(ResourceExpandArgs e) { }
        protected virtual void OnResourceCollapse(ResourceCollapseArgs e) { }
        protected virtual void OnLoadNode(LoadNodeArgs e) { }
        protected virtual void OnLinkCreate(LinkCreateArgs e) { }
        protected virtual void OnBeforeEventRecurrence(BeforeEventRecurrenceArgs e) { }
        protected virtual void OnBeforeEventRender(BeforeEventRenderArgs e) { }
        protected virtual void OnBeforeResHeaderRender(BeforeResHeaderRenderArgs e) { }
        protected virtual void OnBeforeCellRender(BeforeCellRenderArgs e) { }
        protected virtual void OnBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs e) { }
        protected virtual void OnIncludeCell(IncludeCellArgs e) { }
    }
}
