using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DayPilot.Web.Mvc.Recurrence
{
    /// <summary>
    /// How an event repeats: daily, weekly on given days, monthly or yearly, every Interval
    /// periods, for a number of times or until a date (or without end). A handler builds one, for
    /// example RecurrenceRule.Weekly(DayOfWeek.Monday).Times(10).
    /// Encode() gives the text that a recurrence field stores, such as
    /// "FREQ=WEEKLY;INTERVAL=1;BYDAY=MO,WE;COUNT=10"; a deleted or modified occurrence is stored as
    /// "EXCEPTION=DELETED;MASTER=17;START=2024-03-05T09:00:00" (see EncodeException).
    /// </summary>
    public class RecurrenceRule
    {
        private static readonly string[] DayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        internal RecurrenceFrequency Frequency { get; private set; }
        internal int Every { get; private set; }
        internal DayOfWeek[] Days { get; private set; }
        internal int? Count { get; private set; }
        internal DateTime? End { get; private set; }

        private RecurrenceRule(RecurrenceFrequency frequency)
        {
            Frequency = frequency;
            Every = 1;
            Days = new DayOfWeek[0];
        }

        public static RecurrenceRule Daily()
        {
            return new RecurrenceRule(RecurrenceFrequency.Daily);
        }

        /// <summary>
        /// Without days, the event repeats on the day of the week it starts on.
        /// </summary>
        public static RecurrenceRule Weekly(params DayOfWeek[] days)
        {
            var rule = new RecurrenceRule(RecurrenceFrequency.Weekly);
            rule.Days = days ?? new DayOfWeek[0];
            return rule;
        }

        public static RecurrenceRule Monthly()
        {
            return new RecurrenceRule(RecurrenceFrequency.Monthly);
        }

        public static RecurrenceRule Yearly()
        {
            return new RecurrenceRule(RecurrenceFrequency.Yearly);
        }

        public RecurrenceRule Interval(int interval)
        {
            if (interval < 1)
            {
                throw new ArgumentOutOfRangeException("interval", "The interval must be at least 1.");
            }
            Every = interval;
            return this;
        }

        public RecurrenceRule Times(int count)
        {
            Count = count;
            End = null;
            return this;
        }

        /// <summary>
        /// No occurrence starts after this date.
        /// </summary>
        public RecurrenceRule Until(DateTime end)
        {
            End = end;
            Count = null;
            return this;
        }

        public string Encode()
        {
            var parts = new List<string>();
            parts.Add("FREQ=" + Frequency.ToString().ToUpperInvariant());
            parts.Add("INTERVAL=" + Every);
            if (Days.Length > 0)
            {
                parts.Add("BYDAY=" + String.Join(",", Days.Select(d => DayCodes[(int)d]).ToArray()));
            }
            if (Count != null)
            {
                parts.Add("COUNT=" + Count);
            }
            if (End != null)
            {
                parts.Add("UNTIL=" + End.Value.ToString("s"));
            }
            return String.Join(";", parts.ToArray());
        }

        /// <summary>
        /// The recurrence text of an occurrence of the master event masterId, the one that starts
        /// at start: deleted, or modified (then the data item itself holds the new values).
        /// </summary>
        public static string EncodeException(string masterId, DateTime start, bool deleted)
        {
            return String.Format("EXCEPTION={0};MASTER={1};START={2}", deleted ? "DELETED" : "MODIFIED", masterId, start.ToString("s"));
        }

        internal static Dictionary<string, string> Split(string text)
        {
            var result = new Dictionary<string, string>();
            foreach (var part in text.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    throw new FormatException("Invalid recurrence text: " + text);
                }
                result[part.Substring(0, eq).Trim().ToUpperInvariant()] = part.Substring(eq + 1).Trim();
            }
            return result;
        }

        internal static RecurrenceRule Decode(Dictionary<string, string> parts)
        {
            RecurrenceFrequency frequency;
            if (!parts.ContainsKey("FREQ") || !Enum.TryParse(parts["FREQ"], true, out frequency))
            {
                throw new FormatException("Invalid recurrence frequency.");
            }
            var rule = new RecurrenceRule(frequency);
            if (parts.ContainsKey("INTERVAL"))
            {
                rule.Interval(Int32.Parse(parts["INTERVAL"], CultureInfo.InvariantCulture));
            }
            if (parts.ContainsKey("BYDAY"))
            {
                rule.Days = parts["BYDAY"].Split(',').Select(code => (DayOfWeek)Array.IndexOf(DayCodes, code.Trim().ToUpperInvariant())).ToArray();
                if (rule.Days.Any(d => (int)d < 0))
                {
                    throw new FormatException("Invalid recurrence day: " + parts["BYDAY"]);
                }
            }
            if (parts.ContainsKey("COUNT"))
            {
                rule.Times(Int32.Parse(parts["COUNT"], CultureInfo.InvariantCulture));
            }
            if (parts.ContainsKey("UNTIL"))
            {
                rule.Until(DateTime.Parse(parts["UNTIL"], CultureInfo.InvariantCulture));
            }
            return rule;
        }
    }

    internal enum RecurrenceFrequency
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
