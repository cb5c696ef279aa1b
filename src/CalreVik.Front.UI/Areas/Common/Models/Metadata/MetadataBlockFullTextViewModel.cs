/*
 * Builds the view model for full-text advanced search results. A single batch lookup fetches the
 * metadata instances for every result id. Each result is then loaded with its matching instance,
 * its description is evaluated for search use, and it is appended to MetadataList. The constructor
 * has to run first because it creates that list and stores the service the load step needs.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.FieldValues;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataBlockFullTextViewModel
    {
        private readonly IMetadataInstanceService _metadataInstanceService;

        public string Header { get; set; }

        public List<FilterableMetadataResult> MetadataList { get; set; }

        public MetadataBlockFullTextViewModel(IMetadataInstanceService metadataInstanceService)
        {
            MetadataList = new List<FilterableMetadataResult>();
            _metadataInstanceService = metadataInstanceService;
        }

        public void LoadForAdvancedSearch(List<FilterableMetadataResult> metadataInstancesFullText, IFieldValueEvaluator fieldValueEvaluator)
        {
            var metadataList = _metadataInstanceService.GetByIdsFromDataBase(metadataInstancesFullText.Select(x => x.MetadataId).ToList(), true);
            foreach (var metadataFullText in metadataInstancesFullText)
            {
                // FirstOrDefault gives null when the batch lookup returned no instance for an id,
                // and that null is still passed to Load. Results that share an id resolve to the
                // same instance.
                var metadata = metadataList.FirstOrDefault(mi => mi.Id == metadataFullText.MetadataId);
                metadataFullText.Load(metadata, metadataFullText);
                metadataFullText.Description = fieldValueEvaluator.GetFieldValueForString(metadataFullText.Description, DataUsageEnum.Search);
                // The caller's own result objects are changed in place and added, not copies of
                // them.
                MetadataList.Add(metadataFullText);
            }
        }
    }
}
