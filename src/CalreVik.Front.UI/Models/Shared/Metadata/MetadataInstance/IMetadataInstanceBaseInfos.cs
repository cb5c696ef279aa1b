/*
 * Holds the nullable ids of a metadata instance and its metadata type.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance
{
    public interface IMetadataInstanceBaseInfos
    {
        long? Id { get; set; }

        long? MetadataTypeId { get; set; }
    }
}
