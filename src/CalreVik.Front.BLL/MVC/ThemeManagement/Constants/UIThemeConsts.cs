/*
 * Names the live theme Less and CSS files, and the Less variable names, without the leading @,
 * that the theme updater rewrites.
 */
using CalreVik.Contracts.Constants.UI;
using System.IO;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Constants
{
    public static class UIThemeConsts
    {
        public const string CustomThemeLessFileName = "calrevikLiveTheme.less";
        public const string CustomThemeCssFileName = "calrevikLiveTheme.css";
        public const string MainColorVariableName = "main-color";
        public const string SecondaryColorVariableName = "secondary-color";
        public const string MainColorTransparentVariableName = "main-color-transparent";
        public const string FontColorVariableName = "font-color";

        /// <summary>
        /// Built once when the type is initialized; the theme service later combines it with the
        /// web root to reach the file on disk.
        /// </summary>
        public static string LessThemeFullPath { get; } = Path.Combine(UIPathsConsts.LessDefaultPath, CustomThemeLessFileName);
    }
}
