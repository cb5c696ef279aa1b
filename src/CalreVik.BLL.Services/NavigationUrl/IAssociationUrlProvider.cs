using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.NavigationUrl
{
    /// <summary>
    /// The redirection mode on the association (advanced module or portal)
    /// </summary>
    public enum AssociationRedirectionModes
    {
        /// <summary>
        /// Open the association page in the portal.
        /// </summary>
        Portal, 
        /// <summary>
        /// Open the association page in the advanced module.
        /// </summary>
        AdvancedModule
    }


    /// <summary>
    /// Provide url to go on an association page
    /// </summary>
    public interface IAssociationUrlProvider
    {
        /// <summary>
        /// Set redirection context
        /// </summary>
        /// <param name="preferredRedirectionMode">Preferred rendering mode (Advanced module or Portal)</param>
        /// <param name="parentMetadataId">On portal association, this is the association father that should be selected</param>
        /// <param name="portalBreadCrumb">On portal, we pass the current page breadcrumb (already encoded)</param>
        void SetContext(AssociationRedirectionModes preferredRedirectionMode, long parentMetadataId, string portalBreadCrumb);

        /// <summary>
        /// Get association url
        /// </summary>
        /// <param name="associationInstance">The association instance</param>
        /// <param name="relatedMetadata">The child metadata</param>
        /// <returns>The url</returns>
        string GetUrl(AssociationInstance associationInstance, MetadataInstance relatedMetadata);
    }
}
