/*
 * Reports a click on a month-view day header by turning the client's numeric "day" value into a
 * DayOfWeek. Extra data is kept as Data.
 */
using System;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class HeaderClickArgs : DayPilotArgs
    {
        internal HeaderClickArgs(JsonData parameters, JsonData data)
        {
            LoadDayOfWeekFromJavaScript((int)parameters["day"]);
            Data = data;
        }

        public DayOfWeek DayOfWeek { get; set; }

        internal static HeaderClickArgs FromJson(JsonData parameters, JsonData data)
        {
            return new HeaderClickArgs(parameters, data);
        }

        /// <summary>
        /// Numbers follow the JavaScript getDay scheme, from 0 for Sunday to 6 for Saturday, which
        /// matches the DayOfWeek values; for example, 3 becomes Wednesday. Any value outside 0 to 6
        /// throws an ArgumentException that includes the number.
        /// </summary>
        private void LoadDayOfWeekFromJavaScript(int dayOfWeekJavaScript)
        {
            switch (dayOfWeekJavaScript)
            {
                case 0:
                    DayOfWeek = DayOfWeek.Sunday;
                    break;
                case 1:
                    DayOfWeek = DayOfWeek.Monday;
                    break;
                case 2:
                    DayOfWeek = DayOfWeek.Tuesday;
                    break;
                case 3:
                    DayOfWeek = DayOfWeek.Wednesday;
                    break;
                case 4:
                    DayOfWeek = DayOfWeek.Thursday;
                    break;
                case 5:
                    DayOfWeek = DayOfWeek.Friday;
                    break;
                case 6:
                    DayOfWeek = DayOfWeek.Saturday;
                    break;
                default:
                    throw new ArgumentException("Can't parse number to DayOfWeek: " + dayOfWeekJavaScript);
            }
        }
    }
}
