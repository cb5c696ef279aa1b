using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Portal
{
    /// <summary>
    /// Service to provide elements for portal menu
    /// </summary>
    public interface IPortalMenuService
    {
        /// <summary>
        /// Builds the menu hierarchy of a type, filtered by domains, selected roles and user
        /// rights, with labels in the given language.
        /// </summary>
        List<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>> GetHierarchyForPortal(MetadataType metadataType, IEnumerable<long> domainsFilter, IEnumerable<long> selectedRoleIds, INavigationRightsCache navigationRights, IUserExtendedInfos user, long currentLanguageId, Field field);
        /// <summary>
        /// Gets the instance the portal shows for the target; GetRelatedMetadataIdInPortal returns
        /// only its id, and that id is nullable.
        /// </summary>
        MetadataInstance GetRelatedMetadataInPortal(MetadataInstance targetMetadata);
        long? GetRelatedMetadataIdInPortal(MetadataInstance targetMetadata);
        /// <summary>
        /// Stamps the PortalMenu_LastDateTimeUpdate setting with now, so menus cached before it are rebuilt.
        /// </summary>
        void SetPortalMenuLastDateTimeUpdate();
    }
}
