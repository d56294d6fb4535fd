/*
 * Parses a batch of month-view actions sent in one notification into a queue of typed argument
 * objects. FromJson walks the "actions" array in order. For each entry, ActionFromJson picks the
 * matching parser by the entry's "name" and passes it that entry's own "params" and "data".
 */
using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class NotifyArgs : DayPilotArgs
    {
        private NotifyArgs()
        {
            // The queue starts empty, so callers can iterate it even when no actions arrive.
            Queue = new List<DayPilotArgs>();
        }

        public List<DayPilotArgs> Queue { get; private set; }

        internal static NotifyArgs FromJson(JsonData parameters, JsonData data)
        {
            var result = new NotifyArgs();
            result.Data = data;
            // A missing or JSON-null actions entry returns an empty queue with Data still set. A
            // value that is not an array throws.
            if (parameters["actions"] == null) return result;
            if (parameters["actions"].IsNull) return result;
            if (!parameters["actions"].IsArray)
            {
                throw new Exception("Array of actions expected.");
            }
            foreach (JsonData action in parameters["actions"])
            {
                result.Queue.Add(ActionFromJson(action));
            }
            return result;
        }

        /// <summary>
        /// Names are compared case-sensitively, and only the six listed are accepted. Any other
        /// name, for example "EventClick", throws, which aborts parsing of the whole batch. Actions
        /// already added are then lost along with the result.
        /// </summary>
        private static DayPilotArgs ActionFromJson(JsonData data)
        {
            var name = (string)data["name"];
            switch (name)
            {
                case "Command":
                    return CommandArgs.FromJson(data["params"], data["data"]);
                case "EventMove":
                    return EventMoveArgs.FromJson(data["params"], data["data"]);
                case "EventResize":
                    return EventResizeArgs.FromJson(data["params"], data["data"]);
                case "EventAdd":
                    return new EventAddArgs(data["params"], data["data"]);
                case "EventUpdate":
                    return new EventUpdateArgs(data["params"], data["data"]);
                case "EventRemove":
                    return new EventRemoveArgs(data["params"], data["data"]);
                default:
                    throw new Exception("Unrecognized command");
            }
        }
    }
}
