/*
 * Carries the metadata type whose structure is to be loaded, together with the base loading
 * options, and renders them as a one-line summary.
 */
using System;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Meta.Structure
{
    public class MetadataStructureParameters : StructureParametersBase
    {
       public MetadataType Type { get; }

        public MetadataStructureParameters(MetadataType       type,
                                           bool               loadFieldDetails             = true,
                                           FieldVisibilityFilter     fieldVisibilityFilter     = FieldVisibilityFilter.ShowOnlyVisible , 
                                           CategoryVisibilityFilter  categoryVisibilityFilter  = CategoryVisibilityFilter.ShowOnlyVisible)
                                   :base(loadFieldDetails,fieldVisibilityFilter,categoryVisibilityFilter)
        {
            // A null type is rejected at construction with a NullReferenceException, so Type is
            // never null afterwards and StringSummary can dereference it.
            Type = type ?? throw new NullReferenceException("type must be set.");
        }

        /// <summary>
        /// Joins the type's printable identifier with the three options; with default options the
        /// text ends in "LoadFieldDetails : True, FieldVisibilityFilter : ShowOnlyVisible,
        /// CategoryVisibilityFilter : ShowOnlyVisible".
        /// </summary>
        public override string StringSummary()
        {
            return "Type : "                + Type.PrintableIdentifier +
                   ", LoadFieldDetails : "  + LoadFieldDetails +
                   ", FieldVisibilityFilter : "      + FieldVisibilityFilter  +
                   ", CategoryVisibilityFilter : "       + CategoryVisibilityFilter;
        }
    }
}
