/*
 * Renders an ExportPicture element as a self-closing <i> icon for an export context. The icon
 * classes come from Context, and for AdvancedModuleGrid also from ExportedEntity. The caller's
 * Class is appended to them, followed by fixed theme and tooltip classes. The tooltip text is a
 * translated label chosen from the context name, and it is written only when the lookup returns
 * text.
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
        private readonly IUITranslationProvider _uiTranslationProvider;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ExportPictureTagHelper(IUITranslationProvider uiTranslationProvider)
        {
            _uiTranslationProvider = uiTranslationProvider;
        }

        [HtmlAttributeName("context")]
        public ExportContextEnum Context { get; set; }

        [HtmlAttributeName("exportEntity")]
        public ExportEntityEnum ExportedEntity { get; set; }

        [HtmlAttributeName("class")]
        public string Class { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            string cssClass = GetCssClassForContext();
            // The item key is the whole enum name in lower case plus ContextLabel; for example,
            // Context SimpleSearch gives simplesearchContextLabel in group
            // UIPersonalSpaceUserExport.
            string tooltip = _uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", Context.ToString().ToLower() + "ContextLabel");

            // Custom classes go after the context icon classes, separated by one space; a null or
            // empty Class adds nothing.
            if (!string.IsNullOrEmpty(Class))
            {
                cssClass += " " + Class;
            }

            output.TagName = "i";
            output.TagMode = TagMode.SelfClosing;

            // kendo-picture-tooltip is always added, even when no data-tooltip attribute follows.
            output.Attributes.SetAttribute("class", $"{cssClass} main-theme-bg-icon d-flex justify-content-center align-items-center kendo-picture-tooltip");

            // add tooltip
            if (!string.IsNullOrEmpty(tooltip))
            {
                // The same translated text fills both alt and data-tooltip.
                output.Attributes.SetAttribute("alt", tooltip);
                output.Attributes.SetAttribute("data-tooltip", tooltip);
            }
        }

        /// <summary>
        /// Maps Context to Font Awesome classes. AdvancedModuleSheet and PortalSheet share the link
        /// icon. AdvancedModuleGrid picks a list icon for MetadataList, a link icon for
        /// AssociationList, and an empty string for any other entity. Contexts without a case also
        /// give an empty string, which leaves only the fixed classes added in Process.
        /// </summary>
        private string GetCssClassForContext()
        {
            switch (Context)
            {
                case ExportContextEnum.SimpleSearch:
                    {
                        return "fas fa-search";
                    }
                case ExportContextEnum.AdvancedSearch:
                    {
                        return "fas fa-sliders-h mt-0";
                    }
                case ExportContextEnum.AnalysisReport:
                    {
                        return "far fa-th-list";
                    }
                case ExportContextEnum.ImpactAnalysis:
                    {
                        return "far fa-diagram-project";
                    }
                case ExportContextEnum.AdvancedModuleSheet:
                case ExportContextEnum.PortalSheet:
                    {
                        return "fa fa-link";
                    }
                case ExportContextEnum.AdvancedModuleGrid:
                    {
                        if (ExportedEntity == ExportEntityEnum.MetadataList)
                        {
                            return "fas fa-list";
                        }
                        else if (ExportedEntity == ExportEntityEnum.AssociationList)
                        {
                            return "fa fa-link";
                        }
                        return "";
                    }
                case ExportContextEnum.DashboardStatisticsGrid:
                    {
                        return "fas fa-home";
                    }
                case ExportContextEnum.TagGrid:
                    {
                        return "far fa-tag";
                    }
                case ExportContextEnum.DataMarketplaceSearch:
                    {
                        return "fa-kit fa-solid-store-magnifying-glass";
                    }
                case ExportContextEnum.DataMarketplaceFilter:
                    {
                        return "fas fa-store";
                    }

                default:
                    return "";
            };

        }
    }
}
