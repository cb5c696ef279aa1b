using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;


namespace CalreVik.BLL.Services.NavigationUrl
{
    /// <summary>
    /// Redirection modes used to compute the url of a metadata instance
    /// </summary>
    public enum MetadataRedirectionModes
    {
        /// <summary>
        /// Redirection mode for a metadata consultation inside the portal
        /// </summary>
        PortalRecap,
        /// <summary>
        /// Redirection mode for a metadata consultation inside the portal
        /// </summary>
        PortalSheet,
        /// <summary>
        /// Redirection mode for a metadata consultation inside the advanced module
        /// </summary>
        AdvancedSheet,
        /// <summary>
        /// No preferred page: the portal when the user has access to it, else the advanced module
        /// </summary>
        Unspecified
    }

    /// <summary>
    /// Compute urls for metadataInstances 
    /// </summary>
    public interface IMetadataUrlProvider
    {
        /// <summary>
        /// Set the redirection context (The user rights are automatically applied)
        /// </summary>
        /// <param name="preferredRedirectionMode">The preferred rendering</param>
        /// <param name="portalAccess">True if user has extended portal access (!is portal access to qualify to the portal)</param>
        /// <param name="advancedModuleAccess">True if user has extended advanced module access</param>
        void SetContext(MetadataRedirectionModes preferredRedirectionMode, bool portalAccess, bool advancedModuleAccess);

        /// <summary>
        /// Get the url of target metadata instance according to the context
        /// </summary>
        /// <param name="metadataInstance">The targetMetadataInstance</param>
        /// <param name="initialMetadataId">The initial metadata to propagate to not lose the "where do I come from"</param>
        /// <param name="forMarketplace">For marketplace</param>
        /// <param name="fromUserFavorites">From favorites</param>
        /// <returns></returns>
        string GetUrl(MetadataInstance metadataInstance, long? initialMetadataId = null, bool forMarketplace = false, bool fromUserFavorites = false);

        /// <summary>
        /// Compute the destination according to the preferredRedirectionMode
        /// Note : Prefer to use the IMetadataUrlProvider if possible
        /// </summary>
        string ComputeRedirectUrl(MetadataInstance metadataInstance, INavigationRightsCache rights, MetadataRedirectionModes preferredRedirectionMode, long? initialMetadataId = null, bool forMarketplace = false);
    }
}
