using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Search;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Marketplace
{
    /// <summary>
    /// Categories start empty, never null.
    /// </summary>
    public class MarketplacePredefinedFiltersViewModel
    {
        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>
        /// The categories.
        /// </value>
        public List<PredefinedFilterCategoryViewModel> Categories { get; set; }

        public MarketplacePredefinedFiltersViewModel()
        {
            Categories = new List<PredefinedFilterCategoryViewModel>();
        }
    }

    /// <summary>
    /// Filters start empty, never null.
    /// </summary>
    public class PredefinedFilterCategoryViewModel
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the type of the filter.
        /// </summary>
        /// <value>
        /// The type of the filter.
        /// </value>
        public FilterMenuElementEnum FilterType { get; set; }
        /// <summary>
        /// Gets or sets the filters.
        /// </summary>
        /// <value>
        /// The filters.
        /// </value>
        public List<PredefinedFilterViewModel> Filters { get; set; }
        public PredefinedFilterCategoryViewModel()
        {
            Filters = new List<PredefinedFilterViewModel>();
        }
    }

    public class PredefinedFilterViewModel
    {   /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the picture path.
        /// </summary>
        /// <value>
        /// The picture path.
        /// </value>
        public string PicturePath { get; set; }

        /// <summary>
        /// Gets or sets the redirect URL.
        /// </summary>
        /// <value>
        /// The redirect URL.
        /// </value>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Loads the filter from the specified value list choice.
        /// </summary>
        /// <param name="valueListChoice">The value list choice.</param>
        /// <param name="filterElement">The filter element.</param>
        /// <param name="uriGenerator">The URI generator.</param>
        public void Load(ValueListChoice valueListChoice, FilterMenuElementEnum filterElement, UriGenerator uriGenerator)
        {
            // The enum member name is prefixed to the choice id, so the same numeric id under two
            // filter types gives two distinct ids: id 42 becomes "<member name>-42".
            Id = $"{filterElement.ToString()}-{valueListChoice.Id}";
            Label = valueListChoice.GetLabel();
            PicturePath = valueListChoice.PicturePath;
            DisplayOrder = valueListChoice.DisplayOrder;
            // The URL routes to GetFilteredDataMarketplace on DataMarketplaceSearch (outside any area). id and
            // filterMenuElement select the filter, and searchText is always sent empty.
            RedirectUrl = uriGenerator.GetUriByAction("GetFilteredDataMarketplace", "DataMarketplaceSearch",
                new { area = "", searchText = "", id = valueListChoice.Id, filterMenuElement = filterElement });
        }

        /// <summary>
        /// Loads the filter from the specified metadata type.
        /// </summary>
        /// <param name="metadataType">The metadata type.</param>
        /// <param name="filterElement">The filter element.</param>
        /// <param name="metadataTypePictureService">The metadata type picture service.</param>
        /// <param name="uriGenerator">The URI generator.</param>
        public void Load(MetadataType metadataType, FilterMenuElementEnum filterElement, IMetadataTypePictureService metadataTypePictureService, UriGenerator uriGenerator)
        {
            // Same "<member name>-<id>" scheme as the value list overload, so type ids and choice
            // ids cannot collide.
            Id = $"{filterElement.ToString()}-{metadataType.Id}";
            Label = metadataType.GetLabel();
            PicturePath = metadataTypePictureService.GetPictureFor(metadataType, true);
            // This overload never sets DisplayOrder, so it stays null unless set elsewhere.
            RedirectUrl = uriGenerator.GetUriByAction("GetFilteredDataMarketplace", "DataMarketplaceSearch",
                new { area = "", searchText = "", id = metadataType.Id, filterMenuElement = filterElement });
        }
    }
}
