/*
 * Paging window of a start position and an item count; either may be null.
 */
namespace CalreVik.Framework.Criteria.Criteria
{
    public class PaginationCriteria
    {
        public PaginationCriteria(int? start, int? count)
        {
            this.Start = start;
            this.Count = count;
        }

        
        public int? Start { get; set; }

        public int? Count { get; set; }
    }
}
