/*
 * Turns a batch of client-side actions into a queue of argument objects, one per action, in the
 * order the array lists them. FromJson reads the "actions" array and passes each item to
 * ActionFromJson, which picks the argument type by the action's name.
 */
using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class NotifyArgs : DayPilotArgs
    {
        public List<DayPilotArgs> Queue { get; private set; }

        /// <summary>
        /// The queue is created here, so it is empty rather than null when no actions arrive.
        /// </summary>
        private NotifyArgs()
        {
            Queue = new List<DayPilotArgs>();
        }

        internal static NotifyArgs FromJson(JsonData parameters, JsonData data)
        {
            NotifyArgs args = new NotifyArgs();
            args.Data = data;

            // A missing or JSON-null "actions" entry yields an empty queue; anything present that
            // is not an array throws.
            if (parameters["actions"] == null)
            {
                return args;
            }

            if (parameters["actions"].IsNull)
            {
                return args;
            }

            if (!parameters["actions"].IsArray)
            {
                throw new Exception("Array of actions expected.");
            }

            foreach (JsonData item in parameters["actions"])
            {
                args.Queue.Add(ActionFromJson(item));
            }

            return args;
        }

        private static DayPilotArgs ActionFromJson(JsonData data)
        {
            string name = (string) data["name"];
            // Names match case-sensitively, and each action's "params" and "data" go to the chosen
            // type's parser. An unknown name throws, which aborts the whole batch.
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
