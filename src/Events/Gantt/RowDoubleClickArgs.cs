/*
 * Arguments for a row double-click. The task is looked up in the given TaskCollection by
 * parameters["resource"]["id"], so Task holds whatever FindById returns for that id.
 */
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class RowDoubleClickArgs : DayPilotArgs
    {

        internal RowDoubleClickArgs(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            Task = tasks.FindById((string)parameters["resource"]["id"]);
            Data = data;
        }

        public Task Task { get; internal set; }

        internal static RowDoubleClickArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            return new RowDoubleClickArgs(parameters, data, tasks);
        }

    }
}
