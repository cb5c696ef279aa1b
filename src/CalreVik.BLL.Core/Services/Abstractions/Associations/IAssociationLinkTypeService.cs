/*
 * Contract for AssociationLinkType entities. It is built on IParameterElementService, which
 * already includes IDataReadService and IFindExisting, and adds ClearCache, single and list saves,
 * and physical deletion by entity, by id or by list.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationLinkTypeService : IParameterElementService<AssociationLinkType>, IDataReadService<AssociationLinkType>, IFindExisting
    {
        void ClearCache();

        void Save(AssociationLinkType associationLinkType);
        void SaveList(IList<AssociationLinkType> associationLinkTypes);

        void DeletePhysical(AssociationLinkType associationLinkType);
        void DeletePhysical(long associationLinkTypeId);
        void DeleteListPhysical(IList<AssociationLinkType> associationLinkTypes);
    }
}
