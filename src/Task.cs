/*
 * Holds one Gantt task with its subtree and works out the span its descendants cover.
 * ChildrenStartEnd recurses through Children and uses a child's own Start and End only when that
 * child has no children itself, so a nested group's span comes from its leaves. ToJson writes only
 * the task's own fields; children are not added here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Enums.Gantt;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// A Gantt task. Tasks form a tree through Children; a task with children is shown as a group.
    /// </summary>
    [Serializable()]
    public class Task
    {
        /// <summary>
        /// New tasks start as a plain task type, expanded, with empty versions, tags and children.
        /// Those three have private setters and are assigned only here in the class, so they are
        /// never null after construction.
        /// </summary>
        public Task()
        {
            Type = TaskType.Task;
            Expanded = true;
            Versions = new List<TaskVersion>();
            Tags = new TaskTagDictionary();
            Children = new TaskCollection();
        }

        public string Id { get; set; }
        public string Text { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TaskType Type { get; set; }
        public int Complete { get; set; }
        public object DataItem { get; set; }
        public bool Expanded { get; set; }
        public List<TaskVersion> Versions { get; private set; }
        public TaskTagDictionary Tags { get; private set; }
        public TaskCollection Children { get; private set; }

        /// <summary>
        /// The earliest start and the latest end of all descendants; both are null when the task
        /// has no children.
        /// </summary>
        public StartEnd ChildrenStartEnd()
        {
            var result = new StartEnd();
            foreach (Task child in Children)
            {
                var start = child.Start;
                var end = child.End;
                // A child that is itself a group contributes its descendants' span, not its own
                // Start and End. For example, a child on days 2 to 4 with a grandchild on days 3
                // to 6 counts as days 3 to 6.
                if (child.Children.Count > 0)
                {
                    var se = child.ChildrenStartEnd();
                    start = se.Start.Value;
                    end = se.End.Value;
                }
                // A null bound means no child has been seen yet, so the first child sets both
                // bounds.
                if (result.Start == null || start < result.Start)
                {
                    result.Start = start;
                }
                if (result.End == null || end > result.End)
                {
                    result.End = end;
                }
            }
            return result;
        }

        internal Hashtable ToJson()
        {
            var result = new Hashtable();
            result["id"] = Id;
            result["text"] = Text;
            result["start"] = Start.ToString("s");
            result["end"] = End.ToString("s");
            result["type"] = Type.ToString();
            result["complete"] = Complete;
            if (Tags.Count > 0)
            {
                result["tags"] = new Hashtable(Tags);
            }
            // The collapsed key is sent only for tasks that are not expanded; expanded tasks omit
            // it.
            if (!Expanded)
            {
                result["collapsed"] = true;
            }
            return result;
        }

        public class StartEnd
        {
            public DateTime? Start { get; internal set; }
            public DateTime? End { get; internal set; }
        }
    }
}
