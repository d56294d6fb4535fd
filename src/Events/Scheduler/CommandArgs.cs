/*
 * Wraps a generic client command: the name comes from the "command" parameter, and the extra
 * payload is kept in the inherited Data property.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class CommandArgs : DayPilotArgs
    {
        public string Command { get; private set; }

        private CommandArgs()
        {
        }

        internal static CommandArgs FromJson(JsonData parameters, JsonData data)
        {
            CommandArgs args = new CommandArgs();
            args.Command = (string) parameters["command"];
            args.Data = data;
            return args;

        }
    }



}
