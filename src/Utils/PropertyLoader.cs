/*
 * Reads named fields from application data items, either DataRow columns or object properties
 * found through TypeDescriptor. GetValue does the lookup and the error checks. GetString,
 * GetDateTime and GetBool each call it and convert its result with the invariant culture, after
 * DBNull has already been turned into null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;

namespace DayPilot.Web.Mvc.Utils
{
    /// <summary>
    /// Reads a field of an application data item: a DataRow column or an object property.
    /// </summary>
    internal class PropertyLoader
    {
        /// <summary>
        /// A field that the item lacks fails with an error that names the setting (propertyName)
        /// which gave the field name. DBNull reads as null.
        /// </summary>
        internal static object GetValue(object dataItem, string field, string propertyName)
        {
            // An empty field name fails before the item is examined, and the message names the
            // setting that should have supplied it.
            if (String.IsNullOrEmpty(field))
            {
                throw new ArgumentException(String.Format("{0} is not set.", propertyName));
            }
            object value;
            if (dataItem is DataRow)
            {
                var row = (DataRow)dataItem;
                if (!row.Table.Columns.Contains(field))
                {
                    throw new ArgumentException(String.Format("The column '{0}' given by {1} was not found in the data item.", field, propertyName));
                }
                value = row[field];
            }
            else
            {
                // The true argument makes the property lookup ignore case, so a field "start"
                // finds a property Start.
                var descriptor = TypeDescriptor.GetProperties(dataItem).Find(field, true);
                if (descriptor == null)
                {
                    throw new ArgumentException(String.Format("The property '{0}' given by {1} was not found in the data item.", field, propertyName));
                }
                value = descriptor.GetValue(dataItem);
            }
            // Mapping DBNull to null means callers deal with a single empty case for both rows and
            // objects.
            return value is DBNull ? null : value;
        }

        internal static string GetString(object dataItem, string field, string propertyName)
        {
            var value = GetValue(dataItem, field, propertyName);
            // A null field stays null instead of becoming an empty string.
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static DateTime GetDateTime(object dataItem, string field, string propertyName)
        {
            var value = GetValue(dataItem, field, propertyName);
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            // Other values, such as strings, are converted with the invariant culture; a null
            // value gives DateTime.MinValue.
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        internal static bool GetBool(object dataItem, string field, string propertyName)
        {
            var value = GetValue(dataItem, field, propertyName);
            // A null or DBNull field reads as false instead of failing in the conversion.
            return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }
}
