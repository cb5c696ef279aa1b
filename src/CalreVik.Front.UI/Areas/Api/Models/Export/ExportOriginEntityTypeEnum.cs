/*
 * Names the entity an export comes from; only metadata is defined.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Export
{
    public enum ExportOriginEntityTypeEnum
    {
        Metadata
    }
}
