using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Holds configuration for one column to be displayed next to the Gantt chart.
    /// </summary>
    [Serializable()]
    public class TaskColumn
    {
        /// <summary>
        /// Defaults are 50 px wide and showing the task's "text" property. The three-argument
        /// constructor chains here and then overwrites both.
        /// </summary>
        public TaskColumn()
        {
            this.Width = 50;
            this.Property = "text";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskColumn"/> class.
        /// </summary>
        /// <param name="title">Column heading</param>
        /// <param name="width">Column width (in pixels)</param>
        /// <param name="property">Task property to display (e.g. "id" or "text"). The value will be auto-escaped, so HTML code is not allowed.</param>
        public TaskColumn(string title, int width, string property)
            : this()
        {
            this.Title = title;
            this.Width = width;
            this.Property = property;
        }
        /// <summary>
        /// Column width (in pixels)
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Column heading
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Task property to display (e.g. "id" or "text"). The value will be auto-escaped, so HTML code is not allowed.
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Title is never set by the parameterless constructor, so this can return null.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// These key names form the serialized column format. Title is written even when it is
        /// null.
        /// </summary>
        internal JsonData ToJson()
        {
            var json = new JsonData();
            json["title"] = Title;
            json["width"] = Width;
            json["property"] = Property;

            return json;
        }
    }
}
