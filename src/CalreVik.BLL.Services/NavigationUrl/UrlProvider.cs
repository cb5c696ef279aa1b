/*
 * Builds absolute links to user profiles and metadata pages under the site URL stored in the
 * App_Portal_AbsoluteUrl setting. GetMetadataUrl first checks the caller's rights when they are
 * given, then chooses between an advanced-module page, a portal related-metadata page and a portal
 * instance page from the access flags and the metadata type. The recycle-bin feature is looked up
 * once per instance and kept for later calls.
 */
using System.ComponentModel;
using Autofac;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.DependencyInjection;
using System.Linq;

namespace CalreVik.BLL.Services.NavigationUrl
{
    public class UrlProvider : IUrlProvider
    {
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IApplicationFeatureService _applicationFeatureService;

        public UrlProvider(IApplicationSettingService applicationSettingService, IApplicationFeatureService applicationFeatureService)
        {
            _applicationSettingService = applicationSettingService;
            _applicationFeatureService = applicationFeatureService;
        }

        public string GetMetadataPortalUrl(string websiteUrl, long metadataId, long? initialMetadataId = null)
        {
            // Appends the optional initialMetadataId as a query parameter only when it has a
            // value; otherwise the URL ends at the metadata id.
            var url = $"{websiteUrl}/Portal/PortalMetadata/PortalMetadataInstanceAction/{metadataId}";
            if (initialMetadataId is not null)
            {
                url += $"?initialMetadataId={initialMetadataId}";
            }
            return url;
        }

        public string GetMetadataRelatedPortalUrl(string websiteUrl, long metadataId)
        {
            return $"{websiteUrl}/Portal/PortalMetadata/RelatedMetadata?metadataId={metadataId}";
        }

        public string GetMetadataAdvancedModuleUrl(string websiteUrl, long metadataId)
        {
            return $"{websiteUrl}/AdvancedModule/Metadata/MetadataInstanceAction/{metadataId}";
        }

        public string GetUserProfileUrl(long userId)
        {
            // When the site URL setting is missing or blank, the result is a relative path that
            // starts with "/Common".
            return $"{GetWebSiteUrl()}/Common/ProfileUser/Profile/{userId}";
        }

        public string GetWebSiteUrl()
        {
            // Reads the setting each time it is called, so a changed value is seen without
            // building a new provider.
            ApplicationSetting webSiteUrl = _applicationSettingService.GetByKey("App_Portal_AbsoluteUrl", false);
            string url = string.Empty;
            if (webSiteUrl is not null && !string.IsNullOrWhiteSpace(webSiteUrl.GetStringValue()))
            {
                // Trailing slashes are removed so the fixed paths, which all start with "/", do
                // not produce "//"; a value ending in "app//" becomes "app".
                url = webSiteUrl.GetStringValue().TrimEnd('/');
            }

            return url;
        }

        /// <summary>
        /// Returns an empty string for a null instance or when no mode is allowed, and null when
        /// the rights check refuses access. With no userRights, both access flags stay true and no
        /// rights are checked.
        /// </summary>
        public string GetMetadataUrl(MetadataInstance? metadataInstance, MetadataInstance? initialMetadataInstance = null, MetadataConsultationModes preferedConsultationMode = MetadataConsultationModes.Portal, UserRights? userRights = null)
        {
            if (metadataInstance is null)
            {
                return string.Empty;
            }
            string websiteUrl = GetWebSiteUrl();
            bool haveAdvancedModuleAccess = true;
            bool haveFullPortalAccess = true;

            if(userRights is not null)
            {
                // Looked up on the first call that brings rights and kept in the instance property
                // afterwards.
                if(_recycleBinManagementFeature is null)
                    _recycleBinManagementFeature = _applicationFeatureService.GetByInternalName("Management_RecycleBin");


                var domainId = metadataInstance.GetDomainId();
                // A deleted instance needs the recycle-bin feature granted in the instance's own
                // domain to one of the selected roles, and that role must also be among the user's
                // roles for that domain.
                if(metadataInstance.IsDeleted && !userRights.AllowedApplicationFeatures.Any(aaf => aaf.ApplicationFeatureId == _recycleBinManagementFeature!.Id && aaf.DomainId == domainId && userRights.SelectedRoleIds.Contains(aaf.RoleId!.Value)
                    && userRights.AllUserRoleAndDomains.Any(urd => urd.DomainId == domainId && urd.RoleId == aaf.RoleId)))
                {
                    return null;
                }
                else if (!userRights.AllUserDomainRoleMetadataRights.Any(drmr => drmr.DomainId == domainId && drmr.MetadataTypeId == metadataInstance.MetadataTypeId && userRights.SelectedRoleIds.Contains(drmr.RoleId.Value) && 
                         userRights.AllUserRoleAndDomains.Any(urd => urd.DomainId == domainId && urd.RoleId == drmr.RoleId) && drmr.AllowRead))
                {
                    // A read right is required for the instance's metadata type in its domain,
                    // through a selected role that the user holds in that domain; this check also
                    // applies to items that passed the recycle-bin test.
                    return null;
                }

                haveAdvancedModuleAccess = userRights.HaveAdvancedModuleAccess;
                haveFullPortalAccess = userRights.HavePortalAccess;
            }

            // The advanced module is used first only when it was asked for and is allowed;
            // otherwise portal access is tried next, even if the advanced module was preferred.
            if (preferedConsultationMode == MetadataConsultationModes.AdvancedModule && haveAdvancedModuleAccess)
            {
                return GetMetadataAdvancedModuleUrl(websiteUrl, metadataInstance.Id!.Value);
            }

            if (haveFullPortalAccess)
            {
                // Types shown in the portal menu get the related-metadata page, which needs no
                // initial metadata.
                if (metadataInstance.MetadataType.ShowInPortalMenu)
                {
                    return GetMetadataRelatedPortalUrl(websiteUrl, metadataInstance.Id!.Value);
                }

                long? initialMetadataId = initialMetadataInstance?.Id;
                // When no initial instance is given, the portal menu service resolves one in a
                // child lifetime scope that the using declaration disposes when the method
                // returns.
                if (initialMetadataInstance is null)
                {
                    using var childScope = DependencyLocator.Container.BeginLifetimeScope();
                    initialMetadataId = childScope.Resolve<IPortalMenuService>().GetRelatedMetadataIdInPortal(metadataInstance);
                }

                return GetMetadataPortalUrl(websiteUrl, metadataInstance.Id!.Value, initialMetadataId);
            }
            // Fallback for users without portal access who can still use the advanced module.
            if (haveAdvancedModuleAccess)
            {
                return GetMetadataAdvancedModuleUrl(websiteUrl, metadataInstance.Id!.Value);
            }

            return string.Empty;
        }

        private ApplicationFeature _recycleBinManagementFeature { get; set; }
    }
}
