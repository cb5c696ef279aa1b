/*
 * Declares the metadata type service. It joins the parameter-element, read and find-existing
 * contracts with cache clearing, saving, physical deletion and lookups by category, visibility, id
 * list or marketplace use. It also offers uniqueness checks on label and internal name.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataTypeService : IParameterElementService<MetadataType>, IDataReadService<MetadataType>, IFindExisting
{
    void ClearCache();

    void Save(MetadataType metadataType);
    void SaveList(IList<MetadataType> metadataTypes);
    void DeletePhysical(MetadataType metadataType);
    void DeleteListPhysical(IList<MetadataType> metadataTypes);
    
    IEnumerable<MetadataType> GetByMetadataCategory(long metadataCategoryId);
    IEnumerable<MetadataType> GetAllVisibleOrdered();
    IEnumerable<MetadataType> GetAllVisible();
    List<MetadataType> GetFunctionalMetadataTypes();
    List<MetadataType> GetByIds(List<long> metadataTypeIds);
    /// <summary>
    /// currentId is nullable, so the check also works for a metadata type that has no id yet.
    /// </summary>
    bool ExistsLabel(string label, long? currentId);
    /// <summary>
    /// The parameter is named label even though the method checks the internal name.
    /// </summary>
    bool ExistsInternalName(string label, long? currentId);
    IEnumerable<MetadataType> GetAllForMarketplace();
}
