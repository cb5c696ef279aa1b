/*
 * Holds a metadata type's id, label and description for a workflow's list of types, with a tick
 * flag for selection.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class MetadataTypesInWorkflowViewModel
    {
        public long? Id { get; set; }
        public string Label { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Load never sets this, so it stays false until the caller ticks the types linked to the
        /// workflow.
        /// </summary>
        public bool IsChecked { get; set; }

        public void Load(MetadataType metadataType)
        {
            Id=metadataType.Id;
            Label= metadataType.GetLabel();
            Description= metadataType.GetDescription();
        }
    }
}
