/*
 * Contract for UserGroup entities assembled from shared parts: IParameterElementService for reads,
 * name lookup and ordering, IFindExisting, IPhysicalDeleteService and IDataSaveService. ClearCache
 * is its only member of its own.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserGroupService : IFindExisting, IParameterElementService<UserGroup>, IPhysicalDeleteService<UserGroup>, IDataSaveService<UserGroup>
    {
        void ClearCache();
    }
}
