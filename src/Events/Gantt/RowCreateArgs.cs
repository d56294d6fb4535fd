/*
 * Arguments for creating a row. The row text comes from parameters["text"] and stays settable, so
 * a handler can change it; the data is kept as well.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class RowCreateArgs : DayPilotArgs
    {

        internal RowCreateArgs(JsonData parameters, JsonData data)
        {
            Text = (string) parameters["text"];
            Data = data;
        }

        public string Text { get; set; }

        internal static RowCreateArgs FromJson(JsonData parameters, JsonData data)
        {
            return new RowCreateArgs(parameters, data);
        }

    }
}
