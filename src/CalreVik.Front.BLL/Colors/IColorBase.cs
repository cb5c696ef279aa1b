/*
 * Base contract for colour services, exposing the theme colour as a string.
 */
namespace CalreVik.Front.BLL.Colors
{
    public interface IColorBase
    {
        string GetThemeColor();
    }
}
