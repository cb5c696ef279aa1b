/*
 * Chooses the page URL for a metadata instance from the caller's redirection preference and access
 * rights. SetContext stores the preference, the portal access flag and the advanced-module access
 * flag on the instance. GetUrl then walks a fixed priority order between the advanced module and
 * the portal. ComputeRedirectUrl combines both steps, so each call overwrites the context stored
 * by the previous one.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    public class MetadataUrlProvider : ServiceWithContextBase, IMetadataUrlProvider
    {
        private readonly IPortalMenuService _portalMenuService;
        private readonly UriGenerator _uriGenerator;

        public bool HaveAdvancedModuleAccess { get; private set; }
        public bool HavePortalAccess { get; private set; }
        public MetadataConsultationModes PreferredConsultationMode { get; private set; }
        /// <summary>
        /// This keeps the raw mode, while PreferredConsultationMode keeps the derived one. Only a
        /// raw mode of PortalRecap selects the RelatedMetadata page.
        /// </summary>
        public MetadataRedirectionModes PreferredRedirectionPage { get; private set; }

        public MetadataUrlProvider(IPortalMenuService portalMenuService, UriGenerator uriGenerator)
        {
            this._portalMenuService = portalMenuService;
            this._uriGenerator = uriGenerator;
        }

        public string GetUrl(MetadataInstance metadataInstance, long? initialMetadataId = null, bool forMarketplace = false, bool fromUserFavorites = false)
        {
            // Every branch below reads the stored context, so the base-class initialization check
            // runs before anything else.
            CheckContextInitialization();

            // A null or unsaved instance has no id to link to and yields null.
            if (metadataInstance == null || metadataInstance.IsNew)
            {
                return null;
            }

            // mode consultation
            if (this.PreferredConsultationMode == MetadataConsultationModes.AdvancedModule
                && this.HaveAdvancedModuleAccess)
            {
                // redirect to advanced module
                return _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata", new { area = "AdvancedModule", id = metadataInstance.Id, forDataMarketplace = forMarketplace, fromUserFavorites });
            }
            else if (this.HavePortalAccess)
            {
                // redirect to portal
                if (metadataInstance.MetadataType.ShowInPortalMenu
                    && this.PreferredRedirectionPage == MetadataRedirectionModes.PortalRecap)
                {
                    return _uriGenerator.GetUriByAction("RelatedMetadata", "PortalMetadata", new { area = "Portal", metadataId = metadataInstance.Id, forDataMarketplace = forMarketplace, fromUserFavorites });
                }
                else
                {
                    // first search the related parent metadata
                    initialMetadataId = initialMetadataId ?? _portalMenuService.GetRelatedMetadataIdInPortal(metadataInstance);

                    if (initialMetadataId.HasValue)
                    {
                        return _uriGenerator.GetUriByAction("PortalMetadataInstanceAction", "PortalMetadata", new { area = "Portal", id = metadataInstance.Id, initialMetadataId, forDataMarketplace = forMarketplace, fromUserFavorites });
                    }
                    else if (metadataInstance.MetadataType.ShowInPortalMenu)
                    {
                        return _uriGenerator.GetUriByAction("PortalMetadataInstanceAction", "PortalMetadata", new { area = "Portal", id = metadataInstance.Id, forDataMarketplace = forMarketplace, fromUserFavorites });
                    }
                    else if (this.HaveAdvancedModuleAccess)
                    {
                        return _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata", new { area = "AdvancedModule", id = metadataInstance.Id, forDataMarketplace = forMarketplace, fromUserFavorites });
                    }
                }
            }
            else if (this.HaveAdvancedModuleAccess)
            {
                // redirect to advanced module
                return _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata", new { area = "AdvancedModule", id = metadataInstance.Id, forDataMarketplace = forMarketplace, fromUserFavorites });
            }

            // This is reached when there is no access at all, or when the portal branch finds no
            // usable target and advanced access is missing.
            return null;
        }

        /// <summary>
        /// A redirection mode of AdvancedSheet maps to the advanced consultation mode; every other
        /// mode means Portal.
        /// </summary>
        public void SetContext(MetadataRedirectionModes preferredRedirectionMode, bool portalAccess, bool advancedModuleAccess)
        {
            // This marks the context as set, which satisfies the check in GetUrl.
            this.IsContextSet = true;

            this.PreferredConsultationMode = preferredRedirectionMode == MetadataRedirectionModes.AdvancedSheet ?
                MetadataConsultationModes.AdvancedModule
                : MetadataConsultationModes.Portal;
            this.HavePortalAccess = portalAccess;
            this.HaveAdvancedModuleAccess = advancedModuleAccess;
            this.PreferredRedirectionPage = preferredRedirectionMode;
        }

        /// <summary>
        /// The rights cache supplies both access flags. fromUserFavorites is left at its default of
        /// false here.
        /// </summary>
        public string ComputeRedirectUrl(MetadataInstance metadataInstance, INavigationRightsCache rights, MetadataRedirectionModes preferredRedirectionMode, long? initialMetadataId = null, bool forMarketplace = false)
        {
            SetContext(preferredRedirectionMode, rights.HavePortalAccess, rights.HaveAdvancedModuleAccess);
            return GetUrl(metadataInstance, initialMetadataId, forMarketplace);
        }

    }
}
