/*
 * Four permission flags (read, delete, edit, extended edit) scoped by nullable metadata type and
 * field category ids.
 */
namespace CalreVik.BLL.Core.Entities.Security.Associations;

public interface IMetadataRight
{
    long? MetadataTypeId { get; set; }
    long? FieldCategoryId { get; set; }
    bool AllowRead { get; set; }
    bool AllowDelete { get; set; }
    bool AllowEdition { get; set; }
    bool AllowExtendedEdition { get; set; }
}
