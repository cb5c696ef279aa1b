/*
 * Carries the ids and deletion mode posted back for a metadata deletion, with each id optional.
 */
using CalreVik.BLL.Services.Meta.MetadataInstances;


namespace CalreVik.Front.UI.Areas.Common.Models.Metadata;

public class DeleteMetadataModel
{
    public long? MetadataId { get; set; }

    public long? InitialMetadataId { get; set; }

    public MetadataDeletionMode DeletionMode { get; set; }
}
