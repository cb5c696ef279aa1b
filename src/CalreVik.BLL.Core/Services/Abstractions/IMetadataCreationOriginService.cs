/*
 * Declares the metadata creation origin service. It joins the parameter-element, read and
 * find-existing contracts with cache clearing, saving and physical deletion by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataCreationOriginService : IParameterElementService<MetadataCreationOrigin>, IDataReadService<MetadataCreationOrigin>,
    IFindExisting
{
    void ClearCache();

    void Save(MetadataCreationOrigin metadataCreationOrigin);
    void SaveList(IList<MetadataCreationOrigin> metadataCreationOrigins);
    void DeletePhysical(MetadataCreationOrigin metadataCreationOrigin);
    void DeletePhysical(long metadataCreationOriginId);
    void DeleteListPhysical(IList<MetadataCreationOrigin> metadataCreationOrigins);
}
