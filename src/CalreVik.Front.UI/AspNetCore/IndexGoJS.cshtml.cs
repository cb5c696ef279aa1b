/*
 * Renders the impact analysis page as a Razor page over ImpactAnalysisViewModel. It writes a
 * summary popin partial, a require.js script tag, page styles, a heading with a toolbar of
 * translated buttons, the graph and properties containers, and a large inline script. ExecuteAsync
 * writes everything in one pass, mixing literal markup with model values, translations and action
 * URLs, each encoded for the HTML or JavaScript context it lands in. The inline script either
 * reloads a saved analysis by id or asks the server for the nodes and links of the current
 * metadata instance, then wires every toolbar button. The buttons share page-wide flags
 * (editPropertiesView, showPropertiesView, propertyViewEnum) that decide whether the side
 * properties panel opens, closes or stays as it is.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#line 2 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System;

#line default
#line hidden
#line 3 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 4 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Linq;

#line default
#line hidden
#line 5 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Text.Encodings.Web;

#line default
#line hidden
#line 6 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#line 1 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 7 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using AspNetCore;

#line default
#line hidden
#line 8 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#line 9 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 10 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#line 11 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 12 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Contracts.Data.Framework;

#line default
#line hidden
#line 13 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Contracts.Data.Globalization;

#line default
#line hidden
#line 14 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.CalreVik;

#line default
#line hidden
#line 15 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Framework;

#line default
#line hidden
#line 16 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#line 17 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL;

#line default
#line hidden
#line 18 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 19 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;

#line default
#line hidden
#line 20 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.Objects;

#line default
#line hidden
#line 21 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.Menus.Placeholders;

#line default
#line hidden
#line 22 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore;

#line default
#line hidden
#line 23 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Hosting;

#line default
#line hidden
#line 24 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 25 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Rewrite;

#line default
#line hidden
#line 26 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Builder;

#line default
#line hidden
#line 27 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Routing;

#line default
#line hidden
#line 28 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 29 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#line 30 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.TagHelpers;

#line default
#line hidden
#line 31 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.Extensions;

#line default
#line hidden
#line 32 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Framework.Serialization;

#line default
#line hidden
#line 33 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.PowerBI.Api.V1.Models;

#line default
#line hidden
#line 34 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 35 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Manage;

#line default
#line hidden
#line 36 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Contracts.Framework;

#line default
#line hidden
#line 37 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Contracts.Configuration;

#line default
#line hidden
#line 38 "aspNetCore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Contracts.Security;

#line default
#line hidden
    /// <summary>
    /// One checksum attribute is recorded per markup file the page is built from: one for the page
    /// and one for the imports file listed under it.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5fde1e673b02c182427e7901cf34193065980733", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/IndexGoJS.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    public class Areas_ImpactAnalysis_Views_ImpactAnalysis_IndexGoJS : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper element being rendered between the scope manager's
        /// Begin and End calls. It is null outside that span.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// Static and read-only, so every instance shares this src attribute. Because the value is
        /// an HtmlString, Write does not encode it again, and the "~/" prefix is left for the URL
        /// resolution tag helper to rewrite.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/lib/gojs/assets/require.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private string __tagHelperStringValueBuffer = null;
        /// <summary>
        /// Backing field for the lazily created scope manager below. It stays null until the first
        /// tag helper element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Builds the scope manager on first use and passes it the page's
        /// Start/EndTagHelperWritingScope, so it can capture an element's child content into a
        /// separate buffer.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check makes creation happen once per page instance. Later reads return
                // the same manager, so nested Begin/End calls share one stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned by CreateTagHelper each time the script element is rendered, so no helper
        /// state carries over between elements.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// One runner per page instance. It runs every tag helper added to an execution context, in
        /// order, against that element's output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The summary popin partial comes first, so its markup precedes the script tag and the
            // styles.
            BeginContext(255, 47, false);
#line 3 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
// PartialAsync is awaited and its HTML content is written as is, without a second encoding,
// because it is already HTML.
Write(await Html.PartialAsync("Popins/_SummaryPopin"));

#line default
#line hidden
            EndContext();
            BeginContext(302, 4, true);
            // Literal text goes through WriteLiteral, which never HTML-encodes, unlike Write.
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(306, 52, false);
            // Opens the script element managed by tag helpers. The empty async body means the
            // element has no child content, and the string argument is a unique id for this tag
            // helper instance.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5fde1e673b02c182427e7901cf341930659807335516", async() => {
            }
            );
            // UrlResolutionTagHelper rewrites a leading "~/" in src into a path under the
            // application base, so require.js resolves correctly when the app is hosted under a
            // sub-path.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            // The attribute must be added before RunAsync so the resolver sees the src it has to
            // rewrite.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Runs the helpers, which may change the output's attributes and content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Only when no helper replaced the content is the element's own (empty) child content
            // rendered into the output.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished script tag. End then pops this context and restores any outer
            // one, so Begin and End must stay balanced.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            // Fixed-height rules for the diagram (800px) and the toggled overview classes are
            // emitted before the markup that uses them.
            BeginContext(358, 1092, true);
            WriteLiteral(@"

<style>
    .k-diagram {
        height: 800px;
    }

    .km-scroll-wrapper {
        height: 100% !important;
    }

    .k-layer svg {
        height: 800px !important;
    }

    .k-layer {
        max-width: 100% !important;
        width: 100% !important;
    }

    #content {
        overflow: hidden;
    }

    #Properties {
        float: right;
        height: 100%;
        overflow: hidden;
    }

    #spinner-properties {
        margin: 50%;
    }

    #tagsContainer{
        max-width: 600px !important;
    }

    .OverviewHidden {
        display: none;
    }

    .OverviewShow {
        -webkit-transition: width 1.5s;
        -webkit-transition: height 1.5s;
        border: solid 1px black;
        width: 250px;
        height: 200px;
        border-radius: 5px;
        position: absolute;
        z-index: 99;
        margin: 0 0 0 15px;
        background-color: white;
    }

    .gshDisplay {
        border-color: #cfeb8f;
        m");
            // The CSS text was split across two WriteLiteral calls in the middle of a word. The
            // writes are adjacent, so the browser receives one continuous stylesheet.
            WriteLiteral(@"argin-bottom: 8px;
    }

    

               
</style>

");
            EndContext();
#line 108 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
  
    // The translation module key is reused for the page title and the heading label, so both come
    // from the same module.
    string translationModule = "UI.AdvancedModule.ImpactAnalysis";
    // Set while the body executes. Razor renders the layout after the body finishes, so the layout
    // can read the title and menu values assigned here.
    ViewBag.Title = Html.TranslationString(translationModule, "title");
    // Selects the authenticated layout for this page. Changing the name changes which layout wraps
    // the output.
    Layout = "_LayoutAuthenticated";

    // ViewBag.ActiveMenuPath is always assigned from Model.MenuKey.
    ViewBag.ActiveMenuPath = Model.MenuKey;
    // The breadcrumb entry is set only when the model carries one. With a null PortalBreadcrumb,
    // ViewBag.ActiveMenuBreadcrumb stays whatever it already was.
    if (Model.PortalBreadcrumb != null)
    {
        ViewBag.ActiveMenuBreadcrumb = Model.PortalBreadcrumb;
    }

#line default
#line hidden
            BeginContext(1843, 177, true);
            // Starts the heading element. The tooltip attributes are split across literals and
            // writes because the label value sits in the middle of them.
            WriteLiteral("\r\n\r\n\r\n<div class=\"row pl-4 pr-3\">\r\n    <div class=\"col-7 text-left px-4\">\r\n        <h1 class=\"ml-3 pt-2 cut-text\"  \r\n           data-toggle=\"tooltip\" \r\n           data-html=true");
            EndContext();
            // Opens the title attribute with one value part. Prefix, suffix and offsets describe
            // where the value sits, and EndWriteAttribute closes it.
            BeginWriteAttribute("title", "\r\n           title=\"", 2020, "\"", 2072, 1);
// The tooltip shows its title as HTML (html: true below), so the label is encoded once more to show as text.
#line 120 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
WriteAttributeValue("", 2040, HtmlEncoder.Default.Encode(Model.MetadataInstanceLabelName ?? string.Empty), 2040, 32, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2073, 103, true);
            WriteLiteral("\r\n           styles=\"color:#808080;\"\r\n           data-placement=\"top\"\r\n           data-original-title=\"");
            EndContext();
            BeginContext(2177, 31, false);
#line 123 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               // data-original-title receives the same double encoding as title:
                               // once by the explicit encoder and once more by Write itself.
                               Write(HtmlEncoder.Default.Encode(Model.MetadataInstanceLabelName ?? string.Empty));

#line default
#line hidden
            EndContext();
            BeginContext(2208, 62, true);
            WriteLiteral("\">\r\n            <i class=\"fas fa-map-signs\"></i>\r\n            ");
            EndContext();
            BeginContext(2271, 59, false);
#line 125 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
       // The visible title text comes from the injected translation provider, using the same
       // module and key as ViewBag.Title.
       Write(TranslationProvider.GetLabel(translationModule, "title"));

#line default
#line hidden
            EndContext();
            BeginContext(2330, 3, true);
            WriteLiteral(" : ");
            EndContext();
            BeginContext(2334, 41, false);
#line 125 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                            // In the heading text the label goes through Write's
                                                            // single HTML encoding only, so it shows as plain
                                                            // text. A null label writes nothing.
                                                            Write(Model.MetadataInstanceLabelName);

#line default
#line hidden
            EndContext();
            BeginContext(2375, 234, true);
            // The toolbar follows. Each button is a wrapperBtn div whose id the inline script
            // looks up with getElementById, so renaming an id here breaks the matching
            // addEventListener call.
            WriteLiteral(@"
        </h1>
    </div>
    <div class=""buttons-action col-5 pr-5"" id=""impactAnalysisButtons"">

        <div class=""wrapperBtn"" id=""btnAddNode"">
            <div class=""iconBtn-blue"">
                <div class=""tooltipText"">");
            EndContext();
            BeginContext(2610, 96, false);
#line 130 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   // Html.Translation output is written directly into the tooltip
                                   // div. Most keys come from the impact analysis module.
                                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "addNode"));

#line default
#line hidden
            EndContext();
            BeginContext(2706, 256, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-plus-circle""></i></span>
            </div>
        </div>


        <div class=""wrapperBtn"" id=""btnImportMetadataExist"">
            <div class=""iconBtn-blue"">
                <div class=""tooltipText"">");
            EndContext();
            BeginContext(2963, 103, false);
#line 138 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "importMetadata"));

#line default
#line hidden
            EndContext();
            BeginContext(3066, 239, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-download""></i></span>
            </div>
        </div>


        <div class=""wrapperBtn"" id=""btnTakeSelect"">
            <div class=""iconBtn"">
                <div class=""tooltipText"">");
            EndContext();
            BeginContext(3306, 98, false);
#line 146 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   // The trim and key tooltips reuse labels from the security
                                   // overview module rather than the impact analysis module.
                                   Write(Html.Translation("UI.Administration.SecurityOverview", "btnTrim"));

#line default
#line hidden
            EndContext();
            BeginContext(3404, 238, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-expand""></i></span>
            </div>
        </div>

        <div class=""wrapperBtn"" id=""btnLegend"">
            <div class=""iconBtn-purple"">
                <div class=""tooltipText"">");
            EndContext();
            BeginContext(3643, 94, false);
#line 153 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   Write(Html.Translation("UI.Administration.SecurityOverview", "key"));

#line default
#line hidden
            EndContext();
            BeginContext(3737, 238, true);
            WriteLiteral(@"</div>
                <span><i class=""fab fa-keycdn ""></i></span>
            </div>
        </div>


        <div class=""wrapperBtn"" id=""btnParameters"">
            <div class=""iconBtn"">
                <div class=""tooltipText"">");
            EndContext();
            BeginContext(3976, 99, false);
#line 161 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "parameters"));

#line default
#line hidden
            EndContext();
            BeginContext(4075, 291, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-cog ""></i></span>
            </div>
        </div>


        <div class=""wrapperBtn"" id=""btnPropertiesView"">
            <div id=""iconPropertiesView"" class=""iconBtn"">
                <div id=""btnPropertiesViewLabel"" class=""tooltipText"">");
            EndContext();
            BeginContext(4367, 107, false);
#line 169 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "showPropertiesView"));

#line default
#line hidden
            EndContext();
            // The properties view button has its own icon and label ids, because
            // ShowPropertiesViewBtnAction swaps the icon class and replaces the label text.
            BeginContext(4474, 826, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-th ""></i></span>
            </div>
        </div>

        <div class=""d-flex flex-row justify-content-around align-items-center workflowTransitionAction"">
            <div class=""dropdown changeTransitionContainer"">
                <button class=""btn bt-green btn-secondary dropdown-toggle fixed"" type=""button"" data-toggle=""dropdown"" aria-haspopup=""true"" aria-expanded=""false"">
                    <div class=""stateColor-2x d-flex justify-content-center align-items-center"">
                        <i class=""fas fa-save""></i>
                    </div>
                </button>
                <ul class=""dropdown-menu"" aria-labelledby=""dropdownMenuButton"">
                    <li id=""btnSaveAnalysis"" class=""dropdown-item text-center"">
                        ");
            EndContext();
            BeginContext(5301, 99, false);
#line 182 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveButton"));

#line default
#line hidden
            EndContext();
            BeginContext(5400, 136, true);
            WriteLiteral("\r\n                    </li>\r\n                    <li id=\"btnSaveAsAnalysis\" class=\"dropdown-item text-center\">\r\n                        ");
            EndContext();
            BeginContext(5537, 101, false);
#line 185 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsButton"));

#line default
#line hidden
            EndContext();
            // The load button and the hidden info button are rendered next. The info button starts
            // with the hidden attribute, and only makeDetailsBtnVisible removes it.
            BeginContext(5638, 276, true);
            WriteLiteral(@"
                    </li>
                </ul>
            </div>
        </div>

        <div class=""wrapperBtn"" id=""btnLoadAnalysis"">
            <div id=""iconLoadAnalysis"" class=""iconBtn-purple"">
                <div id=""btnLoadAnalysisLabel"" class=""tooltipText"">");
            EndContext();
            BeginContext(5915, 107, false);
#line 192 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "loadImpactAnalysis"));

#line default
#line hidden
            EndContext();
            BeginContext(6022, 310, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-map-signs ""></i></span>
            </div>
        </div>

        <div class=""wrapperBtn"" id=""btnInfoAnalysis"" hidden=""hidden"">
            <div id=""iconInfoAnalysis"" class=""iconBtn-info"">
                <div id=""btnInfoAnalysisLabel"" class=""tooltipText"">");
            EndContext();
            BeginContext(6333, 110, false);
#line 199 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "detailsImpactAnalysis"));

#line default
#line hidden
            EndContext();
            BeginContext(6443, 669, true);
            // The export dropdown holds the PDF and SVG entries. Their ids are bound to saveAsPdf
            // and saveAsSvg once the document is ready.
            WriteLiteral(@"</div>
                <span><i class=""fas fa-info""></i></span>
            </div>
        </div>

        <div class=""d-flex flex-row justify-content-around align-items-center workflowTransitionAction"">
            <div class=""dropdown changeTransitionContainer"">
                <button class=""btn bt-purple btn-secondary dropdown-toggle fixed"" type=""button"" data-toggle=""dropdown"" aria-haspopup=""true"" aria-expanded=""false"">
                    <div class=""stateColor-2x d-flex justify-content-center align-items-center"">
                        <i class=""fas fa-upload""></i>
                    </div>
                    <span>
                        ");
            EndContext();
            BeginContext(7113, 78, false);
#line 212 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("Generic.Labels", "export"));

#line default
#line hidden
            EndContext();
            BeginContext(7191, 239, true);
            WriteLiteral(@"
                    </span>
                </button>
                <ul class=""dropdown-menu"" aria-labelledby=""dropdownMenuButton"">
                    <li id=""btnSavePDF"" class=""dropdown-item text-center"">
                        ");
            EndContext();
            BeginContext(7431, 98, false);
#line 216 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsPdf"));

#line default
#line hidden
            EndContext();
            BeginContext(7529, 129, true);
            WriteLiteral("\r\n                    </li>\r\n                    <li id=\"btnSaveSVG\" class=\"dropdown-item text-center\">\r\n                        ");
            EndContext();
            BeginContext(7659, 98, false);
#line 219 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsSvg"));

#line default
#line hidden
            EndContext();
            BeginContext(7757, 100, true);
            WriteLiteral("\r\n                    </li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n\r\n        <a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 7857, "\"", 7882, 1);
#line 224 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
// The close link's href is filled from Model.RedirectUrl, with the attribute value passing through
// the usual attribute encoding.
WriteAttributeValue("", 7864, Model.RedirectUrl, 7864, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(7883, 102, true);
            WriteLiteral(" class=\"wrapperBtn\">\r\n            <div class=\"iconBtn-red\">\r\n                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(7986, 83, false);
#line 226 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
            EndContext();
            // Graph takes 85% of the container and starts at 100% width, while Properties starts
            // at 0% width. changeCSSPropertiesForPropertyView switches them to 65% and adds the
            // panel class when the panel opens.
            BeginContext(8069, 1901, true);
            WriteLiteral(@"</div>
                <span><i class=""fas fa-times""></i></span>
            </div>
        </a>

    </div>
</div>
<div id=""container"" style=""width:100%; height:100%; display:inline"">

    <div id=""Graph""  style=""position:relative; height:85%; float:left; width:100%;"">
        <button id=""btnOverview"" class=""bt-white"" style=""margin:0 0 0 15px; position:absolute; z-index:999; border-radius:30px; "">
            <i class=""fas fa-map""></i>
        </button>
        <div id=""myOverviewDiv"" class=""OverviewShow"">
        </div>
        <div id=""myDiagramDiv"" style=""height:100%; width:100%; position:absolute""></div>
        <div></div>
    </div>
    <div id=""Properties""  style=""height:85%; width:0%;"">
        <div id=""spinner-properties"">
            <div class=""metaIcon2"">
                <div class=""square1""></div>
                <div class=""square2""></div>
                <div class=""square3""></div>
            </div>
        </div>
        <div id=""content-properties""></div>
    </di");
            // require.js loads its modules from /lib/gojs/assets and gives up after 7 seconds. The
            // numeric constants tag which panel content is open, and propertyViewEnum starts at
            // none (0). The ready handler sizes both panes and resets actualImpactAnalysisId and
            // published before any data request runs.
            WriteLiteral(@"v>
</div>
<script charset=""utf-8"">

    require.config({
        baseUrl: ""/lib/gojs/assets"",
        waitSeconds: 7
    });


    //Enum property view

    const none = 0;
    const creation = 1;
    const importing = 2;
    const parameter = 3;
    const saveAsDiagramEnum = 4;
    const loadDiagramEnum = 5;
    const detailsDiagramEnum = 6;

    propertyViewEnum = none;

    function hideSpinnerProperties() {
        $('#spinner-properties').hide();
    }

    function showSpinnerProperties() {
        $('#spinner-properties').show();
    }

    $(document).ready(function () {


        $("".cut-text"").tooltip({ html: true });
        DefineHeightContent('#container', '#Properties');
        DefineHeightContent('#container', '#Graph');
        actualImpactAnalysisId = 0;
        published = false;

        protectedLabel = "" "); EndContext();
            BeginContext(9972, 63, false);
#line 288 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                     Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataInstanceLabelName ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(10036, 55, true);
            // Json.Serialize returns HTML content, so the JSON goes out untouched as a JavaScript
            // array or value. A list holding 3 and 7 becomes [3,7].
            WriteLiteral("\";\r\n\r\n        var serializedMetadataTypeIdsCanCreate = ");
            EndContext();
            BeginContext(10092, 46, false);
#line 290 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                               Write(Json.Serialize(Model.MetadataTypeIdsCanCreate));

#line default
#line hidden
            EndContext();
            BeginContext(10138, 117, true);
            // metadataTypeIdsCanCreate and metadataTypeIdsSelected are page globals. They must be
            // assigned before displayAddButton runs below, because it reads both.
            WriteLiteral(";\r\n        metadataTypeIdsCanCreate = serializedMetadataTypeIdsCanCreate;\r\n\r\n        var serializedMetadataTypeIds = ");
            EndContext();
            BeginContext(10256, 37, false);
#line 293 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                        Write(Json.Serialize(Model.MetadataTypeIds));

#line default
#line hidden
            EndContext();
            BeginContext(10293, 103, true);
            // domainIdsSelected is filled from the model's domain filter and is later sent with
            // the add, import, parameters and save requests.
            WriteLiteral(";\r\n\r\n        metadataTypeIdsSelected = serializedMetadataTypeIds;\r\n\r\n        var serializedDomainsIds =");
            EndContext();
            BeginContext(10397, 38, false);
#line 296 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                Write(Json.Serialize(Model.DomainsIdsFilter));

#line default
#line hidden
            EndContext();
            BeginContext(10435, 100, true);
            // Hides or shows the add button from the lists just assigned. Calling it before those
            // assignments would read stale or undefined globals.
            WriteLiteral(";\r\n        domainIdsSelected = serializedDomainsIds;\r\n\r\n\r\n        displayAddButton();\r\n        if (\'");
            EndContext();
            BeginContext(10536, 22, false);
#line 301 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
           // The analysis id is written between quotes and compared with the empty string. If it
           // renders as nothing, the page builds a fresh graph. Otherwise it loads the saved
           // analysis.
           Write(Model.ImpactAnalysisId);

#line default
#line hidden
            EndContext();
            BeginContext(10558, 107, true);
            // When loading a saved analysis there is no root node to pass, so initGraph gets null
            // and nodesIdToCreate starts empty.
            WriteLiteral("\' != \'\') {\r\n\r\n            nodesIdToCreate = [];\r\n            // Init the graph\r\n            initGraph(null,");
            EndContext();
            BeginContext(10666, 23, false);
#line 305 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               // DefaultDeployment, DeploymentOnClick and LimitChildren are
                               // written as bare JavaScript values. Each must render as a valid
                               // literal, or the call fails to parse.
                               Write(Model.DefaultDeployment);

#line default
#line hidden
            EndContext();
            BeginContext(10689, 3, true);
            WriteLiteral(",  ");
            EndContext();
            BeginContext(10693, 23, false);
#line 305 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                 Write(Model.DeploymentOnClick);

#line default
#line hidden
            EndContext();
            BeginContext(10716, 2, true);
            WriteLiteral(", ");
            EndContext();
            BeginContext(10719, 19, false);
#line 305 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                            Write(Model.LimitChildren);

#line default
#line hidden
            EndContext();
            BeginContext(10738, 118, true);
            // The overview and slider are set up only after initGraph, then importDiagram fetches
            // and rebuilds the saved analysis.
            WriteLiteral(");\r\n            initOverview(\"myOverviewDiv\", \"btnOverview\");\r\n            initSlider();\r\n\r\n            importDiagram(");
            EndContext();
            BeginContext(10857, 22, false);
#line 308 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                          Write(Model.ImpactAnalysisId);

#line default
#line hidden
            EndContext();
            BeginContext(10879, 97, true);
            // Without a saved id, the request parameters carry the metadata instance id, the
            // selected type ids, the depth and the child limit.
            WriteLiteral(");\r\n        }\r\n        else {\r\n\r\n\r\n            var parameters = {\r\n                \"metadataId\": ");
            EndContext();
            BeginContext(10977, 24, false);
#line 315 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                            Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(11001, 94, true);
            WriteLiteral(",\r\n                \"metadataTypeIds\": serializedMetadataTypeIds,\r\n                \"deepness\": ");
            EndContext();
            BeginContext(11096, 23, false);
#line 317 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                     // The literal " -1" follows this write, so the browser computes the depth. A
                     // DefaultDeployment of 3 sends deepness 2.
                     Write(Model.DefaultDeployment);

#line default
#line hidden
            EndContext();
            BeginContext(11119, 39, true);
            // The save button is hidden for a freshly built graph until a save-as succeeds, and
            // the global spinner stays up until the request ends.
            WriteLiteral(" -1,\r\n                \"limitChildren\": ");
            EndContext();
            BeginContext(11159, 19, false);
#line 318 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         Write(Model.LimitChildren);

#line default
#line hidden
            EndContext();
            BeginContext(11178, 280, true);
            WriteLiteral(@"
        };

            makeSaveBtnVisibleOrNot(false);

            showSpinner();
            $.ajax({
                cache: false,
                type: ""POST"",
                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
                url: """);
            EndContext();
            BeginContext(11460, 89, false);
#line 327 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  // Url.Action resolves the endpoint that returns the nodes and links for the
                  // requested depth. The result is placed inside the quoted url option.
                  Write(Url.Action("GetNodesAndLinksDataGoJS", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(11550, 1042, true);
            // The stringify-then-parse step yields a deep copy of the response. The item with Id
            // "Legend" is kept separately, and every node id is collected into nodesIdToCreate
            // before the graph is built.
            WriteLiteral(@""",
                data: parameters,
                dataType: ""json"",
                success: function (data) {

                    var dataStringified = JSON.stringify(data);
                    var jsonParse = jQuery.parseJSON(dataStringified);
                    // Retrieves the node definition part
                    jsonDataSource = jsonParse.nodes;

                    legendDataItem = jsonDataSource.filter(function (data) {
                        return data.Id == ""Legend"";
                    }).shift();

                    // Retrieves the link definition part
                    jsonConnectionDataSource = jsonParse.links;

                    //Array of id node to create for define if node is collapsed
                    nodesIdToCreate = [];
                    for (var i = 0; i < jsonDataSource.length; i++) {
                        nodesIdToCreate.push(jsonDataSource[i].Id);
                    }

                    // Init the graph
                    initGraph(");
            // The first node of the response is passed to initGraph as the starting node. That is
            // why the node loop further down starts at index 1 rather than 0.
            WriteLiteral("jsonDataSource[0],");
            EndContext();
            BeginContext(12593, 23, false);
#line 351 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                        Write(Model.DefaultDeployment);

#line default
#line hidden
            EndContext();
            BeginContext(12616, 3, true);
            WriteLiteral(",  ");
            EndContext();
            BeginContext(12620, 23, false);
#line 351 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                             Write(Model.DeploymentOnClick);

#line default
#line hidden
            EndContext();
            BeginContext(12643, 2, true);
            WriteLiteral(", ");
            EndContext();
            BeginContext(12646, 19, false);
#line 351 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                        Write(Model.LimitChildren);

#line default
#line hidden
            EndContext();
            BeginContext(12665, 4989, true);
            // Links are handled before any node is added. A link flagged IsRegroup is not drawn
            // but recorded as "From;To" (From A and To B give "A;B") in the list later handed to
            // addNodeToDiagram. Every other link is drawn with its type, association id, label and
            // reference-data details.
            WriteLiteral(@");
                    initOverview(""myOverviewDiv"", ""btnOverview"");
                    initSlider();

                    var arrParentChildAssociationRegroup = [];

                    for (let itemLink = 0; itemLink < jsonConnectionDataSource.length; itemLink++) {
                        var inGroup = jsonConnectionDataSource[itemLink].IsRegroup;
                        if (inGroup) {
                            arrParentChildAssociationRegroup.push(jsonConnectionDataSource[itemLink].From + "";"" + jsonConnectionDataSource[itemLink].To);
                        }
                        else {
                            var metadataAsReferenceData = jsonConnectionDataSource[itemLink].MetadataReferenceData;
                            addLinkToDiagram(jsonConnectionDataSource[itemLink].From, jsonConnectionDataSource[itemLink].To, jsonConnectionDataSource[itemLink].LinkType, jsonConnectionDataSource[itemLink].AssociationId, jsonConnectionDataSource[itemLink].LinkTypeLabel, jsonConnectionDataSour");
            // A reference-data target is queued once. Two links naming the same metadata push it a
            // single time, thanks to the indexOf check, and empty or null values are skipped.
            // Nodes 1 to length-1 are then added, and the spinner is hidden on success.
            WriteLiteral("ce[itemLink].IsReferenceData, metadataAsReferenceData);\r\n                            var metadataAsReferenceData = jsonConnectionDataSource[itemLink].MetadataReferenceData;\r\n                            if (jsonConnectionDataSource[itemLink].IsReferenceData && metadataAsReferenceData != null && metadataAsReferenceData != \"\" && arrayNodesToMakeReferencedata.indexOf(metadataAsReferenceData) < 0) {\r\n                                arrayNodesToMakeReferencedata.push(metadataAsReferenceData);\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    //var model = new go.GraphLinksModel();\r\n                    for (let itemData = 1; itemData < jsonDataSource.length; itemData++) {\r\n                        addNodeToDiagram(jsonDataSource[itemData], false, arrParentChildAssociationRegroup);\r\n                    }\r\n\r\n\r\n\r\n                    hideSpinner();\r\n\r\n\r\n\r\n                },\r\n                error: function () {\r\n                    hideSpinner();\r\n                    ");
            // On failure the spinner is hidden and one error notification with the retry message
            // is shown. Nothing is drawn.
            WriteLiteral(@"loadNotification(
                        [
                            {
                                NameEntity: """",
                                Message: impactAnalysisLabel.GetRetryActionMessage,
                                Type: ""error""
                            }
                        ]
                    );
                }
            });
        }
        // This button allow the user to add a node
        document.getElementById(""btnAddNode"").addEventListener(""click"", addNodeBtnAction);
        //This button allow the user to import metadata
        document.getElementById(""btnImportMetadataExist"").addEventListener(""click"", importMetadataExistBtnAction);
        // This event allows you to select a part of the graph.
        document.getElementById(""btnTakeSelect"").addEventListener(""click"", keepSelectionAndLegend);
        // This button allow the user to see properties view
        document.getElementById(""btnPropertiesView"").addEventListener(""click"", ShowProperti");
            // Handlers are bound once, when the document is ready. The functions they name are
            // declared later in the same script, and JavaScript hoists function declarations, so
            // they already exist here.
            WriteLiteral(@"esViewBtnAction);
        // This button allow the user to display or mask legend
        document.getElementById(""btnLegend"").addEventListener(""click"", maskOrDisplayLegend);
        // This button allow the user to save the current diagram
        document.getElementById(""btnSaveAnalysis"").addEventListener(""click"", saveDiagram);
        // This button allow the user to save as... the current diagram
        document.getElementById(""btnSaveAsAnalysis"").addEventListener(""click"", saveAsDiagram);
        // This button allow the user to load the current diagram
        document.getElementById(""btnLoadAnalysis"").addEventListener(""click"", loadDiagram);
        // This button allow the user to load the current diagram
        document.getElementById(""btnInfoAnalysis"").addEventListener(""click"", getDetailsImpactAnalysis);
        // This event allows you to save the graph in the box in PDF format
        //document.getElementById(""btnSavePDF"").addEventListener(""click"", saveAsSvg);
        document.getEle");
            // Only the SVG and PDF entries are bound for export. The overview button toggles the
            // minimap through setOverviewDisplay.
            WriteLiteral(@"mentById(""btnSaveSVG"").addEventListener(""click"", saveAsSvg);
        document.getElementById(""btnSavePDF"").addEventListener(""click"", saveAsPdf);
        // This event allows you to change parameter.
        document.getElementById(""btnParameters"").addEventListener(""click"", showParameters);
        //// This event allows you to display or hide overview.
        document.getElementById(""btnOverview"").addEventListener(""click"", setOverviewDisplay);
});






    /** Button action  function **/
    function addNodeBtnAction() {
        if (editPropertiesView == false) {
            propertyViewEnum = creation;
            var parameters = {
                ""metadataTypeIds"": metadataTypeIdsSelected,
                ""domainIds"": domainIdsSelected
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                url: """);
            EndContext();
            BeginContext(17656, 95, false);
#line 565 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  // The create form URL is posted to with the selected type and domain ids, and
                  // the returned HTML is injected into the properties panel.
                  Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(17752, 1457, true);
            // Each panel button follows the same toggle. If no panel is being edited, it opens its
            // own content. If its own content is open, it closes the panel. If another panel is
            // open, the click does nothing. With parameters open, clicking add does nothing.
            // enableToDisplayButton returns true as soon as any selected type id is creatable.
            // Selected ids 3 and 7 with creatable 7 give true, and an empty selection gives false.
            WriteLiteral(@""",
                data: parameters,
                success: function (data) {
                    $('#content-properties').html(data);
                    editPropertiesView = true;
                    showPropertyView();
                },
                error: function () {
                    console.log(""error"");
                }
            });

        }
        else if (propertyViewEnum == creation) {
            editPropertiesView = false;
            hidePropertyView();
        }
    }

    function displayAddButton() {
        if (enableToDisplayButton()) {

            $('#btnAddNode').show();
        }
        else {
            $('#btnAddNode').hide();
        }

    }

    function enableToDisplayButton() {
        for (var i = 0; i < metadataTypeIdsSelected.length; i++) {
            var metadataTypeId = metadataTypeIdsSelected[i];
            if (metadataTypeIdsCanCreate.indexOf(metadataTypeId) >= 0) {
                return true;
            }
        }");
            // The import action mirrors the create action with its own enum value, so each button
            // only closes the panel it opened.
            WriteLiteral("\r\n        return false;\r\n    }\r\n\r\n    function importMetadataExistBtnAction() {\r\n        if (editPropertiesView == false) {\r\n            propertyViewEnum = importing;\r\n            var parameters = {\r\n                \"metadataTypeIds\": metadataTypeIdsSelected,\r\n                \"domainIds\": domainIdsSelected\r\n            };\r\n\r\n            $.ajax({\r\n                cache: false,\r\n                type: \"POST\",\r\n                url: \"");
            EndContext();
            BeginContext(19211, 95, false);
#line 591 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("MetadataInstanceImport", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(19307, 846, true);
            // On failure the import, create and parameter requests only log to the console, and
            // the editing flag stays unchanged. keepSelectionAndLegend simply delegates to
            // keepOnlySelection.
            WriteLiteral(@""",
                data: parameters,
                success: function (data) {
                    $('#content-properties').html(data);
                    editPropertiesView = true;
                    showPropertyView();
                },
                error: function () {
                    console.log(""error"");
                }
            });
        }
        else if (propertyViewEnum == importing) {
            editPropertiesView = false;
            hidePropertyView();
        }
    }

    function keepSelectionAndLegend() {
        keepOnlySelection();
    }

    function showParameters() {
        if (editPropertiesView == false) {
            propertyViewEnum = parameter;
            var parameters = {
                ""metadataTypeIds"": metadataTypeIdsSelected,
                ""metadataId"": ");
            EndContext();
            BeginContext(20154, 24, false);
#line 622 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                            // Unlike create and import, the parameters request also carries the
                            // current metadata instance id, written as a bare number.
                            Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(20178, 258, true);
            // The request goes to the parameters endpoint; the returned HTML fills the panel only
            // on success.
            WriteLiteral(@",
                ""domainIds"": domainIdsSelected
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
                url: """);
            EndContext();
            BeginContext(20438, 79, false);
#line 627 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("ShowParameters", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(20518, 899, true);
            // The properties view toggle switches the icon between the iconBtn and iconBtn-info
            // classes and swaps the tooltip label. Turning it on immediately shows the properties
            // of the first selected diagram part, if there is one.
            WriteLiteral(@""",
                data: parameters,
                success: function (data) {
                    $('#content-properties').html(data);
                    editPropertiesView = true;
                    showPropertyView();
                },
                error: function () {
                    console.log(""error"");
                }
            });
        }
        else if (propertyViewEnum == parameter) {
            editPropertiesView = false;
            hidePropertyView();
        }
    }

    function ShowPropertiesViewBtnAction() {
        var spanLabelButton = document.getElementById('btnPropertiesViewLabel')
        if (showPropertiesView == false) {
            $('#iconPropertiesView').removeClass(""iconBtn"")
            $('#iconPropertiesView').addClass(""iconBtn-info"")
            showPropertiesView = true;
            spanLabelButton.innerText = '");
            EndContext();
            BeginContext(21418, 124, false);
#line 652 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                       // The translated label is escaped for the single-quoted
                                       // JavaScript literal it sits in, and Raw prevents HTML
                                       // entities from appearing in the script.
                                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "hidePropertiesView"))));

#line default
#line hidden
            EndContext();
            BeginContext(21542, 401, true);
            // Turning the toggle off closes the panel only when no edit form is open, so an
            // unsaved form in the panel is kept.
            WriteLiteral(@"';

            var selected = myDiagram.selection.first();
            if (selected !== null) {
                displayPropertiesElement(selected);
            }
        }
        else {
            $('#iconPropertiesView').addClass(""iconBtn"")
            $('#iconPropertiesView').removeClass(""iconBtn-info"")
            showPropertiesView = false;
            spanLabelButton.innerText= '");
            EndContext();
            BeginContext(21944, 124, false);
#line 661 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "showPropertiesView"))));

#line default
#line hidden
            EndContext();
            BeginContext(22068, 389, true);
            // A plain save sends an empty description, no publish and the only-information flag
            // through to exportElementsForSave.
            WriteLiteral(@"';
            if (editPropertiesView == false) {
                hidePropertyView();
            }
        }
    }

    function saveDiagram() {
        //The save of content no change description and publish of instance
        saveDiagramAction("""", false, false);
    }

    function saveDiagramAction(description, publish, onlyInformation) {
        exportElementsForSave(");
            EndContext();
            BeginContext(22458, 24, false);
#line 674 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                              Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(22482, 193, true);
            // The sixth argument tells exportElementsForSave whether this is a save-as: false
            // here, true in saveAsDiagramAction.
            WriteLiteral(", metadataTypeIdsSelected, domainIdsSelected, description, publish, false, onlyInformation);\r\n    }\r\n\r\n    function saveAsDiagramAction(description, publish) {\r\n\r\n        exportElementsForSave(");
            EndContext();
            BeginContext(22676, 24, false);
#line 678 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                              Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(22700, 220, true);
            // After a save-as, the save and details buttons are shown, because an analysis
            // instance now exists to save into and describe.
            WriteLiteral(@", metadataTypeIdsSelected, domainIdsSelected, description, publish, true);
        makeSaveBtnVisibleOrNot(true);
        makeDetailsBtnVisible(true);
    }

    function saveAsDiagram() {

            var url = '");
            EndContext();
            BeginContext(22922, 93, false);
#line 684 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  // The create form URL gets its metadataId query value by string concatenation in
                  // the browser.
                  Write(Url.Action("ImpactAnalysisInstanceCreate", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(23016, 16, true);
            WriteLiteral("?metadataId=\' + ");
            EndContext();
            BeginContext(23033, 24, false);
#line 684 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                                                                         Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(23057, 118, true);
            // Loading and details reuse displayPropertyContent with their own enum values, so each
            // button toggles only its own content.
            WriteLiteral(";\r\n        displayPropertyContent(url, saveAsDiagramEnum);\r\n    }\r\n\r\n    function loadDiagram() {\r\n        var url = \'");
            EndContext();
            BeginContext(23177, 99, false);
#line 687 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("GetListOfImpactAnalysisForMetadata", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(23277, 16, true);
            WriteLiteral("?metadataId=\' + ");
            EndContext();
            BeginContext(23294, 24, false);
#line 687 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                                                                Write(Model.MetadataInstanceId);

#line default
#line hidden
            EndContext();
            BeginContext(23318, 129, true);
            WriteLiteral(";\r\n        displayPropertyContent(url, loadDiagramEnum);\r\n    }\r\n\r\n    function getDetailsImpactAnalysis() {\r\n        var url = \'");
            EndContext();
            BeginContext(23449, 94, false);
#line 690 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("ImpactAnalysisInstanceDetails", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(23544, 906, true);
            // The details URL uses actualImpactAnalysisId, which importDiagram sets after a
            // successful load. displayPropertyContent clears the panel, shows its small spinner
            // and loads the URL, following the same open, close or ignore rule as the other panel
            // buttons.
            WriteLiteral(@"?impactAnalysisId=' + actualImpactAnalysisId;
        displayPropertyContent(url, detailsDiagramEnum);
    }

    function displayPropertyContent(url, enumValue) {
        if (editPropertiesView == false) {
            propertyViewEnum = enumValue;
            editPropertiesView = true;
            showPropertyView(false);
            var url = url;
            $('#content-properties').html("""");
            showSpinnerProperties();
            $('#content-properties').load(url, function () {
                hideSpinnerProperties();
            });
        }
        else if (propertyViewEnum == enumValue) {
            editPropertiesView = false;
            hidePropertyView();
        }
    }

    function saveAsSvg() {
        var svg = myDiagram.makeSvg();
        var svgstr = new XMLSerializer().serializeToString(svg);
        var labelMetadata = protectedLabel;// """);
            EndContext();
            BeginContext(24452, 41, false);
#line 716 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataInstanceLabelName ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(24494, 258, true);
            // The SVG markup and the metadata label are posted, and the server's response supplies
            // the file content and name.
            WriteLiteral(@""";
        var parameters = {
            ""svg"": svgstr,
            ""metadataLabel"": labelMetadata
        };
        $.ajax({
            type: ""POST"",
            // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
            url: """);
            EndContext();
            BeginContext(24754, 78, false);
#line 724 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("GetSvgDiagram", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(24833, 7689, true);
            // The returned content is wrapped as an image/svg+xml blob for download. The PDF
            // export passes pdfOptions (landscape, A4, temporary parts shown) and names the file
            // "diagram_" plus the file form of formatDate. generatePdf throws unless it gets a
            // go.Diagram, and falls back to an empty options object.
            WriteLiteral(@""",
            data: parameters,
            success: function (data) {
                var blob = new Blob([data.content], { type: ""image/svg+xml"" });
                CallBackExport(blob, data.filename);
            },
            error: function () {
                console.log(""error"");
            }
        });
    }

    function saveAsPdf() {
        generatePdf(function (blob) {

            var filename = ""diagram_"" + formatDate(false) + "".pdf"";
            CallBackExport(blob, filename);
        }, myDiagram, pdfOptions);
    }

    var pdfOptions =  // shared by both ways of generating PDF
    {
        showTemporary: true,     // default is false
         layout: ""landscape"",  // instead of ""portrait""
        pageSize: ""A4""        // instead of ""LETTER""
    };

    function generatePdf(action, diagram, options) {
        if (!(diagram instanceof go.Diagram)) throw new Error(""no Diagram provided when calling generatePdf"");
        if (!options) options = {};

        v");
            // The visible viewport is converted with the factor 96/72, so a 720-wide viewport
            // gives 960. Landscape swaps the two values, and any layout other than portrait or
            // landscape throws.
            WriteLiteral(@"ar pageSize = options.pageSize || ""LETTER"";
        pageSize = pageSize.toUpperCase();
        //if (pageSize !== ""LETTER"" && pageSize !== ""A4"") throw new Error(""unknown page size: "" + pageSize);
        // LETTER: 612x792 pt == 816x1056 CSS units
      // A4: 595.28x841.89 pt == 793.71x1122.52 CSS units

        var diagramBounds = myDiagram.viewportBounds;

        var pageWidth = (diagramBounds.width) * 96 / 72;
        var pageHeight = (diagramBounds.height ) * 96 / 72;

        //var pageWidth = (pageSize === ""LETTER"" ? 612 : 595.28) * 96 / 72;  // convert from pt to CSS units
        //var pageHeight = (pageSize === ""LETTER"" ? 792 : 841.89) * 96 / 72;

        var layout = options.layout || ""portrait"";
        layout = layout.toLowerCase();
        if (layout !== ""portrait"" && layout !== ""landscape"") throw new Error(""unknown layout: "" + layout);
        if (layout === ""landscape"") {
            var temp = pageWidth;
            pageWidth = pageHeight;
            pageHeight = temp;
");
            // The margin defaults to 36 points and the padding to the diagram's own. The PDF page
            // size is 80% of the viewport with height first: a 1000 by 600 viewport gives [480,
            // 800].
            WriteLiteral(@"        }

        var margin = options.margin !== undefined ? options.margin : 36;  // pt: 0.5 inch margin on each side
        var padding = options.padding !== undefined ? options.padding : diagram.padding;  // CSS units



        var pageOptions = {
            size: [ diagramBounds.height*0.8 ,diagramBounds.width*0.8],
            margin: margin,  // pt
            layout: layout
        };

        require([""blob-stream"", ""pdfkit""], function(blobStream, PDFDocument) {
            var doc = new PDFDocument(pageOptions);
            var stream = doc.pipe(blobStream());

            var imgWidth = diagramBounds.width;//options.imgWidth !== undefined ? options.imgWidth : (pageWidth - margin / 72 * 96 * 2);  // CSS units
            var imgHeight = diagramBounds.height;//options.imgHeight !== undefined ? options.imgHeight : (pageHeight - margin / 72 * 96 * 2);  // CSS units
            var imgResolutionFactor = options.imgResolutionFactor !== undefined ? options.imgResolutionFactor : 3;
");
            // blob-stream and pdfkit are loaded through require.js from the configured base URL.
            // The document is piped into a blob stream. Tiles the size of the viewport are walked
            // from the diagram's current position, and a tile with no parts in it is skipped.
            WriteLiteral(@"
            // add some descriptive text
            //doc.text(diagram.nodes.count + "" nodes, "" + diagram.links.count + "" links  Diagram size: "" + bnds.width.toFixed(2) + "" x "" + bnds.height.toFixed(2));

            var db = diagram.documentBounds.copy().subtractMargin(diagram.padding).addMargin(padding);
            var p = myDiagram.position; // db.position;
            // iterate over page areas of document bounds
            for (var j = 0; j < db.height; j += imgHeight) {
                for (var i = 0; i < db.width; i += imgWidth) {

                    // if any page has no Parts partially or fully in it, skip rendering that page
                    var r = new go.Rect(p.x + i, p.y + j, imgWidth, imgHeight);
                    if (diagram.findPartsIn(r, true, false).count === 0) continue;

                    //if (i > 0 || j > 0) doc.addPage(pageOptions);

                    var makeOptions = {};
                    if (options.parts !== undefined) makeOptions.parts = options.par");
            // With the default factor 3, the image is rendered at three times the tile size. It is
            // then placed at scale 1/(3 × 96/72) = 0.25, which maps it back to points. The label
            // and date are drawn at (25, 25) in 14-point text, and the breaks end both loops after
            // the first tile drawn.
            WriteLiteral(@"ts;
                    if (options.background !== undefined) makeOptions.background = options.background;
                    if (options.showTemporary !== undefined) makeOptions.showTemporary = options.showTemporary;
                    if (options.showGrid !== undefined) makeOptions.showGrid = options.showGrid;
                    makeOptions.scale = imgResolutionFactor;
                    makeOptions.position = new go.Point(p.x + i, p.y + j);
                    makeOptions.size = new go.Size(imgWidth * imgResolutionFactor, imgHeight * imgResolutionFactor);
                    makeOptions.maxSize = new go.Size(Infinity, Infinity);

                    var imgdata = diagram.makeImageData(makeOptions);
                    doc.fontSize(14);
                    doc.text(defineLabel(), 25, 25);
                    doc.image(imgdata, { scale: 1 / (imgResolutionFactor * 96 / 72) });
                    break;
                }
                break;
            }

            doc.end();
     ");
            // The PDF blob is passed to the callback only when the stream finishes, after doc.end.
            // defineLabel joins the protected label and the label form of the date. formatDate
            // zero-pads only the month, returning "day/month/year" for labels and the parts run
            // together year first otherwise.
            WriteLiteral(@"       stream.on('finish', function () { action(stream.toBlob('application/pdf')) });
        });
    }


    function defineLabel() {
        return protectedLabel + "" - "" + formatDate(true);
    }

    function formatDate(forLabel) {
        var date = new Date();
        let mm = date.getMonth() + 1;
        let dd = date.getDate();
        let yyyy = date.getFullYear();

        mm = (mm < 10) ? ""0"" + mm : mm;

        if (forLabel) {
            return dd + ""/"" + mm + ""/"" + yyyy;
        }
        else {
            return yyyy.toString() + mm.toString() + dd.toString();
        }
    }

    /** Property view  functions */
    function showPropertyView(showSpinnerGen) {
        hideSpinnerProperties();
        changeCSSPropertiesForPropertyView(true);
        forceCollapseMenu();
        setOverviewDisplay(true);
        maskOrDisplayLegend(true);
        myDiagram.requestUpdate();
        if (showSpinnerGen == undefined || showSpinnerGen == null || showSpinnerGen == true");
            // Passing false keeps the global spinner hidden. Undefined, null or true all show it.
            // hidePropertyView empties the panel and resets propertyViewEnum to none. The width
            // change is wrapped in a diagram transaction so the diagram redraws at its new size.
            WriteLiteral(") {\r\n            showSpinner();\r\n        }\r\n    }\r\n\r\n    function hidePropertyView() {\r\n        changeCSSPropertiesForPropertyView(false)\r\n        $(\"#content-properties\").html(\"\");\r\n        propertyViewEnum = none;\r\n    }\r\n\r\n    function changeCSSPropertiesForPropertyView(toDisplay) {\r\n        var graph = document.getElementById(\"Graph\");\r\n        var element = document.getElementById(\"Properties\");\r\n        if (toDisplay) {\r\n            element.classList.add(\'impactAnalysisProperties\')\r\n            graph.style.width = \"65%\";\r\n        }\r\n        else {\r\n            element.classList.remove(\'impactAnalysisProperties\')\r\n            graph.style.width = \"100%\";\r\n        }\r\n\r\n        myDiagram.startTransaction(\"refresh\");\r\n        myDiagram.requestUpdate();\r\n        myDiagram.commitTransaction(\"refresh\");\r\n    }\r\n\r\n    function closePropertiesView() {\r\n        var btnDiv = document.getElementById(\'buttonsActionDiv\');\r\n        if (btnDiv != null && btnDiv != undefined) {\r\n            btnDiv.style.justifyContent = ");
            // Closing also clears the two group association globals and resets the action div's
            // alignment when that div exists. Selected properties are shown only while the view is
            // on and no form is being edited. The legend node and keys starting with "G" are
            // skipped.
            WriteLiteral(@"""normal"";
        }
        editPropertiesView = false;
        hidePropertyView();
        associationFromGroupAction = """";
        associationToGroupAction = """";

    }

    function displayPropertiesElement(selected) {

        if (showPropertiesView == true && editPropertiesView == false) {
            if (selected instanceof go.Node) {
                if (selected.key != ""Legend"" && selected.key.substring(0, 1) != ""G"") {
                    showPropertyView(false);
                    var url = '");
            EndContext();
            BeginContext(32524, 95, false);
#line 916 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           Write(Url.Action("MetadataInstanceAction", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(32620, 671, true);
            // The instance id is the node key without its first character, so key "M42" requests
            // id 42. The panel's close button is bound to the toggle once the content has loaded.
            WriteLiteral(@"?id=' + selected.data.key.substring(1) + '&forEditFromImpactAnalysis=true'; //defineUrlWithParameter(selected.data.Url);
                    $('#content-properties').html("""");
                    showSpinnerProperties();
                    $('#content-properties').load(url, function () {
                        hideSpinnerProperties();
                        $('#closePreviewButton').on('click', ShowPropertiesViewBtnAction)
                    });
                }
            }
            else if (selected instanceof go.Link) {
                if (selected.data.key != 0) {
                    showPropertyView(false);
                    var url = '");
            EndContext();
            BeginContext(33293, 102, false);
#line 941 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           // A link with key 0 is skipped. Any other link loads its association
                           // summary from this endpoint.
                           Write(Url.Action("AssociationInstanceSummary", "AssociationImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(33396, 2272, true);
            // Refreshing rebuilds a node key as "M" plus the id and redisplays it, or closes the
            // panel while editing. Downloads use msSaveBlob where it exists. Otherwise a hidden
            // anchor is clicked on the next animation frame, its object URL is revoked, and the
            // anchor is removed 300 ms later. GetParamsForMetadataType returns the first filter
            // value as text, or "" when there is none.
            WriteLiteral(@"?associationInstanceId=' + selected.data.key + '&forImpactAnalysis=true';
                    $('#content-properties').html("""");
                    showSpinnerProperties();
                    $('#content-properties').load(url, function () {
                        hideSpinnerProperties();
                        $('#closePreviewButton').on('click', ShowPropertiesViewBtnAction)
                    });
                }
            }
        }
    }

    function refreshPropertiesForElement(id) {
        if (showPropertiesView == true && editPropertiesView == false) {
            var key = ""M"" + id;
            var node = myDiagram.findNodeForKey(key);
            editPropertiesView = false;
            displayPropertiesElement(node);
        }
        else {
            closePropertiesView();
        }
    }


    /** Export functions **/

    function CallBackExport(blob, filename) {
        var url = window.URL.createObjectURL(blob);

        var a = document.createElement(""a"");
        a.style = ""display: none"";
        a.href = url;
        a.download = filename;

        // IE 11
        if (window.navigator.msSaveBlob !== undefined) {
            window.navigator.msSaveBlob(blob, filename);
            return;
        }
        else {
            document.body.appendChild(a);
            requestAnimationFrame(function () {
                a.click();
                window.URL.revokeObjectURL(url);
                setTimeout(function () {
                    document.body.removeChild(a);
                }, 300);
            });
        }
    }

    function GetParamsForMetadataType(val) {
        var filter = """";
        if (typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"") {
            filter = val.filter.filters[0].value;
        }

        return {
            ""text"": filter
        };
    }

    /** Other functions **/

    function importDiagram(impact");
            // Loading an analysis turns off edit mode first and keeps the global spinner up until
            // the request completes.
            WriteLiteral("AnalysisIdSelected) {\r\n\r\n        editPropertiesView = false;\r\n\r\n        showSpinner();\r\n\r\n        var parameters = {\r\n            impactAnalysisId: impactAnalysisIdSelected\r\n        };\r\n\r\n        $.ajax({\r\n            url: \'");
            EndContext();
            BeginContext(35670, 90, false);
#line 1062 "aspNetCore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
               Write(Url.Action("GetImpactAnalysisInstance", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(35761, 5998, true);
            // A non-empty messageError from the server shows an error notification and leaves the
            // current diagram untouched. Otherwise the tag list is emptied before any import, so
            // only entries gathered during this load are marked later.
            WriteLiteral(@"',
            type: 'POST',
            data: parameters,
            success: function (dataRes) {
                var dataStringified = JSON.stringify(dataRes);
                var jsonParse = jQuery.parseJSON(dataStringified);

                var messageError = jsonParse.messageError;
                if (messageError != undefined && messageError != null && messageError != """") {
                    loadNotification(
                        [
                            {
                                NameEntity: """",
                                Message: messageError,
                                Type: ""error""
                            }
                        ]
                    );
                }
                else {

                    nodeImportToTagAsRefDataArray = [];

                    var nodes = jsonParse.nodes;

                    var originNodes = jsonParse.originNodes;

                    var nodeGroups = jsonParse.nodeGroups;

                ");
            // The three counts drive the info notifications shown after the rebuild. The old graph
            // is cleared before anything is imported, and the links are imported first.
            WriteLiteral(@"    var nodeLimitChildGroups = jsonParse.nodeLimitChildGroups;

                    var cptNoAccessMetadata = jsonParse.noAccessMetadataCount;
                    var cptMetadataDeleted = jsonParse.metadataDeletedCount;
                    var cptAssociationDeleted = jsonParse.associationDeletedCount;

                    var links = jsonParse.links;

                    var domainIds = jsonParse.domainIds;
                    var metadataTypeIds = jsonParse.metadataTypeIds;
                    var canSave = jsonParse.canSave;

                    //Clear the old graph
                    clearDiagram();

                    //Import Links
                    for (let itemLink = 0; itemLink < links.length; itemLink++) {
                        importLinkFromDiagramLoaded(links[itemLink]);
                    }

                    //Import groupe node
                    for (let itemGroup = 0; itemGroup < nodeGroups.length; itemGroup++) {
                        importGroupNodeFromDiagr");
            // Groups, then limit-child groups, then standard nodes are imported in that order. A
            // standard node without a matching origin entry is dropped rather than drawn.
            WriteLiteral(@"amLoaded(nodeGroups[itemGroup]);
                    }

                    //Import limit Child group node
                    for (let itemLimitChildGroup = 0; itemLimitChildGroup < nodeLimitChildGroups.length; itemLimitChildGroup++) {
                        importLimitGhildGroupFromDiagramLoaded(nodeLimitChildGroups[itemLimitChildGroup]);
                    }

                    //Import standard node
                    for (let itemData = 0; itemData < nodes.length; itemData++) {
                        var matchingNodeOrigin = findNodeOriginWithSameId(originNodes, nodes[itemData]);
                        if (matchingNodeOrigin != null) {

                            importNodeFormDiagramLoaded(matchingNodeOrigin, nodes[itemData]);
                        }
                    }

                    //Update Node for refData from Association
                    for (let itemNode = 0; itemNode < nodeImportToTagAsRefDataArray.length; itemNode++) {
                        makeNodeAsRe");
            // After the nodes exist, queued nodes are marked as reference data and the expand
            // state is recomputed. The saved domain and type parameters are then applied, and the
            // save button follows canSave. Setting actualImpactAnalysisId here lets the details
            // button fetch this analysis.
            WriteLiteral(@"ferenceData(nodeImportToTagAsRefDataArray[itemNode], true);
                    }

                    UpdateExpandPossibilityForEachNode();

                    //Apply parameters
                    ApplyParameters(domainIds, metadataTypeIds);

                    makeSaveBtnVisibleOrNot(canSave);

                    makeDetailsBtnVisible(true);

                    actualImpactAnalysisId = impactAnalysisIdSelected;

                    closePropertiesView();

                    if (cptNoAccessMetadata > 0 || cptMetadataDeleted > 0 || cptAssociationDeleted > 0) {
                        var messages = [];
                        if (cptNoAccessMetadata > 0) {
                            messages.push({
                                NameEntity: """",
                                Message: `${impactAnalysisLabel.GetMetadataNoAccessAfterLoadNotification} : ${cptNoAccessMetadata}`,
                                Type: ""info""
                            });

                        ");
            // Each nonzero count adds one info message, and all of them are shown together in a
            // single notification call.
            WriteLiteral(@"}
                        if (cptMetadataDeleted > 0) {
                            messages.push({
                                NameEntity: """",
                                Message: `${impactAnalysisLabel.GetMetadataDeletedAfterLoadNotification} : ${cptMetadataDeleted}`,
                                Type: ""info""
                            });

                        }
                        if (cptAssociationDeleted > 0) {
                            messages.push({
                                NameEntity: """",
                                Message: `${impactAnalysisLabel.GetAssociationDeletedAfterLoadNotification} : ${cptAssociationDeleted}`,
                                Type: ""info""
                            });

                        }
                        loadNotification(messages);
                    }
                }

                hideSpinner();
            },
            error: function (e) {


                manageNotificationForImpactAnalysi");
            // On request failure a save error notification is shown. The origin lookup scans the
            // whole list for each node with loose equality, so a Key "12" matches an Id of 12. It
            // returns the first match or null, so 100 nodes against 100 origins take up to 10,000
            // comparisons. The save and info buttons are shown or hidden through the hidden
            // attribute.
            WriteLiteral(@"s(""saveDiagramError"");

                hideSpinner();
            }

        });
    }

    function findNodeOriginWithSameId(originNodes, node) {
        for (let itemData = 0; itemData < originNodes.length; itemData++) {
            if (originNodes[itemData].Key == node.Id) {
                return originNodes[itemData];
            }
        }
        return null;
    }

    function makeSaveBtnVisibleOrNot(visible) {
        if (visible) {
            $('#btnSaveAnalysis').removeAttr(""hidden"");
        }
        else {
            $('#btnSaveAnalysis').attr(""hidden"", ""hidden"");
        }
    }

    function makeDetailsBtnVisible(visible) {
        if (visible) {
            $('#btnInfoAnalysis').removeAttr(""hidden"");
        }
        else {
            $('#btnInfoAnalysis').attr(""hidden"", ""hidden"");
        }
    }

</script>");
            // The script element closes here, which ends the page body.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are assigned by the view activator before ExecuteAsync runs, which is
        /// why their setters can stay private. The translation provider supplies the heading label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Resolves every endpoint URL written into the script, always with the ImpactAnalysis
        /// area.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Used to write the model's id lists as JavaScript literals.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model. It renders the partial, the translations and the raw
        /// JavaScript-encoded strings.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
