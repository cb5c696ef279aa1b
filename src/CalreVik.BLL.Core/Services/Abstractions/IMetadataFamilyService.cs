/*
 * Declares the metadata family service. It joins the parameter-element, read and find-existing
 * contracts with cache clearing, saving and physical deletion.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataFamilyService : IParameterElementService<MetadataFamily>, IDataReadService<MetadataFamily>,
    IFindExisting
{
    void ClearCache();

    void Save(MetadataFamily metadataFamily);
    void SaveList(IList<MetadataFamily> metadataFamilies);
    void DeletePhysical(MetadataFamily metadataFamily);
    void DeletePhysical(long metadataFamilyId);
    void DeleteListPhysical(IList<MetadataFamily> metadataFamilies);
}
