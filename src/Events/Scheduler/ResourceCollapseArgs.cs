/*
 * Describes a collapsed resource row. The constructor reads only the row index and the data
 * payload; FromJson then looks the Resource up by that index in the given collection, so the
 * constructor alone leaves Resource unset.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class ResourceCollapseArgs : DayPilotArgs
    {
        internal ResourceCollapseArgs(JsonData parameters, JsonData data)
        {
            Index = (int)parameters["resource"]["index"];
            Data = data;
        }

        public int Index { get; private set; }

        public Resource Resource { get; internal set; }

        internal static ResourceCollapseArgs FromJson(JsonData parameters, JsonData data,
                                                     ResourceCollection resources)
        {
            var args = new ResourceCollapseArgs(parameters, data);
            args.Resource = resources.FindByIndex(args.Index);
            return args;
        }
    }
}
