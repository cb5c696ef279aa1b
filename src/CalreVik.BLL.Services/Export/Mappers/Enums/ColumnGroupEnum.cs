/*
 * Declares three column groups with explicit values from zero to two.
 */
namespace CalreVik.BLL.Services.Export.Mappers.Enums;

public enum ColumnGroupEnum
{
    Fields = 0,
    Workflow = 1,
    Tracking = 2
}
