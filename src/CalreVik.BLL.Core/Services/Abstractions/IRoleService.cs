/*
 * Role service assembled entirely from shared parameter-element, read, find-existing,
 * physical-delete and save contracts, adding only cache clearing.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IRoleService : IParameterElementService<Role>, IDataReadService<Role>, IFindExisting, 
    IPhysicalDeleteService<Role>, IDataSaveService<Role>
{
    void ClearCache();
}
