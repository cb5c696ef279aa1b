/*
 * Declares one method that takes a given list of association instances and returns
 * AssociatedMetadata items for a metadata instance. It also takes role ids, active domains, a
 * navigation rights cache and a user, and applyFilterActiveDomains defaults to true.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.BLL.Services.Associations.Security;

public interface IAssociationVisibilityService
{
    List<AssociatedMetadata> SelectVisibleAssociationsForUser(MetadataInstance metadata, List<long> roleIds, List<long> activeDomains, INavigationRightsCache navigationRights, IUserExtendedInfos user, List<AssociationInstance> associationList, bool applyFilterActiveDomains = true);
}
