/*
 * Renders a Gantt chart as an empty div followed by an inline script that builds the browser
 * control, copies the config onto it and starts it. Set writes each non-null setting as a JSON
 * value, so numbers, booleans, strings, dates, enums and the task, link, column, separator and
 * time-header lists all come out as JavaScript literals. Handler writes each non-empty script body
 * as a function. All settings and handlers are written before init is called, and then the control
 * is stored on window under its id.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Mvc;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Writes a Gantt chart into a view: @Html.DayPilotGantt("dpg", config).
    /// </summary>
    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// The chart's element and a script that sets each setting of the config on the browser
        /// control, hands it the tasks, links, columns, separators and time headers, and starts
        /// it. A setting left null is not written. A *JavaScript setting becomes the body of the matching on* handler, with args as
        /// its parameter.
        /// </summary>
        public static MvcHtmlString DayPilotGantt(this HtmlHelper helper, string id, DayPilotGanttConfig config)
        {
            // The div and the script are built into one string, so the element exists in the page
            // before the script that looks it up runs.
            var script = new StringBuilder();
            // The id is escaped for an HTML attribute here, and on the script lines it is escaped
            // as a JSON string.
            script.AppendFormat("<div id=\"{0}\"></div>\n", HttpUtility.HtmlAttributeEncode(id));
            // The script runs inside a function it calls at once, so the local v doesn't become a
            // global until it is stored on window at the end.
            script.Append("<script type=\"text/javascript\">\n(function() {\n");
            // Serializing the id gives a quoted, escaped JavaScript string; for example, "dpg"
            // becomes new DayPilot.Gantt("dpg").
            script.AppendFormat("var v = new DayPilot.Gantt({0});\n", SimpleJsonSerializer.Serialize(id));
            // Each setting that is null is left out, so the browser control keeps its own default
            // for it.
            Set(script, "autoRefreshCommand", config.AutoRefreshCommand);
            Set(script, "autoRefreshEnabled", config.AutoRefreshEnabled);
            Set(script, "autoRefreshInterval", config.AutoRefreshInterval);
            Set(script, "autoRefreshMaxCount", config.AutoRefreshMaxCount);
            Set(script, "autoScroll", config.AutoScroll);
            Set(script, "backendUrl", config.BackendUrl);
            Set(script, "blockOnCallBack", config.BlockOnCallBack);
            Set(script, "businessBeginsHour", config.BusinessBeginsHour);
            Set(script, "businessEndsHour", config.BusinessEndsHour);
            Set(script, "cellDuration", config.CellDuration);
            Set(script, "cellGroupBy", config.CellGroupBy);
            Set(script, "cellWidth", config.CellWidth);
            Set(script, "crosshair", config.Crosshair);
            Set(script, "crosshairColor", config.CrosshairColor);
            Set(script, "crosshairOpacity", config.CrosshairOpacity);
            Set(script, "theme", config.Theme);
            Set(script, "cellWidthSpec", config.CellWidthSpec);
            Set(script, "days", config.Days);
            Set(script, "completeBarHeight", config.CompleteBarHeight);
            Set(script, "completeBarVisible", config.CompleteBarVisible);
            Set(script, "progressiveTaskRendering", config.ProgressiveTaskRendering);
            Set(script, "progressiveTaskRenderingMargin", config.ProgressiveTaskRenderingMargin);
            Set(script, "progressiveTaskRenderingCacheSweeping", config.ProgressiveTaskRenderingCacheSweeping);
            Set(script, "progressiveTaskRenderingCacheSize", config.ProgressiveTaskRenderingCacheSize);
            Set(script, "taskHeight", config.TaskHeight);
            Set(script, "taskMovingStartEndEnabled", config.TaskMovingStartEndEnabled);
            Set(script, "taskResizingStartEndEnabled", config.TaskResizingStartEndEnabled);
            Set(script, "taskMovingStartEndFormat", config.TaskMovingStartEndFormat);
            Set(script, "taskResizingStartEndFormat", config.TaskResizingStartEndFormat);
            Set(script, "taskVersionsEnabled", config.TaskVersionsEnabled);
            Set(script, "floatingTasks", config.FloatingTasks);
            Set(script, "floatingTimeHeaders", config.FloatingTimeHeaders);
            Set(script, "headerHeight", config.HeaderHeight);
            Set(script, "height", config.Height);
            Set(script, "heightSpec", config.HeightSpec);
            Set(script, "hideUntilInit", config.HideUntilInit);
            Set(script, "linkBottomMargin", config.LinkBottomMargin);
            Set(script, "linkPointSize", config.LinkPointSize);
            Set(script, "loadingLabelText", config.LoadingLabelText);
            Set(script, "loadingLabelVisible", config.LoadingLabelVisible);
            Set(script, "messageHideAfter", config.MessageHideAfter);
            Set(script, "messageBarPosition", config.MessageBarPosition);
            Set(script, "snapToGrid", config.SnapToGrid);
            Set(script, "rowHeaderWidth", config.RowHeaderWidth);
            Set(script, "rowHeaderWidthAutoFit", config.RowHeaderWidthAutoFit);
            Set(script, "rowMarginBottom", config.RowMarginBottom);
            Set(script, "rowMinHeight", config.RowMinHeight);
            Set(script, "scale", config.Scale);
            Set(script, "scrollDelayCells", config.ScrollDelayCells);
            Set(script, "scrollDelayTasks", config.ScrollDelayTasks);
            Set(script, "scrollDelayFloats", config.ScrollDelayFloats);
            Set(script, "showNonBusiness", config.ShowNonBusiness);
            // A DateTime start date is written in the sortable "s" form, with no fraction and no
            // time zone.
            Set(script, "startDate", config.StartDate);
            Set(script, "tapAndHoldTimeout", config.TapAndHoldTimeout);
            Set(script, "taskGroupMode", config.TaskGroupMode);
            Set(script, "timeFormat", config.TimeFormat);
            // The timeline is converted through GetJson only when one is set; a null timeline is
            // passed on as null and so it is skipped.
            Set(script, "timeline", config.Timeline == null ? null : config.Timeline.GetJson());
            Set(script, "treeEnabled", config.TreeEnabled);
            Set(script, "treeIndent", config.TreeIndent);
            Set(script, "treeImageMarginLeft", config.TreeImageMarginLeft);
            Set(script, "treeImageMarginTop", config.TreeImageMarginTop);
            Set(script, "treeImageMarginRight", config.TreeImageMarginRight);
            Set(script, "treeImageWidth", config.TreeImageWidth);
            Set(script, "treeImageHeight", config.TreeImageHeight);
            Set(script, "useEventBoxes", config.UseEventBoxes);
            Set(script, "width", config.Width);
            // The config supplies the week start through a method instead of a property, and a
            // null result is skipped the same way.
            Set(script, "weekStarts", config.WeekStartsJavaScript());
            Set(script, "progressiveRowRendering", config.ProgressiveRowRendering);
            Set(script, "progressiveRowRenderingPreload", config.ProgressiveRowRenderingPreload);
            Set(script, "rowHeaderHideIconEnabled", config.RowHeaderHideIconEnabled);
            Set(script, "rowHeaderScrolling", config.RowHeaderScrolling);
            Set(script, "rowCreateHandling", config.RowCreateHandling);
            // The separator, time header, column, task and link lists come from the config's
            // conversion methods, so they go out as JSON arrays and objects.
            Set(script, "separators", config.SeparatorsJson());
            Set(script, "timeHeaders", config.TimeHeadersJson());
            Set(script, "columns", config.ColumnsJson());
            // The dotted names assign into v.tasks and v.links on the browser control rather than
            // replacing those objects.
            Set(script, "tasks.list", config.TasksJson());
            Set(script, "links.list", config.LinksJson());
            Set(script, "contextMenuTask", config.ContextMenuTask);
            Set(script, "contextMenuLink", config.ContextMenuLink);
            Set(script, "contextMenuRow", config.ContextMenuRow);
            Set(script, "bubbleTask", config.BubbleTask);
            Set(script, "bubbleCell", config.BubbleCell);
            Set(script, "bubbleRow", config.BubbleRow);
            Set(script, "linkCreateHandling", config.LinkCreateHandling);
            Set(script, "taskClickHandling", config.TaskClickHandling);
            Set(script, "taskDeleteHandling", config.TaskDeleteHandling);
            Set(script, "taskDoubleClickHandling", config.TaskDoubleClickHandling);
            Set(script, "taskMoveHandling", config.TaskMoveHandling);
            Set(script, "taskResizeHandling", config.TaskResizeHandling);
            Set(script, "taskRightClickHandling", config.TaskRightClickHandling);
            Set(script, "rowClickHandling", config.RowClickHandling);
            Set(script, "rowDoubleClickHandling", config.RowDoubleClickHandling);
            Set(script, "rowEditHandling", config.RowEditHandling);
            Set(script, "rowMoveHandling", config.RowMoveHandling);
            Set(script, "rowSelectHandling", config.RowSelectHandling);
            Set(script, "syncTasks", config.SyncTasks);
            Set(script, "syncLinks", config.SyncLinks);
            // Handlers are attached after all settings and before init, so they are already in
            // place when init runs.
            Handler(script, "onRowCreate", config.RowCreateJavaScript);
            Handler(script, "onRowCreated", config.RowCreatedJavaScript);
            Handler(script, "onLinkCreate", config.LinkCreateJavaScript);
            Handler(script, "onLinkCreated", config.LinkCreatedJavaScript);
            Handler(script, "onTaskClick", config.TaskClickJavaScript);
            Handler(script, "onTaskClicked", config.TaskClickedJavaScript);
            Handler(script, "onTaskDelete", config.TaskDeleteJavaScript);
            Handler(script, "onTaskDeleted", config.TaskDeletedJavaScript);
            Handler(script, "onTaskDoubleClick", config.TaskDoubleClickJavaScript);
            Handler(script, "onTaskDoubleClicked", config.TaskDoubleClickedJavaScript);
            Handler(script, "onTaskMove", config.TaskMoveJavaScript);
            Handler(script, "onTaskMoved", config.TaskMovedJavaScript);
            Handler(script, "onTaskResize", config.TaskResizeJavaScript);
            Handler(script, "onTaskResized", config.TaskResizedJavaScript);
            Handler(script, "onTaskRightClick", config.TaskRightClickJavaScript);
            Handler(script, "onTaskRightClicked", config.TaskRightClickedJavaScript);
            Handler(script, "onRowClick", config.RowClickJavaScript);
            Handler(script, "onRowClicked", config.RowClickedJavaScript);
            Handler(script, "onRowDoubleClick", config.RowDoubleClickJavaScript);
            Handler(script, "onRowDoubleClicked", config.RowDoubleClickedJavaScript);
            Handler(script, "onRowEdit", config.RowEditJavaScript);
            Handler(script, "onRowEdited", config.RowEditedJavaScript);
            Handler(script, "onRowMove", config.RowMoveJavaScript);
            Handler(script, "onRowMoved", config.RowMovedJavaScript);
            Handler(script, "onRowSelect", config.RowSelectJavaScript);
            Handler(script, "onRowSelected", config.RowSelectedJavaScript);
            Handler(script, "onAfterEventRender", config.AfterEventRenderJavaScript);
            Handler(script, "onAfterRender", config.AfterRenderJavaScript);
            Handler(script, "onCallBackStart", config.CallBackStartJavaScript);
            Handler(script, "onCallBackEnd", config.CallBackEndJavaScript);
            Handler(script, "onAjaxError", config.AjaxErrorJavaScript);
            // The browser control must have every setting before init. Afterwards it is also
            // reachable as window["dpg"] for the id "dpg", so page script can use it by name.
            script.AppendFormat("v.init();\nwindow[{0}] = v;\n", SimpleJsonSerializer.Serialize(id));
            script.Append("})();\n</script>");
            // MvcHtmlString marks the markup as HTML already, so Razor writes it out without
            // encoding it again.
            return MvcHtmlString.Create(script.ToString());
        }

        /// <summary>
        /// A null value writes nothing. Any other value is written as one assignment with a JSON
        /// value, so a height of 300 gives v.height = 300; and an enum is written as its name in
        /// quotes. A value type that isn't nullable boxes to a non-null object and is always
        /// written.
        /// </summary>
        private static void Set(StringBuilder script, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            script.AppendFormat("v.{0} = {1};\n", name, SimpleJsonSerializer.Serialize(value));
        }

        /// <summary>
        /// The body is inserted as JavaScript source, without escaping, and is wrapped in a
        /// function whose parameter is args. The doubled braces are literal braces in the format
        /// string, so the body alert(args.e.text()); gives v.onTaskClick = function(args) {
        /// alert(args.e.text()); };. Unlike Set, an empty string is skipped here too.
        /// </summary>
        private static void Handler(StringBuilder script, string name, string body)
        {
            if (!String.IsNullOrEmpty(body))
            {
                script.AppendFormat("v.{0} = function(args) {{ {1} }};\n", name, body);
            }
        }
    }
}
