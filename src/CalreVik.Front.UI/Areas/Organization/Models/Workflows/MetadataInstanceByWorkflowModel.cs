/*
 * Flattens a metadata instance into display fields for a workflow listing: labels and ids of the
 * instance, its type, its domain and its optional state, plus a type picture. Load reads
 * everything from the instance in one pass and asks the injected picture service for the icon. The
 * model must therefore be built with that service before Load runs.
 */
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class MetadataInstanceByWorkflowModel
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        public MetadataInstanceByWorkflowModel(IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypePictureService = metadataTypePictureService;
        }

        public MetadataInstanceByWorkflowModel()
        { }

        public string State { get; set; }
        public long StateId { get; set; }
        public long MetadataInstanceId { get; set; }
        public string MetadataType { get; set; }
        public long MetadataTypeId { get; set; }
        public string DomainLabel { get; set; }
        public long DomainId { get; set; }
        public string MetadataInstanceLabel { get; set; }
        public string Icon { get; set; }

        public void Load(MetadataInstance metadataInstance)
        {
            MetadataInstanceLabel = metadataInstance.GetMainLabel();
            MetadataInstanceId = metadataInstance.Id.Value;
            MetadataTypeId = metadataInstance.MetadataTypeId.Value;
            MetadataType = metadataInstance.MetadataType.GetLabel();
            // Throws with the instance id in the message when no domain is set, so every loaded
            // model has a real DomainId.
            DomainId = metadataInstance.GetDomainId().GetValueOrThrow($"Metadata with ID : {metadataInstance.Id} does not have a defined domain");
            DomainLabel = metadataInstance.GetDomain().GetLabel();
            // Without a state, State stays null and StateId stays 0.
            if (metadataInstance.State != null)
            {
                State = metadataInstance.State.GetLabel();
                StateId = metadataInstance.StateId.Value;
                
            }
            Icon = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType, true);
        }

    }
}
