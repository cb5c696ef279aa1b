#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis_IndexGoJS), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/IndexGoJS.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #nullable restore
    #line 1 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Framework;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 2 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 3 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 4 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 5 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 6 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 7 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 8 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 9 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 10 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 11 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 12 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 13 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 14 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 15 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Export;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 16 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 17 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 18 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 19 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 20 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 22 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 23 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 24 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 25 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 26 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 27 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 30 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Security;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 31 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 32 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 33 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 34 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 35 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 36 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 37 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 38 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 39 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 40 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 42 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 43 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 44 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 56 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Linq;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 57 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.ImpactAnalysis;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 58 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 4 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/IndexGoJS.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis_IndexGoJS : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/lib/gojs/assets/require.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            Write(await Html.PartialAsync("Popins/_SummaryPopin"));
            WriteLiteral("\r\n\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "99ad1ce0966da76b300e6bb77625fb675881d08b21f7c48c91d3cbf20db0d6fc6591", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n<style>\r\n    .k-diagram {\r\n        height: 800px;\r\n    }\r\n\r\n    .km-scroll-wrapper {\r\n        height: 100% !important;\r\n    }\r\n\r\n    .k-layer svg {\r\n        height: 800px !important;\r\n    }\r\n\r\n    .k-layer {\r\n        max-width: 100% !important;\r\n        width: 100% !important;\r\n    }\r\n\r\n    #Properties {\r\n        float: right;\r\n        height: 100%;\r\n        overflow: hidden;\r\n        box-shadow : -10px 0px 10px rgba(0, 0, 0, 0.1);\r\n        background-color:inherit;\r\n        position: relative;\r\n        z-index: 100;\r\n    }\r\n\r\n    #spinner-properties {\r\n        margin: 50%;\r\n    }\r\n\r\n    .gsfFeedback {\r\n        border-color: #dbab6a;\r\n        opacity: 1%;\r\n        margin-bottom: 3px;\r\n    }\r\n\r\n\r\n    .area-size {\r\n        width: 100%;\r\n        height: 85%;\r\n    }\r\n\r\n</style>\r\n\r\n");
            #nullable restore
            #line 1 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
   
    ViewBag.Title = HtmlHelpersExtensions.TranslationString(Html, "UI.AdvancedModule.ImpactAnalysis", "title");
    Layout = "_LayoutAuthenticated";
    ViewBag.ActiveMenuPath = Model.MenuKey;
    if (Model.PortalBreadcrumb != null)
    {
        ViewBag.ActiveMenuBreadcrumb = Model.PortalBreadcrumb;
    }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"<div class=""page-content-container h-100"">
    <div class=""row d-flex justify-content-center page-content-row"">
        <div class=""col-11 d-flex flex-row px-0 justify-content-center "">
            <div class=""row mx-0 col-12 px-0"" style=""padding-top:15px;"">
                <div class=""col-metadata-label-header-impact-analsysis text-left px-0"" id=""impact-analysis-metadata-title"">
                    <h1 class=""pt-2 cut-text kendo-label-tooltip d-flex align-items-center""
                        data-tooltip=""");
            #nullable restore
            #line 17 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                Write(Model.MetadataInstanceLabelName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" style=\"width:fit-content;\">\r\n                        <i class=\"iconXLg far fa-diagram-project mr-3\"></i>\r\n                        ");
            #nullable restore
            #line 19 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                   Write(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "title"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : ");
            #nullable restore
            #line 19 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                  Write(Model.MetadataInstanceLabelName);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </h1>
                </div>
                <div class=""buttons-action col-buttons-header-impact-analsysis pr-0 mt-1"" id=""impact-analysis-buttons"">


                    <div id=""save-impact-analysis-btn"" class=""wrapperBtn"">
                        <div class=""icon-btn-light icon-green kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
            #line 25 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                            Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                            <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-save iconLg \"></i></span>\r\n                        </div>\r\n                        <ul class=\"dropdown-contextual-menu border-distinct-item dropdown dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n                            <li id=\"btn-save-analysis\"");
            BeginWriteAttribute("class", " class=\"", 3560, "\"", 3568, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <i class=\"far fa-floppy-disk\"></i>\r\n                                <span>\r\n                                    ");
            #nullable restore
            #line 30 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </li>
                            <li id=""btn-save-as-analysis""");
            BeginWriteAttribute("class", " class=\"", 3951, "\"", 3959, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <i class=\"far fa-floppy-disks\"></i>\r\n                                <span>\r\n                                    ");
            #nullable restore
            #line 34 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </li>
                        </ul>
                    </div>

                    <div id=""more-actions-btn-impact-analysis"" class=""wrapperBtn"">
                        <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
            #line 42 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                  Write(Html.Translation("Generic.Labels", "moreActionsBtnLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""" data-toggle=""dropdown"" aria-haspopup=""true"" aria-expanded=""false"">
                            <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-ellipsis iconLg ""></i></span>
                        </div>
                        <ul class=""dropdown-contextual-menu item-shadow border-distinct-item dropdown dropdown-menu dropdown-menu-right"" aria-labelledby=""dropdownMenuButton"" x-placement=""bottom-start"" style=""position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;"">
                            <li id=""btn-info-analysis"" hidden=""hidden"">
                                <i class=""far fa-circle-info""></i>
                                <span>
                                    ");
            #nullable restore
            #line 46 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "detailsImpactAnalysis"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </li>
                            <li id=""btn-load-analysis"">
                                <i class=""far fa-folder-open ""></i>
                                <span>
                                    ");
            #nullable restore
            #line 51 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "loadImpactAnalysis"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </li>
                            <li ><hr class=""dropdown-divider""></li>
                            <li id=""export-submenu"" class=""dropdown-submenu-item "">
                                <i class=""far fa-upload""></i>
                                <span>
                                    ");
            #nullable restore
            #line 57 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("Generic.Labels", "export"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                                <i class=""d-flex justify-content-end fas fa-angle-right fas fa-angle-right ""></i>
                                <ul class=""dropdown-menu item-shadow submenu-item border-distinct-item"" data-popper-placement=""left-start"">
                                    <li id=""btn-save-pdf"">
                                        <i class=""far fa-file-pdf ""></i>
                                        <span>");
            #nullable restore
            #line 62 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsPdf"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                    </li>
                                    <li id=""btn-save-svg"">
                                        <i class=""far fa-image ""></i>
                                        <span>");
            #nullable restore
            #line 65 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsSvg"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    </li>\r\n                                    <li id=\"btnSaveExcel\"");
            BeginWriteAttribute("onclick", " onclick=\"", 7350, "\"", 7423, 3);
            WriteAttributeValue("", 7360, "exportPopinDisplayAction(\'", 7360, 26, true);
