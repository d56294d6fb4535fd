/*
 * Turns configuration strings into enum values for the scheduler, Gantt and link settings. Each
 * parser upper-cases its input with the invariant culture, so matching ignores case and does not
 * depend on the current culture. Any string outside the listed cases ends in an ArgumentException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DayPilot.Web.Mvc.Enums.Gantt;

#pragma warning disable 1591


namespace DayPilot.Web.Mvc.Enums.Scheduler {
    
    internal class CellWidthSpecParser {
        /// <summary>
        /// For example, "auto" becomes "AUTO" and maps to Auto. A null input throws a
        /// NullReferenceException from ToUpperInvariant before the switch runs.
        /// </summary>
        internal static CellWidthSpec Parse(string input) {
            switch (input.ToUpperInvariant()) {
                case "AUTO":
                    return CellWidthSpec.Auto;
                case "FIXED":
                    return CellWidthSpec.Fixed;
            }
            throw new ArgumentException("Unrecognized GroupByEnum value.");
        }
    }
}


namespace DayPilot.Web.Mvc.Enums.Gantt
{

    internal class CellWidthSpecParser
    {
        /// <summary>
        /// Same mapping as the scheduler parser, but it returns the Gantt namespace's
        /// CellWidthSpec.
        /// </summary>
        internal static CellWidthSpec Parse(string input)
        {
            switch (input.ToUpperInvariant())
            {
                case "AUTO":
                    return CellWidthSpec.Auto;
                case "FIXED":
                    return CellWidthSpec.Fixed;
            }
            throw new ArgumentException("Unrecognized GroupByEnum value.");
        }
    }

    public class TaskGroupModeParser
    {
        public static TaskGroupMode Parse(string input)
        {
            // A null input throws when upper-cased, as in the other parsers that lack a null
            // check.
            switch (input.ToUpperInvariant())
            {
                case "AUTO":
                    return TaskGroupMode.Auto;
                case "MANUAL":
                    return TaskGroupMode.Manual;
            }
            throw new ArgumentException("Unrecognized TaskGroupMode value.");
        }
    }

    internal class TaskTypeParser
    {
        internal static TaskType Parse(string input)
        {
            // Null or empty input gives Task instead of throwing, so an unset type reads as an
            // ordinary task.
            if (string.IsNullOrEmpty(input))
            {
                return TaskType.Task;
            }
            switch (input.ToUpperInvariant())
            {
                case "TASK":
                    return TaskType.Task;
                case "MILESTONE":
                    return TaskType.Milestone;
            }
            throw new ArgumentException("Unrecognized TaskType value.");
        }
    }
}

namespace DayPilot.Web.Mvc.Enums
{
    public class LinkTypeParser
    {
        public static LinkType Parse(string input)
        {
            // Only the joined names match, in any letter case: "finishtostart" parses, while
            // "Finish-To-Start" throws.
            switch (input.ToUpperInvariant())
            {
                case "STARTTOFINISH":
                    return LinkType.StartToFinish;
                case "STARTTOSTART":
                    return LinkType.StartToStart;
                case "FINISHTOFINISH":
                    return LinkType.FinishToFinish;
                case "FINISHTOSTART":
                    return LinkType.FinishToStart;
            }
            throw new ArgumentException("Unrecognized LinkType value.");
        }
    }
}
