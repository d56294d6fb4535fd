/*
 * Describes a row context-menu command. FromJson fills every property on a default-constructed
 * instance: index from "resource"."index", the data payload, the Resource found by that index, and
 * the "command" string.
 */
using System;
using DayPilot.Web.Mvc.Enums.Scheduler;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowMenuClickArgs : DayPilotArgs
    {
        public int Index { get; private set; }
        public Resource Resource { get; private set; }
        public string Command { get; private set; }

        internal static RowMenuClickArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            var args = new RowMenuClickArgs();
            args.Index = (int) parameters["resource"]["index"];
            args.Data = data;
            args.Resource = resources.FindByIndex(args.Index);
            args.Command = (string) parameters["command"];
            return args;
        }
    }
}
