/*
 * Positions where a custom tooltip can be placed relative to its target.
 */
namespace CalreVik.Front.BLL.Enums
{
    public enum CustomTooltipPositionEnum
    {
        Bottom,
        Top,
        Right,
        Left,
    }
}