#nullable restore
#line 67 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
WriteAttributeValue("", 7386, "MetadataList", 7386, 35, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7421, "\')", 7421, 2, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <i class=\"far fa-file-excel \"></i>\r\n                                        <span>");
            #nullable restore
            #line 69 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "saveAsExcel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    </li>\r\n                                </ul>\r\n                                ");
            #nullable restore
            #line 72 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                            Write(await Html.PartialAsync("~/Areas/Common/Views/Export/_PopInContainer.cshtml", new ExportPopinViewModel() { DisplayExportButton = false, ExportContextKey = "ImpactAnalysis", OriginEntityId = Model.MetadataInstanceId }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                            </li>
                            <li ><hr class=""dropdown-divider""></li>
                            <li id=""btn-parameters"">
                                <i class=""far fa-cog ""></i>
                                <span>
                                    ");
            #nullable restore
            #line 77 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                               Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "parameters"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </li>
                        </ul>
                    </div>

                    <a");
            BeginWriteAttribute("href", " href=\"", 8569, "\"", 8670, 1);
#nullable restore
#line 83 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
WriteAttributeValue("", 8576, Url.Action("GoBack", "Navigation", new { area = "" }), 8576, 94, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn\">\r\n                        <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
            #nullable restore
            #line 84 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                  Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                            <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-times iconLg""></i></span>
                        </div>
                    </a>
                </div>
            </div>
        </div>
    </div>
    <div id=""container"" class=""w-100 flex-fill"">
        <div id=""errorMessage"" class=""d-flex align-items-center text-center area-size"" style=""display:none !important"">
            <h1 id=""errorMessageContent"" style=""width:100%;opacity:50%;""></h1>
        </div>
        <div id=""Graph"" style=""height:100%; float:left; width:100%;"">
            <div class=""tool-graph-buttons item-shadow p-1 border-distinct-item row mr-0"">
                <div class=""col-12 p-0 clickable-element kendo-picture-tooltip"" data-tooltip=""");
            #nullable restore
            #line 97 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                               Write(Html.Translation("UI.Administration.SecurityOverview", "map"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                    <i id=""btn-overview"" class=""p-1 fas fa-map "" ></i>
                </div>
                <div class=""col-12 p-0  clickable-element kendo-picture-tooltip"" data-tooltip=""");
            #nullable restore
            #line 99 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                          Write(Html.Translation("UI.Administration.SecurityOverview", "key"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                    <i id=""btn-legend"" class=""p-1 fas fa-info""></i>
                </div>
                <div class=""col-12 p-0  clickable-element kendo-picture-tooltip"" data-tooltip=""");
            #nullable restore
            #line 101 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                          Write(Html.Translation("UI.Administration.SecurityOverview", "btnTrim"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                    <i id=""btn-take-select"" class=""p-1 fas fa-expand""></i>
                </div>
                <div class=""col-12 p-0 clickable-element"">
                    <i id=""btn-zoom-out"" class=""fas fa-minus ""></i>
                </div>
                <div class=""col-12 p-0 clickable-element"">
                    <i id=""btn-zoom-in"" class=""fas fa-plus ""></i>
                </div>
                <div class=""col-12 p-0 "">
                    <span id=""percent-zoom"" class=""pl-1"">100%</span>
                </div>
            </div>
            <div id=""overview"" class=""overview-hidden item-shadow border-distinct-item"">
            </div>
            <div id=""myDiagramDiv"" style=""height:100%; width:100%; position:relative""></div>
            <ul id=""context-menu-diagram"" class=""menu item-shadow custom-context-menu-diagram border-distinct-item"">
                <li id=""add-node"" class=""menu-item"" onpointerdown=""addNodeBtnAction()""><i class=""fas fa-plus-circle""></i>");
            #nullable restore
            #line 113 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                              Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "addNode"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"import-metadata\" class=\"menu-item\" onpointerdown=\"importMetadataExistBtnAction()\"><i class=\"fas fa-download\"></i>");
            #nullable restore
            #line 114 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                  Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "importMetadata"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"annotate\" class=\"menu-item\" onpointerdown=\"addSimpleAnnotation()\"><i class=\"fas fa-note-sticky\"></i>");
            #nullable restore
            #line 115 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                         Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "addAnnotationContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"create-group\" class=\"menu-item\" onpointerdown=\"createLogicalGroupContextMenuAction()\"><i class=\"fas fa-object-group\"></i>");
            #nullable restore
            #line 116 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                      Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "createLogicalGroupContextMenuLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"add-to-group\" class=\"menu-item\" onpointerdown=\"addNodeToLogicalGroupContextMenuAction()\"><i class=\"fas fa-object-group\"></i>");
            #nullable restore
            #line 117 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                     Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "addToGroupContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"regroup\" class=\"menu-item\" onpointerdown=\"regroupContextMenuAction()\"><i class=\"fas fa-object-group\"></i>");
            #nullable restore
            #line 118 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "regroupContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"exclude-group\" class=\"menu-item\" onpointerdown=\"excludeSelectedNodeFromLogicalGroup()\"><i class=\"fas fa-object-ungroup\"></i>");
            #nullable restore
            #line 119 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                 Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "excludeNodesFromGroupContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"ungroup\" class=\"menu-item\" onpointerdown=\"ungroup()\"><i class=\"fas fa-trash\"></i>");
            #nullable restore
            #line 120 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "ungroupContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"group-appearance\" class=\"menu-item\" onpointerdown=\"openAppearanceLogicalGroupChangePopIn()\"><i class=\"fas fa-palette\"></i>");
            #nullable restore
            #line 121 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                   Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "editAppearanceContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n                <li id=\"annotation-appearance\" class=\"menu-item\" onpointerdown=\"openAppearanceAnnotationChangePopIn()\"><i class=\"fas fa-palette\"></i>");
            #nullable restore
            #line 122 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                                          Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "editAppearanceContextMenuLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</li>
            </ul>
            <div></div>
        </div>
        <div id=""Properties"" style=""height:100%; width:0%;"">
            <div id=""spinner-properties"">
                <div class=""metaIcon2"">
                    <div class=""square1""></div>
                    <div class=""square2""></div>
                    <div class=""square3""></div>
                </div>
            </div>
            <div id=""content-properties"" class=""h-100""></div>
        </div>
        ");
            #nullable restore
            #line 135 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
            Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml", PopInNodeAppearanceContextEnum.LogicalGroup));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
            #nullable restore
            #line 136 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
            Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml", PopInNodeAppearanceContextEnum.Annotation));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n</div>\r\n<script charset=\"utf-8\">\r\n\r\n    require.config({\r\n        baseUrl: \"/lib/gojs/assets\",\r\n        waitSeconds: 7\r\n    });\r\n\r\n\r\n        $(\'.dropdown-menu\').on(\'hidden.bs.dropdown\', function(e) {\r\n        alert(\"Close\");\r\n    })\r\n\r\n    //Enum property view\r\n\r\n    const none = 0;\r\n    const creation = 1;\r\n    const importing = 2;\r\n    const parameter = 3;\r\n    const saveAsDiagramEnum = 4;\r\n    const loadDiagramEnum = 5;\r\n    const detailsDiagramEnum = 6;\r\n\r\n    propertyViewEnum = none;\r\n\r\n    function hideSpinnerProperties() {\r\n        $(\'#spinner-properties\').hide();\r\n    }\r\n\r\n    function showSpinnerProperties() {\r\n        $(\'#spinner-properties\').show();\r\n    }\r\n\r\n    $(document).ready(function () {\r\n\r\n\r\n        $(\".cut-text\").tooltip({ html: true });\r\n        actualImpactAnalysisId = 0;\r\n        published = false;\r\n\r\n        protectedLabel = \" ");
            #nullable restore
            #line 172 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                      Write(Html.Raw(global::System.Web.HttpUtility.JavaScriptStringEncode(Model.MetadataInstanceLabelName)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        var serializedMetadataTypeIdsCanCreate = ");
            #nullable restore
            #line 174 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                            Write(Json.Serialize(Model.MetadataTypeIdsCanCreate));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        metadataTypeIdsCanCreate = serializedMetadataTypeIdsCanCreate;\r\n\r\n        var serializedMetadataTypeIds = ");
            #nullable restore
            #line 177 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                       Write(Json.Serialize(Model.MetadataTypeIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n        metadataTypeIdsSelected = serializedMetadataTypeIds;\r\n\r\n        var serializedDomainsIds = ");
            #nullable restore
            #line 181 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                  Write(Json.Serialize(Model.DomainsIdsFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        domainIdsSelected = serializedDomainsIds;\r\n\r\n        linkLabelDisplayModeSelected = \'");
            #nullable restore
            #line 184 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                   Write(CalreVik.Framework.ImpactAnalysis.LinkLabelDisplayModeImpactAnalysisEnum.NameInstance);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n\r\n        if (\'");
            #nullable restore
            #line 186 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
          Write(Model.ImpactAnalysisId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"' != '') {

            nodesIdToCreate = [];
            // Init the graph
            createGraph(null, ");
            #nullable restore
            #line 189 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                          Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
            #nullable restore
            #line 189 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                             Write(Model.DeploymentOnClick);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
            #nullable restore
            #line 189 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                          Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            WriteLiteral(");\r\n\r\n            importDiagram(");
            #nullable restore
            #line 191 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                      Write(Model.ImpactAnalysisId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@");
        }
        else {


            var parameters = {
                ""metadataId"": ");
            #nullable restore
            #line 196 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@",
                ""metadataTypeIds"": JSON.stringify(serializedMetadataTypeIds),
                ""deepness"": ");
            #nullable restore
            #line 198 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(" -1,\r\n                \"limitChildren\": ");
            #nullable restore
            #line 199 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                            Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    };

            makeSaveBtnVisibleOrNot(false);

            showSpinner();
            $.ajax({
                cache: false,
                type: ""POST"",
                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
                url: """);
            #nullable restore
            #line 207 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("GetNodesAndLinksDataGoJS", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                data: parameters,
                dataType: ""json"",
                success: function (data) {
                    var dataStringified = JSON.stringify(data);
                    var jsonParse = jQuery.parseJSON(dataStringified);
                    var messageError = jsonParse.messageError;

                    if (messageError != undefined && messageError != null && messageError != """") {
                        displayErrorMessage(messageError);
                    }
                    else {

                        // Retrieves the node definition part
                        jsonDataSource = jsonParse.nodes;

                        legendDataItem = jsonDataSource.filter(function (data) {
                            return data.Id == ""Legend"";
                        }).shift();

                        // Retrieves the link definition part
                        jsonConnectionDataSource = jsonParse.links;

                        //Array of id node to create for define if node is collapsed
                       ");
            WriteLiteral(@" nodesIdToCreate = [];
                        for (var i = 0; i < jsonDataSource.length; i++) {
                            nodesIdToCreate.push(jsonDataSource[i].Id);
                        }

                        // Init the graph
                        createGraph(jsonDataSource[0], ");
            #nullable restore
            #line 242 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                  Write(Model.DefaultDeployment);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
            #nullable restore
            #line 242 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                     Write(Model.DeploymentOnClick);

#line default
#line hidden
#nullable disable
            WriteLiteral(", ");
            #nullable restore
            #line 242 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                  Write(Model.LimitChildren);

#line default
#line hidden
#nullable disable
            WriteLiteral(@");

                        var arrParentChildAssociationRegroup = [];

                        for (let itemLink = 0; itemLink < jsonConnectionDataSource.length; itemLink++) {

                            manageLinkFromNavigation(jsonConnectionDataSource[itemLink], arrParentChildAssociationRegroup);
                        }

                        //var model = new go.GraphLinksModel();
                        for (let itemData = 1; itemData < jsonDataSource.length; itemData++) {
                            
                            addNodeToDiagram(jsonDataSource[itemData], false, arrParentChildAssociationRegroup);
                        }

                        refreshNodesProperties();


                    }
                    hideSpinner();

                },
                error: function () {
                    hideSpinner();
                    loadNotification(
                        [
                            {
                                NameE");
            WriteLiteral(@"ntity: """",
                                Message: impactAnalysisLabel.GetRetryActionMessage,
                                Type: ""error""
                            }
                        ]
                    );
                }
            });
        }
        // This event allows you to select a part of the graph.
        document.getElementById(""btn-take-select"").addEventListener(""click"", keepSelectionAndLegend);

        document.getElementById(""btn-zoom-out"").addEventListener(""click"", zoomOutDiagram);
        document.getElementById(""btn-zoom-in"").addEventListener(""click"", zoomInDiagram);

        // This button allow the user to display or mask legend
        document.getElementById(""btn-legend"").addEventListener(""click"", maskOrDisplayLegend);
        // This button allow the user to save the current diagram
        document.getElementById(""btn-save-analysis"").addEventListener(""click"", saveDiagram);
        // This button allow the us");
            WriteLiteral(@"er to save as... the current diagram
        document.getElementById(""btn-save-as-analysis"").addEventListener(""click"", saveAsDiagram);
        // This button allow the user to load the current diagram
        document.getElementById(""btn-load-analysis"").addEventListener(""click"", loadDiagram);
        // This button allow the user to load the current diagram
        document.getElementById(""btn-info-analysis"").addEventListener(""click"", getDetailsImpactAnalysis);
        // This event allows you to save the graph in the box in PDF format
        document.getElementById(""btn-save-svg"").addEventListener(""click"", saveAsSvg);
        document.getElementById(""btn-save-pdf"").addEventListener(""click"", saveAsPdf);
        // This event allows you to change parameter.
        document.getElementById(""btn-parameters"").addEventListener(""click"", showParameters);
        //// This event allows you to display or hide overview.
        document.getElementById(""btn-overview"").addEventListener(""click"", setOverviewDisplay);
    });


    functio");
            WriteLiteral("n applyChange(contextPopin) {\r\n        if (contextPopin == \"");
            #nullable restore
            #line 319 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                          Write(PopInNodeAppearanceContextEnum.LogicalGroup);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""") {
            changeAppearanceForLogicalGroup();
        }
        else {
            changeAppearanceForAnnotation();
        }

        closeAppearanceChangePopIn();
    }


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
            #line 335 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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


    function enableToDisplayButton() {
        for (var i = 0; i < metadataTypeIdsSelected.length; i++) {
            var metadataTypeId = metadataTypeIdsSelected[i];
            if (metadataTypeIdsCanCreate.indexOf(metadataTypeId) >= 0) {
                return true;
            }
        }
        return false;
    }

    function importMetadataExistBtnAction() {
        if (editPropertiesView == false) {
            propertyViewEnum = importing;
            var parameters = {
");
            WriteLiteral(@"                ""metadataTypeIds"": JSON.stringify(metadataTypeIdsSelected),
                ""domainIds"": JSON.stringify(domainIdsSelected)
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                url: """);
            #nullable restore
            #line 369 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("MetadataInstanceImport", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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


    function zoomOutDiagram(){
        var scaleValue = parseFloat(myDiagram.scale).toFixed(2)
        if(scaleValue > 0.1){
            myDiagram.scale -= 0.1;
            managePercentZoom();
        }

        window.getSelection().removeAllRanges();
    }

    function zoomInDiagram(){
        myDiagram.scale += 0.1;
        managePercentZoom();

        window.getSelection().removeAllRanges();
    }

    function managePercentZoom(){
        var percent = myDiagram.scale * 100;
        var scaleValue = parseInt(percent);
        $('#percent-");
            WriteLiteral("zoom\').text(scaleValue + \'%\');\r\n    }\r\n\r\n    function showParameters() {\r\n        if (editPropertiesView == false) {\r\n            propertyViewEnum = parameter;\r\n            var parameters = {\r\n                \"metadataTypeIds\": JSON.stringify(metadataTypeIdsSelected),\r\n                \"metadataId\": ");
            #nullable restore
            #line 432 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                           Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@",
                ""domainIds"": JSON.stringify(domainIdsSelected),
                ""linkLabelDisplayMode"": linkLabelDisplayModeSelected
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                // Loading the file Technical/Data/GraphSamples/TelerikGraphData.
                url: """);
            #nullable restore
            #line 440 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                  Write(Url.Action("ShowParameters", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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
        if (showPropertiesView == false) {
            showPropertiesView = true;

            var selected = myDiagram.selection.first();
            if (selected !== null) {
                displayPropertiesElement(selected);
            }
        }
        else {
            showPropertiesView = false;
            if (editPropertiesView == false) {
                hidePropertyView();
     ");
            WriteLiteral("       }\r\n        }\r\n    }\r\n\r\n    function saveDiagram() {\r\n        //The save of content no change description and publish of instance\r\n        saveDiagramAction(\"\", false, false);\r\n    }\r\n\r\n    function saveDiagramAction(description, publish, onlyInformation) {\r\n        exportElementsForSave(");
            #nullable restore
            #line 478 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(", metadataTypeIdsSelected, domainIdsSelected, linkLabelDisplayModeSelected, description, publish, false, onlyInformation);\r\n    }\r\n\r\n    function saveAsDiagramAction(description, publish) {\r\n\r\n        exportElementsForSave(");
            #nullable restore
            #line 482 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                         Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(", metadataTypeIdsSelected, domainIdsSelected, linkLabelDisplayModeSelected, description, publish, true);\r\n        makeSaveBtnVisibleOrNot(true);\r\n        makeDetailsBtnVisible(true);\r\n    }\r\n\r\n    function saveAsDiagram() {\r\n\r\n        var url = \'");
            #nullable restore
            #line 488 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             Write(Url.Action("ImpactAnalysisInstanceCreate", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("?metadataId=\' + ");
            #nullable restore
            #line 488 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                 Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@";
        displayPropertyContent(url, saveAsDiagramEnum);
    }

    function loadDiagram() {
        var url = '");
            #nullable restore
            #line 492 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             Write(Url.Action("GetListOfImpactAnalysisForMetadata", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("?metadataId=\' + ");
            #nullable restore
            #line 492 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                                                                                                                                   Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" + \'&fromImpactAnalysis=True\';\r\n        displayPropertyContent(url, loadDiagramEnum);\r\n    }\r\n\r\n    function getDetailsImpactAnalysis() {\r\n        var url = \'");
            #nullable restore
            #line 496 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
             Write(Url.Action("ImpactAnalysisInstanceDetails", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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
            #nullable restore
            #line 521 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                                            Write(Html.Raw(global::System.Web.HttpUtility.JavaScriptStringEncode(Model.MetadataInstanceLabelName)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var parameters = {\r\n            \"svg\": svgstr,\r\n            \"metadataLabel\": labelMetadata\r\n        };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            // Loading the file Technical/Data/GraphSamples/TelerikGraphData.\r\n            url: \"");
            #nullable restore
            #line 527 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
              Write(Url.Action("GetSvgDiagram", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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
            showSpinner();
        // Ensure that the requirejs library is loaded
        initRequire(pdfOptions);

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

    function initRequire (options) {
        try {
            require([""blob-stream"", ""pdfkit""], function (blobStream, PDFDocument) {
                va");
            WriteLiteral(@"r doc = new PDFDocument(options);
                var stream = doc.pipe(blobStream());
                doc.end();
                stream.on('finish', function () {

                });
            });
        }
        catch (e) {
        }
    };

    function generatePdf(action, diagram, options) {
        if (!(diagram instanceof go.Diagram)) throw new Error(""no Diagram provided when calling generatePdf"");
        if (!options) options = {};

        var pageSize = options.pageSize || ""LETTER"";
        pageSize = pageSize.toUpperCase();
        //if (pageSize !== ""LETTER"" && pageSize !== ""A4"") throw new Error(""unknown page size: "" + pageSize);
        // LETTER: 612x792 pt == 816x1056 CSS units
        // A4: 595.28x841.89 pt == 793.71x1122.52 CSS units

        var diagramBounds = myDiagram.viewportBounds;

        var pageWidth = (diagramBounds.width) * 96 / 72;
        var pageHeight = (diagramBounds.height) * 96 / 72;

        //var pageWidth = (pageSize === ""LETTER"" ? 612 : 595.28) * 96 / 72;  // convert from pt to CSS units
        //var pageHeight = (pageSize === ""LETTER"" ? 792 : 841.89) * 96 /");
            WriteLiteral(@" 72;

        var layout = options.layout || ""portrait"";
        layout = layout.toLowerCase();
        if (layout !== ""portrait"" && layout !== ""landscape"") throw new Error(""unknown layout: "" + layout);
        if (layout === ""landscape"") {
            var temp = pageWidth;
            pageWidth = pageHeight;
            pageHeight = temp;
        }

        var margin = options.margin !== undefined ? options.margin : 36;  // pt: 0.5 inch margin on each side
        var padding = options.padding !== undefined ? options.padding : diagram.padding;  // CSS units



        var pageOptions = {
            size: [diagramBounds.height * 0.8, diagramBounds.width * 0.8],
            margin: margin,  // pt
            layout: layout
        };

        require([""blob-stream"", ""pdfkit""], function (blobStream, PDFDocument) {
            var doc = new PDFDocument(pageOptions);
            var stream = doc.pipe(blobStream());

            var imgWidth = diagramBounds.width;//options.imgWidth !== undefined ? options.imgWidth : (pageWidth - margin / 72 * 96 * 2);  // CSS units
            var imgHeigh");
            WriteLiteral(@"t = diagramBounds.height;//options.imgHeight !== undefined ? options.imgHeight : (pageHeight - margin / 72 * 96 * 2);  // CSS units
            var imgResolutionFactor = options.imgResolutionFactor !== undefined ? options.imgResolutionFactor : 3;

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

               ");
            WriteLiteral(@"     //if (i > 0 || j > 0) doc.addPage(pageOptions);

                    var makeOptions = {};
                    if (options.parts !== undefined) makeOptions.parts = options.parts;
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
        ");
            WriteLiteral(@"            doc.image(imgdata, { scale: 1 / (imgResolutionFactor * 96 / 72) });
                    break;
                }
                break;
            }

            doc.end();
            stream.on('finish', function () { action(stream.toBlob('application/pdf')) });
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
        setO");
            WriteLiteral(@"verviewDisplay(true);
        maskOrDisplayLegend(true);
        myDiagram.requestUpdate();
        if (showSpinnerGen == undefined || showSpinnerGen == null || showSpinnerGen == true) {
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
        $(""#Properties"").toggleClass(""impact-analysis-properties-show"", toDisplay);
        if (toDisplay) {
            graph.style.width = ""65%"";
        }
        else {
            graph.style.width = ""100%"";
        }

        myDiagram.startTransaction(""refresh"");
        myDiagram.requestUpdate();
        myDiagram.commitTransaction(""refresh"");
    }

    function closePropertiesView() {
        var btnDiv = document.getElementById('buttonsActionDiv');
        if (btnDiv != null && btnDiv != undefined) {
            btnDiv.style.justifyContent = ""normal"";
        }
        editPropertiesView = false;
        hidePropertyView();
        associationFromGroupAction = """";
        associationToGroupAction = """";

    }

    function displayPropertiesElement(selected) {

        if (showPropertiesView == true && editPropertiesView == false) {
            if (selected instanceof go.Node) {
                if (selected.key != ""Legend"" && !selected.data.isGroup && !selected.data.isLimitChildGroup && !selected.data.isAnnotation && !selected.data.isLogicalGroup) {
                    showPropertyView(false);
            ");
            WriteLiteral("        var url = \'");
            #nullable restore
            #line 740 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                    Write(Url.Action("MetadataInstanceAction", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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
            #line 750 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
                          Write(Url.Action("AssociationInstanceAction", "AssociationImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"?associationInstanceId=' + selected.data.key;
                    removeDuplicateReferenceDataPopin();
                    $('#content-properties').html("""");
                    showSpinnerProperties();

                    loadPropertiesFromUrl(url);

                }
            }
        }
    }

    function loadPropertiesFromUrl(urlAction) {
        $.ajax({
            url: urlAction,
            type: 'GET',
            success: function (data, status, jqXHR) {
                if (showPropertiesView == true && editPropertiesView == false) {
                    if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                        $('#content-properties').html(data);
                    }
                }
                hideSpinnerProperties();
            },
            error: function (e) {
                console.log(e)
                hideSpinnerProperties();
            }

        });
    }

    function refreshPropertiesFo");
            WriteLiteral(@"rElement(id, forNode) {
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
 ");
            WriteLiteral(@"       }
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
            hideSpinner();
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

        $(""#impact-analysis-buttons"").hide();
        $(""#Graph"").hide();
        $(""#Properties"").hide();
        $(""#errorMessage"").show();
        $(""#errorMessageConte");
            WriteLiteral("nt\").text(messageError);\r\n    }\r\n\r\n    function importDiagram(impactAnalysisIdSelected) {\r\n        editPropertiesView = false;\r\n        showSpinner();\r\n\r\n        var parameters = {\r\n            impactAnalysisId: impactAnalysisIdSelected\r\n        };\r\n\r\n        $.ajax({\r\n            url: \'");
            #nullable restore
            #line 856 "F:\IS\Meta\CalreVik-UIcore_Core\CalreVik-UIcore\Areas\ImpactAnalysis\Views\ImpactAnalysis\IndexGoJS.cshtml"
              Write(Url.Action("GetImpactAnalysisInstance", "ImpactAnalysis", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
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

                    var annotations = jsonParse.annotations;
                    var logicalGroups = jsonParse.logicalGroups;

  ");
            WriteLiteral(@"                  var cptNoAccessMetadata = jsonParse.noAccessMetadataCount;
                    var cptMetadataDeleted = jsonParse.metadataDeletedCount;
                    var cptAssociationDeleted = jsonParse.associationDeletedCount;

                    var links = jsonParse.links;

                    var domainIds = jsonParse.domainIds;
                    var metadataTypeIds = jsonParse.metadataTypeIds;
                    var canSave = jsonParse.canSave;


                    if (jsonParse.scale != null){
                        // Specify parse float, otherwise, the string is used as-is and causes issues with zooming.
                        myDiagram.scale = parseFloat(jsonParse.scale);
                    }
                    else{
                        myDiagram.scale = 1;
                    }
                    if(jsonParse.position != null){
                        var position = jsonParse.position.split(' ');
                        var x = parseFloat(position[0]);
                        var y = parseFloat(position[1]);
                        ");
            WriteLiteral(@"myDiagram.position = new go.Point(x, y);
                    }
                    else{
                        myDiagram.alignDocument( go.Spot.Center, go.Spot.Center);
                    }

                    //Import Links
                    for (let itemLink = 0; itemLink < links.length; itemLink++) {
                        importLinkFromDiagramLoaded(links[itemLink]);
                    }

                    //Import logicalGroups
                    if (logicalGroups != undefined && logicalGroups != null) {
                        for (let itemlogicalGroup = 0; itemlogicalGroup < logicalGroups.length; itemlogicalGroup++) {
                            importLogicalGroup(logicalGroups[itemlogicalGroup]);
                        }
                    }

                    //Import groupe node
                    for (let itemGroup = 0; itemGroup < nodeGroups.length; itemGroup++) {
                        importGroupNodeFromDiagramLoaded(nodeGroups[itemGroup]);
  ");
            WriteLiteral(@"                  }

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

                    //Import annotations
                    if (annotations != undefined && annotations != null) {
                        for (let itemAnnotation = 0; itemAnnotation < annotations.length; itemAnnotation++) {
                        ");
            WriteLiteral(@"    importAnnotation(annotations[itemAnnotation]);
                        }
                    }

                    

                    //Update Node for refData from Association
                    for (let itemNode = 0; itemNode < nodeImportToTagAsRefDataArray.length; itemNode++) {
                        makeNodeAsReferenceData(nodeImportToTagAsRefDataArray[itemNode], true);
                    }

                    UpdateExpandPossibilityForEachNode();

                    //Apply parameters
                    ApplyParameters(domainIds, metadataTypeIds, jsonParse.linkLabelDisplayMode);

                    makeSaveBtnVisibleOrNot(canSave);

                    makeDetailsBtnVisible(true);

                    actualImpactAnalysisId = impactAnalysisIdSelected;

                    closePropertiesView();

                    if (cptNoAccessMetadata > 0 || cptMetadataDeleted > 0 || cptAssociationDeleted > 0) {
                        var messages = [];
                       ");
            WriteLiteral(@" if (cptNoAccessMetadata > 0) {
                            messages.push({
                                NameEntity: """",
                                Message: `${impactAnalysisLabel.GetMetadataNoAccessAfterLoadNotification} : ${cptNoAccessMetadata}`,
                                Type: ""info""
                            });

                        }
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
   ");
            WriteLiteral(@"                 }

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
                return originNodes[itemData];
            }
        }
        return null;
    }

    function makeSaveBtnVisibleOrNot(visible) {
        if (visible) {
            $('#btn-save-analysis').removeAttr(""hidden"");
        }
        else {
            $('#btn-save-analysis').attr(""hidden"", ""hidden"");
        }
    }

    function makeDetailsBtnVisible(visible) {
        if (visible) {
            $('#btn-info-analysis').removeAttr(""hidden"");
        }
        else {
            $('#btn-info-analysis').attr(""hidden"", ""hidden"");
        }
    }

</script>");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisViewModel> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
