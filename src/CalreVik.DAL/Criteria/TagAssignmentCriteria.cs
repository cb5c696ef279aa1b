/*
 * Builds a tag assignment predicate that filters by tag, metadata and creating user, and excludes
 * deleted rows unless ExcludeDeleted is switched off.
 */
using LinqKit;
using CalreVik.DAL.Model;
using System;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria
{
    public class TagAssignmentCriteria
    {

        public long? TagId { get; set; }
        public long? MetadataId { get; set; }
        public long? UserCreationId { get; set; }
        /// <summary>
        /// Defaults to true, so a fresh instance filters out deleted assignments.
        /// </summary>
        public bool ExcludeDeleted { get; set; } = true;

        public Expression<Func<TagAssignmentsRecord, bool>> WherePredicate()
        {
            ExpressionStarter<TagAssignmentsRecord> predicate = PredicateBuilder.New<TagAssignmentsRecord>(true);

            // A row counts as undeleted only if it has no delete user and DeleteTime still holds
            // the default value of its type.
            if (ExcludeDeleted) predicate = predicate.And(e => e.DeleteUserId == null && e.DeleteTime == default);
            if (TagId != null) predicate = predicate.And(e => e.TagId == TagId);
            if (MetadataId != null) predicate = predicate.And(e => e.MetadataId == MetadataId);
            if (UserCreationId != null) predicate = predicate.And(e => e.CreationUserId == UserCreationId);
            return predicate;
        }

    }
}
