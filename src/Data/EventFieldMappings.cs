namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// The names of the fields of the application's data items (properties of an object, columns
    /// of a DataRow) that hold each part of an event. Id, Text, Start and End are required; the
    /// others are read when set.
    /// </summary>
    public class EventFieldMappings
    {
        public string IdField { get; set; }
        public string TextField { get; set; }
        public string StartField { get; set; }
        public string EndField { get; set; }
        public string ResourceField { get; set; }
        public string[] TagFields { get; set; }
        public string AllDayField { get; set; }
        public string RecurrenceField { get; set; }

        /// <summary>
        /// The sort expression whose fields are read from each data item along with the event.
        /// </summary>
        internal SortExpression SortFields { get; set; }
    }
}
