/*
 * Describes a menu item chosen on a row header. The row is looked up by its index in the supplied
 * resource collection, and Command names the chosen item.
 */
using DayPilot.Web.Mvc.Json;
using System;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class ResourceHeaderMenuClickArgs : DayPilotArgs
    {
        public int Index { get; private set; }
        public Resource Resource { get; private set; }
        public String Command { get; private set; }

        internal static ResourceHeaderMenuClickArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            ResourceHeaderMenuClickArgs args = new ResourceHeaderMenuClickArgs();
            args.Index = (int)parameters["resource"]["index"];
            args.Data = data;
            // The lookup uses Index, so Index must be assigned before this line.
            args.Resource = resources.FindByIndex(args.Index);
            args.Command = (String)parameters["command"];
            return args;
        }

    }
}
