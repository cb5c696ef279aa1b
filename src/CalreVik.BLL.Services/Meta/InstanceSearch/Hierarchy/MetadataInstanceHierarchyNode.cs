/*
 * Models one node in a tree of metadata instances joined by associations of type T, with per-node
 * flags, and takes its children from the base class's Subnodes. GetParentsOrChildren picks the
 * nodes linked to this one for a search direction. SortRecursively reorders Subnodes level by
 * level, depth-first, keyed by main label or by one field's value, with the key coming from
 * GetValueToSort. CreateInstanceForClone supplies the copy that the base class uses for cloning.
 * The copy gets new MetadataPrevious and MetadataAfter lists but shares the MetadataInstance and
 * AssociationInstance references.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    /// <summary>
    /// Represent a node in a hierarchie of managed Metadata elements from a association or initial root
    /// </summary>
    public class MetadataInstanceHierarchyNode<T> : HierarchyNodeBase<MetadataInstanceHierarchyNode<T>> where T : IAssociation
    {
        /// <summary>
        /// Metadata found in this node
        /// </summary>
        public MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Association found in this node
        /// </summary>
        public T AssociationInstance { get; set; }

        /// <summary>
        /// If Association is a LinkTermination
        /// </summary>
        public Nullable<Int64> AssociationLinkTerminationId { get; set; }

        /// <summary>
        /// If authorized deployment (only cache version)
        /// </summary>
        public bool AuthorizedDeployment { get; set; }

        public List<string> MetadataPrevious { get; set; }

        public List<string> MetadataAfter { get; set; }

        public bool IsPersonalData { get; set; }
        public bool IsKpiData { get; set; }
        public bool IsReferenceData { get; set; }

        public Int64? RankingId { get; set; }

        public bool IsReferenceDataFromAssociation { get; set; }

        public bool LoopDetected { get; set; }

        public bool IsPromoted { get; set; }

        public IEnumerable<MetadataInstanceHierarchyNode<T>> GetParentsOrChildren(AssociationHierarchySearchDirection searchDirection)
        {
            // Bottom-to-top returns only the leaf descendants, and any other direction returns the
            // ascendants including this node.
            return searchDirection == AssociationHierarchySearchDirection.BottomToTop ?
                this.Descendants(onlyLeaf: true) :
                this.AscendantsAndSelf();
        }

        public void SortRecursively(Field field, Int64 languageId)
        {
            // A null or empty Subnodes ends the recursion and leaves the node unchanged.
            if (this.Subnodes != null && this.Subnodes.Count > 0)
            {
                var orderedNodes = this.Subnodes.OrderBy(n => this.GetValueToSort(n, field, languageId));
                if (field != null)
                {
                    // With a field, equal field values are ordered by main label; for example, two
                    // nodes that both hold 5 are placed in label order.
                    orderedNodes = orderedNodes.ThenBy(n => n.MetadataInstance.GetMainLabel());
                }

                // The ordered result is materialized into a new list before the recursion walks
                // it.
                this.Subnodes = orderedNodes.ToList();

                foreach (var subnode in this.Subnodes)
                {
                    subnode.SortRecursively(field, languageId);
                }
            }
        }

        /// <summary>
        /// Returns a Decimal for LongInteger and Decimal fields and a string otherwise. One call to
        /// SortRecursively uses one field for every node, so the keys it compares share one type.
        /// </summary>
        private object GetValueToSort(MetadataInstanceHierarchyNode<T> node, Field field, Int64 currentLanguageId)
        {
            if (field == null)
            {
                return node.MetadataInstance.GetMainLabel();
            }

            var fieldValue = node.MetadataInstance?.FieldValues.GetActiveFieldValue(field, currentLanguageId, true);
            var value = fieldValue?.FullTextComputedValue;

            // The computed full-text value is preferred, and the raw Value is used when it is
            // empty.
            if (string.IsNullOrEmpty(value))
            {
                value = fieldValue?.Value;
            }

            // Numeric fields compare as Decimal so "10" sorts after "9". Parsing uses the raw value;
            // unparsable or missing values go last.
            if (field.DataType.InternalName == "LongInteger" || field.DataType.InternalName == "Decimal")
            {
                // The raw value "10" gives 10 and sorts after 9, while "abc" or a missing value
                // gives Decimal.MaxValue.
                if (Decimal.TryParse(fieldValue?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out Decimal valueToSort))
                {
                    return valueToSort;
                }
                else
                {
                    return Decimal.MaxValue;
                }
            }

            if (!string.IsNullOrEmpty(value))
            {
                // Lowercasing makes the text order ignore case.
                return value.ToLower();
            }
            else
            {
                return "\uffff";
            }
        }

        public MetadataInstanceHierarchyNode()
        {
            this.MetadataAfter = new List<string>();
            this.MetadataPrevious = new List<string>();
        }

        /// <summary>
        /// Copies every value property, but the copied lists hold the same strings and the metadata
        /// and association objects stay shared with the original.
        /// </summary>
        protected override MetadataInstanceHierarchyNode<T> CreateInstanceForClone()
        {
            return new MetadataInstanceHierarchyNode<T>()
            {
                MetadataInstance = this.MetadataInstance,
                AssociationInstance = this.AssociationInstance,
                AssociationLinkTerminationId = this.AssociationLinkTerminationId,
                AuthorizedDeployment = this.AuthorizedDeployment,
                MetadataPrevious = new List<string>(this.MetadataPrevious),
                MetadataAfter = new List<string>(this.MetadataAfter),
                IsPersonalData = this.IsPersonalData,
                IsKpiData = this.IsKpiData,
                IsReferenceData = this.IsReferenceData,
                RankingId = this.RankingId,
                IsReferenceDataFromAssociation = this.IsReferenceDataFromAssociation,
                LoopDetected = this.LoopDetected
            };
        }
    }
}
