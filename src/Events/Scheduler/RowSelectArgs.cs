/*
 * Turns a scheduler row-selection callback into arguments: the constructor reads the row index and
 * parses the "change" string, and FromJson then resolves the index to a Resource. The row is found
 * by its position in the collection, not by id.
 */
using DayPilot.Web.Mvc.Enums.Scheduler;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowSelectArgs : DayPilotArgs
    {
        internal RowSelectArgs(JsonData parameters, JsonData data) 
        {
            Index = (int)parameters["resource"]["index"];
            Change = ParseChange(parameters["change"]);
            Data = data;
        }

        
        private RowSelectChange ParseChange(JsonData src)
        {
            string str = (string) src;
            // Upper-casing makes the match case-insensitive; a value other than selected or
            // deselected throws a plain Exception.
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


        public int Index { get; private set; }

        public Resource Resource { get; internal set; }


        internal static RowSelectArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            var args = new RowSelectArgs(parameters, data);
            args.Resource = resources.FindByIndex(args.Index);
            return args;
        }
    }
}
