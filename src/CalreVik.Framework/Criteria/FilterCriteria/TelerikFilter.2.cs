/*
 * Top level of a filter tree: joins each group's already parenthesised condition with this
 * filter's Logic, adding no outer parentheses; an empty group list gives an empty string.
 */
using System.Collections.Generic;
using System.Data.Common;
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
            if (!Filters.Any())
                return "";
            return string.Join(string.Format(" {0} ", Logic), Filters.Select(f => f.WhereClause()));
        }
    }
}
