/*
 * Builds an editable copy of a Task that an event handler can change before the task is drawn,
 * then turns it into a Hashtable for the client. FromTask copies the task's fields and tags,
 * creates one TaskBox for the bar, one TaskRow for the grid row and one TaskVersionBox per task
 * version, and fills the row's columns from the gantt's column definitions. Milestones get End
 * equal to Start, and any task with children becomes a Group. ToJson starts from the task's own
 * JSON and adds "complete", and adds "box", "row" and "versions" only when they carry something.
 * Each nested class writes only non-empty strings and settings that differ from their defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class BeforeTaskRenderArgs : DayPilotArgs
    {
        /// <summary>
        /// The source task. ToJson builds on its JSON, and TaskBox and TaskRow read its Type,
        /// Children, Text and Expanded.
        /// </summary>
        internal Task Task;
        /// <summary>
        /// Supplies the default row height and bottom margin and the list of columns.
        /// </summary>
        private DayPilotGantt _gantt;

        /// <summary>
        /// Instances are created only through FromTask, which wires up the nested box, row and
        /// version boxes.
        /// </summary>
        private BeforeTaskRenderArgs()
        {            
        }

        internal static BeforeTaskRenderArgs FromTask(Task task, DayPilotGantt gantt)
        {
            var e = new BeforeTaskRenderArgs();
            e.Task = task;
            e._gantt = gantt;

            e.Id = task.Id;
            e.Start = task.Start;
            e.End = task.End;
            e.Text = task.Text;
            e.Type = task.Type;
            e.DataItem = new DataItemWrapper(task.DataItem);
            // Box must exist before PercentComplete is assigned below, because the setter writes
            // Box.Html; with the order reversed that assignment would throw a
            // NullReferenceException.
            e.Box = new TaskBox(e);
            // Row must exist before LoadColumns runs, since LoadColumns clears and fills
            // Row.Columns.
            e.Row = new TaskRow(e);
            // Besides setting Complete, this sets Box.Html to the percent text, for example "40%"
            // when Complete is 40, so Box.Html is never null after FromTask.
            e.PercentComplete = task.Complete;
            e.VersionBoxes = new List<TaskVersionBox>();

            foreach (var version in task.Versions)
            {
                e.VersionBoxes.Add(new TaskVersionBox(e, version));
            }

            // Tags must be loaded before columns, because a column whose Property names a tag
            // reads its value from Tags; Text was set above for the same reason.
            e.LoadTags();
            e.LoadColumns();

            // A milestone is given zero length. If it also has children, the block below changes
            // it to a Group, and in Auto mode its span is replaced by its children's span.
            if (task.Type == TaskType.Milestone)
            {
                e.End = e.Start;
            }

            // Any task with children is shown as a group, whatever type it was given. In Auto
            // mode its span is taken from ChildrenStartEnd, which has values whenever there are
            // children.
            if (task.Children.Count > 0)
            {
                e.Type = TaskType.Group;

                if (gantt.TaskGroupMode == TaskGroupMode.Auto)
                {
                    var se = task.ChildrenStartEnd();
                    e.Start = se.Start.Value;
                    e.End = se.End.Value;
                }
            }

            return e;
        }

        /// <summary>
        /// Copies every key into a new TaskTagDictionary, so adding or removing keys in Tags leaves
        /// Task.Tags unchanged.
        /// </summary>
        private void LoadTags()
        {
            Tags = new TaskTagDictionary();
            foreach (string key in this.Task.Tags.Keys)
            {
                Tags[key] = this.Task.Tags[key];
            }
            
        }

        /// <summary>
        /// Adds one TaskRowColumn per gantt column, in the gantt's order. An empty Property, or the
        /// Property "text" in any letter case, takes the task text; any other Property takes the
        /// tag of that name. When no such tag exists, Value stays null. Html is always
        /// Encoder.HtmlEncode of Value.
        /// </summary>
        private void LoadColumns()
        {
            // Clearing first means that even a repeated call leaves exactly one entry per gantt
            // column.
            Row.Columns.Clear();

            foreach (TaskColumn column in _gantt.Columns)
            {
                var rc = new TaskRowColumn();
                if (String.IsNullOrEmpty(column.Property))
                {
                    rc.Value = this.Text;
                }
                else if (column.Property.ToLower() == "text")
                {
                    rc.Value = this.Text;
                }
                else if (Tags.ContainsKey(column.Property))
                {
                    rc.Value = Tags[column.Property];
                }

                rc.Html = Encoder.HtmlEncode(rc.Value);
                Row.Columns.Add(rc);
            }
        }

        public string Id { get; internal set; }

        public DateTime Start { get; internal set; }

        public DateTime End { get; internal set; }

        public string Text { get; internal set; }

        public TaskType Type { get; private set; }

        public TaskTagDictionary Tags { get; internal set; }

        public DataItemWrapper DataItem { get; private set; }

        /// <summary>
        /// Alias for Complete with a side effect. Setting PercentComplete to 75 also sets Box.Html
        /// to "75%" and replaces any custom box html set earlier, while setting Complete directly
        /// leaves Box.Html as it is.
        /// </summary>
        public int PercentComplete { 
            get
            {
                return Complete;
            }
            set
            {
                Complete = value;
                Box.Html = value + "%";
            } 
        }


        public int Complete { get; set; }

        public TaskBox Box { get; private set; }
        
        public TaskRow Row { get; private set; }

        public List<TaskVersionBox> VersionBoxes { get; private set; }

        /// <summary>
        /// The task's own fields come from Task.ToJson, not from this object's Start, End, Text or
        /// Type. Only "complete" is overwritten here. Box and row data are added only when their
        /// hashtables are non-empty, so a task nobody changed adds nothing under those keys.
        /// </summary>
        internal Hashtable ToJson()
        {
            var h = Task.ToJson();

            h["complete"] = PercentComplete;

            var boxProps = Box.ToJson();
            if (boxProps.Count > 0)
            {
                h["box"] = boxProps;
            }
            var row = Row.ToJson();
            if (row.Count > 0)
            {
                h["row"] = row;
            }

            // The versions list is written only when the task has versions, with one entry per
            // VersionBoxes item, in list order.
            if (Task.Versions.Count > 0)
            {
                var versions = new ArrayList();
                foreach (var version in VersionBoxes)
                {
                    versions.Add(version.ToJson());
                }
                h["versions"] = versions;
            }

            return h;
        }


        /// <summary>
        /// Value keeps the raw text and Html the markup. Only Html is written by TaskRow.ToJson.
        /// </summary>
        public class TaskRowColumn
        {
            public string Value { get; set; }
            public string Html { get; set; }
        }

        public class TaskRowColumnList : List<TaskRowColumn>
        {
        }

        /// <summary>
        /// Settings for the task's grid row. MinHeight and MarginBottom start from the gantt's
        /// settings and Expanded from the task, so ToJson can leave out anything a handler did not
        /// change.
        /// </summary>
        public class TaskRow
        {
            private BeforeTaskRenderArgs _args;
            private string _html;

            internal TaskRow(BeforeTaskRenderArgs args)
            {
                _args = args;
                Areas = new AreaCollection();
                // Copying the gantt's values here lets ToJson send "minHeight" and "marginBottom"
                // only when a handler changed them.
                MarginBottom = args._gantt.RowMarginBottom;
                MinHeight = args._gantt.RowMinHeight;
                // A row that is not expanded is sent as "collapsed": true.
                Expanded = args.Task.Expanded;
                MoveEnabled = true;
                Columns = new TaskRowColumnList();
                
            }

            public AreaCollection Areas { get; private set; }

            public bool Expanded { get; set; }

            public string BackgroundColor { get; set; }

            public string BubbleHtml { get; set; }

            public string CssClass { get; set; }

            public string ToolTip { get; set; }

            /// <summary>
            /// When the row has columns, Html reads and writes the first column's Html, and _html
            /// is then ignored. With two columns, setting Row.Html to "&lt;b&gt;x&lt;/b&gt;"
            /// replaces Columns[0].Html, and ToJson sends that value both as "html" and as the
            /// first entry of "columns".
            /// </summary>
            public string Html
            {
                get
                {
                    if (Columns != null && Columns.Count > 0)
                    {
                        return Columns[0].Html;
                    }
                    else
                    {
                        return _html;
                    }
                }
                set
                {
                    if (Columns != null && Columns.Count > 0)
                    {
                        Columns[0].Html = value;
                    }
                    else
                    {
                        _html = value;
                    }
                }
            }

            public string ContextMenuClientName { get; set; }

            public int MinHeight { get; set; }

            public int MarginBottom { get; set; }

            public bool MoveEnabled { get; set; }

            public TaskRowColumnList Columns { get; private set; }

            /// <summary>
            /// Adds only non-empty strings and switched-off flags. Height and margin are compared
            /// with the gantt's settings: with RowMinHeight 20, a MinHeight of 30 sends
            /// "minHeight": 30, while setting it back to 20 leaves the key out.
            /// </summary>
            internal Hashtable ToJson()
            {
                var h = new Hashtable();
                if (Areas.Count > 0)
                {
                    h["areas"] = Areas.GetList();
                }

                if (!String.IsNullOrEmpty(BackgroundColor))
                {
                    h["backColor"] = BackgroundColor;
                }
                if (!String.IsNullOrEmpty(BubbleHtml))
                {
                    h["bubbleHtml"] = BubbleHtml; 
                }
                if (!String.IsNullOrEmpty(CssClass))
                {
                    h["cssClass"] = CssClass;
                }
                if (!String.IsNullOrEmpty(ToolTip))
                {
                    h["toolTip"] = ToolTip;
                }

                if (!String.IsNullOrEmpty(Html))
                {
                    h["html"] = Html;
                }

                if (!String.IsNullOrEmpty(ContextMenuClientName))
                {
                    h["contextMenu"] = ContextMenuClientName;
                }

                if (_args._gantt.RowMinHeight != MinHeight)
                {
                    h["minHeight"] = MinHeight;
                }

                if (_args._gantt.RowMarginBottom != MarginBottom)
                {
                    h["marginBottom"] = MarginBottom;
                }

                if (!MoveEnabled)
                {
                    h["moveDisabled"] = true;
                }

                if (!Expanded)
                {
                    h["collapsed"] = true;
                }

                // Each column entry carries only its html, and Value is never sent.
                if (Columns.Count > 0)
                {
                    var list = new List<Hashtable>();
                    foreach (var column in Columns)
                    {
                        var ch = new Hashtable();
                        ch["html"] = column.Html;
                        list.Add(ch);
                    }
                    h["columns"] = list;
                }
                
                return h;
            }
        }

        /// <summary>
        /// Settings for the task's bar. Every interaction starts enabled and the bar starts
        /// visible, so ToJson writes a "...Disabled" or "barHidden" flag only for what a handler
        /// turned off.
        /// </summary>
        public class TaskBox
        {
            private BeforeTaskRenderArgs _args;

            internal TaskBox(BeforeTaskRenderArgs args)
            {
                _args = args;
                Areas = new AreaCollection();
                RightClickEnabled = true;
                ClickEnabled = true;
                DoubleClickEnabled = true;
                MoveEnabled = true;
                ResizeEnabled = true;
                DeleteEnabled = true;
                BarVisible = true;

                // The encoded task text goes to the right of the bar by default; set HtmlRight to
                // null or empty to leave it out.
                HtmlRight = Encoder.HtmlEncode(args.Task.Text);
            }

            public string BackgroundImage { get; set; }

            public string BackgroundRepeat { get; set; }

            public string BubbleHtml { get; set; }

            public string BorderColor { get; set; }

            public bool RightClickEnabled { get; set; }

            public string CssClass { get; set; }

            public string ToolTip { get; set; }

            public string ContextMenuClientName { get; set; }

            public AreaCollection Areas { get; private set; }

            public string BarColor { get; set; }

            public string BarBackColor { get; set; }

            public bool BarVisible { get; set; }

            public string BackgroundColor { get; set; }

            public string Html { get; set; }

            public string HtmlRight { get; set; }

            public string HtmlLeft { get; set; }

            public bool ResizeEnabled { get; set; }

            public bool MoveEnabled { get; set; }

            public bool ClickEnabled { get; set; }

            public bool DoubleClickEnabled { get; set; }

            public bool DeleteEnabled { get; set; }

            /// <summary>
            /// True only for a plain Task with no children; only such boxes get inner html in
            /// ToJson.
            /// </summary>
            private bool IsRegular
            {
                get
                {
                    return _args.Task.Type == TaskType.Task && _args.Task.Children.Count == 0;
                }
            }


            public Hashtable ToJson()
            {
                Hashtable h = new Hashtable();
                if (Areas.Count > 0)
                {
                    h["areas"] = Areas.GetList();
                }

                if (!String.IsNullOrEmpty(BackgroundImage))
                {
                    h["backImage"] = BackgroundImage;
                }
                if (!String.IsNullOrEmpty(BackgroundRepeat))
                {
                    h["backRepeat"] = BackgroundRepeat;
                }
                if (!String.IsNullOrEmpty(BubbleHtml))
                {
                    h["bubbleHtml"] = BubbleHtml;
                }
                if (!String.IsNullOrEmpty(BorderColor))
                {
                    h["borderColor"] = BorderColor;
                }
                if (!RightClickEnabled)
                {
                    h["rightClickDisabled"] = true;
                }
                if (!String.IsNullOrEmpty(CssClass))
                {
                    h["cssClass"] = CssClass;
                }
                if (!String.IsNullOrEmpty(ToolTip))
                {
                    h["toolTip"] = ToolTip;
                }
                if (!String.IsNullOrEmpty(ContextMenuClientName))
                {
                    h["contextMenu"] = ContextMenuClientName;
                }

                if (!String.IsNullOrEmpty(BarColor))
                {
                    h["barColor"] = BarColor;
                }
                if (!String.IsNullOrEmpty(BarBackColor))
                {
                    h["barBackColor"] = BarBackColor;
                }
                if (!BarVisible)
                {
                    h["barHidden"] = true;
                }

                if (!string.IsNullOrEmpty(BackgroundColor))
                {
                    h["backColor"] = BackgroundColor;
                }

                // Groups, milestones and tasks with children get no "html" key at all. For a
                // regular task, FromTask has already set Html through PercentComplete, so the
                // percent fallback applies only if a handler set Html back to null. An empty
                // string is sent as it is.
                if (IsRegular)
                {
                    if (Html == null)
                    {
                        // For example, a PercentComplete of 40 gives "40%".
                        h["html"] = _args.PercentComplete + "%";
                    }
                    else
                    {
                        h["html"] = Html;
                    }
                }

                if (!ResizeEnabled)
                {
                    h["resizeDisabled"] = true;
                }
                if (!MoveEnabled)
                {
                    h["moveDisabled"] = true;
                }
                if (!ClickEnabled)
                {
                    h["clickDisabled"] = true;
                }
                if (!DoubleClickEnabled)
                {
                    h["doubleClickDisabled"] = true;
                }
                if (!DeleteEnabled)
                {
                    h["deleteDisabled"] = true;
                }

                // HtmlRight holds the encoded task text unless a handler cleared it, and a null or
                // empty value leaves the key out.
                if (!String.IsNullOrEmpty(HtmlRight))
                {
                    h["htmlRight"] = HtmlRight;
                }
                if (!String.IsNullOrEmpty(HtmlLeft))
                {
                    h["htmlLeft"] = HtmlLeft;
                }

                
                return h;
            }
        }

        /// <summary>
        /// Describes how one TaskVersion is drawn. Start, End, Text and Complete are copied from
        /// the version and are read-only, while the styling properties are for a handler to set.
        /// ToJson always sends the four copied values and adds only the styling that is set.
        /// </summary>
        public class TaskVersionBox
        {
            private BeforeTaskRenderArgs _args;
            private TaskVersion version;

            internal TaskVersionBox(BeforeTaskRenderArgs args, TaskVersion version)
            {
                _args = args;
                this.version = version;

                BarVisible = true;
                // By default the encoded version text is shown to the right of the version bar.
                HtmlRight = Encoder.HtmlEncode(version.Text);

                Start = version.Start;
                End = version.End;
                Text = version.Text;
                Complete = version.Complete;
            }

            public DateTime Start { get; private set; }
            public DateTime End { get; private set; }
            public string Text { get; private set; }
            public int Complete { get; private set; }

            public string BackgroundImage { get; set; }

            public string BackgroundRepeat { get; set; }

            public string BorderColor { get; set; }

            public string CssClass { get; set; }

            public string ToolTip { get; set; }

            public string BarColor { get; set; }

            public string BarBackColor { get; set; }

            public bool BarVisible { get; set; }

            public string BackgroundColor { get; set; }

            public string Html { get; set; }

            public string HtmlRight { get; set; }

            public string HtmlLeft { get; set; }

            public Hashtable ToJson()
            {
                var h = new Hashtable();

                // immutable
                h["start"] = Start.ToString("s");
                // Start and End use the "s" sortable pattern: date and time to the second, with no
                // offset.
                h["end"] = End.ToString("s");
                h["complete"] = Complete;
                h["text"] = Text;

                if (!String.IsNullOrEmpty(BackgroundImage))
                {
                    h["backImage"] = BackgroundImage;
                }
                if (!String.IsNullOrEmpty(BackgroundRepeat))
                {
                    h["backRepeat"] = BackgroundRepeat;
                }
                if (!String.IsNullOrEmpty(BorderColor))
                {
                    h["borderColor"] = BorderColor;
                }
                if (!String.IsNullOrEmpty(CssClass))
                {
                    h["cssClass"] = CssClass;
                }
                if (!String.IsNullOrEmpty(ToolTip))
                {
                    h["toolTip"] = ToolTip;
                }

                if (!String.IsNullOrEmpty(BarColor))
                {
                    h["barColor"] = BarColor;
                }
                if (!String.IsNullOrEmpty(BarBackColor))
                {
                    h["barBackColor"] = BarBackColor;
                }
                if (!BarVisible)
                {
                    h["barHidden"] = true;
                }

                if (!string.IsNullOrEmpty(BackgroundColor))
                {
                    h["backColor"] = BackgroundColor;
                }

                // A null Html falls back to the version's percent text; a Html value set on the
                // box is sent as it is.
                if (Html == null)
                {
                    h["html"] = version.Complete + "%";
                }
                else
                {
                    h["html"] = Html;
                }

                if (!String.IsNullOrEmpty(HtmlRight))
                {
                    h["htmlRight"] = HtmlRight;
                }
                if (!String.IsNullOrEmpty(HtmlLeft))
                {
                    h["htmlLeft"] = HtmlLeft;
                }
                
                return h;
            }



        }
    }
}
