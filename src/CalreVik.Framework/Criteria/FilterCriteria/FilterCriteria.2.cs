/*
 * Turns one grid filter, made of a column name, a Kendo operator and a value, into a SQL WHERE
 * fragment. Column names go inside square brackets with any ] doubled, and values inside single
 * quotes with any ' doubled, so neither can close its delimiter. Most text operators map to LIKE
 * or NOT LIKE, and an unsupported or unlisted operator gives an empty string.
 */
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
        /// Example: field a]b becomes a]]b, so the output reads [a]]b]; a null Field stays null and
        /// concatenates as nothing.
        /// </summary>
        private string SafeField => Field?.Replace("]", "]]");

        /// <summary>
        /// Example: O'Neil becomes O''Neil, so Contains on Name gives [Name] LIKE '%O''Neil%'.
        /// </summary>
        private string SafeValue => Value?.Replace("'", "''");


        public string WhereClause()
        {
            switch (Operator)
            {
                // LIke
                case FilterOperator.Contains:
                    return "[" + SafeField + "] LIKE '%" + SafeValue + "%'";

                // NotLike
                case FilterOperator.DoesNotContain:
                    return "[" + SafeField + "] NOT LIKE '%" + SafeValue + "%'";

                // =
                case FilterOperator.IsEqualTo:
                    return "[" + SafeField + "] LIKE '" + SafeValue + "'";

                // !=
                case FilterOperator.IsNotEqualTo:
                    // The IS NULL branch is needed because NOT LIKE is unknown rather than true
                    // for a NULL column, so without it rows with no value would be dropped.
                    return "([" + SafeField + "] NOT LIKE '" + SafeValue + "' OR [" + SafeField + "] IS NULL)";

                case FilterOperator.StartsWith:
                    return "[" + SafeField + "] LIKE '" + SafeValue + "%'";

                case FilterOperator.EndsWith:
                    return "[" + SafeField + "] LIKE '%" + SafeValue + "'";

                // This and the other emptiness and null checks below ignore Value entirely.
                case FilterOperator.IsEmpty:
                    return "[" + SafeField + "] LIKE ''";

                case FilterOperator.IsNotEmpty:
                    return "[" + SafeField + "] NOT LIKE ''";
                case FilterOperator.IsNotNullOrEmpty:
                    return "([" + SafeField + "] NOT LIKE '' AND [" + SafeField + "] IS NOT NULL)";
                case FilterOperator.IsNullOrEmpty:
                    return "([" + SafeField + "] LIKE '' OR [" + SafeField + "] IS NULL)";
                case FilterOperator.IsNotNull:
                    return "[" + SafeField + "] IS NOT NULL";
                case FilterOperator.IsNull:
                    return "[" + SafeField + "] IS NULL";


                // >
                case FilterOperator.IsGreaterThan:
                    // Value is always quoted, even for these ordering comparisons.
                    return "[" + SafeField + "] > '" + SafeValue + "'";
                // >=
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return "[" + SafeField + "] >= '" + SafeValue + "'";
                // <
                case FilterOperator.IsLessThan:
                    return "[" + SafeField + "] < '" + SafeValue + "'";
                // <=
                case FilterOperator.IsLessThanOrEqualTo:
                    return "[" + SafeField + "] <= '" + SafeValue + "'";
                case FilterOperator.IsContainedIn:

                    // IsContainedIn only logs an error and then falls through to the empty result.
                    Logger.Error("The filter " + Operator + " is not implemented");
                    break;
                

            }

            // Reached for IsContainedIn and for any operator without a case.
            return "";
        }
    }
}
