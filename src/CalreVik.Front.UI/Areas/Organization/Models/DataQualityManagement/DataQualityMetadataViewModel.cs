/*
 * Flattens an observed metadata instance into an id, main label and type label for the Metadata
 * property of a data quality grid row.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Extensions;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;

public class DataQualityMetadataViewModel
{
    public long MetadataId { get; set; }
            
    public string? MetadataName { get; set; }

    public string MetadataType { get; set; }
            
    public void Load(MetadataInstance metadata)
    {
        MetadataId = metadata.Id.GetValueOrThrow();
        MetadataName = metadata.GetMainLabel();
        // Stores the label text of the metadata type, not the type object.
        MetadataType = metadata.MetadataType.GetLabel();
    }
}
