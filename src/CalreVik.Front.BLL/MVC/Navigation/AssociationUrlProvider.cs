/*
 * Builds portal links to an association instance from context stored earlier by SetContext.
 * SetContext must run before GetUrl, because GetUrl calls CheckContextInitialization from the base
 * class and SetContext is what sets IsContextSet. The stored parent metadata ID and breadcrumb are
 * folded into each generated link, which targets the PortalAssociationInstanceAction action of the
 * PortalAssociation controller in the Portal area.
 */
using System;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    public class AssociationUrlProvider : ServiceWithContextBase, IAssociationUrlProvider
    {
        /// <summary>
        /// Chooses what GetUrl does: AdvancedModule makes it throw NotImplementedException, while
        /// any other value yields a portal link. Only SetContext assigns it.
        /// </summary>
        public AssociationRedirectionModes PreferredRedirectionPage { get; private set; }

        /// <summary>
        /// Returns the metadata ID of parent metadata used to render current portal view
        /// </summary>
        public long ParentMetadataId { get; set; }

        public string PortalBreadCrumb { get; set; }

        private readonly UriGenerator _uriGenerator;

        public AssociationUrlProvider(UriGenerator uriGenerator)
        {
            _uriGenerator = uriGenerator;
        }

        public string GetUrl(AssociationInstance associationInstance, MetadataInstance relatedMetadata)
        {
            CheckContextInitialization();

            if (associationInstance == null)
            {
                return null;
            }

            if (PreferredRedirectionPage == AssociationRedirectionModes.AdvancedModule)
            {
                throw new NotImplementedException("The URL generation service for association sheet is not yet implemented for the advanced module.");
            }
            else
            {
                // Without related metadata there is no metadata type ID to pass, so no link is
                // built and GetUrl falls through to return null.
                if (relatedMetadata != null)
                {
                    return _uriGenerator.GetUriByAction("PortalAssociationInstanceAction", "PortalAssociation", new { area = "Portal", parentAssociationInstanceId = ParentMetadataId, localAssociationInstanceId = associationInstance.Id, relatedMetadataId = relatedMetadata.MetadataTypeId, portalBreadCrumb = PortalBreadCrumb });
                }
            }

            return null;
        }

        public void SetContext(AssociationRedirectionModes preferredRedirectionMode, long parentMetadataId, string portalBreadCrumb)
        {
            IsContextSet = true;
            PreferredRedirectionPage = preferredRedirectionMode;
            ParentMetadataId = parentMetadataId;
            PortalBreadCrumb = portalBreadCrumb;
        }
    }
}
