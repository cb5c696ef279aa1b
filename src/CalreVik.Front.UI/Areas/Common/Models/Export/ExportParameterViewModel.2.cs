/*
 * Collects the options for an export: format, which fields and metadata to include, search text,
 * filters and a context key naming where the export comes from. Load sets the defaults for a new
 * export: Excel, with workflow state, tracking fields and all fields extracted. The three context
 * methods classify the key by exact, case-sensitive string match, so a key in none of their lists,
 * null included, makes all three return false.
 */
using CalreVik.DAL.Criteria;
using CalreVik.Framework.Export;

namespace CalreVik.Front.UI.Areas.Common.Models.Export
{
    public class ExportParameterViewModel
    {
        /// <summary>
        /// Id lists start empty, so callers can add to them without a null check.
        /// </summary>
        public ExportParameterViewModel()
        {
            FieldsId = new List<long>();
            MetadataIds = new List<long>();
            DomainIdsFilter = new List<long>();
            MetadataTypeIdsFilter = new List<long>();
            TagIdsFilter = new List<long>();

        }
        public bool ExportSelectedMetadata { get; set; }

        public bool ExtractWorkflowState { get; set; }
        
        public bool ExtractTrackingFields { get; set; }

        public bool ExtractAllFields { get; set; }

        public long? MetadataInstanceId { get; set; }

        public long? OriginEntityId { get; set; }

        public List<long> FieldsId { get; set; }

        public List<long> MetadataIds { get; set; }

        public ExportTypeEnum ExportType { get; set; }

        public string ExportContextKey { get; set; }

        public string ExportEntityKey { get; set; }

        public string SearchContent { get; set; }

        public FilterDTO FilterDTO { get; set; }

        public List<long> DomainIdsFilter { get; set; }

        public List<long> MetadataTypeIdsFilter { get; set; }

        public List<long> TagIdsFilter { get; set; }

        /// <summary>
        /// Sets only the origin, search text, keys and defaults; ExportSelectedMetadata,
        /// MetadataInstanceId, FilterDTO and all id lists keep whatever they already hold.
        /// </summary>
        public void Load(long? originEntityId, string searchContent, string exportContextKey, string exportEntityKey)
        {
            OriginEntityId = originEntityId;
            ExportContextKey = exportContextKey;
            ExportEntityKey = exportEntityKey;
            ExportType = ExportTypeEnum.Excel;
            ExtractWorkflowState = true;
            ExtractTrackingFields = true;
            ExtractAllFields = true;

            SearchContent = searchContent;
        }

        public bool IsGridExportContext()
        {
            // The three key groups share no value, so at most one of these methods returns true
            // for a given key.
            return ExportContextKey == "AdvancedModuleGrid" || ExportContextKey == "TagGrid" || ExportContextKey == "DashboardStatisticsGrid";
        }

        public bool IsFiltrableContext()
        {
            return ExportContextKey == "SimpleSearch" || ExportContextKey == "AdvancedSearch" || ExportContextKey == "AnalysisReport" || ExportContextKey == "AiSearch";
        }

        public bool IsSheetContext()
        {
            return ExportContextKey == "PortalSheet" || ExportContextKey == "AdvancedModuleSheet";
        }
    }
}
