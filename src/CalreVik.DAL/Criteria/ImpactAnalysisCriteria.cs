/*
 * Builds a LINQ expression that filters ImpactAnalysisRecord rows. WherePredicate starts from an
 * always-true LinqKit predicate and always ANDs in the not-deleted condition. It then ANDs one
 * extra condition for each criterion that is set. Null ids and the ALL publish value add nothing,
 * so a bare instance matches every non-deleted record.
 */
using LinqKit;
using CalreVik.DAL.Model;
using System;
using System.Linq.Expressions;


namespace CalreVik.DAL.Criteria
{
    public class ImpactAnalysisCriteria
    {
        public ImpactAnalysisCriteria(long? metadataId = null)
        {
            this.MetadataId = metadataId;
        }

        /// <summary>
        /// <c>null</c> means undefined (i.e., no criterion)
        /// </summary>
        public long? MetadataId { get; set; }

        public long? UserCreationId { get; set; }

        public ImpactAnalysisCriteriaPublishEnum PublishEnum { get; set; }

        public Expression<Func<ImpactAnalysisRecord, bool>> WherePredicate()
        {
            // Starting from true lets each And narrow the result, and leaves a valid match-all
            // predicate when no other criterion is set.
            var wherePredicate = PredicateBuilder.New<ImpactAnalysisRecord>(true);

            // always - this is base

            wherePredicate = wherePredicate.And(e => e.DeleteUserId == null && e.DeleteTime == null);
            
            // select by ID - single agenda (can be used for identification of single record)

            if (MetadataId != null)
            {
                wherePredicate = wherePredicate.And(e => e.MetadataId == this.MetadataId);
            }

            // select by USER

            if (UserCreationId != null)
            {
                wherePredicate = wherePredicate.And(e => e.CreationUserId == UserCreationId);
            }

            // select by IS PUBLIC

            if (PublishEnum != ImpactAnalysisCriteriaPublishEnum.ALL)
            {
                // A PublishEnum value other than ALL, OnlyPublished and OnlyNotPublished adds no
                // condition.
                if (PublishEnum == ImpactAnalysisCriteriaPublishEnum.OnlyPublished)
                {
                    wherePredicate = wherePredicate.And(e => e.Published);
                }
                else if (PublishEnum == ImpactAnalysisCriteriaPublishEnum.OnlyNotPublished)
                {
                    wherePredicate = wherePredicate.And(e => e.Published == false);
                }
            }

            return wherePredicate;
        }
    }
}
