/*
 * View model for an analysis report page. It holds breadcrumb, menu, label and redirect text, an
 * optional ID, and two nested objects that the constructor creates.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    ///  ViewModel for index view
    /// </summary>
    public class AnalysisReportViewModel : CalreVikViewModelBase
    {
        public AnalysisReportViewModel(ITranslationContext translationContext, IFieldService fieldService, IMetadataTypeService metadataTypeService, IStateService stateService, IDomainService domainService)
        {
            // The MetadataInstance is built from the five injected services, and the nested result
            // model is also created here. Both are therefore non-null until a caller replaces
            // them.
            MetadataInstance = new MetadataInstance(translationContext, fieldService, metadataTypeService, stateService, domainService);
            AnalysisReportResultViewModel = new AnalysisReportResultViewModel();
        }

        public string Breadcrumb { get; set; }

        public string MenuKey { get; set; }

        public string MainLabel { get; set; }

        public MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Nullable ID; null stands for a report that has no ID yet.
        /// </summary>
        public long? Id { get; set; }

        public AnalysisReportResultViewModel AnalysisReportResultViewModel { get; set; }

        public string RedirectUrl { get; set; }
    }

}
