/*
 * View model for a filtered marketplace page. It carries the menu key, a redirect URL and the
 * filter as id, label and type. The results are held in an AnalysisReportResultViewModel that the
 * constructor creates empty.
 */
using CalreVik.BLL.Services.Search;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using Microsoft.AspNetCore.Http;
using System;

namespace CalreVik.Front.UI.Models.MarketplaceSearch
{
    public class FilteredMarketplaceViewModel : CalreVikViewModelBase
    {
        public FilteredMarketplaceViewModel()
        {
            // Created up front, so the result model is not null before results are assigned.
            this.FilteredMarketplaceResultViewModel = new AnalysisReportResultViewModel();
        }

        public string MenuKey { get; set; }

        public String RedirectUrl { get; set; }

        /// <summary>
        /// Label of the provided ID
        /// </summary>
        public string FilterLabel { get; set; }

        public long? FilterId { get; set; }

        public FilterMenuElementEnum FilterType { get; set;  }

        public AnalysisReportResultViewModel FilteredMarketplaceResultViewModel { get; set; }
    }
}
