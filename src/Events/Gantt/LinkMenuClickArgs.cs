/*
 * Arguments for a link's context-menu click. The link's id, endpoints and type are read from the
 * nested parameters["link"] object, the type string is turned into a LinkType by LinkTypeParser,
 * and the chosen menu command is read from the top-level "command".
 */
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class LinkMenuClickArgs : DayPilotArgs
    {
        private LinkMenuClickArgs(JsonData parameters, JsonData data)
        {
            // The link fields sit one level down, under "link", while "command" is read from the
            // top level.
            Id = (string) parameters["link"]["id"];
            From = (string) parameters["link"]["from"];
            To = (string) parameters["link"]["to"];
            Type = LinkTypeParser.Parse((string) parameters["link"]["type"]);
            Data = data;
            Command = (string) parameters["command"];
        }

        public string Id { get; private set;}

        public string Command { get; private set; }

        public LinkType Type { get; private set; }

        public string From { get; private set; }

        public string To { get; private set; }

        internal static LinkMenuClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new LinkMenuClickArgs(parameters, data);
        }
    }
}
