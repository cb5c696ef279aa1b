/*
 * Serializable data holder for the result part of an analysis report: the related metadata blocks,
 * group-by options and metadata type filters, plus the initial instance, totals and creation time.
 * The constructor creates the three collections as empty lists, so a view can enumerate them
 * without null checks. All other members keep their defaults until a caller sets them.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Search.FullText;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    [Serializable]
    public class AnalysisReportResultViewModel
    {

        public AnalysisReportResultViewModel()
        {
            RelatedMetadataBlocks = new List<MetadataBlockViewModel>();
            GroupByFilterOptions = new List<SelectListItem>();
            MetadataTypesFilter = new List<ItemFilterFullTextSearchViewModel>();
        }

        public string MenuKey { get; set; }

        public bool IsNewReport { get; set; }

        public double TotalMetadata { get; set; }

        public List<MetadataBlockViewModel> RelatedMetadataBlocks { get; set; }

        public int GroupByFilterEnumId { get; set; }

        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }

        public long InitialMetadataInstanceId { get; set; }

        public MetadataInstance InitialMetadataInstance { get; set; }

        public string InitialMetadataInstanceMainLabel { get; set; }

        public List< ItemFilterFullTextSearchViewModel> MetadataTypesFilter { get; set; }

        /// <summary>
        /// Nullable, so an unsaved report can carry no creation time.
        /// </summary>
        public DateTime? CreationTime { get; set; }


    }
}
