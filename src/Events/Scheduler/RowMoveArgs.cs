/*
 * Describes a row drag-and-drop and can apply it. The constructor resolves source and target rows
 * by index and parses the drop position; Move later takes Source out of its parent and places it
 * before, after or under Target.
 */
using System;
using DayPilot.Web.Mvc.Enums.Scheduler;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowMoveArgs : DayPilotArgs
    {
        /// <summary>
        /// Kept so Move can find parent collections later; Move changes the collection passed to
        /// the constructor.
        /// </summary>
        ResourceCollection Resources;
        internal RowMoveArgs(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            Resources = resources;

            var sourceIndex = (int)parameters["source"]["index"];
            var targetIndex = (int)parameters["target"]["index"];

            Source = resources.FindByIndex(sourceIndex);
            Target = resources.FindByIndex(targetIndex);
            Position = ParsePosition((string)parameters["position"]);

            Data = data;
        }

        private RowMovePosition ParsePosition(string str)
        {
            // Lower-casing makes the match case-insensitive; any other value throws
            // ArgumentException.
            switch (str.ToLower())
            {
                case "before":
                    return RowMovePosition.Before;
                case "after":
                    return RowMovePosition.After;
                case "child":
                    return RowMovePosition.Child;
            }

            throw new ArgumentException("Invalid RowMovePosition value.");
        }

        public Resource Source { get; internal set; }

        public Resource Target { get; internal set; }

        public RowMovePosition Position { get; internal set; }


        internal static RowMoveArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            return new RowMoveArgs(parameters, data, resources);
        }

        public void Move()
        {
            var parent = Resources.FindParentCollection(Source);
            var targetParent = Resources.FindParentCollection(Target);

            // Read before Source is removed; with [A, B, C, D], Source B and Target D this gives
            // 3, lowered to 2 below.
            int targetIndex = targetParent.IndexOf(Target);

            // If Source came before Target in the same parent, removing it shifts Target down one
            // place, so the captured index is moved down with it.
            if (parent == targetParent && parent.IndexOf(Source) < targetIndex)
            {
                targetIndex--;
            }
            parent.Remove(Source);

            switch (Position)
            {
                case RowMovePosition.Before:
                    // Continuing the example, [A, C, D] becomes [A, C, B, D].
                    targetParent.Insert(targetIndex, Source);
                    break;
                case RowMovePosition.After:
                    // Continuing the example, B goes to index 3, giving [A, C, D, B].
                    targetParent.Insert(targetIndex + 1, Source);
                    break;
                case RowMovePosition.Child:
                    // Ignores targetIndex, appends Source to Target's children and expands Target.
                    Target.Children.Add(Source);
                    Target.Expanded = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
