/*
 * Declares the service linking metadata types to menus: reads, cache clearing, saves, physical
 * deletes, and lookups by metadata type or menu id.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataTypeMenuService
{
    IEnumerable<MetadataTypeMenu> GetAll();
    /// <summary>
    /// allowNonExisting and forceReload both default to false.
    /// </summary>
    MetadataTypeMenu GetById(long id, bool allowNonExisting = false, bool forceReload = false);

    void ClearCache();

    void Save(MetadataTypeMenu metadataTypeMenu);
    void SaveList(IList<MetadataTypeMenu> metadataTypeMenus);
    void DeletePhysical(MetadataTypeMenu metadataTypeMenu);
    void DeletePhysical(long metadataTypeMenuId);
    void DeleteListPhysical(IList<MetadataTypeMenu> metadataTypeMenus);
    
    /// <summary>
    /// Returns a single entry per metadata type id, while GetByMenuId returns a sequence.
    /// </summary>
    MetadataTypeMenu GetByMetadataTypeId(long id);
    IEnumerable<MetadataTypeMenu> GetByMenuId(long id);
}
