/*
 * Holds one related metadata entry for display, with links, reference-data flags, state color,
 * type picture and the field values that matched a search. Load fills the shared base information
 * through InnerLoad and computes the details link only when a URL provider is given.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.UI.Models.Search;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class RelatedMetadataViewModel : MetadataInstanceBaseInfosViewModel
    {
        public string MetadataDetailsLink { get; set; }
        public string AssociationDetailsLink { get; set; }
        public bool IsReferenceDataAssociation { get; set; }
        public bool IsReferenceDataAvailableAssociation { get; set; }
        public string StateColor { get; set; }
        public string MetadataTypePicture { get; set; }
        public List<SearchedFieldValueViewModel> MatchingFieldValues { get; set; }

        public RelatedMetadataViewModel(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
        {
            // Starts with an empty match list so that views and callers can iterate over it
            // without a null check.
            MatchingFieldValues = new List<SearchedFieldValueViewModel>();
        }

        public void Load(MetadataInstance metadataInstance, INavigationRightsCache activeUserRightsProvider, IMetadataUrlProvider metadataUrlProvider = null, long? initialMetadataId = null)
        {
            InnerLoad(metadataInstance);
            // Without a provider, MetadataDetailsLink stays null; with one, the link targets the
            // portal sheet and passes initialMetadataId along unchanged.
            if (metadataUrlProvider != null)
            {MetadataDetailsLink = metadataUrlProvider.ComputeRedirectUrl(metadataInstance, activeUserRightsProvider, MetadataRedirectionModes.PortalSheet,initialMetadataId);}
        }
    }
}
