/*
 * Holds theme colours as pairs of a fixed variable name and a value, with a translucent variant
 * derived from the main colour.
 */
using System.Drawing;

namespace CalreVik.Front.BLL.MVC.Models

{
    public class ThemeParamViewModel
    {
        public string VariableName { get; set; }
        public string Value { get; set; }
    }
    public class ThemeViewModel
    {
        public ThemeParamViewModel MainColor { get; set; }
        public ThemeParamViewModel SecondaryColor { get; set; }
        public ThemeParamViewModel MainColorTransparent { get; set; }
        public ThemeParamViewModel FontColor { get; set; }

        /// <summary>
        /// Only the names are set here; every value stays null until assigned.
        /// </summary>
        public ThemeViewModel()
        {
            MainColor = new ThemeParamViewModel();
            SecondaryColor = new ThemeParamViewModel();
            MainColorTransparent = new ThemeParamViewModel();
            FontColor = new ThemeParamViewModel();

            MainColor.VariableName = "main-color";
            SecondaryColor.VariableName = "secondary-color";
            MainColorTransparent.VariableName = "main-color-transparent";
            FontColor.VariableName = "font-color";
        }

        public ThemeViewModel(string mainColor, string fontColor, string secondaryColor) : this()
        {
            MainColor.Value = mainColor;
            SecondaryColor.Value = secondaryColor;
            ApplyMainColorToMainColorTransparent();
            FontColor.Value = fontColor;
        }

        /// <summary>
        /// Parses a hex or named colour with ColorTranslator.FromHtml and applies a fixed 0.25
        /// alpha, so "#FF0000" becomes "rgba(255,0,0,0.25)".
        /// </summary>
        private string ConvertColorHexToRgba(string hexaColor)
        {
            var color = ColorTranslator.FromHtml(hexaColor);
            return $"rgba({color.R.ToString()},{color.G.ToString()},{color.B.ToString()},0.25)";
        }

        /// <summary>
        /// The transparent value is not kept in sync automatically; call this again after changing
        /// MainColor.Value.
        /// </summary>
        public void ApplyMainColorToMainColorTransparent()
        {
            MainColorTransparent.Value = ConvertColorHexToRgba(MainColor.Value);
        }
    }
}
