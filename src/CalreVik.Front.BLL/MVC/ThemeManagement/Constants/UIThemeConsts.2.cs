/*
 * Names of the customizable Less theme file and its compiled CSS counterpart, plus the Less
 * variable names for the theme's colours.
 */
using System.IO;
using CalreVik.Contracts.Constants.UI;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Constants
{
    public static class UIThemeConsts
    {
        public const string CustomThemeLessFileName = "calrevikLiveTheme.less";

        public const string CustomThemeCssFileName = "calrevikLiveTheme.css";

        /// <summary>
        /// Variable names are stored without the @ prefix Less uses for variables.
        /// </summary>
        public const string MainColorVariableName = "main-color";

        public const string MainColorTransparentVariableName = "main-color-transparent";

        public const string FontColorVariableName = "font-color";

        /// <summary>
        /// Less Theme file path location
        /// </summary>
        public static string LessThemeFullPath { get; } = Path.Combine(UIPathsConsts.LessDefaultPath, CustomThemeLessFileName);

    }
}
