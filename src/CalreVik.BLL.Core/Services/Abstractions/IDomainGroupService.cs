/*
 * Domain group management combining the shared read, parameter-element and find-existing contracts
 * with cache clearing, save in single or list form, and physical delete by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IDomainGroupService : IParameterElementService<DomainGroup>, IDataReadService<DomainGroup>, IFindExisting
    {

        void ClearCache();

        void Save(DomainGroup domainGroup);
        void SaveList(IList<DomainGroup> domainGroups);
        void DeletePhysical(DomainGroup domainGroup);
        void DeletePhysical(long domainGroupId);
        void DeleteListPhysical(IList<DomainGroup> domainGroups);
    }
}
