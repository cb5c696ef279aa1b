/*
 * Contract for AssociationLinkTermination entities. It derives from IParameterElementService,
 * which already brings in IDataReadService and IFindExisting, so naming those again adds no
 * members. On top of that it adds ClearCache, saves, physical deletion by entity, id or list,
 * lookups by name, and methods that map a definition, a link type or another termination to a
 * termination.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationLinkTerminationService : IParameterElementService<AssociationLinkTermination>, IDataReadService<AssociationLinkTermination>, IFindExisting
    {
        void ClearCache();

        void Save(AssociationLinkTermination associationLinkTermination);
        void SaveList(IList<AssociationLinkTermination> associationLinkTerminations);

        void DeletePhysical(AssociationLinkTermination associationLinkTermination);
        void DeletePhysical(long associationLinkTerminationId);
        void DeleteListPhysical(IList<AssociationLinkTermination> associationLinkTerminations);

        /// <summary>
        /// GetDescendingLinkTermination has two overloads, one taking the definition and one taking
        /// the link type, while GetAscendingLinkTermination has only the link-type form.
        /// </summary>
        AssociationLinkTermination GetDescendingLinkTermination(AssociationDefinition associationDefinition);

        AssociationLinkTermination GetDescendingLinkTermination(AssociationLinkType linkType);

        AssociationLinkTermination GetAscendingLinkTermination(AssociationLinkType linkType);

        AssociationLinkTermination GetAssociatedLinkTermination(AssociationLinkTermination linkTermination);

        IList<AssociationLinkTermination> GetAllAsList();

        List<AssociationLinkTermination> GetByNames(List<string> elementNames);
    }
}
