using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Security;


namespace CalreVik.BLL.Services.NavigationUrl
{
    /// <summary>
    /// The mode used to consult a metadata
    /// </summary>
    public enum MetadataConsultationModes
    {
        /// <summary>
        /// Consult the metadata in the portal; this is the default mode of GetMetadataUrl.
        /// </summary>
        Portal,
        /// <summary>
        /// Consult the metadata in the advanced module.
        /// </summary>
        AdvancedModule,
        /// <summary>
        /// Consult the metadata through impact analysis.
        /// </summary>
        ImpactAnalysis,
        /// <summary>
        /// Consult the metadata in preview.
        /// </summary>
        Preview
    }

    /// <summary>
    /// Base uel provider
    /// </summary>
    public interface IUrlProvider
    {
        /// <summary>
        /// Get link Url regarding the link.target
        /// </summary>
        /// <param name="metadataInstance">The metadata to get the url for</param>
        /// <param name="initialMetadataInstance">The initial metadata of navigation</param>
        /// <param name="preferedConsultationMode">The mode the user prefered the select</param>
        /// <param name="userRights">The metadata type rights</param>
        /// <returns>The metadata url (depending on rights or software version)</returns>
        string GetMetadataUrl(MetadataInstance metadataInstance, MetadataInstance initialMetadataInstance = null, MetadataConsultationModes preferedConsultationMode = MetadataConsultationModes.Portal, UserRights userRights = null);

        /// <summary>
        /// Get the metadata url to access the portal sheet
        /// </summary>
        /// <param name="websiteUrl">The website url</param>
        /// <param name="metadataId">The target metadata id</param>
        /// <param name="initialMetadataId">The initial metadata id</param>
        /// <returns>The metadata url</returns>
        string GetMetadataPortalUrl(string websiteUrl, long metadataId, long? initialMetadataId = null);

        /// <summary>
        /// Get relative url to access the related metadata portal link (from a team)
        /// </summary>
        /// <param name="websiteUrl">The website url</param>
        /// <param name="metadataId">The target metadata id</param>
        /// <returns>The metadata url</returns>
        string GetMetadataRelatedPortalUrl(string websiteUrl, long metadataId);

        /// <summary>
        /// Get link to access the metadata in the "Outil de gestion"
        /// </summary>
        /// <param name="websiteUrl">The website url</param>
        /// <param name="metadataId">The target metadata id</param>
        /// <returns></returns>
        string GetMetadataAdvancedModuleUrl(string websiteUrl, long metadataId);

        /// <summary>
        /// Get the website url
        /// </summary>
        /// <returns></returns>
        string GetWebSiteUrl();

        /// <summary>
        /// Get the user profile page url
        /// </summary>
        /// <param name="userId">The user that we want to show his profile</param>
        /// <returns></returns>
        string GetUserProfileUrl(long userId);
    }
}
