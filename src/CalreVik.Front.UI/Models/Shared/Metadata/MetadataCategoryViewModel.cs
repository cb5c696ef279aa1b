/*
 * Display model for a metadata category. Load puts the category's GetLabel result into
 * InternalName and its description into InternalDescription, and it needs the category to have an
 * id.
 */
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Shared.Metadata
{
    public class MetadataCategoryViewModel
    {
        public long Id { get; set; }

        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        public void Load(MetadataCategory metadataCategory)
        {
            Id = metadataCategory.Id.Value;
            InternalName = metadataCategory.GetLabel();
            InternalDescription = metadataCategory.GetDescription();
        }
    }
}
