/*
 * Bundles what an information list view shows for one metadata type: its fields, grid entry,
 * exports, display text, images, read access, states and a workflow flag.
 */
using System.Text.Json;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Core.DTO.Metadata;
using CalreVik.Contracts.Services.Core.DTO.Metadata;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Shared;

namespace CalreVik.Front.UI.Models.DashboardStatistics
{
    public class InformationListViewModel
    {
        public List<MetadataFieldDto> Fields { get; set; }
        public GridEntryModel MetadataType { get; set; }
        public List<Common.Models.Export.ExportedViewModel> Exported { get; set; }
        /// <summary>
        /// True only when Exported is non-null and holds at least one entry, so a null list reads
        /// as having no exports instead of failing on Count.
        /// </summary>
        public bool HasExportation => Exported is not null && Exported.Count != 0;
        public string MetadataTypeDescription { get; set; }
        public string MetadataTypeName { get; set; }
        public string TypeIcon { get; set; }
        public string TypeImage { get; set; }
        public string UserReadAccess { get; set; }
        public List<string> States { get; set; }
        public bool HasActiveWorkflow { get; set; }
    }
}
