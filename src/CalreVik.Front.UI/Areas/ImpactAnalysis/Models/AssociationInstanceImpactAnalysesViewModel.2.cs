using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// View Model for a Association Instance related to impact analysis
    /// </summary>
    public class AssociationInstanceImpactAnalysesViewModel : AssociationInstanceActionViewModel
    {

        /// <summary>
        /// The metadata type id from
        /// </summary>
        public long? MetadataTypeIdFrom { get; set; }
        /// <summary>
        /// The metadata type id to
        /// </summary>
        public long? MetadataTypeIdTo { get; set; }

        public bool AssociableMetadataInstances { get; set; }

        /// <summary>
        /// The list of already defined associations
        /// </summary>
        public List<long> AssociationDefinitionIdsAlreadyDefined { get; set; }

        /// <summary>
        /// Load AssociationInstance details in a readable properties format
        /// </summary>
        /// <param name="metadataFrom"></param>
        /// <param name="metadataTo"></param>
        /// <param name="associationDefinitionIdsAlreadyDefined"></param>
        /// <param name="associableMetadataInstances"></param>
        public void Load(MetadataInstance metadataFrom, MetadataInstance metadataTo, List<long> associationDefinitionIdsAlreadyDefined, bool associableMetadataInstances)
        {
            //Set GUI infos
            InitialMetadataInstance = metadataFrom;
            // Throws when metadataFrom has no Id, so both instances must already be persisted
            // before Load is called.
            InitialMetadataInstanceId = metadataFrom.Id.GetValueOrThrow();
            InitialMetadataInstanceLabel = metadataFrom.GetMainLabel();
            MetadataTypeIdFrom = metadataFrom.MetadataTypeId;

            AssociatedMetadataInstance = metadataTo;
            AssociatedMetadataInstanceId = metadataTo.Id.GetValueOrThrow();
            AssociatedMetadataInstanceLabel = metadataTo.GetMainLabel();
            MetadataTypeIdTo = metadataTo.MetadataTypeId;

            // The list is stored by reference, so later changes made by the caller show through
            // here.
            AssociationDefinitionIdsAlreadyDefined = associationDefinitionIdsAlreadyDefined; 
            AssociableMetadataInstances = associableMetadataInstances;
        }

        public AssociationInstanceImpactAnalysesViewModel() { }
    }
}
