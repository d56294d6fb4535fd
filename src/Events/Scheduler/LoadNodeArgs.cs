/*
 * Describes a request to load one scheduler resource node, identified by the numeric "index" key,
 * and pairs it with the matching resource.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class LoadNodeArgs : DayPilotArgs
    {
        internal LoadNodeArgs(JsonData parameters, JsonData data)
        {
            Index = (int)parameters["index"];
            Data = data;
        }

        public int Index { get; private set; }

        public Resource Resource { get; internal set; }

        /// <summary>
        /// Index is parsed first and then resolved through the given collection's FindByIndex.
        /// Resource therefore holds whatever that lookup returns for the index.
        /// </summary>
        internal static LoadNodeArgs FromJson(JsonData parameters, JsonData data, ResourceCollection resources)
        {
            var args = new LoadNodeArgs(parameters, data);
            args.Resource = resources.FindByIndex(args.Index);
            return args;
        }
    }
}
