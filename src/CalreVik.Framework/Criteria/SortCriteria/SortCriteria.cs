/*
 * Turns a field name and direction into one ORDER BY term with the name in brackets.
 */
using System;

namespace CalreVik.Framework.Criteria.SortCriteria
{
    public class SortCriteria
    {
        public string Field { get; set; }
        public string Dir { get; set; }

        public string OrderByClause()
        {
            // Only asc or desc in any case is kept as typed; anything else becomes empty, leaving
            // the database's default order.
            var dir = string.Equals(this.Dir, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(this.Dir, "desc", StringComparison.OrdinalIgnoreCase) ? this.Dir : "";
            return $"[{this.Field?.Replace("]", "]]")}] {dir}";
        }
    }
}
