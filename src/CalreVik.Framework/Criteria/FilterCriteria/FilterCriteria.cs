/*
 * Turns one field, operator and value into either a bracket-quoted SQL condition string or an
 * in-memory string test. Both paths switch on the same operator set, but only the SQL path handles
 * the ordering comparisons. Field and value are escaped before being inserted into the SQL text.
 */
using System;
using Kendo.Mvc;
using NLog;

namespace CalreVik.Framework.Criteria.FilterCriteria
{
    public class FilterCriteria
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public string Field { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Doubling the closing bracket keeps a name inside its brackets, so a]b becomes [a]]b].
        /// </summary>
        private string SafeField => this.Field?.Replace("]", "]]");

        /// <summary>
        /// Doubling single quotes keeps the value inside its literal, so O'Brien becomes
        /// 'O''Brien'.
        /// </summary>
        private string SafeValue => this.Value?.Replace("'", "''");

        /// <summary>
        /// Each case returns a condition fragment; IsEqualTo is written as LIKE with no wildcards
        /// added, and IsEmpty, IsNull and their opposites ignore Value.
        /// </summary>
        public string WhereClause()
        {
            switch (this.Operator)
            {
                case FilterOperator.IsContainedIn:
                    return $"[{this.SafeField}] LIKE '%{this.SafeValue}%'";
                case FilterOperator.DoesNotContain:
                    return $"[{this.SafeField}] NOT LIKE '%{this.SafeValue}%'";
                case FilterOperator.IsEqualTo:
                    return $"[{this.SafeField}] LIKE '{this.SafeValue}'";
                // The OR IS NULL is needed because NOT LIKE on a NULL column gives unknown and
                // would drop that row.
                case FilterOperator.IsNotEqualTo:
                    return $"([{this.SafeField}] NOT LIKE '{this.SafeValue}' OR [{this.SafeField}] IS NULL)";
                case FilterOperator.StartsWith:
                    return $"[{this.SafeField}] LIKE '{this.SafeValue}%'";
                case FilterOperator.EndsWith:
                    return $"[{this.SafeField}] LIKE '%{this.SafeValue}'";
                case FilterOperator.IsEmpty:
                    return $"[{this.SafeField}] LIKE ''";
                case FilterOperator.IsNotEmpty:
                    return $"[{this.SafeField}] NOT LIKE ''";
                case FilterOperator.IsNotNullOrEmpty:
                    return $"([{this.SafeField}] NOT LIKE '' AND [{this.SafeField}] IS NOT NULL)";
                case FilterOperator.IsNullOrEmpty:
                    return $"([{this.SafeField}] LIKE '' OR [{this.SafeField}] IS NULL)";
                case FilterOperator.IsNotNull:
                    return $"[{this.SafeField}] IS NOT NULL";
                case FilterOperator.IsNull:
                    return $"[{this.SafeField}] IS NULL";
                // The value is always quoted as a string literal, so the database, not this code,
                // converts it to the column's type.
                case FilterOperator.IsGreaterThan:
                    return $"[{this.SafeField}] > '{this.SafeValue}'";
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return $"[{this.SafeField}] >= '{this.SafeValue}'";
                case FilterOperator.IsLessThan:
                    return $"[{this.SafeField}] < '{this.SafeValue}'";
                case FilterOperator.IsLessThanOrEqualTo:
                    return $"[{this.SafeField}] <= '{this.SafeValue}'";
                // Custom only logs; it and any operator not listed fall through to the empty
                // string below.
                case FilterOperator.Custom:
                    Logger.Error($"The filter {this.Operator} is not implemented");
                    break;
            }

            return "";
        }

        /// <summary>
        /// Tests a value in memory with case-insensitive matching; only the null and empty
        /// operators accept a null expectedValue, the text operators call methods on it.
        /// </summary>
        public bool MatchString(string expectedValue)
        {
            switch (this.Operator)
            {
                case FilterOperator.IsContainedIn:
                    return expectedValue.Contains(this.Value, StringComparison.OrdinalIgnoreCase);
                case FilterOperator.DoesNotContain:
                    return !(expectedValue.Contains(this.Value, StringComparison.OrdinalIgnoreCase));
                case FilterOperator.IsEqualTo:
                    // Equality lowercases under the current culture, while the other text cases
                    // compare ordinally ignoring case.
                    return expectedValue.ToLower() == this.Value.ToLower();
                case FilterOperator.IsNotEqualTo:
                    return expectedValue.ToLower() != this.Value.ToLower();
                case FilterOperator.StartsWith:
                    return expectedValue.StartsWith(this.Value, StringComparison.OrdinalIgnoreCase);
                case FilterOperator.EndsWith:
                    return expectedValue.EndsWith(this.Value, StringComparison.OrdinalIgnoreCase);
                // A null value counts as neither empty nor not empty here.
                case FilterOperator.IsEmpty:
                    return expectedValue == "";
                case FilterOperator.IsNotEmpty:
                    return expectedValue != "";
                case FilterOperator.IsNotNullOrEmpty:
                    return !string.IsNullOrEmpty(expectedValue);
                case FilterOperator.IsNullOrEmpty:
                    return string.IsNullOrEmpty(expectedValue);
                case FilterOperator.IsNotNull:
                    return expectedValue != null;
                case FilterOperator.IsNull:
                    return expectedValue == null;
            }

            // The greater and less comparisons and Custom always give false in memory.
            return false;
        }
    }
}
