/*
 * Renders a hidden Kendo window for changing how an impact-analysis node looks, with the panel
 * chosen by the PopInNodeAppearanceContextEnum model. ExecuteAsync makes one Write call for the
 * whole window. Its content is a template delegate that switches output with PushWriter and
 * PopWriter, so the panel markup becomes the window's inner HTML and not page output. Two private
 * helpers build the text-position grid one radio cell at a time. Every visible label comes from
 * the injected TranslationProvider, which Razor sets along with the other injected properties
 * before ExecuteAsync runs.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__PopInNodeAppearanceChange), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Security.Claims;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Localization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using Microsoft.Extensions.WebEncoders;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Entities.Globalization;
    using System.Runtime.Serialization.Json;

    /// <summary>
    /// A class which represents the template Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__PopInNodeAppearanceChange : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum>
    {
        #line hidden
        /// <summary>
        /// Takes no dependencies; the RazorInject properties below are set after construction and
        /// before ExecuteAsync, so they must not be used here.
        /// </summary>
        public Areas_ImpactAnalysis_Views_ImpactAnalysis__PopInNodeAppearanceChange()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// The page model picks the panel. LogicalGroup gives the colour and text-position pickers and
        /// Annotation gives the font-size picker. Any other value gives only the confirm and cancel
        /// buttons.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,2)-(98,5) 1 "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml"
// Outside the window only line breaks are written; all visible markup comes from the single Write
// call that follows.
WriteLiteral("\r\n");

#line default
#line hidden
#nullable disable

#nullable restore
#line 3 "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml"
// The window name is what client script uses to find and open the panel. LogicalGroup maps to the
// logical-group name and every other model value maps to the annotation name. The window starts
// hidden and non-modal, so script must show it.
Write(Html.Kendo<CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum>().Window()
    .Name(Model == CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum.LogicalGroup ? "pop-in-appearance-logical-group-change" : "pop-in-appearance-annotation-change")
    .HtmlAttributes(new { @class = "pop-in-impact-analysis" })
    .Modal(false)
    .Title(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinEditAppearanceTitle"))
    .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (templateWriter) =>
    {
        // From here until PopWriter, every WriteLiteral and Write goes to the window's content
        // writer. If this call and PopWriter are not paired, panel markup lands in the page body
        // or later page output lands inside the window.
        PushWriter(templateWriter);
        // Opens the wrapper div that the last literal before PopWriter closes.
        WriteLiteral("\r\n    <div>\r\n");
        if (Model == CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum.LogicalGroup)
        {
            // Label text goes through Write, so it is HTML-encoded, while the surrounding markup
            // goes through WriteLiteral unchanged.
            WriteLiteral("        <div class=\"d-flex justify-content-start mb-2\">\r\n            ");
            Write(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinColorChooserLabel"));
            WriteLiteral("\r\n        </div>\r\n        <div class=\"k-d-flex k-justify-content-center mb-3\">\r\n            ");
            // Fifteen colours in five columns give a grid of three rows of five tiles, each 25
            // pixels. The Name value becomes the element id. Moving an entry in the array moves
            // that colour to another tile.
            Write(Html.Kendo<CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum>().ColorPalette()
                .Name("color-chooser-logical-group")
                .Palette(new[] { "#BBDEFB", "#C8E6C9", "#FFE0B2", "#C5CAE9", "#F8BBD0", "#B3E5FC", "#DCEDC8", "#FFECB3", "#D1C4E9", "#FFCDD2", "#B2EBF2", "#F0F4C3", "#FFF9C4", "#E1BEE7", "#FFCCBC" })
                .TileSize(25)
                .Columns(5));
            WriteLiteral("\r\n        </div>\r\n        <div class=\"d-flex justify-content-start mb-2\">\r\n            ");
            // Heading for the position grid that follows; like the colour heading, it is an
            // encoded label from the same translation group.
            Write(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinTextPositionSelectorLabel"));
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-12 mb-5\">\r\n\r\n            <div class=\"row d-flex justify-content-center\">\r\n");
            // Positions form a three-by-three grid of radios that all share the name
            // text-position-radio, so only one can be checked at a time. The markup writes the
            // Top row first and the Bottom row last, as they show around the node. Moving a call
            // moves that value to another cell.
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.TopLeft);
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.TopCenter);
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.TopRight);
            // Closes the top row and opens the middle row of the grid.
            WriteLiteral("            </div>\r\n            <div class=\"row d-flex justify-content-center\">\r\n");
            // The middle row holds three disabled placeholders numbered 1 to 3, giving values
            // disabled-1 to disabled-3. They keep the row three cells wide but cannot be checked.
            WriteDisabledPositionItem(1);
            WriteDisabledPositionItem(2);
            WriteDisabledPositionItem(3);
            // Closes the middle row and opens the bottom row.
            WriteLiteral("            </div><div class=\"row d-flex justify-content-center\">\r\n");
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.BottomLeft);
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.BottomCenter);
            WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum.BottomRight);
            // Closes the bottom row and the grid's column div.
            WriteLiteral("            </div>\r\n        </div>\r\n");
        }
        // A separate if, not an else, so this check runs whatever the first check found.
        if (Model == CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum.Annotation)
        {
            WriteLiteral("        <div class=\"d-flex justify-content-start mb-2\">\r\n            ");
            Write(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinFontSizeSelectorLabel"));
            WriteLiteral("\r\n        </div>\r\n        <div class=\"k-d-flex k-justify-content-center mb-5\">\r\n            ");
            // Inside this branch Model is Annotation, so the group's name becomes
            // font-size-Annotation. Item values are the enum names Small, Medium and Large. Each
            // label is shown at its own size, 12, 14 or 16 pixels, as a preview. The final Value
            // call preselects Small.
            Write(Html.Kendo<CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum>().RadioGroup()
                .Name("font-size-" + Model.ToString())
                .Layout("horizontal")
                .Items(i =>
                {
                    i.Add().Label(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinFontSizeSmallLabel")).Value(CalreVik.Framework.ImpactAnalysis.FontSizeImpactAnalysisEnum.Small.ToString()).HtmlAttributes(new { style = "font-size:12px" });
                    i.Add().Label(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinFontSizeMediumLabel")).Value(CalreVik.Framework.ImpactAnalysis.FontSizeImpactAnalysisEnum.Medium.ToString()).HtmlAttributes(new { style = "font-size:14px" });
                    i.Add().Label(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "popinFontSizeLargeLabel")).Value(CalreVik.Framework.ImpactAnalysis.FontSizeImpactAnalysisEnum.Large.ToString()).HtmlAttributes(new { style = "font-size:16px" });
                })
                .Value(CalreVik.Framework.ImpactAnalysis.FontSizeImpactAnalysisEnum.Small.ToString()));
            // Closes the font-size container; the buttons below are written for every model value.
            WriteLiteral("\r\n        </div>\r\n");
        }

        // applyChange gets the model's enum name as a quoted string, for example 'LogicalGroup'. This
        // is how the shared handler tells which panel confirmed.
        WriteLiteral("\r\n        <div class=\"row\">\r\n            <div class=\"buttons-action-popin buttons-action-popin-fixed-bottom col-12 \">\r\n                <button type=\"button\" class=\"bt-action-valid-popin mr-2\" id=\"valid-group-appearance\" onclick=\"applyChange('");
        // Write HTML-encodes the enum's ToString. For a named value that is the member name. For a
        // number that matches no member it is the digits, so applyChange would get a string such
        // as '7'.
        Write(Model);
        WriteLiteral("')\">\r\n                    <i class=\"fas fas fa-check mr-2\"></i>\r\n                    <span>\r\n                        ");
        // The confirm and cancel labels come from the shared Generic.Labels group, not the
        // impact-analysis group.
        Write(TranslationProvider.GetLabel("Generic.Labels", "validButton"));
        WriteLiteral("\r\n                    </span>\r\n                </button>\r\n                <button type=\"button\" class=\"bt-action-cancel-popin\" id=\"cancel-group-appearance\" onclick=\"closeAppearanceChangePopIn()\">\r\n                    <i class=\"fas fas fa-times mr-2\"></i>\r\n                    <span>\r\n                        ");
        Write(TranslationProvider.GetLabel("Generic.Labels", "cancelButton"));
        WriteLiteral("\r\n                    </span>\r\n                </button>\r\n            </div>\r\n\r\n        </div>\r\n    </div>\r\n");
        // Restores the writer saved by PushWriter, ending the window content.
        PopWriter();
    }))
    .Draggable(settings => {
        // The selector #content limits dragging to the element with that id, so the window cannot
        // be dragged outside it.
        settings.Containment("#content");
    })
    .Pinned(false)
    .Visible(false)
    .Width("300"));

#line default
#line hidden
#nullable disable

// Trailing line break after the window markup.
WriteLiteral("\r\n");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Writes one grid cell: a radio whose value is the enum name, for example TopLeft gives
        /// value="TopLeft". The name is passed through Write, so it is encoded, while the fixed
        /// markup around it is written raw.
        /// </summary>
        private void WritePositionItem(CalreVik.Framework.ImpactAnalysis.TextPositionImpactAnalysisEnum position)
        {
            WriteLiteral("                <label>\r\n                    <input class=\"position-selector-item-input\" type=\"radio\" name=\"text-position-radio\" value=\"");
            Write(position.ToString());
            WriteLiteral("\">\r\n                    <span class=\"position-selector-item-label\"></span>\r\n                </label>\r\n");
        }

        /// <summary>
        /// Writes a placeholder cell. Index goes through WriteLiteral unencoded, which holds
        /// because an int's ToString is digits and an optional minus sign. Index 2 gives
        /// value="disabled-2". The disabled attribute stops the browser from checking the radio or
        /// submitting it, and the position-disabled class marks its label.
        /// </summary>
        private void WriteDisabledPositionItem(int index)
        {
            WriteLiteral("                <label>\r\n                    <input class=\"position-selector-item-input\" type=\"radio\" name=\"text-position-radio\" value=\"disabled-");
            WriteLiteral(index.ToString());
            WriteLiteral("\" disabled>\r\n                    <span class=\"position-selector-item-label position-disabled\"></span>\r\n                </label>\r\n");
        }

        /// <summary>
        /// Gives every label in this view through GetLabel, which takes a group and a key. Razor
        /// sets it by property injection, so the service must be registered in the container.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Set by Razor's property injection, like every property marked RazorInject below.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on the page's enum model, which is why each Kendo builder call names that same
        /// type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum> Html { get; private set; }
    }
}
#pragma warning restore 1591
