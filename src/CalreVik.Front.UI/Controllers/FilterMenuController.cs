/*
 * Resolves a selected filter, identified by its id and kind, to a readable label and renders it as
 * a partial view for the filter menu. The one action looks up the filter's entity through the
 * service that matches its kind, and takes the label from that entity. It also builds a key that
 * combines the kind and the id. Each request stands alone, with no shared state.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Search;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Search.FullText;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Controllers
{
    public class FilterMenuController : CalreVikControllerBase
    {
        /// <summary>
        /// GetSelectedFilterMenuElement
        /// </summary>
        /// <returns>PartialViewResult</returns>
        [HttpGet]
        public IActionResult GetSelectedFilterMenuElement(long? filterId, FilterMenuElementEnum filterType)
        {
            FullTextSearchFilterViewModel partialView = new FullTextSearchFilterViewModel
            {
                FilterId = filterId.Value
            };

            if (filterType == FilterMenuElementEnum.MetadataType)
            {
                MetadataType metadataType = MetadataTypeService.GetById(filterId.Value, false, false);
                partialView.FilterName = metadataType.GetLabel();
            }
            if (filterType == FilterMenuElementEnum.Domain)
            {
                Domain domain = DomainService.GetById(filterId.Value, false, false);
                partialView.FilterName = domain.GetLabel();
            }
            if (filterType == FilterMenuElementEnum.Tag)
            {
                CalreVik.BLL.Core.Entities.Tags.Tag selectTag = TagService.GetById(filterId.Value, false, false);
                partialView.FilterName = selectTag.GetLabel();
            }

            if (filterType == FilterMenuElementEnum.Ranking)
            {
                // A Ranking id of 0 has no value-list choice behind it. It gets the translated
                // "undefinedFilterChoice" label instead of a service lookup.
                if (filterId != 0)
                {
                    ValueListChoice valueListChoice = ValueListChoiceService.GetById(filterId.Value, false, false);
                    partialView.FilterName = valueListChoice.GetLabel();
                }
                else
                {
                    partialView.FilterName = UITranslationProvider.GetLabel("MetadataSearch", "undefinedFilterChoice");
                }
            }

            // The kind prefix keeps the key unique across kinds that may share numeric ids. For
            // example, a Domain filter with id 42 becomes "Domain_42".
            partialView.FilterIdByType = string.Format("{0}_{1}", filterType.ToString(), partialView.FilterId);

            return PartialView("~/Views/FilterMenu/_SelectedFilterMenuElement.cshtml", partialView);
        }
    }
}
