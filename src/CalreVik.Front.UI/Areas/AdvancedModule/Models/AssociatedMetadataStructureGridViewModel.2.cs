/*
 * Holds what a grid shows for one metadata instance reached through an association: the
 * association and metadata instance ids and main labels, the link terminaison value, and the field
 * and field value row models. The constructor starts both lists empty, and Load replaces them with
 * the caller's lists and takes the ids and labels from the given AssociatedMetadata.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    using System.Collections.Generic;
    using CalreVik.BLL.Services.Associations.Security;
    using CalreVik.Framework.Extensions;

    public class AssociatedMetadataStructureGridViewModel
    {
        public AssociatedMetadataStructureGridViewModel()
        {
            Fields = new List<FieldGridViewModel>();
            FieldValues = new List<FieldValueGridViewModel>();
        }

        public long PreviousMetadataInstance { get; set; }

        public long MetadataInstanceId { get; set; }

        public long AssociationInstanceId { get; set; }

        public string AssociationInstanceLabelName { get; set; }

        public string MetadataInstanceLabelName { get; set; }

        public long LinkTerminaisonMetadataAssociated { get; set; }

        public List<FieldGridViewModel> Fields { get; set; }

        public List<FieldValueGridViewModel> FieldValues { get; set; }

        /// <summary>
        /// Stores the caller's two lists by reference, so later changes to those lists show here.
        /// The metadataInstanceId argument goes to PreviousMetadataInstance, which is separate from
        /// the associated instance's own id.
        /// </summary>
        public void Load(AssociatedMetadata associatedMetadataInstance, List<FieldGridViewModel> fieldModels, List<FieldValueGridViewModel> fieldValueModels, long metadataInstanceId, long linkTerminaison)
        {
            this.AssociationInstanceId = associatedMetadataInstance.Association.Id.GetValueOrThrow();
            this.AssociationInstanceLabelName = associatedMetadataInstance.Association.GetMainLabel();
            this.MetadataInstanceId = associatedMetadataInstance.MetadataInstance.Id.GetValueOrThrow();
            this.MetadataInstanceLabelName = associatedMetadataInstance.MetadataInstance.GetMainLabel();
            this.LinkTerminaisonMetadataAssociated = linkTerminaison;
            this.Fields = fieldModels;
            this.FieldValues = fieldValueModels;
            this.PreviousMetadataInstance = metadataInstanceId;
        }
    }
}
