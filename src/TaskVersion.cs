using System;
namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Represents an alternative task planning version.
    /// </summary>
    [Serializable()]
    public class TaskVersion
    {
        /// <summary>
        /// Start and End stay at DateTime.MinValue until set, although both are documented as
        /// required.
        /// </summary>
        public TaskVersion()
        {
        }

        public TaskVersion(DateTime start, DateTime end)
            : this()
        {
            this.Start = start;
            this.End = end;
        }


        /// <summary>
        /// Label to display next to the task bar.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Start date and time of the version (required).
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// End date and time of the version (required).
        /// </summary>
        public DateTime End { get; set; }

        /// <summary>
        /// Returns Text, which is null unless set.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Task completion (0-100%). If it's undefined, the progress bar is not visible.
        /// </summary>
        public int Complete { get; set; }
    }
}
