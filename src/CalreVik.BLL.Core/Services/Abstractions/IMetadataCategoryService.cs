/*
 * Declares the metadata category service. It joins the parameter-element, read and find-existing
 * contracts with cache clearing, saving and physical deletion.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataCategoryService : IParameterElementService<MetadataCategory>, IDataReadService<MetadataCategory>, IFindExisting
{
    void ClearCache();

    void Save(MetadataCategory metadataCategory);
    void SaveList(IList<MetadataCategory> metadataCategories);
    void DeletePhysical(MetadataCategory metadataCategory);
    void DeletePhysical(long metadataCategoryId);
    void DeleteListPhysical(IList<MetadataCategory> metadataCategories);
}
