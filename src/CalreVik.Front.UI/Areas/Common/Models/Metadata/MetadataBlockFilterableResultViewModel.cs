/*
 * Holds a header and a list of filterable metadata results for display in a block. The constructor
 * starts the list empty and keeps the metadata instance service it is given in a private field.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Common.SearchResults;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataBlockFilterableResultViewModel
    {
        private readonly IMetadataInstanceService _metadataInstanceService;
        public string Header { get; set; }

        public List<FilterableMetadataResult> MetadataList { get; set; }

        public MetadataBlockFilterableResultViewModel(IMetadataInstanceService metadataInstanceService)
        {
            MetadataList = new List<FilterableMetadataResult>();
            _metadataInstanceService = metadataInstanceService;
        }
    }
}
