/*
 * Arguments for a client command. FromJson takes the command name from parameters["command"] and
 * keeps the accompanying data.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class CommandArgs : DayPilotArgs
    {
        public string Command { get; private set; }

        private CommandArgs()
        {            
        }

        internal static CommandArgs FromJson(JsonData parameters, JsonData data)
        {
            var e = new CommandArgs();
            e.Command = (string) parameters["command"];
            e.Data = data;
            return e;
        }
    }
}
