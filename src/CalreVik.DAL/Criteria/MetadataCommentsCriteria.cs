/*
 * Builds a LINQ expression that filters MetadataCommentsRecord rows, with a null criterion meaning
 * no condition. The three constructors fill different subsets of the settable properties, and
 * anything they leave out stays null. WherePredicate first rejects a contradictory combination. It
 * then starts from an always-true LinqKit predicate and ANDs one condition for each criterion that
 * is set.
 */
using LinqKit;
using CalreVik.DAL.Model;
using System;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria
{
    public class MetadataCommentsCriteria
    {
        public long? MetadataId { get; set; }

        public long? AssociationId { get; set; }

        public long? ParentCommentId { get; set; }

        public bool? OnlyTopLevel { get; set; }

        public DateTime? MinimalCreationTime { get; set; }

        public DateTime? MaximalCreationTime { get; set; }

        public bool? NonDeletedOnly { get; set; }

        public string? Content { get; set; }

        public long? UserCreated { get; set; }

        public MetadataCommentsCriteria(long? metadataId, long? associationId, bool? onlyTopLevel, DateTime? minimalCreationTime, DateTime? maximalCreationTime, bool? nonDeletedOnly)
        {
            this.MetadataId = metadataId;
            this.AssociationId = associationId;
            this.OnlyTopLevel = onlyTopLevel;
            this.MinimalCreationTime = minimalCreationTime;
            this.MaximalCreationTime = maximalCreationTime;
            this.NonDeletedOnly = nonDeletedOnly;
        }

        /// <summary>
        /// A null content or userCreated here adds no filter, the same as using the shorter
        /// constructor.
        /// </summary>
        public MetadataCommentsCriteria(long? metadataId, long? associationId, bool? onlyTopLevel, DateTime? minimalCreationTime, DateTime? maximalCreationTime, bool? nonDeletedOnly, string content, long? userCreated)
            : this(metadataId, associationId, onlyTopLevel, minimalCreationTime, maximalCreationTime, nonDeletedOnly)
        {
            this.Content = content;
            this.UserCreated = userCreated;
        }

        /// <summary>
        /// Only the parent, minimum time and deletion criteria are set here, so the predicate
        /// selects replies to one comment newer than a time.
        /// </summary>
        public MetadataCommentsCriteria(long? parentCommentId, DateTime? minimalCreationTime, bool? nonDeletedOnly)
        {
            this.ParentCommentId = parentCommentId;
            this.MinimalCreationTime = minimalCreationTime;
            this.NonDeletedOnly = nonDeletedOnly;
        }

        public Expression<Func<MetadataCommentsRecord, bool>> WherePredicate()
        {
            // Requiring a null parent together with a given parent would need
            // MetadataCommentParentId to be both null and that value, which matches nothing, so
            // the combination fails early instead.
            if (OnlyTopLevel == true && ParentCommentId != null)
            {
                throw new Exception("Inconsistent values in criteria (OnlyTopLevel/ParentCommentId)");
            }

            var wherePredicate = PredicateBuilder.New<MetadataCommentsRecord>(true);

            if (MetadataId != null)
            {
                wherePredicate = wherePredicate.And(c => c.MetadataId == MetadataId);
            }

            if (AssociationId != null)
            {
                wherePredicate = wherePredicate.And(c => c.AssociationId == AssociationId);
            }

            if (ParentCommentId != null)
            {
                wherePredicate = wherePredicate.And(c => c.MetadataCommentParentId == ParentCommentId);
            }

            // A false or null OnlyTopLevel adds no condition; it does not restrict the result to
            // replies.
            if (OnlyTopLevel == true)
            {
                wherePredicate = wherePredicate.And(c => c.MetadataCommentParentId == null);
            }

            if (MinimalCreationTime != null)
            {
                // Both time bounds are exclusive: with a minimum of 10:00 and a maximum of 12:00,
                // a comment created at 10:00 or at 12:00 is left out, while one at 10:30 is kept.
                wherePredicate = wherePredicate.And(c => c.CreationTime > MinimalCreationTime.Value);
            }

            if (MaximalCreationTime != null)
            {
                wherePredicate = wherePredicate.And(c => c.CreationTime < MaximalCreationTime.Value);
            }

            // When NonDeletedOnly is false or null, deleted comments are included. A comment is
            // non-deleted only if both DeleteTime and DeleteUserId are null.
            if (NonDeletedOnly == true)
            {
                wherePredicate = wherePredicate.And(c => c.DeleteTime == null && c.DeleteUserId == null);
            }

            if (Content != null)
            {
                // This is an exact whole-value match, not a substring search. An empty string is
                // not null, so it still adds a filter.
                wherePredicate = wherePredicate.And(c => Content == c.Content);
            }

            if (UserCreated != null)
            {
                wherePredicate = wherePredicate.And(c => c.CreationUserId == UserCreated);
            }

            return wherePredicate;
        }
    }
}
