/*
 * Renders the impact-analysis page for one metadata instance. The page has a header row of action
 * buttons, a graph area with an overview inset, and a side properties panel, all driven by an
 * inline script that uses a diagram library loaded through require.js. ExecuteAsync writes the
 * markup in document order and writes model values (the label, ids, deployment depth, child limit,
 * and type and domain filters) into both HTML and JavaScript. At load the script does one of two
 * things: it imports a saved analysis when ImpactAnalysisId is set, or it posts to
 * GetNodesAndLinksDataGoJS and builds a fresh graph. The button handlers share page-level state
 * (editPropertiesView, propertyViewEnum, showPropertiesView, actualImpactAnalysisId), so only one
 * panel mode is open at a time and clicking the same button again closes it.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Framework.Contracts.RepositoryModels;
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    #nullable restore
#line 2 "C:\Tree\META_MODELS_DEV\FRONT\Areas\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.ViewModels.Notifications;
    using CalreVik.Front.UI.Areas.Common.Utils.DateTime;
    using CalreVik.Front.UI.Areas.Common.ViewModels.Menu;
    using CalreVik.Front.UI.Areas.Common.ViewModels.Search;
    using CalreVik.Front.UI.Areas.Common.ViewModels.PopIn;
    using CalreVik.Front.UI.Areas.Metrics.HtmlHelpers;
    using CalreVik.Front.UI.BLL.Security.Extensions;
#nullable restore
#line 5 "C:\Tree\META_MODELS_DEV\FRONT\Areas\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
    /// <summary>
    /// The Identifier metadata binds this page class to its view path. CreateNewOnMetadataUpdate
    /// makes hot reload build a fresh instance instead of patching this one. The page is typed on
    /// ImpactAnalysisViewModel, so Model supplies the ids, label, filters and graph settings used
    /// throughout the output below.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/IndexGoJS.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis_IndexGoJS : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel>
    {
        /// <summary>
        /// Built once and shared by every render of the page. The src value begins with "~", so the
        /// URL resolution helper attached to the script element rewrites it against the application
        /// base path. Because the value is an HtmlString, it is not HTML-encoded a second time.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/lib/gojs/assets/require.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag element currently being processed. It is replaced by each
        /// Begin call and restored to the outer context by the matching End call, so Begin and End
        /// must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper that has been added to the current execution context, in the order
        /// they were registered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and handed the page's start and end writing-scope callbacks.
        /// Child content of a tag element is therefore captured in its own buffer rather than
        /// written straight to the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Instance created per render for the single script element. It exists only to resolve the
        /// "~" prefix in its src attribute.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in document order. Every Write and WriteLiteral appends to the
        /// current writer, so moving a call moves the corresponding HTML or script text. The script
        /// parts later rely on element ids emitted earlier, and on the model values interpolated in
        /// between.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 3 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
// The summary popin partial is written first, ahead of the script tag and the page markup, and is
// rendered without a model.
Write(await Html.PartialAsync("Popins/_SummaryPopin"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
            // Opens the scope for the require.js script element. The empty body delegate reflects
            // that the element has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f66159fae65521067bc6ec1ad67dfdffc367aae2cf055b5984f8041305ae453f6374", async() => {
            }
            );
            // A new helper instance is created for each render, then added to the context and
            // given the static src attribute.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Running the helpers rewrites the "~/lib/gojs/assets/require.js" src into a path
            // under the application base.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper set the element content, the original (empty) child content is rendered
            // so the output still carries the closing script tag.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Emits the finished script element. End then pops the scope so later output goes back
            // to the page writer.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Style rules for the diagram. The Kendo-style diagram layer is fixed at 800px high,
            // and the Properties column floats right. OverviewShow is the visible state of the
            // overview inset, stacked above the graph by z-index.
            WriteLiteral("\r\n\r\n<style>\r\n    .k-diagram {\r\n        height: 800px;\r\n    }\r\n\r\n    .km-scroll-wrapper {\r\n        height: 100% !important;\r\n    }\r\n\r\n    .k-layer svg {\r\n        height: 800px !important;\r\n    }\r\n\r\n    .k-layer {\r\n        max-width: 100% !important;\r\n        width: 100% !important;\r\n    }\r\n\r\n    #content {\r\n        overflow: hidden;\r\n    }\r\n\r\n    #Properties {\r\n        float: right;\r\n        height: 100%;\r\n        overflow: hidden;\r\n    }\r\n\r\n    #spinner-properties {\r\n        margin: 50%;\r\n    }\r\n\r\n    #tagsContainer{\r\n        max-width: 600px !important;\r\n    }\r\n\r\n    .OverviewHidden {\r\n        display: none;\r\n    }\r\n\r\n    .OverviewShow {\r\n        -webkit-transition: width 1.5s;\r\n        -webkit-transition: height 1.5s;\r\n        border: solid 1px black;\r\n        width: 250px;\r\n        height: 200px;\r\n        border-radius: 5px;\r\n        position: absolute;\r\n        z-index: 99;\r\n        margin: 0 0 0 15px;\r\n        background-color: white;\r\n    }\r\n\r\n    .gshDisplay {\r\n        border-color: #cfeb8f;\r\n        margin-bottom: 8px;\r\n    }\r\n\r\n    .area-size{\r\n        width:100%;\r\n        height: 85%;\r\n    }\r\n\r\n\r\n               \r\n</style>\r\n\r\n");
#nullable restore
#line 101 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           
    // The same translation group key drives both the browser title and the heading label written
    // further down, so the two stay in step.
    var title = "UI.AdvancedModule.ImpactAnalysis";
    ViewBag.Title = Html.TranslationString(title, "title");
    // Renders inside the authenticated layout. That layout reads ViewBag.Title and
    // ViewBag.ActiveMenuPath.
    Layout = "_LayoutAuthenticated";
    // The menu entry to highlight comes from the model rather than a fixed string, so different
    // entry points can mark different menu items.
    ViewBag.ActiveMenuPath = Model.MenuKey;
    // The breadcrumb is only placed in ViewBag when the model supplies one. Otherwise the layout
    // keeps its own default.
    if (Model.PortalBreadcrumb != null)
    {
        ViewBag.ActiveMenuBreadcrumb = Model.PortalBreadcrumb;
    }

#line default
#line hidden
#nullable disable
            // Header column. The h1 carries class cut-text, which the script's document-ready
            // handler turns into an HTML-enabled tooltip showing the full instance label.
            WriteLiteral("\r\n\r\n\r\n<div class=\"row pl-4 pr-3\">\r\n    <div class=\"col-7 text-left px-4\">\r\n        <h1 class=\"ml-3 pt-2 cut-text\"  \r\n           data-toggle=\"tooltip\" \r\n           data-html=true");
            // Starts a title attribute made of one value part. The numeric arguments are positions
            // in the view source, and the final 1 is the count of value parts.
            BeginWriteAttribute("title", "\r\n           title=\"", 2240, "\"", 2292, 1);
#nullable restore
#line 21 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
// The value part is marked non-literal, so the label is HTML-encoded before it goes into the title
// attribute.
WriteAttributeValue("", 2260, Model.MetadataInstanceLabelName, 2260, 32, false);

#line default
#line hidden
#nullable disable
            // Closes the title attribute by writing its suffix quote.
            EndWriteAttribute();
            WriteLiteral("\r\n           styles=\"color:#808080;\"\r\n           data-placement=\"top\"\r\n           data-original-title=\"");
#nullable restore
#line 24 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                           // Repeats the label in data-original-title,
                                           // HTML-encoded by Write, for the tooltip plugin to
                                           // display.
                                           Write(Model.MetadataInstanceLabelName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n            <i class=\"fas fa-map-signs\"></i>\r\n            ");
#nullable restore
#line 26 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
       // The heading reads "<translated title> : <instance label>". The translated part comes from
       // the injected TranslationProvider, using the same key stored in title.
       Write(TranslationProvider.GetLabel(title, "title"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : ");
#nullable restore
#line 26 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                 Write(Model.MetadataInstanceLabelName);

#line default
#line hidden
#nullable disable
            // Action buttons. Each wrapperBtn id is what the document-ready handler binds a click
            // listener to, so renaming an id here breaks its handler.
            WriteLiteral("\r\n        </h1>\r\n    </div>\r\n    <div class=\"buttons-action col-5 pr-5\" id=\"impactAnalysisButtons\">\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnAddNode\">\r\n            <div class=\"iconBtn-blue\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 32 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "addNode"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnImportMetadataExist\">\r\n            <div class=\"iconBtn-blue\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 39 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "importMetadata"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-download\"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnTakeSelect\">\r\n            <div class=\"iconBtn\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 46 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    // The trim and legend tooltips come from the SecurityOverview
                                    // translation group, not the ImpactAnalysis group used by the
                                    // other buttons.
                                    Write(Html.Translation("UI.Administration.SecurityOverview", "btnTrim"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-expand\"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnLegend\">\r\n            <div class=\"iconBtn-purple\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 53 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    Write(Html.Translation("UI.Administration.SecurityOverview", "key"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <span><i class=\"fab fa-keycdn \"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnParameters\">\r\n            <div class=\"iconBtn\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 60 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "parameters"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-cog \"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnPropertiesView\">\r\n            <div id=\"iconPropertiesView\" class=\"iconBtn\">\r\n                <div id=\"btnPropertiesViewLabel\" class=\"tooltipText\">");
#nullable restore
#line 66 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                // The label element has its own id because
                                                                // ShowPropertiesViewBtnAction swaps its text between
                                                                // the show and hide translations.
                                                                Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "showPropertiesView"));

#line default
#line hidden
#nullable disable
            // Save dropdown. btnSaveAnalysis is hidden for a freshly built graph and shown from
            // canSave after an import, or after a save-as.
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-th \"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"save-impact-analysis-btn\" class=\"d-flex flex-row justify-content-around align-items-center\" style=\"margin:0 5px;\">\r\n            <button class=\"btn bt-green btn-secondary dropdown-toggle fixed\" type=\"button\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                <div class=\"stateColor-2x d-flex justify-content-center align-items-center\">\r\n                    <i class=\"fas fa-save\"></i>\r\n                </div>\r\n            </button>\r\n            <ul class=\"dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n                <li id=\"btnSaveAnalysis\" class=\"dropdown-item text-center\" >\r\n                    <span>\r\n                        ");
#nullable restore
#line 79 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   // Text for the plain save entry, which calls saveDiagram and overwrites the
                   // current analysis.
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n                <li id=\"btnSaveAsAnalysis\" class=\"dropdown-item text-center\" >\r\n                    <span>\r\n                        ");
#nullable restore
#line 84 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   // Text for the save-as entry, which opens the creation form in the properties
                   // panel.
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n            </ul>\r\n        </div>\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnLoadAnalysis\">\r\n            <div id=\"iconLoadAnalysis\" class=\"iconBtn-purple\">\r\n                <div id=\"btnLoadAnalysisLabel\" class=\"tooltipText\">");
#nullable restore
#line 91 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                            // The load button opens, in the properties panel,
                                                            // the list of saved analyses for this metadata
                                                            // instance.
                                                            Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "loadImpactAnalysis"));

#line default
#line hidden
#nullable disable
            // The details button starts hidden. makeDetailsBtnVisible reveals it once an analysis
            // id exists, after an import or a save-as.
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-map-signs \"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"wrapperBtn\" id=\"btnInfoAnalysis\" hidden=\"hidden\">\r\n            <div id=\"iconInfoAnalysis\" class=\"iconBtn-info\">\r\n                <div id=\"btnInfoAnalysisLabel\" class=\"tooltipText\">");
#nullable restore
#line 98 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                             Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "detailsImpactAnalysis"));

#line default
#line hidden
#nullable disable
            // Export dropdown. PDF and SVG are handled in the browser by saveAsPdf and saveAsSvg;
            // Excel goes through the export popin.
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-info\"></i></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"export-impact-analysis-btn\" class=\"d-flex flex-row justify-content-around align-items-center \" style=\"margin:0 5px;\">\r\n            <button class=\"btn bt-purple btn-secondary dropdown-toggle fixed\" type=\"button\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                <div class=\"stateColor-2x d-flex justify-content-center align-items-center\">\r\n                    <i class=\"fas fa-upload\"></i>\r\n                </div>\r\n                <span>\r\n                    ");
#nullable restore
#line 108 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
               Write(Html.Translation("Generic.Labels", "export"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </span>\r\n            </button>\r\n            <ul class=\"dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n                <li id=\"btnSavePDF\" class=\"dropdown-item text-center\">\r\n                    <span>\r\n                        ");
#nullable restore
#line 114 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsPdf"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n                <li id=\"btnSaveSVG\" class=\"dropdown-item text-center\">\r\n                    <span>\r\n                        ");
#nullable restore
#line 119 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsSvg"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n                <li id=\"btnSaveExcel\" class=\"dropdown-item text-center\"");
            // Builds the onclick handler from three parts: a literal call prefix, one encoded
            // value, and a literal closing quote and parenthesis.
            BeginWriteAttribute("onclick", " onclick=\"", 8444, "\"", 8517, 3);
            WriteAttributeValue("", 8454, "exportPopinDisplayAction(\'", 8454, 26, true);
#nullable restore
#line 122 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
// The middle part is written non-literally, so it is HTML-encoded inside the onclick attribute.
WriteAttributeValue("", 8480, "MetadataList", 8480, 35, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 8515, "\')", 8515, 2, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <span>\r\n                        ");
#nullable restore
#line 124 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsExcel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n            </ul>\r\n\r\n            ");
#nullable restore
#line 129 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
       // Renders the shared export popin that the Excel entry opens. DisplayExportButton is false
       // because the dropdown entry triggers it. ExportContextKey and OriginEntityId tell the
       // popin what to export and for which metadata instance.
       Write(await Html.PartialAsync("~/Areas/Common/Views/Export/_PopInContainer.cshtml", new CalreVik.Front.UI.Areas.Common.Models.Export.ExportPopinViewModel() { DisplayExportButton = false, ExportContextKey = "ImpactAnalysis", OriginEntityId = Model.MetadataInstanceId }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </div>\r\n        <a");
            // The close link leads back to Model.RedirectUrl, which is HTML-encoded into href as a
            // single value part.
            BeginWriteAttribute("href", " href=\"", 9028, "\"", 9053, 1);
#nullable restore
#line 131 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
WriteAttributeValue("", 9035, Model.RedirectUrl, 9035, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn\">\r\n            <div class=\"iconBtn-red\">\r\n                <div class=\"tooltipText\">");
#nullable restore
#line 133 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    // Close button tooltip, taken from the generic label group.
                                    Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            // Page body. Graph is 85% high and holds the overview toggle, the overview inset and
            // the diagram surface. Properties starts at 0% width and is widened by
            // changeCSSPropertiesForPropertyView. The errorMessage block is filled by
            // displayErrorMessage.
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-times\"></i></span>\r\n            </div>\r\n        </a>\r\n        </div>\r\n\r\n        \r\n\r\n    </div>\r\n<div id=\"container\" style=\"width:100%; height:100%; display:inline\">\r\n    <div id=\"errorMessage\" class=\"d-flex align-items-center text-center area-size\" style=\"display:none !important\">\r\n        <h1 id=\"errorMessageContent\" style=\"width:100%;opacity:50%;\"></h1>\r\n    </div>\r\n    <div id=\"Graph\"  style=\"position:relative; height:85%; float:left; width:100%;\">\r\n        <button id=\"btnOverview\" class=\"bt-white\" style=\"margin:0 0 0 15px; position:absolute; z-index:999; border-radius:30px; \">\r\n            <i class=\"fas fa-map\"></i>\r\n        </button>\r\n        <div id=\"myOverviewDiv\" class=\"OverviewShow\">\r\n        </div>\r\n        <div id=\"myDiagramDiv\" style=\"height:100%; width:100%; position:absolute\"></div>\r\n        <div></div>\r\n    </div>\r\n    <div id=\"Properties\"  style=\"height:85%; width:0%;\">\r\n        <div id=\"spinner-properties\">\r\n            <div class=\"metaIcon2\">\r\n ");
            // The script starts by pointing require.js at /lib/gojs/assets with a 7-second load
            // timeout; generatePdf relies on this to resolve blob-stream and pdfkit. The numeric
            // constants name which panel mode is open, and propertyViewEnum starts at none. The
            // ready handler recomputes the Graph and Properties heights on every resize, enables
            // the heading tooltip, and resets actualImpactAnalysisId to 0.
            WriteLiteral(@"               <div class=""square1""></div>
                <div class=""square2""></div>
                <div class=""square3""></div>
            </div>
        </div>
        <div id=""content-properties""></div>
    </div>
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

        $(window)
            .resize(function () {
                DefineHeightContent('#container', '#Properties');
                DefineHeightContent('#container', '#Graph');
            });


        $("".cut-text"").tooltip({ html: true });
        DefineHeightContent('#container', '#Properties');
        DefineHeightContent('#container', '#Graph');
        actualImpactAnalysisId = 0;
        published = false;

        protectedLabel = "" ");
#nullable restore
#line 255 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                     // The label is escaped for a JavaScript string literal and then written raw,
                     // so no HTML encoding is layered on top. protectedLabel is the label later
                     // used for SVG and PDF export.
                     Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Model.MetadataInstanceLabelName)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        var serializedMetadataTypeIdsCanCreate = ");
#nullable restore
#line 257 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                            // Json.Serialize writes a JSON array literal straight
                                            // into the script. enableToDisplayButton checks
                                            // selected types against this list.
                                            Write(Json.Serialize(Model.MetadataTypeIdsCanCreate));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        metadataTypeIdsCanCreate = serializedMetadataTypeIdsCanCreate;\r\n\r\n        var serializedMetadataTypeIds = ");
#nullable restore
#line 260 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   // The selected type ids are sent with the add, import,
                                   // parameter and save requests, so they must stay an array.
                                   Write(Json.Serialize(Model.MetadataTypeIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n        metadataTypeIdsSelected = serializedMetadataTypeIds;\r\n\r\n        var serializedDomainsIds =");
#nullable restore
#line 264 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           // Domain filter ids, sent alongside the type ids by the add, import,
                           // parameter and save requests.
                           Write(Json.Serialize(Model.DomainsIdsFilter));

#line default
#line hidden
#nullable disable
            // displayAddButton shows the add button only if a selected type id is also creatable.
            // For example, selected [3, 7] with creatable [7] shows it; an empty selection hides
            // it.
            WriteLiteral(";\r\n        domainIdsSelected = serializedDomainsIds;\r\n\r\n\r\n        displayAddButton();\r\n        if ('");
#nullable restore
#line 268 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
        // The id is written between quotes so that an empty value compares equal to ''. A null id
        // gives '' != '', which is false, so a fresh graph is built; an id of 42 gives '42' != '',
        // so the saved analysis is imported.
        Write(Model.ImpactAnalysisId);

#line default
#line hidden
#nullable disable
            WriteLiteral("' != \'\') {\r\n\r\n            nodesIdToCreate = [];\r\n            // Init the graph\r\n            initGraph(null,");
#nullable restore
#line 271 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         // For an import, the graph is initialised with a null root, because
                         // importDiagram clears the diagram and rebuilds it from the saved data.
                         Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(",  ");
#nullable restore
#line 271 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                   Write(Model.DeploymentOnClick);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
#nullable restore
#line 271 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                             Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            // The overview and slider are set up before importDiagram runs, so the imported parts
            // land in an initialised diagram.
            WriteLiteral(");\r\n            initOverview(\"myOverviewDiv\", \"btnOverview\");\r\n            initSlider();\r\n\r\n            importDiagram(");
#nullable restore
#line 274 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                     Write(Model.ImpactAnalysisId);

#line default
#line hidden
#nullable disable
            WriteLiteral(");\r\n        }\r\n        else {\r\n\r\n\r\n            var parameters = {\r\n                \"metadataId\": ");
#nullable restore
#line 279 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         // The metadata id is written as a bare number into the request body.
                         Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                \"metadataTypeIds\": JSON.stringify(serializedMetadataTypeIds),\r\n                \"deepness\": ");
#nullable restore
#line 281 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                       // The literal " -1" that follows turns this into a JavaScript subtraction.
                       // For example, DefaultDeployment 3 sends deepness 2.
                       Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(" -1,\r\n                \"limitChildren\": ");
#nullable restore
#line 282 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           // The child limit is sent as is and is also passed to initGraph after
                           // the data arrives.
                           Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            // A new graph has no saved analysis yet, so the save entry is hidden. The spinner
            // stays up until either the success or the error handler hides it.
            WriteLiteral("\r\n            };\r\n\r\n            makeSaveBtnVisibleOrNot(false);\r\n\r\n            showSpinner();\r\n            $.ajax({\r\n                cache: false,\r\n                type: \"POST\",\r\n                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.\r\n                url: \"");
#nullable restore
#line 290 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                 // The endpoint URL is resolved on the server so that area routing and the
                 // application base path are included.
                 Write(Url.Action("GetNodesAndLinksDataGoJS", "ImpactAnalysis", new { area= "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // The response is round-tripped through stringify and parse before use. A non-empty
            // messageError swaps the whole page for the error view. Otherwise the nodes array is
            // kept, and the item with Id "Legend" is picked out for the legend.
            WriteLiteral("\",\r\n                data: parameters,\r\n                dataType: \"json\",\r\n                success: function (data) {\r\n                    var dataStringified = JSON.stringify(data);\r\n                    var jsonParse = jQuery.parseJSON(dataStringified);\r\n                    var messageError = jsonParse.messageError;\r\n\r\n                    if (messageError != undefined && messageError != null && messageError != \"\") {\r\n                        displayErrorMessage(messageError);\r\n                    }\r\n                    else {\r\n\r\n                        // Retrieves the node definition part\r\n                        jsonDataSource = jsonParse.nodes;\r\n\r\n                        legendDataItem = jsonDataSource.filter(function (data) {\r\n                            return data.Id == \"Legend\";\r\n                        }).shift();\r\n\r\n                        // Retrieves the link definition part\r\n                        jsonConnectionDataSource = jsonParse.links;\r\n\r\n                       ");
            // Every node id is collected first so the graph can tell which nodes are already
            // present. The first node is then passed to initGraph as the root.
            WriteLiteral(" //Array of id node to create for define if node is collapsed\r\n                        nodesIdToCreate = [];\r\n                        for (var i = 0; i < jsonDataSource.length; i++) {\r\n                            nodesIdToCreate.push(jsonDataSource[i].Id);\r\n                        }\r\n\r\n                        // Init the graph\r\n                        initGraph(jsonDataSource[0], ");
#nullable restore
#line 318 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                 Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
#nullable restore
#line 318 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                Write(Model.DeploymentOnClick);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
#nullable restore
#line 318 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                            Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            // Links flagged IsRegroup are not drawn. They are collected as "From;To" strings and
            // handed to addNodeToDiagram so that node placement can use them. Every other link is
            // saved to the diagram, and its reference-data metadata id is added to
            // arrayNodesToMakeReferencedata at most once, because the indexOf check skips
            // duplicates.
            WriteLiteral(");\r\n                        initOverview(\"myOverviewDiv\", \"btnOverview\");\r\n                        initSlider();\r\n\r\n                        var arrParentChildAssociationRegroup = [];\r\n\r\n                        for (let itemLink = 0; itemLink < jsonConnectionDataSource.length; itemLink++) {\r\n                            var inGroup = jsonConnectionDataSource[itemLink].IsRegroup;\r\n                            if (inGroup) {\r\n                                arrParentChildAssociationRegroup.push(jsonConnectionDataSource[itemLink].From + \";\" + jsonConnectionDataSource[itemLink].To);\r\n                            }\r\n                            else {\r\n                                var metadataAsReferenceData = jsonConnectionDataSource[itemLink].MetadataReferenceData;\r\n                                saveLinkToDiagram(jsonConnectionDataSource[itemLink].From, jsonConnectionDataSource[itemLink].To, jsonConnectionDataSource[itemLink].LinkType, jsonConnectionDataSource[itemLink].AssociationId, jsonConnectionDataSource[it");
            // The node loop starts at index 1 because index 0 was already given to initGraph as
            // the root. refreshNodesProperties runs once after all nodes are added.
            WriteLiteral("emLink].LinkTypeLabel, jsonConnectionDataSource[itemLink].IsReferenceData, metadataAsReferenceData);\r\n                                var metadataAsReferenceData = jsonConnectionDataSource[itemLink].MetadataReferenceData;\r\n                                if (jsonConnectionDataSource[itemLink].IsReferenceData && metadataAsReferenceData != null && metadataAsReferenceData != \"\" && arrayNodesToMakeReferencedata.indexOf(metadataAsReferenceData) < 0) {\r\n                                    arrayNodesToMakeReferencedata.push(metadataAsReferenceData);\r\n                                }\r\n                            }\r\n                        }\r\n\r\n                        //var model = new go.GraphLinksModel();\r\n                        for (let itemData = 1; itemData < jsonDataSource.length; itemData++) {\r\n                            addNodeToDiagram(jsonDataSource[itemData], false, arrParentChildAssociationRegroup);\r\n                        }\r\n\r\n                        refreshNodesProperties();\r\n\r\n\r\n                    ");
                // On a failed request the spinner is hidden and a single error notification shows
                // the retry message. The remaining lines bind each header button id to its
                // handler.
                WriteLiteral(@"}
                    hideSpinner();

                },
                error: function () {
                    hideSpinner();
                    loadNotification(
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
");
            // Binds the properties toggle, legend, save, save-as, load and details buttons to the
            // handlers defined further down.
            WriteLiteral(@"        // This button allow the user to see properties view
        document.getElementById(""btnPropertiesView"").addEventListener(""click"", ShowPropertiesViewBtnAction);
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
        //document.getElementById(""btnSavePDF""");
            // The text before the first line break finishes a line comment, so it binds nothing.
            // SVG and PDF are bound on the next two lines. addNodeBtnAction then either opens the
            // creation form, when no panel form is open, or closes it again when creation is the
            // open mode.
            WriteLiteral(@").addEventListener(""click"", saveAsSvg);
        document.getElementById(""btnSaveSVG"").addEventListener(""click"", saveAsSvg);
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
                ""metadataTypeIds"": JSON.stringify(metadataTypeIdsSelected),
                ""domainIds"": JSON.stringify(domainIdsSelected)
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                url: """);
#nullable restore
#line 409 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                 // Creation form endpoint. The response HTML is placed in the properties panel.
                 Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // After a successful load, editPropertiesView is set so that other panel buttons are
            // ignored. A second click closes the panel only when the open mode is creation; any
            // other open mode makes the click a no-op. enableToDisplayButton returns true on the
            // first selected type found in the creatable list.
            WriteLiteral("\",\r\n                data: parameters,\r\n                success: function (data) {\r\n                    $(\'#content-properties\').html(data);\r\n                    editPropertiesView = true;\r\n                    showPropertyView();\r\n                },\r\n                error: function () {\r\n                    console.log(\"error\");\r\n                }\r\n            });\r\n\r\n        }\r\n        else if (propertyViewEnum == creation) {\r\n            editPropertiesView = false;\r\n            hidePropertyView();\r\n        }\r\n    }\r\n\r\n    function displayAddButton() {\r\n        if (enableToDisplayButton()) {\r\n\r\n            $(\'#btnAddNode\').show();\r\n        }\r\n        else {\r\n            $(\'#btnAddNode\').hide();\r\n        }\r\n\r\n    }\r\n\r\n    function enableToDisplayButton() {\r\n        for (var i = 0; i < metadataTypeIdsSelected.length; i++) {\r\n            var metadataTypeId = metadataTypeIdsSelected[i];\r\n            if (metadataTypeIdsCanCreate.indexOf(metadataTypeId) >= 0) {\r\n                return true;\r\n  ");
            // Same toggle rule as the add button, using the importing mode and the selected type
            // and domain filters.
            WriteLiteral(@"          }
        }
        return false;
    }

    function importMetadataExistBtnAction() {
        if (editPropertiesView == false) {
            propertyViewEnum = importing;
            var parameters = {
                ""metadataTypeIds"": JSON.stringify(metadataTypeIdsSelected),
                ""domainIds"": JSON.stringify(domainIdsSelected)
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                url: """);
#nullable restore
#line 443 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                 Write(Url.Action("MetadataInstanceImport", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // keepSelectionAndLegend simply calls keepOnlySelection. showParameters follows the
            // same open-or-close toggle as the other panel buttons, with the parameter mode.
            WriteLiteral("\",\r\n                data: parameters,\r\n                success: function (data) {\r\n                    $(\'#content-properties\').html(data);\r\n                    editPropertiesView = true;\r\n                    showPropertyView();\r\n                },\r\n                error: function () {\r\n                    console.log(\"error\");\r\n                }\r\n            });\r\n        }\r\n        else if (propertyViewEnum == importing) {\r\n            editPropertiesView = false;\r\n            hidePropertyView();\r\n        }\r\n    }\r\n\r\n    function keepSelectionAndLegend() {\r\n        keepOnlySelection();\r\n    }\r\n\r\n    function showParameters() {\r\n        if (editPropertiesView == false) {\r\n            propertyViewEnum = parameter;\r\n            var parameters = {\r\n                \"metadataTypeIds\": JSON.stringify(metadataTypeIdsSelected),\r\n                \"metadataId\": ");
#nullable restore
#line 477 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         // The parameters form also receives the current metadata id as a bare
                         // number.
                         Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@",
                ""domainIds"": JSON.stringify(domainIdsSelected)
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
                url: """);
#nullable restore
#line 485 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                 // Endpoint for the parameters form loaded into the properties panel.
                 Write(Url.Action("ShowParameters", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // ShowPropertiesViewBtnAction toggles showPropertiesView. It swaps the icon class
            // between iconBtn and iconBtn-info and switches the tooltip text, so the button itself
            // shows the current state.
            WriteLiteral("\",\r\n                data: parameters,\r\n                success: function (data) {\r\n                    $(\'#content-properties\').html(data);\r\n                    editPropertiesView = true;\r\n                    showPropertyView();\r\n                },\r\n                error: function () {\r\n                    console.log(\"error\");\r\n                }\r\n            });\r\n        }\r\n        else if (propertyViewEnum == parameter) {\r\n            editPropertiesView = false;\r\n            hidePropertyView();\r\n        }\r\n    }\r\n\r\n    function ShowPropertiesViewBtnAction() {\r\n        var spanLabelButton = document.getElementById(\'btnPropertiesViewLabel\')\r\n        if (showPropertiesView == false) {\r\n            $(\'#iconPropertiesView\').removeClass(\"iconBtn\")\r\n            $(\'#iconPropertiesView\').addClass(\"iconBtn-info\")\r\n            showPropertiesView = true;\r\n            spanLabelButton.innerText = \'");
#nullable restore
#line 513 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                    // The hide label is escaped for the single-quoted JavaScript
                                    // string it sits in.
                                    Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "hidePropertiesView"))));

#line default
#line hidden
#nullable disable
            // When the view is switched on, the current selection's properties are shown straight
            // away if something is selected.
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
#nullable restore
#line 524 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                 // When the view is switched off, the panel closes only if no edit
                                 // form is open, so an open form is not discarded.
                                 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "showPropertiesView"))));

#line default
#line hidden
#nullable disable
            // A plain save keeps the existing description and does not publish.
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
#nullable restore
#line 534 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                        // The save helper gets the instance id, the current filters and the
                        // caller's flags. The flag before onlyInformation is false here, marking
                        // this as an overwrite rather than a save-as.
                        Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            // Save-as passes true for that flag and then reveals the save and details buttons,
            // since an analysis id now exists.
            WriteLiteral(", metadataTypeIdsSelected, domainIdsSelected, description, publish, false, onlyInformation);\r\n    }\r\n\r\n    function saveAsDiagramAction(description, publish) {\r\n\r\n        exportElementsForSave(");
#nullable restore
#line 538 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                        Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(", metadataTypeIdsSelected, domainIdsSelected, description, publish, true);\r\n        makeSaveBtnVisibleOrNot(true);\r\n        makeDetailsBtnVisible(true);\r\n    }\r\n\r\n    function saveAsDiagram() {\r\n\r\n        var url = \'");
#nullable restore
#line 543 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             // The metadataId query string is appended in JavaScript after the resolved URL.
             Write(Url.Action("ImpactAnalysisInstanceCreate", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("?metadataId=\' + ");
#nullable restore
#line 543 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                              Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            // The form opens in the properties panel using the save-as mode.
            WriteLiteral(@";
        displayPropertyContent(url, saveAsDiagramEnum);
    }

    function loadDiagram() {
        var url = '");
#nullable restore
#line 547 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             // The list of saved analyses is fetched for the same metadata id.
             Write(Url.Action("GetListOfImpactAnalysisForMetadata", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("?metadataId=\' + ");
#nullable restore
#line 547 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                     Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@";
        displayPropertyContent(url, loadDiagramEnum);
    }

    function getDetailsImpactAnalysis() {
        var url = '");
#nullable restore
#line 551 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             // The details request uses actualImpactAnalysisId, which stays 0 until an import sets
             // it.
             Write(Url.Action("ImpactAnalysisInstanceDetails", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // displayPropertyContent opens or closes the panel with the same toggle rule as the
            // other buttons. It clears old content and shows the panel spinner until jQuery .load
            // finishes. saveAsSvg serialises the diagram's SVG element to a string.
            WriteLiteral("?impactAnalysisId=\' + actualImpactAnalysisId;\r\n        displayPropertyContent(url, detailsDiagramEnum);\r\n    }\r\n\r\n    function displayPropertyContent(url, enumValue) {\r\n        if (editPropertiesView == false) {\r\n            propertyViewEnum = enumValue;\r\n            editPropertiesView = true;\r\n            showPropertyView(false);\r\n            var url = url;\r\n            $(\'#content-properties\').html(\"\");\r\n            showSpinnerProperties();\r\n            $(\'#content-properties\').load(url, function () {\r\n                hideSpinnerProperties();\r\n            });\r\n        }\r\n        else if (propertyViewEnum == enumValue) {\r\n            editPropertiesView = false;\r\n            hidePropertyView();\r\n        }\r\n    }\r\n\r\n    function saveAsSvg() {\r\n        var svg = myDiagram.makeSvg();\r\n        var svgstr = new XMLSerializer().serializeToString(svg);\r\n        var labelMetadata = protectedLabel;// \"");
#nullable restore
#line 575 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                          // This value lands after "//" and so is part of a script
                                          // comment. The label actually sent is protectedLabel.
                                          Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Model.MetadataInstanceLabelName)));

#line default
#line hidden
#nullable disable
            // The serialised SVG and the label are posted together. The server's reply supplies
            // the file content and the file name.
            WriteLiteral(@""";
        var parameters = {
            ""svg"": svgstr,
            ""metadataLabel"": labelMetadata
        };
        $.ajax({
            type: ""POST"",
            // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
            url: """);
#nullable restore
#line 583 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             // Endpoint that returns the SVG payload and file name for download.
             Write(Url.Action("GetSvgDiagram", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // The returned content is wrapped in an image/svg+xml blob and handed to
            // CallBackExport. The PDF file name is "diagram_" plus formatDate(false) plus ".pdf".
            // pdfOptions is a var, so the name is hoisted, and its value is assigned when the
            // script runs, before any click. generatePdf throws unless it is given a go.Diagram.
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

        var pageSize = optio");
            // The page size defaults to LETTER and is upper-cased. The layout defaults to
            // portrait, and any value other than portrait or landscape throws.
            WriteLiteral(@"ns.pageSize || ""LETTER"";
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
            // The margin defaults to 36 pt and the padding to the diagram's own padding. The PDF
            // page is sized from the viewport at 80%: a 1000×600 viewport gives size [480, 800],
            // listed height first. blob-stream and pdfkit are loaded through require before the
            // document is built.
            WriteLiteral(@"   }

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
            // Each image tile is the size of the viewport, rendered at 3× by default. The tile
            // grid starts at the diagram's current position and walks the document bounds, with
            // the padding swapped for the chosen value. Tiles with no parts in them are skipped.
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
                    if (options.parts !== undefined) makeOptions.parts = options.parts;
");
            // Render options are copied only when set in options. With a 1000×600 tile at factor
            // 3, the image is 3000×1800 px, and a scale of 1/(3·96/72) = 0.25 places it at 750×450
            // pt. The label is written at (25, 25) in 14 pt. Both loops stop after the first tile
            // that is drawn.
            WriteLiteral(@"                    if (options.background !== undefined) makeOptions.background = options.background;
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
            // The blob is only complete once the stream finishes, so the callback runs on the
            // finish event. defineLabel adds the date in day/month/year form. formatDate pads only
            // the month, so month 3 becomes "03", and the file-name form joins year, month and day
            // without separators.
            WriteLiteral(@"stream.on('finish', function () { action(stream.toBlob('application/pdf')) });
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
            // showPropertyView hides the panel spinner, narrows the graph, collapses the menu and
            // calls the overview and legend helpers with true. It shows the global spinner unless
            // false is passed; callers that run the panel spinner pass false. hidePropertyView
            // resets the mode to none but leaves editPropertiesView for the caller to clear. The
            // diagram update runs inside a transaction after the width change so the diagram picks
            // up its new size.
            WriteLiteral(@") {
            showSpinner();
        }
    }

    function hidePropertyView() {
        changeCSSPropertiesForPropertyView(false)
        $(""#content-properties"").html("""");
        propertyViewEnum = none;
    }

    function changeCSSPropertiesForPropertyView(toDisplay) {
        var graph = document.getElementById(""Graph"");
        var element = document.getElementById(""Properties"");
        if (toDisplay) {
            element.classList.add('impactAnalysisProperties')
            graph.style.width = ""65%"";
        }
        else {
            element.classList.remove('impactAnalysisProperties')
            graph.style.width = ""100%"";
        }

        myDiagram.startTransaction(""refresh"");
        myDiagram.requestUpdate();
        myDiagram.commitTransaction(""refresh"");
    }

    function closePropertiesView() {
        var btnDiv = document.getElementById('buttonsActionDiv');
        if (btnDiv != null && btnDiv != undefined) {
            btnDiv.style.justifyContent = ");
            // closePropertiesView clears the edit flag and the pending group association values.
            // Properties are shown only when the view is on and no edit form is open. The legend
            // node, group nodes and limit-child group nodes are skipped.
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
                if (selected.key != ""Legend"" && !selected.data.isGroup && !selected.data.isLimitChildGroup) {
                    showPropertyView(false);
                    var url = '");
#nullable restore
#line 773 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         // Node keys carry a one-character prefix that substring(1) removes. For
                         // example, "M42" requests id 42, which mirrors the "M" + id key built in
                         // refreshPropertiesForElement.
                         Write(Url.Action("MetadataInstanceAction", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // The extra query flag asks for the form in its impact-analysis edit variant. The
            // panel is cleared and its spinner shown before loading.
            WriteLiteral(@"?id=' + selected.data.key.substring(1) + '&forEditFromImpactAnalysis=true'; //defineUrlWithParameter(selected.data.Url);
                    $('#content-properties').html("""");
                    showSpinnerProperties();

                    
                    loadPropertiesFromUrl(url);
                }
            }
            else if (selected instanceof go.Link) {
                if (selected.data.key != 0) {
                    showPropertyView(false);
                    var url = '");
#nullable restore
#line 782 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         // Links with key 0 are skipped. Other link keys are sent as the
                         // association instance id.
                         Write(Url.Action("AssociationInstanceAction", "AssociationImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // The response is inserted only if the view is still on, no edit form was opened
            // meanwhile, and the content type is HTML. The panel spinner is hidden on success and
            // on error alike.
            WriteLiteral(@"?associationInstanceId=' + selected.data.key;
                    removeDuplicateReferenceDataPopin();
                    $('#content-properties').html("""");
                    showSpinnerProperties();

                    loadPropertiesFromUrl(url);
                    
                }
            }
        }
    }

    function loadPropertiesFromUrl(urlAction){
        $.ajax({
                url: urlAction,
                type: 'GET',
                success: function (data, status, jqXHR) {
                    if (showPropertiesView == true && editPropertiesView == false){
                        if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                            $('#content-properties').html(data);
                        }
                    }
                    hideSpinnerProperties();
                },
                error: function (e) {
                    console.log(e)
                    hideSpinnerProperties();
");
            // refreshPropertiesForElement reloads the panel for a node (key "M" + id) or a link,
            // or closes the panel when the view is off. CallBackExport takes the msSaveBlob path
            // and returns when that exists. Otherwise it clicks a hidden anchor on the next
            // animation frame, revokes the object URL, and removes the anchor 300 ms later.
            // GetParamsForMetadataType sends the first filter value as "text", or "" when absent.
            WriteLiteral(@"                }

            });
    }

    function refreshPropertiesForElement(id, forNode) {
        if (showPropertiesView == true && editPropertiesView == false) {
            if (forNode) { 
                var key = ""M"" + id;
                var node = myDiagram.findNodeForKey(key);
                editPropertiesView = false;
                displayPropertiesElement(node);
            }
            else {

                removeDuplicateReferenceDataPopin();
                var link = findLinkFromKey(id);
                editPropertiesView = false;
                displayPropertiesElement(link);
            }
        }
        else {
            closePropertiesView();
            removeDuplicateReferenceDataPopin();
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

    function displayErrorMessage(messageError) {

        $(""#impactAnalysisButtons"").hide();
        $(""#Graph"").hide();
        $(""#Properties"").hide();
        $(""#errorMessage"").show();
        $(""#errorMessageContent"").text(messageError);
    }

    function importDiagram(impactAnalysisIdSelected) {

        editPropertiesView = false;

        showSpinner();

        var parameters = {
            impactAnalysisId: impactAnalysisIdSelected
        };

        $.ajax({
            url: '");
#nullable restore
#line 895 "C:\Tree\META_MODELS_DEV\FRONT\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             // Endpoint that returns a saved analysis: its nodes, groups, links, filters, canSave
             // and the counts of missing items.
             Write(Url.Action("GetImpactAnalysisInstance", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // The response is round-tripped through stringify and parse. A non-empty messageError
            // shows the error view. Otherwise nodeImportToTagAsRefDataArray is reset before the
            // import loops fill it.
            WriteLiteral(@"',
            type: 'POST',
            data: parameters,
            success: function (dataRes) {
                var dataStringified = JSON.stringify(dataRes);
                var jsonParse = jQuery.parseJSON(dataStringified);

                var messageError = jsonParse.messageError;

                if (messageError != undefined && messageError != null && messageError != """") {
                    displayErrorMessage(messageError);
                }
                else {

                    nodeImportToTagAsRefDataArray = [];

                    var nodes = jsonParse.nodes;

                    var originNodes = jsonParse.originNodes;

                    var nodeGroups = jsonParse.nodeGroups;

                    var nodeLimitChildGroups = jsonParse.nodeLimitChildGroups;

                    var cptNoAccessMetadata = jsonParse.noAccessMetadataCount;
                    var cptMetadataDeleted = jsonParse.metadataDeletedCount;
                    va");
            // The old graph is cleared first. Links, then groups, then limit-child groups are
            // imported before the standard nodes.
            WriteLiteral(@"r cptAssociationDeleted = jsonParse.associationDeletedCount;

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
                        importGroupNodeFromDiagramLoaded(nodeGroups[itemGroup]);
                    }

                    //Import limit Child group node
                    for (let itemLimitChildGroup = 0; itemLimitChildGroup < nodeLimitChildGroups.length; itemLimitChildGroup++) {
                        importLimitGhildGroupFromDiagramLoa");
            // A standard node is imported only when an origin node whose Key equals its Id exists;
            // others are silently dropped. Nodes gathered during import are then marked as
            // reference data. Expand state and the saved filters are applied last.
            WriteLiteral(@"ded(nodeLimitChildGroups[itemLimitChildGroup]);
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
                        makeNodeAsReferenceData(nodeImportToTagAsRefDataArray[itemNode], true);
                    }

                    UpdateExpandPossibilityForEachNode();

                    //Apply parameters
                    ApplyParameters(domainIds, metadataTypeIds);

                    ");
            // canSave decides whether the save entry appears. Setting actualImpactAnalysisId
            // points the details button at this analysis. Each non-zero count adds one info
            // message: for example, 2 inaccessible and 0 deleted gives a single message ending ":
            // 2".
            WriteLiteral(@"makeSaveBtnVisibleOrNot(canSave);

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

                        }
                        if (cptMetadataDeleted > 0) {
                            messages.push({
                                NameEntity: """",
                                Message: `${impactAnalysisLabel.GetMetadataDeletedAfterLoadNotification} : ${cptMetadataDeleted}`,");
            // A failed load shows the notification registered under saveDiagramError.
            // findNodeOriginWithSameId returns the first origin whose Key matches, or null when
            // none does.
            WriteLiteral(@"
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


                manageNotificationForImpactAnalysis(""saveDiagramError"");

                hideSpinner();
            }

        });
    }

    function findNodeOriginWithSameId(originNodes, node) {
        for (let itemData = 0; itemData < originNodes.length; itemData++) {
            if (originNodes[itemData].Key == node.Id) {
                return originNodes[itemData]");
            // Visibility is controlled through the hidden attribute, so CSS display rules on these
            // elements are left untouched.
            WriteLiteral(@";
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
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view activator before rendering. It supplies the translated heading and
        /// page-title labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used for every Url.Action call, so the endpoint URLs written into the script carry area
        /// routing.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Serialises the type and domain id lists into JavaScript array literals.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on the page model. It provides the Translation helpers and PartialAsync used for
        /// the popins and button labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
