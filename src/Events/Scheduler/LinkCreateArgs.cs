/*
 * Describes a new link between two items: the constructor takes the source and target ids from
 * "from" and "to", converts the "type" string through LinkTypeParser.Parse, and keeps the data
 * payload. Only the internal FromJson creates it.
 */
using System;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Scheduler
{

    public class LinkCreateArgs : DayPilotArgs
    {
        private LinkCreateArgs(JsonData parameters, JsonData data)
        {
            FromId = (string)parameters["from"];
            ToId = (string)parameters["to"];
            Type = LinkTypeParser.Parse((string)parameters["type"]);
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
