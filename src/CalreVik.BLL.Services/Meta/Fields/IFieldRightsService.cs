using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.BLL.Services.Meta.Fields
{ /// <summary>
  /// Holds method for field rights verification.
  /// </summary>
    public interface IFieldRightsService
    {
        /// <summary>
        /// Returns true if current user has sufficient rights to see all reference to FIELD.
        /// </summary>
        /// <param name="field">a field</param>
        /// <param name="navigationRights">navigation rights</param>
        /// <param name="activeRoleIds">active roles of current user</param>
        /// <param name="domainIds">selected domains</param>
        /// <returns></returns>
        bool FilterWithRightOnReferenceFields(Field field, INavigationRightsCache navigationRights, List<long> activeRoleIds, List<long> domainIds);


        /// <summary>
        /// Gets all fields rights for selected metadata instances ids and role ids
        /// </summary>
        /// <param name="metadataInstances">LIst of metadata instances</param>
        /// <param name="rights">Information about rights at domain type and state level</param>
        /// <param name="selectedRoleIds">List of selected roles</param>
        List<DomainRoleMetadataFieldRights> GetAllFieldsRightsForMetadataInstances(List<MetadataInstance> metadataInstances, INavigationRightsCache rights, List<long> selectedRoleIds);


        /// <summary>
        /// Gets all fields rights for selected domains ids and role ids in relation with metadata types
        /// </summary>
        /// <param name="rights">Information about rights at domain type and state level</param>
        /// <param name="selectedRoleIds">List of selected roles</param>
        /// <param name="domainIds">List of domains</param>
        /// <param name="metadataTypeIds">List of metadata types</param>
        List<DomainRoleMetadataFieldRights> GetAllFieldRightsForRolesDomainsAndMetadataTypes(INavigationRightsCache rights, List<long> selectedRoleIds, List<long> domainIds, List<long> metadataTypeIds);
    }
}
