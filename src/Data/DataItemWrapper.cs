/*
 * Reads a named value from a bound record: a DataRow is indexed by column name, and any other
 * object goes through DataBinder.GetPropertyValue.
 */
using System.Data;
using System.Web.UI;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Case-insensitive DataItem wrapper
    /// </summary>
    public class DataItemWrapper
    {
        public object Source { get; private set; }

        public DataItemWrapper(object dataItem)
        {
            Source = dataItem;
        }

        public object this[string property] 
        {
            get
            {
                // DataRow is handled first because it exposes columns, not properties.
                if (this.Source is DataRow)
                {
                    DataRow row = (DataRow)this.Source;
                    return row[property];
                }

                return DataBinder.GetPropertyValue(this.Source, property, null);
            }
        }
    }
}
