/*
 * Describes a colour theme as named parameters, each pairing a variable name with a value. The
 * parameterless constructor creates the three parameters and fixes their names. The two-argument
 * constructor then fills in the values and derives the transparent main colour from the main
 * colour.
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

        public ThemeParamViewModel MainColorTransparent { get; set; }

        public ThemeParamViewModel FontColor { get; set; }

        /// <summary>
        /// These are the fixed names given to the three parameters.
        /// </summary>
        private const string MAIN_COLOR_VARIABLE_NAME = "main-color";

        private const string MAIN_COLOR_TRANSPARENT_VARIABLE_NAME = "main-color-transparent";

        private const string FONT_COLOR_VARIABLE_NAME = "font-color";

        public ThemeViewModel()
        {
            MainColor = new ThemeParamViewModel();
            MainColorTransparent = new ThemeParamViewModel();
            FontColor = new ThemeParamViewModel();

            MainColor.VariableName = MAIN_COLOR_VARIABLE_NAME;
            MainColorTransparent.VariableName = MAIN_COLOR_TRANSPARENT_VARIABLE_NAME;
            FontColor.VariableName = FONT_COLOR_VARIABLE_NAME;

        }
        public ThemeViewModel(string mainColor, string fontColor) : this()
        {
            MainColor.Value = mainColor;
            // This must run after MainColor.Value is set, because the transparent value is
            // computed from it.
            ApplyMainColorToMainColorTransparent();
            FontColor.Value = fontColor;
        }

        /// <summary>
        /// The colour is parsed with ColorTranslator.FromHtml, and the result keeps R, G and B with
        /// a fixed alpha of 0.25. For example, "#336699" becomes "rgba(51,102,153,0.25)".
        /// </summary>
        private string ConvertColorHexToRgba(string hexaColor)
        {
            Color color = ColorTranslator.FromHtml(hexaColor);
            return "rgba("
                + color.R.ToString()
                + ","
                + color.G.ToString()
                + ","
                + color.B.ToString()
                + ",0.25)";
        }

        /// <summary>
        /// Nothing recalculates this automatically, so call it again whenever MainColor.Value
        /// changes.
        /// </summary>
        public void ApplyMainColorToMainColorTransparent()
        {
            this.MainColorTransparent.Value = ConvertColorHexToRgba(this.MainColor.Value);
        }
    }
}
