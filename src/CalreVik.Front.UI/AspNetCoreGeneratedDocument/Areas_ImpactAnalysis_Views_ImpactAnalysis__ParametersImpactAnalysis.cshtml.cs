/*
 * Renders the impact analysis parameters panel. It has a translated title, apply and close icon
 * buttons, a domain list partial fed with Model.DomainsContext, and a metadata type selection
 * partial fed with Model.MetadataCategories. ExecuteAsync writes the markup in order, runs the
 * Translation tag helper twice with different item keys, and awaits each partial inline. On
 * document ready the script sizes the panel and hides the spinner. It then wires the apply and
 * close buttons and keeps category and type checkboxes in step within each card. The apply handler
 * reads the checkbox and multi-select state at click time, not at render time.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__ParametersImpactAnalysis), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ParametersImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line 1 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 5 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 6 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 7 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 8 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 9 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 1 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewStart.cshtml"
using Microsoft.AspNetCore.Mvc.RazorPages;

#line default
#line hidden
    #nullable disable
    // Marks the class with the view path it renders, matching the assembly-level registration
    // above.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ParametersImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__ParametersImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ParameterImpactAnalysisViewModel>
    #nullable disable
    {
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Receives the captured groupKey text between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is handed to the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Context of the Translation element currently open. It is reassigned by each Begin and
        /// End pair, of which this view has two.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the helpers attached to the current context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        /// <summary>
        /// Null until the scope manager property is first read.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Built lazily because it needs the page's own writing-scope methods, which a
                // field initializer cannot reference.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned by CreateTagHelper for each of the two Translation elements, so it refers to
        /// the second helper once the page has rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning restore 0169
        /// <summary>
        /// Static attributes shared across renders. The first gives the h1 title the item key
        /// parameters, and the second gives the h2 above the type list the item key selectionTitle.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "parameters", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "selectionTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the panel markup, the two partials and the script in sequence. The script comes
        /// last, so the elements it looks up on document ready are already in the response.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<div id=""parameters"" class=""row d-flex justify-content-center m-0"">
    <div class=""col-11 px-0"">
        <div id=""page-header-impactAnalysis"" class=""page-detail mt-2"">
            <div class=""col-12 d-flex flex-row px-0 justify-content-center w-100"">
                <div class=""col-xl-7 col-lg-6 col-md-4 pl-0  d-flex align-items-center"">
                    <h1>
                        ");
            // Opens the first Translation element, for the panel title, with an empty body.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3c387f1e27e3e168c125199e16199baa8a500cda1d649842abacd4ed6308481f5648", async() => {
            }
            );
            // A new helper is created for this element, with the same group key as the second
            // element but a different item key.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 12 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ParametersImpactAnalysis.cshtml"
            // The title element receives ItemKey parameters.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Once the helper has run, an output left unmodified falls back to the empty body.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The title output is written, then End closes this element before the next one is
            // opened.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n                    </h1>\r\n                </div>\r\n                <div class=\"col-xl-5 col-lg-6 col-md-8 pr-0\">\r\n                    <div id=\"buttonsActionDiv\" class=\"buttons-action flex-wrap pr-0 \">\r\n\r\n                        <div class=\"wrapperBtn\" id=\"parameterApplyButtonImpactAnalysis\">\r\n                            <div class=\"iconBtn-green\">\r\n                                <div class=\"tooltipText\">");
#nullable restore
            // Tooltip text for the apply button comes from the Generic.Labels group. The wrapper
            // ids parameterApplyButtonImpactAnalysis and parameterCloseButtonImpactAnalysis are
            // the hooks the script binds its click handlers to.
            Write(Html.Translation("Generic.Labels", "apply"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-check\"></i></span>\r\n                            </div>\r\n                        </div>\r\n\r\n                        <div class=\"wrapperBtn\" id=\"parameterCloseButtonImpactAnalysis\">\r\n                            <div class=\"iconBtn-red\">\r\n                                <div class=\"tooltipText\">");
#nullable restore
            Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-times""></i></span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>

        <div id=""content-parameters"" class=""row d-flex justify-content-center "">
            <div class=""col-12 pr-1 h-100 impactAnalysisContentProperties"" >
                <div class=""col-12 px-0 mt-3"">
                    ");
#nullable restore
            // The domain partial is rendered inline with Model.DomainsContext. The apply handler
            // reads domain ids from a kendoMultiSelect on #DomainsFilterParametersImpactAnalysis,
            // and this view's own markup has no element with that id.
            Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_DomainListImpactAnalysis.cshtml", Model.DomainsContext));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n                <div class=\"col-12 text-left px-0 mt-3\">\r\n                    <h2>\r\n                        ");
            // Opens the second Translation element, the heading above the metadata type selection.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3c387f1e27e3e168c125199e16199baa8a500cda1d649842abacd4ed6308481f10209", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 27 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ParametersImpactAnalysis.cshtml"
            // The heading receives ItemKey selectionTitle.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The heading output is written, then End closes the element.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    </h2>\r\n                </div>\r\n                <div class=\"col-12 mt-3 \">\r\n                    ");
#nullable restore
            // The type selection partial is rendered with Model.MetadataCategories. The script
            // expects .card containers holding .metadataCategory and .metadataType checkboxes, and
            // parses each type checkbox id as an integer. For example, a type checkbox id of 42
            // becomes 42, while a non-numeric id would give NaN.
            Write(await Html.PartialAsync("~/Views/Shared/Popins/_MedataTypeSelectionAnalyseImpact.cshtml", Model.MetadataCategories));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n    <script>\r\n\r\n        ");
            // The apply handler collects the ids of checked .metadataType boxes and converts the
            // multi-select values, which come back as strings, to integers. For example, ["3","7"]
            // becomes [3, 7]. It then calls ApplyParameters with both lists, then
            // displayAddButton, then closePropertiesView, in that order.
            WriteLiteral("\r\n\r\n        $(document).ready(function () {\r\n\r\n\r\n            DefineHeightContentForPropertiesViewForImpactAnalysis(false);\r\n            defineHeightParametersContent();\r\n            hideSpinner();\r\n            $(\'#parameterApplyButtonImpactAnalysis\').click(function () {\r\n\r\n                var domainSelector = $(\'#DomainsFilterParametersImpactAnalysis\').data(\"kendoMultiSelect\");\r\n\r\n                var metadataTypeSelected = [];\r\n                // We retrieve the metadata type selected\r\n                $(\".metadataType\").each(function () {\r\n                    if (this.checked) {\r\n                        metadataTypeSelected.push(parseInt(this.id));\r\n                    }\r\n                });\r\n\r\n                var domainIdSelected = [];\r\n                var domainIds = domainSelector.value();\r\n                for (var i = 0; i < domainIds.length; i++) {\r\n                    domainIdSelected.push(parseInt(domainIds[i]));\r\n                }\r\n\r\n                ApplyParameter");
            // The close handler sets editPropertiesView to false before closing. The category
            // change handler copies the category's checked state to every enabled checkbox in the
            // same card. Disabled boxes keep their state.
            WriteLiteral("s(domainIdSelected, metadataTypeSelected);\r\n                displayAddButton();\r\n                closePropertiesView();\r\n            });\r\n\r\n            $(\'#parameterCloseButtonImpactAnalysis\').click(function () {\r\n                editPropertiesView = false;\r\n                closePropertiesView();\r\n            });\r\n\r\n\r\n            // CheckBox management\r\n            $(\".metadataCategory\")\r\n                .on(\"change\",\r\n                    function (e) {\r\n                        var checkedMetadataCategory = this.checked;\r\n                        var parents = $(this).parents(\".card\");\r\n                        parents.find(\"input[type=checkbox]\")\r\n                            .each(function (e) {\r\n                                // If a checkBox is disabled, we can\'t change is value\r\n                                if (!this.disabled) {\r\n                                    this.checked = checkedMetadataCategory;\r\n                         ");
            // A type change recounts the checked types in its card. The category box is checked
            // only when every type in the card is checked. For example, with 3 types of which 2
            // are checked, 2 differs from 3, so the category is cleared. Checking the third type
            // sets it.
            WriteLiteral(@"       }
                            });
                    });
            $("".metadataType"")
                .on(""change"",
                    function (e) {
                        var listMetadataCategories = $(this).parents("".card"");
                        var listMetadataTypes = listMetadataCategories.find("".metadataType"");
                        var countApplicationFeatureChecked = 0;
                        listMetadataTypes.each(function () {
                            if (this.checked) {
                                countApplicationFeatureChecked++;
                            }
                        });
                        if (listMetadataTypes.length == countApplicationFeatureChecked) {
                            listMetadataCategories.find("".metadataCategory"")[0].checked = true;
                        }
                        else {
                            listMetadataCategories.find("".metadataCategory"")[0].checked = false;
                        }
          ");
            // The parameters content fills what is left of #content-properties below the header.
            // For example, 800 − 60 − 5 gives 735.
            WriteLiteral(@"              });
        });

        function defineHeightParametersContent() {
            var contentPropertiesHeight = $(""#content-properties"").height();
            var headerParameterHeight = $(""#page-header-impactAnalysis"").height();
            // -5 pour le mt-2
            var contentParameterHeight = contentPropertiesHeight - headerParameterHeight - 5;
            $(""#content-parameters"").height(contentParameterHeight);
        }
    </script>
");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected when the view is activated. Only the Html helper among these is used by this
        /// view's code.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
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
        /// <summary>
        /// Typed to ParameterImpactAnalysisViewModel. This view uses it for the translated tooltips
        /// and both PartialAsync calls.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ParameterImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
