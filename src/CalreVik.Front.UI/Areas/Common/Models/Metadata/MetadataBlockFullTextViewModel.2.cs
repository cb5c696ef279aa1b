/*
 * Builds the list of related-metadata rows for a full-text search, an advanced search or an
 * analysis report. Each of the three Load methods first collects the metadata ids from its input
 * and fetches the matching instances in one GetByIdsFromDataBase call. It then walks the input in
 * its own order, pairs each entry with its instance by id, and hands both to a new
 * RelatedMetadataFullTextViewModel built from the injected services. Rows are appended to
 * MetadataList, so calling a Load method twice on one object adds the rows again.
 */
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models.Shared.Abstraction;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataBlockFullTextViewModel
    {
        private readonly IFieldService _fieldService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public string Header { get; set; }
        public List<RelatedMetadataFullTextViewModel> MetadataList { get; set; }

        public MetadataBlockFullTextViewModel(IFieldService fieldService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IMetadataInstanceService metadataInstanceService,
            IMetadataTypePictureService metadataTypePictureService,
            IFieldValueEvaluator fieldValueEvaluator)
        {
            MetadataList = new List<RelatedMetadataFullTextViewModel>();
            _fieldService = fieldService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _metadataInstanceService = metadataInstanceService;
            _metadataTypePictureService = metadataTypePictureService;
            _fieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Also flags the first exact match and the first non-exact match. For input matches
        /// [exact, non-exact, exact, non-exact], the first row gets IsFirsExactMatch, the second
        /// gets IsFirstNotExactMatch and the last two get neither. dictFieldsByMetadataType is
        /// passed by ref to each row's Load in turn. Whatever one row leaves in it is what the next
        /// row receives, and the caller gets back what the last row left.
        /// </summary>
        public void Load(List<FullTextSearchMetadataInstanceResult> metadataInstancesFullText, Dictionary<long, List<long>> metadataTypeMainLabelFields, bool searchMore, ref Dictionary<long, Dictionary<long, string>> dictFieldsByMetadataType)
        {
            var metadataIds = metadataInstancesFullText.Select(x => x.MetadataId).ToList();
            var metadataFull = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);

            var firstNotExactMatch = false;
            var firsExactMatch = false;

            foreach (var metadataFullText in metadataInstancesFullText)
            {
                // An id with no fetched instance gives null here, and that null is still passed to
                // the row's Load.
                var metadataInstance = metadataFull?.FirstOrDefault(mi => mi.Id == metadataFullText.MetadataId);
                var metadata = new RelatedMetadataFullTextViewModel(_fieldService, _metadataTypePictureService, _fieldValueEvaluator);
                metadata.Load(metadataInstance, metadataFullText, metadataTypeMainLabelFields, searchMore, ref dictFieldsByMetadataType);

                // The else keeps an exact match from ever reaching the non-exact check, and each
                // flag is set at most once.
                if (!firsExactMatch && metadata.IsExactMatch)
                {
                    metadata.IsFirsExactMatch = true;
                    firsExactMatch = true;
                }
                else if (!firstNotExactMatch && !metadata.IsExactMatch)
                {
                    metadata.IsFirstNotExactMatch = true;
                    firstNotExactMatch = true;
                }

                MetadataList.Add(metadata);
            }
        }

        public void LoadForAdvancedSearch(List<FullTextSearchMetadataInstanceResult> metadataInstancesFullText)
        {
            var rights = _activeUserRightsProvider.GetNavigationRights(false);


            var metadataIds = metadataInstancesFullText.Select(x => x.MetadataId).ToList();
            var metadataFull = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);

            foreach (var metadataFullText in metadataInstancesFullText)
            {
                var metadataInstance = metadataFull.FirstOrDefault(mi => mi.Id == metadataFullText.MetadataId);
                var metadata = new RelatedMetadataFullTextViewModel(_fieldService, _metadataTypePictureService, _fieldValueEvaluator);
                metadata.LoadForAdvancedSearch(metadataInstance, metadataFullText);

                MetadataList.Add(metadata);
            }
        }

        public void LoadForAnalysisReport(List<MetadataCardViewModel> metadataResults)
        {
            // Each card's MetadataId must have a value: the ! only silences the null warning, and
            // .Value throws InvalidOperationException when it is null.
            var metadataIds = metadataResults.Select(m => m.MetadataId!.Value).ToList();
            var metadataFull = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);

            foreach (var metadataAnalysisReport in metadataResults)
            {
                var metadataInstance = metadataFull?.FirstOrDefault(mi => mi.Id == metadataAnalysisReport.MetadataId);
                var metadata = new RelatedMetadataFullTextViewModel(_fieldService, _metadataTypePictureService, _fieldValueEvaluator);
                // Score is set on the row before the row's own Load runs.
                metadata.Score = metadataAnalysisReport.Score;
                metadata.LoadForAnalysisReport(metadataInstance);

                MetadataList.Add(metadata);
            }
        }
    }
}
