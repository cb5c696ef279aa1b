/*
 * Describes an export request posted to the API: option flags, the kind of entity the export
 * starts from with its optional ID, and the export type and entity.
 */
using CalreVik.Framework.Export;
using CalreVik.Front.BLL.Export;

namespace CalreVik.Front.UI.Areas.Api.Models.Export;

/// <summary>
/// The explicit values start at 1, so a default-initialized value of 0 matches none of the named
/// origins.
/// </summary>
public enum ExportOriginEntityTypeEnum
{
    Visualization=1,
    Repository=2,
    Metadata=3,
    FavoriteList=4
}
public class ApiPostExportModel
{
    public bool ExtractWorkflowState { get; set; }
    public bool ExtractTrackingFields { get; set; }
    public bool IncludeEmptyValues { get; set; }
    public bool ExtractAllFields { get; set; }

    public long? OriginEntityId { get; set; }

    public ExportOriginEntityTypeEnum ExportOriginEntityType { get; set; }
    public ExportTypeEnum ExportType { get; set; }

   public ExportEntityEnum ExportEntity { get; set; }



    public ApiPostExportModel()
    {
    }




}
