/*
 * Carries the text for a new row, read from the "text" key, along with the raw data payload; Text
 * has a public setter.
 */
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowCreateArgs : DayPilotArgs
    {
        internal RowCreateArgs(JsonData parameters, JsonData data)
        {
            Text = (string)parameters["text"];
            Data = data;
        }

        public string Text { get; set; }

        internal static RowCreateArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            return new RowCreateArgs(parameters, data);
        }
    }
}
