/*
 * Describes an edited row name: the constructor reads the row index and the "newText" value, and
 * FromJson resolves the index to a Resource. NewText has a public setter, unlike Index.
 */
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowEditArgs : DayPilotArgs
    {
        internal RowEditArgs(JsonData parameters, JsonData data)
        {
            Index = (int)parameters["resource"]["index"];
            NewText = (string)parameters["newText"];
            Data = data;
        }

        public string NewText { get; set; }

        public int Index { get; private set; }
        public Resource Resource { get; internal set; }


        internal static RowEditArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            var args = new RowEditArgs(parameters, data);
            args.Resource = resources.FindByIndex(args.Index);
            return args;
        }
    }
}
