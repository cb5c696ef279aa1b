/*
 * Joins the order clauses of its sort criteria with commas, giving an empty string when there are
 * none.
 */
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.Criteria.SortCriteria
{
    public class TelerikSort
    {
        public List<SortCriteria> Sorts { get; set; }

        public string OrderByClause()
        {
            if (this.Sorts == null || !this.Sorts.Any())
            {
                return "";
            }

            return string.Join(",", this.Sorts.Select(s => s.OrderByClause()));
        }

        /// <summary>
        /// Follows the ShouldSerialize naming convention of common serializers, which leaves Sorts
        /// out when it is null or empty.
        /// </summary>
        public bool ShouldSerializeSorts()
        {
            return this.Sorts != null && this.Sorts.Count>0;
        }
    }
}
