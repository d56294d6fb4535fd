/*
 * Parse checks the whole expression against the Valid pattern, splits it at commas and turns each
 * part into a SortField holding a field name and a descending flag. EventComparerCustom uses those
 * fields in the order given.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// An event sort order such as "start asc, end desc": field names separated by commas, each
    /// with an optional direction (asc is the default).
    /// </summary>
    internal class SortExpression
    {
        /// <summary>
        /// Field names are word characters only, and at least one is required, so an empty or blank
        /// expression fails. Asc and desc match in any case.
        /// </summary>
        private static readonly Regex Valid = new Regex(@"^\s*\w+(\s+(asc|desc))?\s*(,\s*\w+(\s+(asc|desc))?\s*)*$", RegexOptions.IgnoreCase);

        internal SortExpression()
        {
            Directions = new List<SortField>();
        }

        internal List<SortField> Directions { get; private set; }

        internal static bool IsValid(string expr)
        {
            // A null expression is invalid.
            return expr != null && Valid.IsMatch(expr);
        }

        internal static SortExpression Parse(string expr)
        {
            if (!IsValid(expr))
            {
                throw new ArgumentException("Invalid sort expression: " + expr);
            }
            var result = new SortExpression();
            // "start asc, end desc" gives Field "start" with Descending false, then Field "end"
            // with Descending true.
            foreach (var part in expr.Split(','))
            {
                var words = part.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                var field = new SortField();
                field.Field = words[0];
                // The pattern has already limited each part to a name plus an optional direction,
                // so words has one or two entries.
                field.Descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                result.Directions.Add(field);
            }
            return result;
        }
    }

    internal class SortField
    {
        internal string Field;
        internal bool Descending;
    }
}
