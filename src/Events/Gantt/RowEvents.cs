/*
 * Arguments for row click, edit, context-menu and drag-move events. Each resolves its task from
 * the id sent by the client through the given TaskCollection's FindById and keeps the event data.
 * RowMoveArgs also parses where the row was dropped, and its Move method carries out that move on
 * the task tree held in the collection it was given.
 */
using System;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class RowClickArgs : DayPilotArgs
    {

        /// <summary>
        /// The clicked task is found by the id under parameters["resource"]["id"].
        /// </summary>
        internal RowClickArgs(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            Task = tasks.FindById((string)parameters["resource"]["id"]);
            Data = data;
        }

        public Task Task { get; internal set; }

        internal static RowClickArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            return new RowClickArgs(parameters, data, tasks);
        }

    }

    public class RowEditArgs : DayPilotArgs
    {

        internal RowEditArgs(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            Task = tasks.FindById((string)parameters["resource"]["id"]);
            // NewText holds the text the client sent for the row and stays settable; Task is the
            // row being edited.
            NewText = (string)parameters["newText"];
            Data = data;
        }

        public string NewText { get; set; }

        public Task Task { get; internal set; }

        internal static RowEditArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            return new RowEditArgs(parameters, data, tasks);
        }

    }

    public class RowMenuClickArgs : DayPilotArgs
    {

        public Task Task { get; private set; }

        public string Command { get; private set; }


        internal static RowMenuClickArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            var e = new RowMenuClickArgs();
            // The task is looked up in tasks by parameters["resource"]["id"].
            e.Task = tasks.FindById((string)parameters["resource"]["id"]);
            e.Data = data;
            e.Command = (string)parameters["command"];

            return e;
        }
    }

    public class RowMoveArgs : DayPilotArgs
    {

        /// <summary>
        /// Kept so Move can find the collections that hold Source and Target.
        /// </summary>
        private TaskCollection _tasks;

        internal RowMoveArgs(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            _tasks = tasks;
            Source = tasks.FindById((string)parameters["source"]["id"]);
            Target = tasks.FindById((string)parameters["target"]["id"]);
            // The position is parsed in the constructor, so an unknown position string fails as
            // soon as the arguments are built.
            Position = ParsePosition((string)parameters["position"]);
            Data = data;
        }


        /// <summary>
        /// Matches the position name case-insensitively. Any other string throws ArgumentException,
        /// and a null string throws from ToLower.
        /// </summary>
        private RowMovePosition ParsePosition(string str)
        {
            switch (str.ToLower())
            {
                case "before":
                    return RowMovePosition.Before;
                case "after":
                    return RowMovePosition.After;
                case "child":
                    return RowMovePosition.Child;
                case "forbidden":
                    return RowMovePosition.Forbidden;
            }
            throw new ArgumentException("Invalid RowMovePosition value.");
        }

        public Task Source { get; internal set; }

        public Task Target { get; internal set; }

        public RowMovePosition Position { get; internal set; }

        internal static RowMoveArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            return new RowMoveArgs(parameters, data, tasks);
        }

        // performs the rearrangement
        public void Move()
        {
            // Both parent collections and the target index are found before anything is removed,
            // because later removing Source can shift Target's index.
            var sourceCollection = _tasks.FindParentCollection(Source);
            var targetCollection = _tasks.FindParentCollection(Target);
            var targetIndex = targetCollection.IndexOf(Target);
            // When Source sits before Target in the same collection, removing Source moves Target
            // down one place. With [A,B,C,D], Source A and Target C, the index drops from 2 to 1;
            // after A is removed the list is [B,C,D], and Before inserts at 1 to give [B,A,C,D].
            // Without the adjustment A would land after C.
            if (sourceCollection == targetCollection && sourceCollection.IndexOf(Source) < targetIndex)
            {
                targetIndex--;
            }

            switch (Position)
            {
                case RowMovePosition.Before:
                    sourceCollection.Remove(Source);
                    targetCollection.Insert(targetIndex, Source);
                    break;

                case RowMovePosition.After:
                    sourceCollection.Remove(Source);
                    // An index at or past the last position appends instead of inserting. With
                    // [A,B,C], Source A and Target C, the index becomes 1; after the removal the
                    // list is [B,C], 1 is at least Count - 1, so A is appended to give [B,C,A].
                    if (targetIndex >= targetCollection.Count - 1) // last item
                    {
                        targetCollection.Add(Source);
                    }
                    else
                    {
                        targetCollection.Insert(targetIndex + 1, Source);
                    }
                    break;

                case RowMovePosition.Child:
                    sourceCollection.Remove(Source);
                    // Source becomes Target's last child, and Target is marked expanded.
                    Target.Children.Add(Source);
                    Target.Expanded = true;
                    break;

                // A forbidden drop leaves the tree unchanged.
                case RowMovePosition.Forbidden:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

        }
    }
}
