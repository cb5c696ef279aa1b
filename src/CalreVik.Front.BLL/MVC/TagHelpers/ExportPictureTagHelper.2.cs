/*
 * Renders an ExportPicture element as a self-closing icon whose Font Awesome classes depend on the
 * export context and, for the advanced module grid only, on the exported entity. A translated
 * tooltip for the context is looked up by a key built from the context name and is set as alt and
 * title when it is not empty. Extra classes from the class attribute come after the context icon
 * classes, and a fixed set of theme and flex layout classes is always added last.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Export;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("ExportPicture")]
    public class ExportPictureTagHelper : TagHelper
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUITranslationProvider _uiTranslationProvider;

        #endregion

        #region Constructors

        public ExportPictureTagHelper(IUITranslationProvider uiTranslationProvider)
        {
            _uiTranslationProvider = uiTranslationProvider;
        }

        #endregion

        #region Properties

        [HtmlAttributeName("context")]
        public ExportContextEnum Context { get; set; }

        /// <summary>
        /// Read only when Context is AdvancedModuleGrid; every other context ignores it.
        /// </summary>
        [HtmlAttributeName("exportEntity")]
        public ExportEntityEnum ExportedEntity { get; set; }

        [HtmlAttributeName("class")]
        public string Class { get; set; }

        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            var contextLevelIconClass = GetCssClassForContext();
            // The item key is the lower-cased enum name followed by ContextLabel. For example,
            // SimpleSearch gives simplesearchContextLabel in the UIPersonalSpaceUserExport group.
            var tooltipText = _uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", $"{Context.ToString().ToLower()}ContextLabel");

            if (!string.IsNullOrEmpty(Class))
            {
                // Caller classes follow the icon classes: fas fa-search with Class big gives fas
                // fa-search big.
                contextLevelIconClass = $"{contextLevelIconClass} {Class}";
            }

            // A self-closing i tag, so the icon is drawn entirely by its classes.
            output.TagName = "i";
            output.TagMode = TagMode.SelfClosing;
            // The layout classes are always added, so a context with no mapping still gets the
            // themed, centred box, just without a glyph.
            output.Attributes.SetAttribute("class", $"{contextLevelIconClass} main-theme-bg-icon d-flex justify-content-center align-items-center");
            
            if (!string.IsNullOrEmpty(tooltipText))
            {
                output.Attributes.SetAttribute("alt", tooltipText);
                output.Attributes.SetAttribute("title", tooltipText);
            }

        }

        /// <summary>
        /// Maps Context to icon classes. It returns an empty string for any context not listed and
        /// for unmapped grid entities.
        /// </summary>
        private string GetCssClassForContext()
        {
            switch (Context)
            {
                case ExportContextEnum.SimpleSearch:
                    return "fas fa-search";
                case ExportContextEnum.AdvancedSearch:
                    return "fas fa-sliders-h mt-0";
                case ExportContextEnum.AiSearch:
                    return "fas fa-microchip-ai";
                case ExportContextEnum.AnalysisReport:
                    return "fa fa-th-list";
                case ExportContextEnum.ImpactAnalysis:
                    return "fas fa-map-signs";
                case ExportContextEnum.AdvancedModuleSheet:
                case ExportContextEnum.PortalSheet:
                    return "fa fa-link";
                case ExportContextEnum.AdvancedModuleGrid:
                    // Only this context looks at ExportedEntity. Gridline and AssociationList have
                    // icons, and any other entity gets none.
                    switch (ExportedEntity)
                    {
                        case ExportEntityEnum.Gridline:
                            return "fas fa-cogs";
                        case ExportEntityEnum.AssociationList:
                            return "fa fa-link";
                        default:
                            return string.Empty;
                    }
                case ExportContextEnum.DashboardStatisticsGrid:
                    return "fas fa-home";
                case ExportContextEnum.TagGrid:
                    return "fas fa-hashtag";
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
