/*
 * Serves the Gantt chart's callbacks. CallBack reads the request, copies the view state from its
 * header onto the inherited settings and runs the overridable handler that matches the action. A
 * handler asks for a refresh by calling Update, which only records an update type. GetAnswer then
 * sizes the JSON by that type: the type alone, or tasks and links, or those plus the timeline,
 * time headers, columns, separators and cells. Tasks, cells and time headers each pass through an
 * overridable hook, so a subclass can change them before they are sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Events.Gantt;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The Gantt chart control. An application derives from it, overrides the handlers it needs
    /// and returns CallBack(this) from the controller action that the chart calls back.
    /// </summary>
    public class DayPilotGantt : DayPilotGanttConfig
    {
        /// <summary>
        /// Reset to None at the start of each callback, so a handler that never calls Update gets
        /// an answer holding only the update type.
        /// </summary>
        private CallBackUpdateType _updateType;

        /// <summary>
        /// The end of the chart: Days after StartDate, or the end of the last Timeline cell for
        /// the Manual scale.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // With the Manual scale and a nonempty Timeline, the end comes from the last cell,
                // so that cell has to be the latest one. Otherwise the end is exclusive: Days = 30
                // gives the midnight 30 days after StartDate.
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
                // Mirrors EndDate: for the Manual scale the range starts at the first Timeline
                // cell, which may differ from StartDate.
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
            // The cast reads the returned number as a DayOfWeek, where 0 is Sunday and 6 is
            // Saturday.
            get { return (DayOfWeek)WeekStartsJavaScript(); }
        }

        internal DateTimeFormatInfo DateTimeFormatInfo
        {
            // Read from the current thread's culture on each access and never stored, so it
            // follows the culture of the request being served.
            get { return Thread.CurrentThread.CurrentCulture.DateTimeFormat; }
        }

        internal Calendar Calendar
        {
            get { return Thread.CurrentThread.CurrentCulture.Calendar; }
        }

        /// <summary>
        /// Handles the chart's callback: reads the request, takes the view state from its header,
        /// calls the handler of its action and answers with JSON.
        /// </summary>
        public ActionResult CallBack(Controller controller)
        {
            // The header is loaded before any handler runs, so handlers and the answer see the
            // client's start date, days, scale and cell settings rather than the constructor
            // defaults.
            var request = CallBackRequest.Read(controller);
            LoadHeader(request);
            _updateType = CallBackUpdateType.None;
            var p = request.Parameters;
            var d = request.Data;
            // Only the TaskBubble action fills this; for every other action it stays null when
            // passed to Answer.
            string bubbleHtml = null;
            switch (request.Action)
            {
                case "Init":
                    OnInit(new InitArgs());
                    break;
                case "Command":
                    OnCommand(CommandArgs.FromJson(p, d));
                    break;
                case "TaskClick":
                    OnTaskClick(TaskClickArgs.FromJson(p, d));
                    break;
                case "TaskDoubleClick":
                    OnTaskDoubleClick(TaskDoubleClickArgs.FromJson(p, d));
                    break;
                case "TaskRightClick":
                    OnTaskRightClick(TaskRightClickArgs.FromJson(p, d));
                    break;
                case "TaskMenuClick":
                    OnTaskMenuClick(TaskMenuClickArgs.FromJson(p, d));
                    break;
                case "TaskBubble":
                    var bubble = TaskBubbleArgs.FromJson(p, d);
                    OnTaskBubble(bubble);
                    bubbleHtml = bubble.BubbleHtml;
                    break;
                case "TaskMove":
                    OnTaskMove(TaskMoveArgs.FromJson(p, d));
                    break;
                case "TaskResize":
                    OnTaskResize(TaskResizeArgs.FromJson(p, d));
                    break;
                case "TaskDelete":
                    OnTaskDelete(TaskDeleteArgs.FromJson(p, d));
                    break;
                case "RowClick":
                    // Row actions are parsed with Tasks as well, unlike task actions. Tasks here
                    // is whatever the application assigned before calling CallBack.
                    OnRowClick(RowClickArgs.FromJson(p, d, Tasks));
                    break;
                case "RowDoubleClick":
                    OnRowDoubleClick(RowDoubleClickArgs.FromJson(p, d, Tasks));
                    break;
                case "RowEdit":
                    OnRowEdit(RowEditArgs.FromJson(p, d, Tasks));
                    break;
                case "RowMenuClick":
                    OnRowMenuClick(RowMenuClickArgs.FromJson(p, d, Tasks));
                    break;
                case "RowMove":
                    OnRowMove(RowMoveArgs.FromJson(p, d, Tasks));
                    break;
                case "RowSelect":
                    OnRowSelect(RowSelectArgs.FromJson(p, d, Tasks));
                    break;
                case "RowCreate":
                    OnRowCreate(RowCreateArgs.FromJson(p, d));
                    break;
                case "LinkCreate":
                    OnLinkCreate(LinkCreateArgs.FromJson(p, d));
                    break;
                case "LinkMenuClick":
                    OnLinkMenuClick(LinkMenuClickArgs.FromJson(p, d));
                    break;
                default:
                    // An action name not listed above throws the exception that UnknownAction
                    // returns, and no answer is sent.
                    throw request.UnknownAction();
            }
            return CallBackRequest.Answer(GetAnswer(), bubbleHtml);
        }

        /// <summary>
        /// Sends the tasks, links and the rest of the chart with the answer.
        /// </summary>
        protected void Update()
        {
            Update(CallBackUpdateType.Full);
        }

        /// <summary>
        /// EventsOnly sends the tasks and links; Full also sends the start date, days, timeline,
        /// time headers, columns, separators and cells.
        /// </summary>
        protected void Update(CallBackUpdateType updateType)
        {
            // Only the last call made during the handler counts: an Update(EventsOnly) after an
            // Update() turns the answer back into events only.
            _updateType = updateType;
        }

        private void LoadHeader(CallBackRequest request)
        {
            // The current setting is passed as the fallback for each value the header may lack.
            StartDate = request.HeaderDate("startDate", StartDate);
            Days = request.HeaderInt("days", Days);
            CellDuration = request.HeaderInt("cellDuration", CellDuration);
            CellWidth = request.HeaderInt("cellWidth", CellWidth);
            // The enum settings change only when the header carries their key; each parser gets
            // the raw string.
            if (request.Has("scale"))
            {
                Scale = TimeScaleParser.Parse((string)request.Header["scale"]);
            }
            if (request.Has("cellWidthSpec"))
            {
                CellWidthSpec = CellWidthSpecParser.Parse((string)request.Header["cellWidthSpec"]);
            }
            if (request.Has("taskGroupMode"))
            {
                TaskGroupMode = TaskGroupModeParser.Parse((string)request.Header["taskGroupMode"]);
            }
        }

        private Hashtable GetAnswer()
        {
            var answer = new Hashtable();
            // The type is written first, and for None it is the only key.
            answer["updateType"] = _updateType.ToString();
            if (_updateType == CallBackUpdateType.None)
            {
                return answer;
            }
            // A null Tasks is sent as null, which is different from an empty task list.
            answer["tasks"] = Tasks == null ? null : RenderTasks(Tasks);
            answer["links"] = LinksJson();
            if (_updateType == CallBackUpdateType.EventsOnly)
            {
                return answer;
            }
            answer["startDate"] = StartDate.ToString("s");
            answer["days"] = Days;
            // The builder writes the time header rows into the answer and returns the timeline
            // cells. The same builder then decides each cell's business state in RenderCells.
            var builder = new TimeHeaderBuilder(new GanttTimeHeaderParent(this));
            var timeline = builder.AddTo(answer);
            answer["columns"] = ColumnsJson();
            answer["separators"] = SeparatorsJson();
            // The cells key is always present in a Full answer; it is empty when Tasks is null.
            var cells = new List<Hashtable>();
            if (Tasks != null)
            {
                RenderCells(Tasks, timeline, builder, cells);
            }
            answer["cells"] = cells;
            return answer;
        }

        private List<Hashtable> RenderTasks(TaskCollection tasks)
        {
            var result = new List<Hashtable>();
            foreach (Task task in tasks)
            {
                // The hook gets args built from the task. Start, end and type are written after
                // ToJson, so they replace any keys of the same name that ToJson set.
                var e = BeforeTaskRenderArgs.FromTask(task, this);
                OnBeforeTaskRender(e);
                var h = e.ToJson();
                h["start"] = e.Start.ToString("s");
                h["end"] = e.End.ToString("s");
                h["type"] = e.Type.ToString();
                // Children are rendered recursively into a nested children list; a task without
                // children gets no such key.
                if (task.Children.Count > 0)
                {
                    h["children"] = RenderTasks(task.Children);
                }
                result.Add(h);
            }
            return result;
        }

        /// <summary>
        /// Adds the cells of each task row that OnBeforeCellRender changed.
        /// </summary>
        private void RenderCells(TaskCollection tasks, TimeCellCollection timeline, TimeHeaderBuilder builder, List<Hashtable> cells)
        {
            foreach (Task task in tasks)
            {
                foreach (var cell in timeline)
                {
                    // One args object is made for each task and timeline cell, so 20 tasks over
                    // 100 cells call OnBeforeCellRender 2000 times.
                    var e = new BeforeCellRenderArgs(cell.Start, cell.End, task.Id);
                    bool business = builder.IsBusiness(cell.Start, cell.End);
                    e.IsBusiness = business;
                    OnBeforeCellRender(e);
                    // A cell the hook left untouched is skipped. IsBusiness counts as changed only
                    // when it differs from the builder's value, so the answer holds just the cells
                    // the hook customized.
                    if (e.BackgroundColorEquals(null) && e.IsBusiness == business && e.Html == null && e.CssClass == null && e.BackgroundImage == null && e.BackgroundRepeat == null)
                    {
                        continue;
                    }
                    var h = new Hashtable();
                    h["start"] = e.Start.ToString("s");
                    h["end"] = e.End.ToString("s");
                    // The row is sent under the resource key and holds the task id.
                    h["resource"] = e.TaskId;
                    h["business"] = e.IsBusiness;
                    h["backColor"] = e.BackgroundColor;
                    h["html"] = e.Html;
                    h["cssClass"] = e.CssClass;
                    h["backImage"] = e.BackgroundImage;
                    h["backRepeat"] = e.BackgroundRepeat;
                    cells.Add(h);
                }
                // Child rows come after their parent's cells, the same depth-first order
                // RenderTasks uses for the nested task list.
                RenderCells(task.Children, timeline, builder, cells);
            }
        }

        /// <summary>
        /// These let the time header builder's parent reach the protected hooks, which code outside
        /// a subclass cannot call directly.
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
        /// The default handlers do nothing, so an action whose handler is not overridden answers
        /// with updateType None.
        /// </summary>
        protected virtual void OnInit(InitArgs e) { }
        protected virtual void OnCommand(CommandArgs e) { }
        protected virtual void OnTaskClick(TaskClickArgs e) { }
        protected virtual void OnTaskDoubleClick(TaskDoubleClickArgs e) { }
        protected virtual void OnTaskRightClick(TaskRightClickArgs e) { }
        protected virtual void OnTaskMenuClick(TaskMenuClickArgs e) { }
        protected virtual void OnTaskBubble(TaskBubbleArgs e) { }
        protected virtual void OnTaskMove(TaskMoveArgs e) { }
        protected virtual void OnTaskResize(TaskResizeArgs e) { }
        protected virtual void OnTaskDelete(TaskDeleteArgs e) { }
        protected virtual void OnRowClick(RowClickArgs e) { }
        protected virtual void OnRowDoubleClick(RowDoubleClickArgs e) { }
        protected virtual void OnRowEdit(RowEditArgs e) { }
        protected virtual void OnRowMenuClick(RowMenuClickArgs e) { }
        protected virtual void OnRowMove(RowMoveArgs e) { }
        protected virtual void OnRowSelect(RowSelectArgs e) { }
        protected virtual void OnRowCreate(RowCreateArgs e) { }
        protected virtual void OnLinkCreate(LinkCreateArgs e) { }
        protected virtual void OnLinkMenuClick(LinkMenuClickArgs e) { }
        protected virtual void OnBeforeTaskRender(BeforeTaskRenderArgs e) { }
        protected virtual void OnBeforeCellRender(BeforeCellRenderArgs e) { }
        protected virtual void OnBeforeTimeHeaderRender(BeforeTimeHeaderRenderArgs e) { }
        protected virtual void OnIncludeCell(IncludeCellArgs e) { }
    }
}
