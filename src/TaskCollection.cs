using System.Collections;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// The top level of a task tree, or the children of one task.
    /// </summary>
    public class TaskCollection : List<Task>
    {
        /// <summary>
        /// Searches the whole tree; returns null when no task has this id.
        /// </summary>
        public Task FindById(string id)
        {
            foreach (Task task in this)
            {
                if (task.Id == id)
                {
                    return task;
                }
                var found = task.Children.FindById(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The collection that directly holds the task: this one or the Children of a task in the
        /// tree; null when the task is not in the tree.
        /// </summary>
        public TaskCollection FindParentCollection(Task task)
        {
            if (Contains(task))
            {
                return this;
            }
            foreach (Task t in this)
            {
                var found = t.Children.FindParentCollection(task);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal List<Hashtable> ToJson()
        {
            var result = new List<Hashtable>();
            foreach (Task task in this)
            {
                var h = task.ToJson();
                if (task.Children.Count > 0)
                {
                    h["children"] = task.Children.ToJson();
                }
                result.Add(h);
            }
            return result;
        }
    }
}
