/*
 * Describes an expanded resource row in two steps: the constructor reads the row index from
 * "resource"."index" and the data payload, then FromJson fills Resource by looking that index up
 * with FindByIndex.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class ResourceExpandArgs : DayPilotArgs
    {
        internal ResourceExpandArgs(JsonData parameters, JsonData data)
        {
            Index = (int)parameters["resource"]["index"];
            Data = data;
        }

        public int Index { get; private set; }

        public Resource Resource { get; internal set; }

        internal static ResourceExpandArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            var args = new ResourceExpandArgs(parameters, data);
            args.Resource = resources.FindByIndex(args.Index);
            return args;
        }
    }
}
