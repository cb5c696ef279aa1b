using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.Stored_procedure;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers;

public class MetadataListFromStoredProcedureControllerBase : CalreVikControllerBase
{
    public MetadataListFromStoredProcedureControllerBase()
    {
    }

    /// <summary>
    /// Maps each domain to the selected roles that allow reading this metadata type there, for
    /// example rights (D5,R1), (D5,R2), (D7,R1) give {5: [1, 2], 7: [1]}. Only domains listed in
    /// domainIds are considered, and no matching right gives an empty dictionary.
    /// </summary>
    protected Dictionary<long, List<long>> GetDomainIdsAndRoleIdsForMetadataType(List<long> domainIds,
        long metadataTypeId, bool forAdvancedModule = false)
    {
        // Get the list of the domains and the roles on which to search
        INavigationRightsCache navigationRights = this.ActiveUserRightsProvider.GetNavigationRights();
        // Materialized once because it is tested against every owned pair and every feature right
        // below.
        List<long> selectedRoles = this.NavigationContextManager.SelectedRoleIds.ToList();

        var roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(this.NavigationContextManager.User);
        // Only get the roleAndDomains specified in the request and for which the role is selected
        var allActiveDomainRoles = roleAndDomains
            .Where(dr => domainIds.Contains(dr.DomainId!.Value)
                         && selectedRoles.Contains(dr.RoleId!.Value)
            ).ToList();

        // If the list of metadata has to be provided to the advance dataset module, filter on the roles allowed to access the advanced module
        if (forAdvancedModule)
        {
            var applicationFeatureForAccessAdvancedModule =
                ApplicationFeatureService.GetByInternalName("FunctionalityAccess_AdvancedModule");
            // Feature rights are matched on role only, so a role keeps its pairs in every domain
            // once any domain grants it the advanced module.
            var roleIdsWithAccessToAdvancedModule = navigationRights.UserDomainRoleApplicationFeature.Where(udraf =>
                    udraf.ApplicationFeatureId == applicationFeatureForAccessAdvancedModule.Id &&
                    selectedRoles.Contains(udraf.RoleId!.Value))
                .Select(udraf => udraf.RoleId)
                .Distinct().ToList();

            // Pairs whose role lacks the advanced feature are dropped before the read-right check,
            // so those domains never reach the result.
            allActiveDomainRoles = allActiveDomainRoles
                .Where(dr => roleIdsWithAccessToAdvancedModule.Contains(dr.RoleId)).ToList();
        }

        // Collect the sub domain of the domains and the roles on which we just check "allow read"
        var domainsIdsWithMetadataAccessForTheUser = navigationRights.AllUserDomainRoleMetadataRights
            .Where(drmr =>
                    // The user belongs to this domain with this role
                    allActiveDomainRoles.Any(dr =>
                        dr.DomainId == drmr.DomainId && dr.RoleId == drmr.RoleId)
                    //And the sub domain is talking about our metadata type
                    && drmr.MetadataTypeId == metadataTypeId
                    && drmr.AllowRead
            )
            .GroupBy(x => x.DomainId!.Value)
            .ToDictionary(i => i.Key,
                i => i.Select(x => x.RoleId!.Value).ToList()
            );

        return domainsIdsWithMetadataAccessForTheUser;
    }

    /// <summary>
    /// One security filter per domain, carrying that domain's readable roles; an empty map yields
    /// no filters.
    /// </summary>
    protected MetadataInstanceListParameters GenerateParametersForStoredProcedure(
        long id,
        Dictionary<long, List<long>> domainIdsWithRoleIds,
        StoredProcedureRequestModeEnum requestMode)
    {
        var securityFilters = new List<SecurityFilter>();
        foreach (var (domainId, roleId) in domainIdsWithRoleIds)
        {
            securityFilters.Add(new SecurityFilter { DomainId = domainId, RoleIds = roleId });
        }

        // Throws when the navigation context has no active language.
        var metadataInstanceListParameters = new MetadataInstanceListParameters(DomainService, LanguageService)
        {
            MetadataTypeId = id,
            LanguageId =
                NavigationContextManager.ActiveLanguageId.GetValueOrThrow(
                    "Unable to retrieve the ID of the navigation language"),
            SecurityFilters = securityFilters,
            RequestMode = requestMode
        };

        return metadataInstanceListParameters;
    }
}
