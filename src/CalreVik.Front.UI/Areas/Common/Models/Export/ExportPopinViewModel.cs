/*
 * Holds what the export pop-in needs to render its button and pass on the search context;
 * IsMoreActionContextButton is true only for the two sheet keys and AdvancedModuleGrid.
 */
using CalreVik.BLL.Services.Search;

namespace CalreVik.Front.UI.Areas.Common.Models.Export;

public class ExportPopinViewModel
{
    public bool DisplayExportButton { get; set; }
    public long? OriginEntityId { get; set; }
    public long? MetadataInstanceId { get; set; }

    #region Context Filters info
    public string SearchContent { get; set; }
    public string ExportContextKey { get; set; }
    public bool DisableButton { get; set; }
    public FilterMenuElementEnum? FilterType { get; set; }

    public bool IsMoreActionContextButton
    {
        get { return ExportContextKey == "AdvancedModuleSheet" || ExportContextKey == "PortalSheet" || ExportContextKey == "AdvancedModuleGrid"; }
    }
    #endregion
}
