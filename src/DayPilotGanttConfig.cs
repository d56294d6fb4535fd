using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Events.Gantt;
using DayPilot.Web.Mvc.Enums.Gantt;



namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Settings for a Gantt chart. The constructor sets every default, and the internal helpers
    /// turn headers, tasks, links, separators and columns into JSON data for the page.
    /// </summary>
    public class DayPilotGanttConfig
    {
        /// <summary>
        /// Command name for the backend callback. Default: 'refresh'.
        /// </summary>
        public string AutoRefreshCommand { get; set; }

        /// <summary>
        /// Set to true to enable automatic refresh in specified intervals (see AutoRefreshInterval).
        /// </summary>
        public bool AutoRefreshEnabled { get; set; }

        /// <summary>
        /// Specifies the time period for automatic view update.
        /// </summary>
        public int AutoRefreshInterval { get; set; }

        /// <summary>
        /// Maximum number of automatic updates.
        /// </summary>
        public int AutoRefreshMaxCount { get; set; }

        /// <summary>
        /// Specifies whether the Gantt horizontal scrollbar should appear automatically when the resources don't fit into the visible area.
        /// </summary>
        public AutoScrollType AutoScroll { get; set; }

        /// <summary>
        /// Backend url. If this property is set, the DayPilotGantt sends an internal callback (using AJAX) defined by this URL. No additional JavaScript code is needed to register the backend command.
        /// </summary>
        public string BackendUrl { get; set; }

        /// <summary>
        /// Specifies if DayPilotGantt shows 'loading message' during callback.
        /// </summary>
        public bool BlockOnCallBack { get; set; }

        /// <summary>
        /// The business hours begin hour.
        /// </summary>
        public int BusinessBeginsHour { get; set; }

        /// <summary>
        /// The business hours end hour.
        /// </summary>
        public int BusinessEndsHour { get; set; }

        /// <summary>
        /// Duration of the grid cell within DayPilotGantt (in minutes). Default: 60.
        /// This property has no effect in most cases because it is being redefined automatically by the Scale
        /// property value.
        /// </summary>
        public int CellDuration { get; set; }

        /// <summary>
        /// Specifies the cell grouping.
        /// </summary>
        public GroupBy CellGroupBy { get; set; }

        /// <summary>
        /// Specifies the column width for this DayPilotGantt instance and overrides the default value (40px).
        /// </summary>
        public int CellWidth { get; set; }

        /// <summary>
        /// Config the visibility of a crosshair
        /// </summary>
        public CrosshairType Crosshair { get; set; }

        /// <summary>
        /// String. Specifies CSS color used to highlight the selected cells.
        /// </summary>
        public string CrosshairColor { get; set; }

        /// <summary>
        /// Sets the crosshair color, allows you to set the opacity of near the mouse pointer . Valid argument values: any integer between 0 and 100. Default: 20.
        /// </summary>
        public int CrosshairOpacity { get; set; }

        /// <summary>
        /// String. Default: "gantt_default". Theme name (will load theme (theme).css file from the DayPilot directory).
        /// </summary>
        public string Theme { get; set; }

        /// <summary>
        /// Specifies how the cell width is determined.
        /// </summary>
        public CellWidthSpec CellWidthSpec { get; set; }

        /// <summary>
        /// Number of days to display in the loaded interval. Default: 30.
        /// </summary>
        public int Days { get; set; }

        /// <summary>
        /// Height of the complete bar graphical element. Default: 3.
        /// </summary>
        public int CompleteBarHeight { get; set; }        

        /// <summary>
        /// Specifies if the complete bar should be visible. Default: true
        /// </summary>
        public bool CompleteBarVisible { get; set; }

        /// <summary>
        /// Enables rendering tasks from the current viewport only. Default: true.
        /// </summary>
        public bool ProgressiveTaskRendering { get; set; }

        /// <summary>
        /// Specifies the size of viewport for progressive task rendering in pixels. Default: 50.
        /// </summary>
        public int ProgressiveTaskRenderingMargin { get; set; }

        /// <summary>
        /// Deprecated / unused. Default: false.
        /// </summary>
        public bool ProgressiveTaskRenderingCacheSweeping { get; set; }

        /// <summary>
        /// Deprecated / unused. Default: 200.
        /// </summary>
        public int ProgressiveTaskRenderingCacheSize { get; set; }

        /// <summary>
        /// Height of task rows. Default: 34.
        /// </summary>
        public int TaskHeight { get; set; }

        /// <summary>
        /// Enable moving tasks start and end through the bubble form
        /// </summary>
        public bool TaskMovingStartEndEnabled { get; set; }

        /// <summary>
        /// Enable resizing tasks start and end through the bubble form
        /// </summary>
        public bool TaskResizingStartEndEnabled { get; set; }

        /// <summary>
        /// Format for showing task staring and end dates.
        /// </summary>
        public string TaskMovingStartEndFormat { get; set; }
        public string TaskResizingStartEndFormat { get; set; }
        public bool TaskVersionsEnabled { get; set; }
        /// <summary>
        /// Enables the floating tasks and links feature. Default: true.
        /// </summary>
        public bool FloatingTasks { get; set; }

        /// <summary>
        /// Specifies whether time headers should be floating horizontally when scrolling. Default: true.
        /// </summary>
        public bool FloatingTimeHeaders { get; set; }

        /// <summary>
        /// Height of header row. Default: 30 (px).
        /// </summary>
        public int HeaderHeight { get; set; }

        /// <summary>
        /// Height of the control in pixels.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Control height specification.
        /// </summary>
        public HeightSpec HeightSpec { get; set; }

        /// <summary>
        /// Hides the control until the events are loaded. This prevents screen flickering but displays the loading message.
        /// </summary>
        public bool HideUntilInit { get; set; }

        /// <summary>
        /// Bottom margin for the row so the link endpoints don't get cut off. Default: 17.
        /// </summary>
        public int LinkBottomMargin { get; set; }

        /// <summary>
        /// Sets the size of the link creating endpoint.
        /// </summary>
        public int LinkPointSize { get; set; }

        /// <summary>
        /// Message that is displayed during data loading until the data is loaded for the first time
        /// (see the LoadingLabelVisible property).
        /// </summary>
        public string LoadingLabelText { get; set; }

        /// <summary>
        /// Specifies whether a loading message (see the LoadingLabelText property) should be displayed until
        /// the data is loaded for the first time. By default, it's set to true.
        /// </summary>
        public bool LoadingLabelVisible { get; set; }

        /// <summary>
        /// Time in milliseconds after which an unfinished callback message on the status bar is replaced by "done". Set to 0 to disable this feature. Default: 5000.
        /// </summary>
        public int MessageHideAfter { get; set; }

        /// <summary>
        /// Sets the position of the status bar (top or bottom). Valid values: 'Top', 'Bottom'. Default: 'Top'.
        /// </summary>
        public MessageBarPosition MessageBarPosition { get; set; }

        /// <summary>
        /// Enable row and task dragging based on task box boundaries. Otherwise, cell edges are used.
        /// </summary>
        public bool SnapToGrid { get; set; }

        /// <summary>
        /// Row header width in pixels. Default: 80.
        /// </summary>
        public int RowHeaderWidth { get; set; }

        /// <summary>
        /// Enables auto-fit functionality which will synchronize the width of a long row element.
        /// </summary>
        public bool RowHeaderWidthAutoFit { get; set; }

        /// <summary>
        /// Row bottom margin. Default: 4.
        /// </summary>
        public int RowMarginBottom { get; set; }

        /// <summary>
        /// Row minimum height. Used only if the control is resizable and rows can be resized.
        /// </summary>
        public int RowMinHeight { get; set; }

        /// <summary>
        /// Sets the time scale.
        /// </summary>
        public TimeScale Scale { get; set; }

        /// <summary>
        /// Specifies delay time after cell-only update. Default: 20.
        /// </summary>
        public int ScrollDelayCells { get; set; }

        /// <summary>
        /// Specifies delay time after task-only update. Default: 200.
        /// </summary>
        public int ScrollDelayTasks { get; set; }

        /// <summary>
        /// Specifies delay time after floats-only update. Default: 0.
        /// </summary>
        public int ScrollDelayFloats { get; set; }

        /// <summary>
        /// Show the non-business hours shading.
        /// </summary>
        public bool ShowNonBusiness { get; set; }

        /// <summary>
        /// Specifies the first visible date of the control. The default value is the first day of the current month.
        /// This directive redefines the standard control from the time specified in the parameter. This parameter is used
        /// in addition to the Scale property to define the visible date range. It's set to the first day of the current month by default.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Specifies the tap&amp;hold duration in milliseconds. Default: 500 (ms).
        /// Used for mobile devices.
        /// Since 2022.3.473
        /// </summary>
        public int TapAndHoldTimeout { get; set; }

        /// <summary>
        /// Specifies the default task group mode.
        /// </summary>
        public TaskGroupMode TaskGroupMode { get; set; }

        public TimeFormat TimeFormat { get; set; }

        /// <summary>
        /// Timeline definition. When none are defined, time headers (see the TimeHeaders property) will be used instead.
        /// </summary>
        public TimeCellCollection Timeline { get; set; }

        /// <summary>
        /// Enable tree layout.
        /// </summary>
        public bool TreeEnabled { get; set; }

        /// <summary>
        /// The space between child and parent rows (indent in pixels).
        /// </summary>
        public int TreeIndent { get; set; }

        /// <summary>
        /// Specifies margin for the tree image (left side). Default: 0px.
        /// </summary>
        public int TreeImageMarginLeft { get; set; }

        /// <summary>
        /// Specifies margin for the tree image (top). Default: 2px.
        /// </summary>
        public int TreeImageMarginTop { get; set; }

        /// <summary>
        /// Specifies margin for the tree image (right side). Default: 5px.
        /// </summary>
        public int TreeImageMarginRight { get; set; }

        /// <summary>
        /// Specifies width of the tree image element. Default: 10px.
        /// </summary>
        public int TreeImageWidth { get; set; }

        /// <summary>
        /// Specifies height of the tree image element. Default: 10px.
        /// </summary>
        public int TreeImageHeight { get; set; }

        /// <summary>
        /// Use basic or HTML event boxes. Default: Always.
        /// </summary>
        public UseEventBoxesType UseEventBoxes { get; set; }

        /// <summary>
        /// Specifies the component width. Can be specified as a number of pixels or percent string ("100%").
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// Specifies the visible week range.
        /// </summary>
        public WeekStarts WeekStarts { get; set; }

        /// <summary>
        /// Enables rendering rows from the current viewport only.
        /// </summary>
        public bool ProgressiveRowRendering { get; set; }

        /// <summary>
        /// Rows rendering margin in pixels.
        /// </summary>
        public int ProgressiveRowRenderingPreload { get; set; }

        /// <summary>
        /// Specifies the visibility of the "Hide row" icon in the row header.
        /// </summary>
        public bool RowHeaderHideIconEnabled { get; set; }

        /// <summary>
        /// Enables automatic row header scrolling from the start displaying the entire text. The core functionality of this feature is always enabled.
        /// Since 2023.4.597
        /// </summary>
        public bool RowHeaderScrolling { get; set; }

        /// <summary>
        /// Specifies row creation handling. One of: 'Disabled', 'Normal', 'JavaScript'. Default: 'Disabled'.
        /// </summary>
        public RowCreateHandlingType RowCreateHandling { get; set; }

        /// <summary>
        /// JavaScript code executed on row creation when RowCreateHandling is set to RowCreateHandlingType.JavaScript.
        /// </summary>
        public string RowCreateJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on row creation event after the row is created locally (RowCreateHandling property is set to RowCreateHandlingType.Normal).
        /// Since 2023.4.597
        /// </summary>
        public string RowCreatedJavaScript { get; set; }

        /// <summary>
        /// Separators collection.
        /// </summary>
        public SeparatorCollection Separators { get; set; }

        /// <summary>
        /// Defined the headers (subheaders).
        /// </summary>
        public TimeHeaderCollection TimeHeaders { get; set; }

        /// <summary>
        /// Task columns configuration. Default: empty (no columns except for the task name).
        /// There is a default task name column that looks like this:
        /// ```
        /// <TaskColumn Title="Task"></TaskColumn>
        /// ```
        /// </summary>
        public TaskColumnCollection Columns { get; set; }

        /// <summary>
        /// Tasks displayed in the control.
        /// </summary>
        public TaskCollection Tasks { get; set; }

        /// <summary>
        /// Links between the tasks.
        /// </summary>
        public LinkCollection Links { get; set; }

        /// <summary>
        /// DayPilotMenu control id that should be used as a context menu for tasks. Default: none.
        /// </summary>
        public string ContextMenuTask { get; set; }

        /// <summary>
        /// DayPilotMenu control id that should be used as a context menu for links. Default: none.
        /// </summary>
        public string ContextMenuLink { get; set; }

        /// <summary>
        /// DayPilotMenu control id that should be used as a context menu for task rows. Default: none.
        /// </summary>
        public string ContextMenuRow { get; set; }

        /// <summary>
        /// DayPilotBubble control id that should be used as a context menu for tasks. Default: none.
        /// </summary>
        public string BubbleTask { get; set; }

        /// <summary>
        /// DayPilotBubble control id that should be used as a context menu for cells. Default: none.
        /// </summary>
        public string BubbleCell { get; set; }

        /// <summary>
        /// DayPilotBubble control id that should be used as a context menu for task rows. Default: none.
        /// </summary>
        public string BubbleRow { get; set; }

        /// <summary>
        /// Link creating handling mode.
        /// </summary>
        public LinkCreateHandlingType LinkCreateHandling { get; set; }

        /// <summary>
        /// Task selection handling mode (left click).
        /// Default: Enabled.
        /// <para>Since 2023.3.505</para>
        /// </summary>
        public TaskClickHandlingType TaskClickHandling { get; set; }

        /// <summary>
        /// Can be used to restrict the task deleting. Default:Disabled.
        /// </summary>
        public TaskDeleteHandlingType TaskDeleteHandling { get; set; }

        /// <summary>
        /// Task doubleclick handling mode. Default: Disabled.
        /// </summary>
        public TaskDoubleClickHandlingType TaskDoubleClickHandling { get; set; }

        /// <summary>
        /// Task moving handling mode. Default: Notify.
        /// </summary>
        public TaskMoveHandlingType TaskMoveHandling { get; set; }

        /// <summary>
        /// Task resizing handling mode. Default: Notify.
        /// </summary>
        public TaskResizeHandlingType TaskResizeHandling { get; set; }

        /// <summary>
        /// Task right click handling mode. Default: ContextMenu.
        /// </summary>
        public TaskRightClickHandlingType TaskRightClickHandling { get; set; }

        public RowClickHandlingType RowClickHandling { get; set; }

        public RowDoubleClickHandlingType RowDoubleClickHandling { get; set; }

        public RowEditHandlingType RowEditHandling { get; set; }

        public RowMoveHandlingType RowMoveHandling { get; set; }

        public RowSelectHandlingType RowSelectHandling { get; set; }

        /// <summary>
        /// JavaScript code executed on link creating when LinkCreateHandling property is set to LinkCreateHandlingType.JavaScript.
        /// </summary>
        public string LinkCreateJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed after a link is created by the end user when LinkCreateHandling property is set to LinkCreateHandlingType.Normal.
        /// </summary>
        public string LinkCreatedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on task single-clicking when TaskClickHandling property is set to CellClickHandling.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string TaskClickJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed after a task is clicked. In 4.2 and earlier: registering an event handler automatically prevents the internal handler (modal details).
        /// </summary>
        public string TaskClickedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on event deleting when TaskDeleteHandling property is set to ClickHandlingType.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string TaskDeleteJavaScript { get; set; }

        public string TaskDeletedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on task double-click when TaskDoubleClickHandling property is set to CellClickHandling.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string TaskDoubleClickJavaScript { get; set; }

        public string TaskDoubleClickedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on task drag and drop event moving when TaskMoveHandling property is set to TaskMoveHandlingType.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string TaskMoveJavaScript { get; set; }

        public string TaskMovedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on event resizing when TaskResizeHandling property is set to TaskResizeHandlingType.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string TaskResizeJavaScript { get; set; }

        public string TaskResizedJavaScript { get; set; }

        public string TaskRightClickJavaScript { get; set; }

        public string TaskRightClickedJavaScript { get; set; }

        public string RowClickJavaScript { get; set; }

        public string RowClickedJavaScript { get; set; }

        public string RowDoubleClickJavaScript { get; set; }

        public string RowDoubleClickedJavaScript { get; set; }

        public string RowEditJavaScript { get; set; }

        public string RowEditedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on resource drag and drop event moving when RowMoveHandling property is set to RowMoveHandlingType.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string RowMoveJavaScript { get; set; }

        public string RowMovedJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed on row header clicking when the RowSelectHandling property is set to RowSelectHandlingType.JavaScript.
        /// The JavaScript code can be executed before/instead/after the builtin event handler (configurable using "return" value). Default: execute JS before the builtin event handler.
        /// <para>Since 4.2 by default: Execute JS first, execute builtin event handler only if the JavaScript code returns true.</para>
        /// </summary>
        public string RowSelectJavaScript { get; set; }

        public string RowSelectedJavaScript { get; set; }

        public string AfterEventRenderJavaScript { get; set; }

        public string AfterRenderJavaScript { get; set; }

        /// <summary>
        /// JavaScript code executed immediately before a AJAX request is sent. This handler can be used to override the standard DayPilot.Http object or its functions (startHandler in this case).
        /// </summary>
        public string CallBackStartJavaScript { get; set; }

        public string CallBackEndJavaScript { get; set; }

        public string AjaxErrorJavaScript { get; set; }

        public bool SyncTasks { get; set; }

        public bool SyncLinks { get; set; }


        /// <summary>
        /// Initializes the object with default properties.
        /// </summary>
        public DayPilotGanttConfig()
        {
            // The default AJAX error handler shows the response body in a modal when
            // DayPilot.Modal exists, and otherwise shows a plain alert.
            AjaxErrorJavaScript = "if (DayPilot.Modal) { new DayPilot.Modal().showHtml(args.request.responseText); } else { alert('AJAX callback error (500)'); }";
            AutoRefreshCommand = "refresh";
            AutoRefreshEnabled = false;
            // The interval is in the same unit that the client refresh logic expects; after
            // AutoRefreshMaxCount refreshes (20 by default) automatic refresh stops.
            AutoRefreshInterval = 60;
            AutoRefreshMaxCount = 20;
            AutoScroll = AutoScrollType.Drag;
            BusinessBeginsHour = 9;
            BusinessEndsHour = 18;
            CellDuration = 60;
            CellGroupBy = GroupBy.Day;
            CellWidth = 40;
            CellWidthSpec = CellWidthSpec.Fixed;
            Crosshair = CrosshairType.Header;
            CrosshairColor = "gray";
            CrosshairOpacity = 20;
            Days = 30;
            CompleteBarHeight = 3;
            CompleteBarVisible = true;
            ProgressiveTaskRendering = true;
            ProgressiveTaskRenderingMargin = 50;
            ProgressiveTaskRenderingCacheSweeping = false;
            ProgressiveTaskRenderingCacheSize = 200;
            TaskHeight = 34;
            FloatingTasks = true;
            FloatingTimeHeaders = true;
            HeaderHeight = 30;
            HeightSpec = HeightSpec.Auto;
            HideUntilInit = true;
            LinkBottomMargin = 17;
            LinkPointSize = 10;
            LoadingLabelText = "Loading...";
            LoadingLabelVisible = true;
            MessageHideAfter = 5000;
            MessageBarPosition = MessageBarPosition.Top;
            SnapToGrid = true;
            RowMarginBottom = 4;
            RowMinHeight = 0;
            RowHeaderWidth = 80;
            RowHeaderWidthAutoFit = true;
            Scale = TimeScale.Day;
            ScrollDelayCells = 20;
            ScrollDelayTasks = 200;
            ScrollDelayFloats = 0;
            ShowNonBusiness = true;
            // The default start is the first day of the current month in local time, taken when
            // the object is constructed.
            StartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            SyncTasks = true;
            SyncLinks = true;
            TapAndHoldTimeout = 500;
            TaskGroupMode = TaskGroupMode.Auto;
            TimeFormat = TimeFormat.Auto;
            TreeIndent = 20;
            TreeImageMarginLeft = 0;
            TreeImageMarginTop = 2;
            TreeImageMarginRight = 5;
            TreeImageHeight = 10;
            TreeImageWidth = 10;
            UseEventBoxes = UseEventBoxesType.Always;
            WeekStarts = WeekStarts.Auto;


            // Default headers are two rows, month above day, which matches the default Day scale
            // and day cell grouping.
            var headers = new TimeHeaderCollection();
            headers.Add(new TimeHeader(GroupBy.Month));
            headers.Add(new TimeHeader(GroupBy.Day));
            TimeHeaders = headers;

            // Collections start empty, not null, so the JSON helpers return empty lists unless a
            // caller assigns null.
            Tasks = new TaskCollection();
            Links = new LinkCollection();
            Separators = new SeparatorCollection();
            Columns = new TaskColumnCollection();

            LinkCreateHandling = LinkCreateHandlingType.Notify;
            TaskClickHandling = TaskClickHandlingType.Enabled;
            TaskDeleteHandling = TaskDeleteHandlingType.Disabled;
            TaskDoubleClickHandling = TaskDoubleClickHandlingType.Disabled;
            TaskMoveHandling = TaskMoveHandlingType.Notify;
            TaskResizeHandling = TaskResizeHandlingType.Notify;
            TaskRightClickHandling = TaskRightClickHandlingType.ContextMenu;
            RowClickHandling = RowClickHandlingType.Enabled;
            RowCreateHandling = RowCreateHandlingType.Disabled;
            RowDoubleClickHandling = RowDoubleClickHandlingType.Disabled;
            RowEditHandling = RowEditHandlingType.Notify;
            RowMoveHandling = RowMoveHandlingType.Disabled;
            RowSelectHandling = RowSelectHandlingType.Update;

            // These strings are date format patterns; "MMMM d, yyyy" gives the full month name,
            // the day without padding and a four-digit year.
            TaskMovingStartEndFormat = "MMMM d, yyyy";
            TaskResizingStartEndFormat = "MMMM d, yyyy";
            Theme = "gantt_default";

        }

        /// <summary>
        /// Returns null when TimeHeaders was set to null; callers must handle null as well as an
        /// empty list. The constructor fills this with month and day headers.
        /// </summary>
        internal JsonData TimeHeadersJson()
        {
            if (TimeHeaders == null)
            {
                return null;
            }
            return TimeHeaders.ToJson();
        }

        /// <summary>
        /// Returns null when Tasks was set to null rather than an empty list, so callers can tell
        /// an unset collection from an empty one.
        /// </summary>
        internal List<Hashtable> TasksJson()
        {
            if (Tasks == null)
            {
                return null;
            }
            return Tasks.ToJson();
        }

        /// <summary>
        /// Returns null when Links was set to null; callers must handle this as well as an empty
        /// list.
        /// </summary>
        internal List<Hashtable> LinksJson()
        {
            if (Links == null)
            {
                return null;
            }
            return Links.ToJson();
        }

        /// <summary>
        /// Returns null when Separators was set to null. Note that this collection is serialized
        /// with GetJson while the others use ToJson.
        /// </summary>
        internal List<Hashtable> SeparatorsJson()
        {
            if (Separators == null)
            {
                return null;
            }
            return Separators.GetJson();
        }

        /// <summary>
        /// Returns null when Columns was set to null. An empty collection still serializes; the
        /// documented default is to show only the task name column.
        /// </summary>
        internal JsonData ColumnsJson()
        {
            if (Columns == null)
            {
                return null;
            }
            return Columns.ToJson();
        }

        /// <summary>
        /// Converts WeekStarts to a JavaScript day index where Sunday is 0 and Saturday is 6, for
        /// example Monday gives 1.
        /// </summary>
        internal int WeekStartsJavaScript()
        {
            switch (WeekStarts)
            {
                case WeekStarts.Sunday:
                    return 0;
                case WeekStarts.Monday:
                    return 1;
                case WeekStarts.Tuesday:
                    return 2;
                case WeekStarts.Wednesday:
                    return 3;
                case WeekStarts.Thursday:
                    return 4;
                case WeekStarts.Friday:
                    return 5;
                case WeekStarts.Saturday:
                    return 6;
                // Auto follows the culture of the current thread, so the result can differ between
                // requests that run under different cultures.
                case WeekStarts.Auto:
                    switch (System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                    {
                        case DayOfWeek.Sunday:
                            return 0;
                        case DayOfWeek.Monday:
                            return 1;
                        case DayOfWeek.Tuesday:
                            return 2;
                        case DayOfWeek.Wednesday:
                            return 3;
                        case DayOfWeek.Thursday:
                            return 4;
                        case DayOfWeek.Friday:
                            return 5;
                        case DayOfWeek.Saturday:
                            return 6;
                        // Only reached if FirstDayOfWeek holds a value outside the seven defined
                        // days; in that case it throws instead of guessing an index.
                        default:
                            throw new NotSupportedException(String.Format("This day is not supported as a first day of week ({0})", System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek));
                    }
                // Any WeekStarts value without a case above, such as an undefined cast integer,
                // throws rather than falling back to a default.
                default:
                    throw new ArgumentOutOfRangeException("This WeekStarts value is not supported (" + WeekStarts + ").");
            }
        }


    }

}

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Exposes a DayPilotGantt through ITimeHeaderParent so the shared time header code can read
    /// Gantt settings. Members mostly forward to the wrapped Gantt; days mode and hour name color
    /// are fixed values.
    /// </summary>
    internal class GanttTimeHeaderParent : ITimeHeaderParent
    {
        private DayPilotGantt _gantt;

        internal GanttTimeHeaderParent(DayPilotGantt gantt)
        {
            _gantt = gantt;
        }

        public DateTime VisibleStart
        {
            get { return _gantt.VisibleStart; }
        }

        public bool DaysMode
        {
            // The Gantt never runs in days mode, so time headers are always built along a
            // continuous timeline.
            get { return false; }
        }

        public DateTime VisibleEnd
        {
            get { return _gantt.VisibleEnd; }
        }

        public DateTime StartDate
        {
            get { return _gantt.StartDate; }
        }

        public TimeHeaderCollection TimeHeadersResolved
        {
            // Returns the Gantt's TimeHeaders as they are, while the scheduler adapter returns its
            // resolved collection; this getter can be null when the Gantt's TimeHeaders were set
            // to null.
            get { return _gantt.TimeHeaders; }
        }

        public GroupBy CellGroupBy
        {
            get { return _gantt.CellGroupBy; }
        }

        public string HourNameBackColor
        {
            // The Gantt has no hour name background color, so null is always reported and header
            // builders must accept it.
            get { return null; }
        }

        public System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
        {
            get { return _gantt.DateTimeFormatInfo; }
        }

        public bool ShowNonBusiness
        {
            get { return _gantt.ShowNonBusiness; }
        }

        public int BusinessBeginsHour
        {
            get { return _gantt.BusinessBeginsHour; }
        }

        public int BusinessEndsHour
        {
            get { return _gantt.BusinessEndsHour; }
        }

        public System.Globalization.Calendar Calendar
        {
            get { return _gantt.Calendar; }
        }

        /// <summary>
        /// Forwards the Gantt week start as it is, with no adjustment, so time headers split weeks
        /// exactly as the Gantt does.
        /// </summary>
        public DayOfWeek ResolvedWeekStart
        {
            get { return _gantt.ResolvedWeekStart; }
        }

        public TimeFormat TimeFormat
        {
            get { return _gantt.TimeFormat; }
        }

        public TimeScale Scale
        {
            get { return _gantt.Scale; }
        }

        public TimeCellCollection Timeline
        {
            get { return _gantt.Timeline; }
        }

        public int CellWidth
        {
            get { return _gantt.CellWidth; }
        }

        public DateTime EndDate
        {
            get { return _gantt.EndDate; }
        }

        public int CellDuration
        {
            get { return _gantt.CellDuration; }
        }

        public bool FixedCellWidth
        {
            // Only CellWidthSpec.Fixed counts as fixed; every other width mode reports false.
            get { return _gantt.CellWidthSpec == CellWidthSpec.Fixed; }
        }

        public void DoBeforeTimeHeaderRender(Events.Scheduler.BeforeTimeHeaderRenderArgs ea)
        {
            // The scheduler-typed arguments are converted into Gantt event arguments built from
            // the same cell, so Gantt handlers see their own argument type; changes made to args
            // are not copied back to ea here.
            var args = Events.Gantt.BeforeTimeHeaderRenderArgs.FromCell(ea.Cell);
            _gantt.DoBeforeTimeHeaderRender(args);
        }

        public bool DoIncludeCell(DateTime start, DateTime end, bool visible)
        {
            var args = new Events.Gantt.IncludeCellArgs();
            args.Start = start;
            args.End = end;
            args.Visible = visible;
            // The Gantt handler may change args.Visible; the returned value is what decides
            // whether the cell is kept, not the visible flag that was passed in.
            _gantt.DoIncludeCell(args);
            return args.Visible;
        }
    }

    /// <summary>
    /// Exposes a DayPilotScheduler through ITimeHeaderParent; every member forwards to the wrapped
    /// scheduler.
    /// </summary>
    internal class SchedulerTimeHeaderParent : ITimeHeaderParent
    {
        private DayPilotScheduler _scheduler;

        internal SchedulerTimeHeaderParent(DayPilotScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public DateTime VisibleStart
        {
            get { return _scheduler.VisibleStart; }
        }

        public bool DaysMode
        {
            // Days mode is derived from the scheduler view type: only ViewType.Days gives true.
            get { return _scheduler.ViewType == Enums.Scheduler.ViewType.Days; }
        }

        public DateTime VisibleEnd
        {
            get { return _scheduler.VisibleEnd; }
        }

        public DateTime StartDate
        {
            get { return _scheduler.StartDate; }
        }

        public TimeHeaderCollection TimeHeadersResolved
        {
            get { return _scheduler.TimeHeadersResolved; }
        }

        public GroupBy CellGroupBy
        {
            get { return _scheduler.CellGroupBy; }
        }

        public string HourNameBackColor
        {
            get { return _scheduler.HourNameBackColor; }
        }

        public System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
        {
            get { return _scheduler.DateTimeFormatInfo; }
        }

        public bool ShowNonBusiness
        {
            get { return _scheduler.ShowNonBusiness; }
        }

        public int BusinessBeginsHour
        {
            get { return _scheduler.BusinessBeginsHour; }
        }

        public int BusinessEndsHour
        {
            get { return _scheduler.BusinessEndsHour; }
        }

        public System.Globalization.Calendar Calendar
        {
            get { return _scheduler.Calendar; }
        }

        public DayOfWeek ResolvedWeekStart
        {
            get { return _scheduler.ResolvedWeekStart; }
        }

        public TimeFormat TimeFormat
        {
            get { return _scheduler.TimeFormat; }
        }

        public TimeScale Scale
        {
            get { return _scheduler.Scale; }
        }

        public TimeCellCollection Timeline
        {
            get { return _scheduler.Timeline; }
        }

        public int CellWidth
        {
            get { return _scheduler.CellWidth; }
        }

        public DateTime EndDate
        {
            get { return _scheduler.EndDate; }
        }

        public int CellDuration
        {
            get { return _scheduler.CellDuration; }
        }

        public bool FixedCellWidth
        {
            get { return _scheduler.CellWidthSpec == Enums.Scheduler.CellWidthSpec.Fixed; }
        }

        public void DoBeforeTimeHeaderRender(Events.Scheduler.BeforeTimeHeaderRenderArgs ea)
        {
            // Unlike the Gantt adapter, the scheduler already uses the scheduler argument type, so
            // the same object is passed straight through and any changes made to it stay visible
            // to the caller.
            _scheduler.DoBeforeTimeHeaderRender(ea);
        }

        public bool DoIncludeCell(DateTime start, DateTime end, bool visible)
        {
            var args = new Events.Scheduler.IncludeCellArgs();
            args.Start = start;
            args.End = end;
            args.Visible = visible;
            // The scheduler handler may change args.Visible; the returned value, not the input
            // flag, decides whether the cell is kept.
            _scheduler.DoIncludeCell(args);
            return args.Visible;
        }
    }

}
