/*
 * Describes a related metadata instance in a list, adding navigation links, reference-data
 * association flags, a state colour and search matches on top of the base instance info. Load
 * fills the base info and builds the details link. The association link, the flags and the picture
 * are left for callers to set.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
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

        public RelatedMetadataViewModel(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator)
        {
            MatchingFieldValues = new List<SearchedFieldValueViewModel>();
        }

        /// <summary>
        /// The details link is built only when a URL provider is given, and otherwise stays null.
        /// initialMetadataId is passed through so the link can point back to the metadata the user
        /// navigated from.
        /// </summary>
        public void Load(MetadataInstance metadataInstance, INavigationRightsCache activeUserRightsProvider, IMetadataUrlProvider metadataUrlProvider = null, long? initialMetadataId = null)
        {
            base.InnerLoad(metadataInstance);

            if (metadataUrlProvider != null)
            {
                this.MetadataDetailsLink = metadataUrlProvider.ComputeRedirectUrl(metadataInstance,
                activeUserRightsProvider, MetadataRedirectionModes.SuitableForRelatedMetadataNavigation, initialMetadataId);
            }
        }

    }

}
