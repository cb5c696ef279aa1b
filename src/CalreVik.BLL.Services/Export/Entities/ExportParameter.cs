/*
 * Carries everything one export run needs. That covers which instances and fields to export, the
 * destination path and format, the language, the acting user with roles, rights and domains, and
 * flags for optional columns. The constructor sets the four id lists to empty lists, so they are
 * not null on a new instance. The other reference properties stay null until assigned.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.Export;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Export.Entities;

public class ExportParameter
{
    public List<long> MetadataInstanceIds { get; set; }
    public long? OriginEntityId { get; set; }
    public string? SearchContent { get; set; }
    /// <summary>
    /// Declared nullable even though the constructor starts it as an empty list, so readers should
    /// still handle null if a caller assigns it.
    /// </summary>
    public List<long>? FieldIdsToExport { get; set; }
    public string DestinationFilePath { get; set; }
    public ExportTypeEnum ExportType { get; set; }
    public string? ExportContextKey { get; set; }
    public string ExportEntityKey { get; set; }
    public IFieldValueEvaluator FieldValueEvaluator { get; set; }
    public bool IsAsyncExport { get; set; }
    public bool ApplySort { get; set; }
    public ILanguage ActiveLanguage { get; set; }
    public long ActingUserId { get; set; }
    public List<long> RoleIds { get; set; }
    public INavigationRightsCache Rights { get; set; }
    public List<long> DomainIds { get; set; }
    public FilterMenuElementEnum? FilterType { get; set; }
    public bool ExportWorkflowState { get; set; }
    public bool ExportTrackingFields { get; set; }
    public bool ExportAllFields { get; set; }
    public bool IncludeEmptyValues { get; set; }
    public Dictionary<long, List<long>>? FieldsIdForAssociation { get; set; }

    public ExportParameter()
    {
        MetadataInstanceIds = [];
        FieldIdsToExport = [];
        RoleIds = [];
        DomainIds = [];
    }

    /// <summary>
    /// True only for these two exact context keys, compared case-sensitively. A null
    /// ExportContextKey returns false.
    /// </summary>
    public bool IsMetadataTypeOrigin() => ExportContextKey == "AdvancedModuleGrid" || ExportContextKey == "DashboardStatisticsGrid";
}
