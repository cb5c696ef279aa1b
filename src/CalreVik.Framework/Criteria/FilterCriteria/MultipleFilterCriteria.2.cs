/*
 * Combines a group of single-column filters into one parenthesised SQL condition joined by the
 * group's Logic; for example two filters with And give ([a] LIKE 'x' And [b] > '3'). An empty list
 * gives an empty string.
 */
using Kendo.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NLog;

namespace CalreVik.Framework.Criteria.FilterCriteria
{
    public class MultipleFilterCriteria
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public List<FilterCriteria> Filters { get; set; }

        public FilterCompositionLogicalOperator? Logic { get; set; }

        public string WhereClause()
        {
            if (!Filters.Any())
                return "";

            return "("+ string.Join(" " + Logic.ToString() + " ", Filters.Select(f => f.WhereClause())) + ")";
        }
    }
}
