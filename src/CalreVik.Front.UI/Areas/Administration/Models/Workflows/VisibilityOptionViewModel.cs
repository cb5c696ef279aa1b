/*
 * Holds a metadata visibility option's id, label and description, with a tick flag for the options
 * chosen for a state.
 */
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class VisibilityOptionViewModel
    {
        public long? Id { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// The option's localized description ends up here, not in a property named Description.
        /// </summary>
        public string DescriptionAttribute { get; set; }

        public bool IsChecked { get; set; }

        public void Load(MetadataVisibilityOption metadataVisibilityOption)
        {
            Id = metadataVisibilityOption.Id;
            Label = metadataVisibilityOption.GetLabel();
            DescriptionAttribute = metadataVisibilityOption.GetDescription();
        }
    }
}
