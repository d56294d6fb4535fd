/*
 * Arguments for creating a link between two tasks. The constructor reads the source and target ids
 * from "from" and "to", turns the "type" string into a LinkType with LinkTypeParser, and keeps the
 * data. FromJson only forwards to that constructor.
 */
using System;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class LinkCreateArgs : DayPilotArgs
    {
        private LinkCreateArgs(JsonData parameters, JsonData data)
        {
            FromId = (string) parameters["from"];
            ToId = (string) parameters["to"];
            Type = LinkTypeParser.Parse((string) parameters["type"]);
            Data = data;
        }

        public string FromId { get; private set; }
        public string ToId { get; private set; }
        public LinkType Type { get; private set; }

        internal static LinkCreateArgs FromJson(JsonData parameters, JsonData data)
        {
            return new LinkCreateArgs(parameters, data);
        }
    }
}
