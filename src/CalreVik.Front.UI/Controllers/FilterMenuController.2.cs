/*
 * Builds the partial view for one selected element of the full-text search filter menu. The filter
 * type chooses which service resolves the label for the given id: metadata type, domain or tag.
 * The result also carries a key combining type and id, so elements of different types with the
 * same id can be told apart.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.Front.BLL.FilterMenu;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Search.FullText;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Controllers
{
    public class FilterMenuController : CalreVikControllerBase
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IDomainService _domainService;
        private readonly ITagService _tagService;

        public FilterMenuController(IMetadataTypeService metadataTypeService, IDomainService domainService, ITagService tagService)
        {
            _metadataTypeService = metadataTypeService;
            _domainService = domainService;
            _tagService = tagService;
        }

        /// <summary>
        /// filterId must have a value, because each use reads .Value, which throws
        /// InvalidOperationException on null.
        /// </summary>
        [HttpGet]
        public IActionResult GetSelectedFilterMenuElement(long? filterId, FilterMenuElementEnum filterType)
        {
            var filter = new FullTextSearchFilterViewModel()
                         {
                             FilterId = filterId.Value
                         };

            // At most one of these branches matches. Any other filter type leaves FilterName null.
            if (filterType == FilterMenuElementEnum.AttachmentTypeFilter)
            {
                filter.FilterName = _metadataTypeService.GetById(filterId.Value).GetLabel();
            }

            if (filterType == FilterMenuElementEnum.DomainFilter)
            {
                filter.FilterName = _domainService.GetById(filterId.Value).GetLabel();
            }

            if (filterType == FilterMenuElementEnum.TagFilter)
            {
                filter.FilterName = _tagService.GetById(filterId.Value).GetLabel();
            }

            // For example, DomainFilter with id 12 gives "DomainFilter_12".
            filter.FilterIdByType = $"{filterType.ToString()}_{filter.FilterId}";
            return PartialView("~/Views/FilterMenu/_SelectedFilterMenuElement.cshtml", filter);
        }
    }
}
