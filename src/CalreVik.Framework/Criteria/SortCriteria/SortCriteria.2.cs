/*
 * Turns one grid sort setting into an ORDER BY fragment with the column name bracketed and any ]
 * doubled; Dir is matched case-insensitively.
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
            return "[" + Field?.Replace("]", "]]") + "] " + SafeDirection();
        }

        /// <summary>
        /// Only asc or desc pass through; anything else, including null, gives no keyword, leaving
        /// the database's default ascending order.
        /// </summary>
        private string SafeDirection()
        {
            if (string.Equals(Dir, "desc", StringComparison.OrdinalIgnoreCase))
                return "DESC";
            if (string.Equals(Dir, "asc", StringComparison.OrdinalIgnoreCase))
                return "ASC";
            return "";
        }
    }
}
