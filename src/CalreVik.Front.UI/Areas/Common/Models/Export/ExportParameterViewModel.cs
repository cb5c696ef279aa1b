/*
 * Gathers the options and context of one export request: which fields and metadata to export, the
 * output format, and the search or filter state of the screen that started it. Load sets the
 * origin and context keys and turns on workflow state, tracking fields and all fields. The three
 * TOOLS methods then sort the context key into grid, filtrable or sheet groups, so callers can
 * choose which filters apply.
 */
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.Export;
using CalreVik.DAL.Criteria;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Export;

public class ExportParameterViewModel
{
    /// <summary>
    /// Every list starts empty so callers can add ids without null checks. FieldsIdForAssociation
    /// is not created here and stays null until it is assigned.
    /// </summary>
    public ExportParameterViewModel()
    {
        FieldsId = new List<long>();
        MetadataIds = new List<long>();
        DomainIdsFilter = new List<long>();
        MetadataTypeIdsFilter = new List<long>();
        TagIdsFilter = new List<long>();

        DomainIdsForGridContext = new List<long>();
        RankingIdsFilter = new List<long?>();
        TechnologyIdsFilter = new List<long?>();

    }
    public bool ExportSelectedMetadata { get; set; }
    public bool ExtractWorkflowState { get; set; }
    public bool ExtractTrackingFields { get; set; }
    public bool IncludeEmptyValues { get; set; }
    public bool ExtractAllFields { get; set; }
    public long? MetadataInstanceId { get; set; }  
    public long? OriginEntityId { get; set; }
    public List<long> FieldsId { get; set; }
    public Dictionary<long, List<long>> FieldsIdForAssociation { get; set; }

    public List<long> MetadataIds { get; set; }

    public ExportTypeEnum ExportType { get; set; }
    public string ExportContextKey { get; set; }

    public string ExportEntityKey { get; set; }

    #region Context Filters info
    public string SearchContent { get; set; }
    public FilterMenuElementEnum? FilterType { get; set; }
    public FilterDTO FilterDTO { get; set; }
    #region Grid
    public List<long> DomainIdsForGridContext { get; set; }
    #endregion
    #region Market Place
    public List<long> DomainIdsFilter { get; set; }
    public List<long> MetadataTypeIdsFilter { get; set; }
    public List<long> TagIdsFilter { get; set; }
    public List<long?> RankingIdsFilter { get; set; }
    public List<long?> TechnologyIdsFilter { get; set; }
    #endregion
    #endregion

    /// <summary>
    /// Only the entity key "OssieModel" selects ODS output and turns IncludeEmptyValues on. Every
    /// other key gives Excel and leaves IncludeEmptyValues at its current value, which is false on
    /// a new instance. The non-nullable filterType is stored in the nullable FilterType, so after
    /// Load it always has a value.
    /// </summary>
    public void Load(long? originEntityId, string searchContent, string exportContextKey, string exportEntityKey, FilterMenuElementEnum filterType)
    {
        OriginEntityId = originEntityId; 
        ExportContextKey = exportContextKey;
        ExportEntityKey = exportEntityKey;
        if (exportEntityKey == "OssieModel")
        {
            ExportType = ExportTypeEnum.Ods;
            IncludeEmptyValues = true;
        }
        else
        {
            ExportType = ExportTypeEnum.Excel;
        }

        ExtractWorkflowState = true;
        ExtractTrackingFields = true;
        ExtractAllFields = true;
        SearchContent = searchContent;
        FilterType = filterType;
    }

    #region TOOLS
    /// <summary>
    /// Key comparisons are exact and case sensitive, so a null or unknown ExportContextKey matches
    /// none of the three groups.
    /// </summary>
    public bool IsGridExportContext()
    {
        return ExportContextKey == "AdvancedModuleGrid" || ExportContextKey == "TagGrid"
            || ExportContextKey == "DashboardStatisticsGrid";
    }
    /// <summary>
    /// These five search and marketplace keys do not overlap with the grid or sheet keys, so a
    /// given key falls into at most one group.
    /// </summary>
    public bool IsFiltrableContext()
    {
        return ExportContextKey == "SimpleSearch" || ExportContextKey == "AdvancedSearch" || ExportContextKey == "AnalysisReport" || ExportContextKey == "DataMarketplaceSearch" || ExportContextKey == "DataMarketplaceFilter";
    }

    /// <summary>
    /// The sheet keys are the ones that export a single entity's sheet rather than a filtered
    /// result set.
    /// </summary>
    public bool IsSheetContext()
    {
        return ExportContextKey == "PortalSheet" || ExportContextKey == "AdvancedModuleSheet";
    }
    #endregion
}
