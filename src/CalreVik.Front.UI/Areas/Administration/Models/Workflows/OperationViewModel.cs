/*
 * Holds a metadata operation's id, label and description for display in workflow screens.
 */
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class OperationViewModel
    {
        /// <summary>
        /// Id is a public field rather than a property, unlike the other members, though Load sets
        /// it the same way.
        /// </summary>
        public long? Id;
        public string Label { get; set; }

        public string Description { get; set; }

        public void Load(MetadataOperation metadataOperation)
        {
            Id = metadataOperation.Id;
            Label = metadataOperation.GetLabel();
            Description = metadataOperation.GetDescription();
        }
    }
}
