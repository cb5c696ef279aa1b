/*
 * Extends the common association action model for impact analysis. It adds the metadata type ids
 * of both ends, the association definition ids already defined and a flag for whether the
 * instances can be associated. Load fills the inherited initial and associated instance fields
 * (object, id, main label) from the from and to instances and records their type ids. The
 * parameterless constructor does not pass an HTTP context accessor to the base.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class AssociationInstanceImpactAnalysesViewModel : AssociationInstanceActionViewModel
    {
        public AssociationInstanceImpactAnalysesViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
        }

        public AssociationInstanceImpactAnalysesViewModel()
        {

        }

        public long? MetadataTypeIdFrom { get; set; }

        public long? MetadataTypeIdTo { get; set; }

        public bool AssociableMetadataInstances { get; set; }
        public List<long> AssociationDefinitionIdsAlreadyDefined { get; set; }

        /// <summary>
        /// The caller's list is stored by reference, not copied, so later changes to it show
        /// through AssociationDefinitionIdsAlreadyDefined.
        /// </summary>
        public void Load(MetadataInstance metadataFrom, MetadataInstance metadataTo, List<long> associationDefinitionIdsAlreadyDefined, bool associableMetadataInstances)
        {
            InitialMetadataInstance = metadataFrom;
            InitialMetadataInstanceId = metadataFrom.Id.GetValueOrThrow();
            InitialMetadataInstanceLabel = metadataFrom.GetMainLabel();
            MetadataTypeIdFrom = metadataFrom.MetadataTypeId;
            AssociatedMetadataInstance = metadataTo;
            AssociatedMetadataInstanceId = metadataTo.Id.GetValueOrThrow();
            AssociatedMetadataInstanceLabel = metadataTo.GetMainLabel();
            MetadataTypeIdTo = metadataTo.MetadataTypeId;
            AssociationDefinitionIdsAlreadyDefined = associationDefinitionIdsAlreadyDefined;
            AssociableMetadataInstances = associableMetadataInstances;
        }
    }
}
