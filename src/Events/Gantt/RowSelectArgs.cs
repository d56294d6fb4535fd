/*
 * Turns a row-selection callback into arguments: the task is looked up by the id under "resource",
 * the "change" string becomes a RowSelectChange, and the raw data payload is stored unchanged.
 * FromJson is the internal entry point and only forwards to the constructor.
 */
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class RowSelectArgs : DayPilotArgs
    {
        internal RowSelectArgs(JsonData parameters, JsonData data, TaskCollection tasks) 
        {
            Task = tasks.FindById((string)parameters["resource"]["id"]);
            Change = ParseChange(parameters["change"]);
            Data = data;
        }

        
        private RowSelectChange ParseChange(JsonData src)
        {
            string str = (string) src;
            // Upper-casing makes the match case-insensitive, so "selected" and "Selected" both
            // give RowSelectChange.Selected, and any other string falls through to the exception.
            switch (str.ToUpper())
            {
                case "SELECTED":
                    return RowSelectChange.Selected;
                case "DESELECTED":
                    return RowSelectChange.Deselected;
            }

            throw new System.Exception("Unable to parse RowSelectChange value.");
        }


        public RowSelectChange Change { get; set; }



        public Task Task { get; internal set; }


        internal static RowSelectArgs FromJson(JsonData parameters, JsonData data, TaskCollection tasks)
        {
            return new RowSelectArgs(parameters, data, tasks);
        }
    }
}
