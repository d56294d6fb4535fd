/*
 * Maps a string to an EventSource value without regard to case: any casing of "callback" or
 * "notify" is accepted. Any other text throws, and a null input fails at ToUpperInvariant.
 */
using System;

namespace DayPilot.Web.Mvc.Events
{
    public class EventSourceParser
    {
        public static EventSource Parse(string input)
        {
            switch (input.ToUpperInvariant())
            {
                case "CALLBACK":
                    return EventSource.CallBack;
                case "NOTIFY":
                    return EventSource.Notify;
                default:
                    throw new Exception("Unrecognized EventSource value.");
            }
        }
    }
}
