/*
 * Describes a filter over metadata fields and compiles it into an in-memory Func<Field, bool>.
 * WherePredicate starts from an always-true predicate and ANDs in one clause for each criterion
 * that is set, so a default instance matches every field. Both visibility enums are read as bit
 * flags, and every flag present adds its own clause. The lambdas capture this instance, so their
 * compared values are read when the predicate runs, not when it is built.
 */
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Criteria;
using System;
using System.Runtime.CompilerServices;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Core.Criteria.Meta
{
    public class FieldCriteria : IWherePredicate<Field>
    {
        /// <summary>
        /// The public constructor delegates the scalar criteria to the private one, then sets the
        /// association. IsMainLabel, IsMandatory and OnlyIsPartOfCompositeKey are not parameters
        /// and must be set afterwards.
        /// </summary>
        public FieldCriteria(
            FieldAssociableElement fieldAssociable = null,
            long? fieldCategoryId = null,
            string internalName = null,
            FieldVisibilityFilter fieldVisibilityFilter = FieldVisibilityFilter.ShowAll,
            CategoryVisibilityFilter fieldCategoryVisibilityFilter = CategoryVisibilityFilter.ShowAll
           )
            : this(fieldCategoryId, internalName, fieldVisibilityFilter, fieldCategoryVisibilityFilter)
        {
            FieldAssociable = fieldAssociable;
        }

        private FieldCriteria(
            long? fieldCategoryId = null,
            string internalName = null,
            FieldVisibilityFilter fieldVisibilityFilter = FieldVisibilityFilter.ShowAll,
            CategoryVisibilityFilter fieldCategoryVisibilityFilter = CategoryVisibilityFilter.ShowAll)
        {
            FieldCategoryId = fieldCategoryId;
            FieldVisibilityFilter = fieldVisibilityFilter;
            InternalName = internalName;
            FieldCategoryVisibilityFilter = fieldCategoryVisibilityFilter;

        }

        public FieldAssociableElement FieldAssociable { get; set; }
        public long? FieldCategoryId { get; set; }
        public FieldVisibilityFilter FieldVisibilityFilter { get; set; }
        public CategoryVisibilityFilter FieldCategoryVisibilityFilter { get; set; }
        public string InternalName { get; set; }
        public bool IsMainLabel { get; set; }
        public bool IsMandatory { get; set; }
        /// <summary>
        /// This is a public field rather than a property; when false it adds no clause.
        /// </summary>
        public bool OnlyIsPartOfCompositeKey;

        public Func<Field, bool> WherePredicate()
        {
            // The seed is true so each And narrows the result; a false seed would reject every
            // field.
            var predicate = PredicateBuilderFunc.New<Field>(true);

            // ElementType picks which foreign key is compared, and any other element type adds no
            // clause at all. Since the lambda reads FieldAssociable at evaluation time, it must
            // stay non-null and unchanged after the predicate is built.
            if (FieldAssociable is not null && FieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType)
            {
                predicate = predicate.And(f => f.MetadataTypeId == FieldAssociable.ElementId);
            }

            if (FieldAssociable is not null && FieldAssociable.ElementType == FieldAssociableElementTypes.AssociationDefinition)
            {
                predicate = predicate.And(f => f.AssociationDefinitionId == FieldAssociable.ElementId);
            }

            if (IsMainLabel)
            {
                predicate = predicate.And(f => f.IsMainLabel);
            }

            if (IsMandatory)
            {
                predicate = predicate.And(f => f.IsMandatory);
            }

            // This clause is the same one the ShowOnlyPartOfCompositeKey flag adds below, so
            // setting either has the same effect.
            if (OnlyIsPartOfCompositeKey)
            {
                predicate = predicate.And(f => f.IsPartOfCompositeKey);
            }
            
            if (FieldCategoryId.HasValue)
            {
                // FieldCategoryId.Value is read when the predicate runs, so it must still hold a
                // value then.
                predicate = predicate.And(f => f.FieldCategoryId == FieldCategoryId.Value);
            }

            if (InternalName != null)
            {
                // Internal names match ignoring case, so "Title" selects a field named "TITLE".
                predicate = predicate.And(m => string.Equals(m.InternalName, InternalName, StringComparison.OrdinalIgnoreCase));
            }

            // Flags combine as AND, so ShowOnlyVisible together with ShowOnlyNotDeleted keeps only
            // fields that are both visible and not deleted.
            if (FieldVisibilityFilter != FieldVisibilityFilter.ShowAll)
            {
                if (FieldVisibilityFilter.HasFlag(FieldVisibilityFilter.ShowOnlyVisible))
                {
                    predicate = predicate.And(f => f.IsVisible);
                }
                if (FieldVisibilityFilter.HasFlag(FieldVisibilityFilter.ShowOnlyVisibleInList))
                {
                    predicate = predicate.And(f => f.DisplayInList);
                }

                if (FieldVisibilityFilter.HasFlag(FieldVisibilityFilter.ShowOnlyPartOfCompositeKey))
                {
                    predicate = predicate.And(f => f.IsPartOfCompositeKey);
                }
                if (FieldVisibilityFilter.HasFlag(FieldVisibilityFilter.ShowOnlyNotDeleted))
                {
                    predicate = predicate.And(m => !m.IsDeleted);
                }

                if (FieldVisibilityFilter.HasFlag(FieldVisibilityFilter.AvoidReferenceField))
                {
                    // This reads m.DataType, so every field tested needs its DataType populated.
                    // The comparison with "ReferenceField" is ordinal and case-sensitive.
                    predicate = predicate.And(m => m.DataType.InternalName != "ReferenceField");
                }
            }

            if (FieldCategoryVisibilityFilter != CategoryVisibilityFilter.ShowAll)
            {
                // Once any category filter is active, fields without a category are excluded even
                // when none of the recognised flags is set. This clause is added before the ones
                // that read FieldCategory members.
                predicate = predicate.And(f => f.FieldCategory is not null);
                if (FieldCategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.ShowOnlyVisible))
                {
                    predicate = predicate.And(f => f.FieldCategory.IsVisible);
                }
                if (FieldCategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.ShowOnlyNotDeleted))
                {
                    predicate = predicate.And(f => !f.FieldCategory.IsDeleted);
                }
                if (FieldCategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.HideInternal))
                {
                    // The comparison with "Internal" is case-sensitive.
                    predicate = predicate.And(f => f.FieldCategory.InternalName != "Internal");
                }

            }

            return predicate;
        }

        public string StringSummary()
        {
            // The summary leaves out the category filter and the three boolean criteria.
            return $"FieldCriteria : FieldAssociable {FieldAssociable?.PrintableIdentifier}, FieldCategoryId {FieldCategoryId}, VisibilityFilter {FieldVisibilityFilter}, InternalName {InternalName}";
        }

    }
}
