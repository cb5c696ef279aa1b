/*
 * Joins several filter groups into a single SQL condition string, using one logical operator
 * between the groups.
 */
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc;
using NLog;

namespace CalreVik.Framework.Criteria.FilterCriteria
{
    public class TelerikFilter
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public List<MultipleFilterCriteria> Filters { get; set; }
        public FilterCompositionLogicalOperator? Logic { get; set; }

        public string WhereClause()
        {
            if (!this.Filters.Any())
            {
                return "";
            }

            // No outer parentheses are added, since each group already brings its own, e.g. (a And
            // b) Or (c).
            return string.Join($" {this.Logic} ", this.Filters.Select(f => f.WhereClause()));
        }

        public bool ShouldSerializeFilters()
        {
            return this.Filters != null && this.Filters.Count > 0;
        }
    }
}
