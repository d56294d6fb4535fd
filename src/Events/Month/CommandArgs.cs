/*
 * Carries a generic command name from the month view, taken from the "command" key, plus the
 * accompanying data. It is created only through FromJson.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class CommandArgs : DayPilotArgs
    {
        public string Command { get; private set; }
        private CommandArgs()
        {

        }

        internal static CommandArgs FromJson(JsonData parameters, JsonData data)
        {
            var args = new CommandArgs();
            args.Command = (string)parameters["command"];
            args.Data = data;
            return args;
        }
    }
}
