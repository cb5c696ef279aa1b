/*
 * Joins the order clauses of its sort criteria with commas, one clause per criterion, with no
 * space between them. A null or empty list gives an empty string.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace CalreVik.Framework.Criteria.SortCriteria
{
    public class TelerikSort
    {
        public List<SortCriteria> Sorts { get; set; }

        public string OrderByClause()
        {

            if (Sorts == null || !Sorts.Any())
                return "";

            return string.Join(",", Sorts.Select(s => s.OrderByClause()));
        }
    }
}
