/*
 * Carries the page data for an analysis report: navigation strings, a main label, an optional
 * record id, a redirect URL, a metadata instance and the nested group-by result model. The
 * constructor passes the HTTP context accessor to the base view model and builds both nested
 * objects at once, so views can read them without null checks.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class AnalysisReportViewModel : CalreVikViewModelBase
    {
        public AnalysisReportViewModel(ITranslationContext translationContext, IFieldService fieldService, IMetadataTypeService metadataTypeService, IStateService stateService, IDomainService domainService, IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
            // The metadata instance is built from the injected services here, not loaded from
            // storage.
            MetadataInstance = new MetadataInstance(translationContext, fieldService, metadataTypeService, stateService, domainService);
            AnalysisReportResultViewModel = new AnalysisReportResultViewModel();
        }

        public string Breadcrumb { get; set; }

        public string MenuKey { get; set; }

        public string MainLabel { get; set; }

        public MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Nullable, so the model can stand for a report with no saved record yet.
        /// </summary>
        public long? Id { get; set; }

        public AnalysisReportResultViewModel AnalysisReportResultViewModel { get; set; }

        public string RedirectUrl { get; set; }
    }
}
