namespace CalreVik.Front.BLL.Colors
{
    /// <summary>
    ///     Base interface for color
    /// </summary>
    public interface IColorBase
    {
        /// <summary>
        ///     Return theme color
        /// </summary>
        /// <returns>theme color</returns>
        string GetThemeColor();
    }
}
