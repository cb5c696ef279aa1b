/*
 * Turns a metadata instance into its label, id, type, state and icon for a workflow view.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class MetadataInstanceByWorkflowModel
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        /// <summary>
        /// Load needs the picture service for the icon, and only this constructor sets it; the
        /// parameterless one leaves it null.
        /// </summary>
        public MetadataInstanceByWorkflowModel(IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypePictureService = metadataTypePictureService;
        }

        public MetadataInstanceByWorkflowModel()
        {
        }

        public string State { get; set; }

        public long StateId { get; set; }

        public long MetadataInstanceId { get; set; }

        public string MetadataType { get; set; }

        public string MetadataInstanceLabel { get; set; }

        public string Icon { get; set; }

        public void Load(MetadataInstance metadataInstance)
        {
            MetadataInstanceLabel = metadataInstance.GetMainLabel();
            // Id.Value throws when the instance has no id.
            MetadataInstanceId = metadataInstance.Id.Value;
            MetadataType = metadataInstance.MetadataType.GetLabel();

            // Without a state, State and StateId keep their defaults (null and 0). With a state,
            // StateId.Value throws if the id is not set.
            if (metadataInstance.State != null)
            {
                State = metadataInstance.State.GetLabel();
                StateId = metadataInstance.StateId.Value;
            }

            Icon = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType);
        }
    }
}
