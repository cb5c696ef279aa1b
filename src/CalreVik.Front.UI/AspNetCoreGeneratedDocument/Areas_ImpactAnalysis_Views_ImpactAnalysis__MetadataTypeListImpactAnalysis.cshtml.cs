/*
 * Renders a row with a translated heading and a Kendo drop-down of metadata types, plus a script
 * that loads the instance list for the chosen type into the MetadataInstance element. ExecuteAsync
 * writes the markup in document order. It runs the Translation tag helper for the heading, then
 * writes the drop-down, whose data source reads grouped items from
 * GetMetadataTypeListForImpactAnalysis with server filtering. The model supplies the domain id,
 * the selectable type ids and the IsNew/ForImport flags, which go into both the read request and
 * the instance-list URL built in the script. The script binds its change handler on document
 * ready, after the drop-down markup above it exists.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataTypeListImpactAnalysis), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataTypeListImpactAnalysis.cshtml")]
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
using System.Linq;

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
    // Marks the class with the view path it renders, matching the path in the assembly-level
    // registration at the top of the file.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataTypeListImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataTypeListImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    #nullable disable
    {
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so an attribute value written as markup reaches the tag
        /// helper as a plain string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Context of the tag helper element being rendered. Begin on the scope manager sets it and
        /// End replaces it with the enclosing one, so every Begin must be matched by an End before
        /// the next element starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs all tag helpers added to the current execution context against that element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        /// <summary>
        /// Backing field for the scope manager, left null until the property below first needs it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Created on first use rather than in a field initializer, because its constructor
                // takes the page's instance methods StartTagHelperWritingScope and
                // EndTagHelperWritingScope, and a field initializer cannot refer to instance
                // members.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the most recent TranslationTagHelper. CreateTagHelper assigns a fresh instance for
        /// each Translation element, so the value is only meaningful between that assignment and
        /// the run.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning restore 0169
        /// <summary>
        /// Static and shared by all renders of this view: the itemKey attribute with value
        /// metadataType. The same object sets the helper's ItemKey and is copied to the element's
        /// output attributes.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "metadataType", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response body in one pass. The order of the Write and WriteLiteral
        /// calls is the order of the HTML sent to the browser, so moving a call moves its markup.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<div id=\"metadataTypeSelection\" class=\"row mt-3\">\r\n    <div class=\"col text-left \">\r\n        <h2>\r\n            ");
            // Opens a Translation element with both start and end tags and an empty body delegate.
            // Helpers and attributes added after this call attach to this element until End is
            // called.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "45e4f117dc670ebb8135fcd12ba1b6848b908a7aa38aad117b25d31a798b412a5627", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value UI.AdvancedModule.ImpactAnalysis is written into a capture scope
            // and read back as a string. That string is given to the helper's GroupKey and also
            // recorded as an output attribute.
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 8 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataTypeListImpactAnalysis.cshtml"
            // The helper receives ItemKey metadataType from the shared static attribute. Together
            // with the group key set above, this is the key pair the helper is given for the
            // heading.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // After the helper runs, content it left unmodified is filled from the element body,
            // which is empty here, so the heading text comes only from what the helper wrote.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The element's output is written, and End then restores the previous context. Without
            // End the next tag helper would attach to this one.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"

        </h2>
    </div>
    <div class=""col text-right mr-3"">

        ");
            // The drop-down is named MetadataTypeDropDown, and the script below finds it by that
            // id. It shows MetadataTypeLabel, submits MetadataTypeId and groups items by
            // MetadataCategoryLabel. Contains filtering is sent to the server. The option label
            // and the no-data message come from TranslationProvider. Each read passes the domain
            // id and the selectable type ids serialized to JSON by the Json helper. It also adds
            // the values returned by the client function GetParamsForMetadataType.
            Write(
#nullable restore
#line 15 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataTypeListImpactAnalysis.cshtml"
                    Html.Kendo().DropDownList()
                        .Name("MetadataTypeDropDown")
                        .DataTextField("MetadataTypeLabel")
                        .DataValueField("MetadataTypeId")
                        .OptionLabel(TranslationProvider.GetLabel("MetadataAdvancedSearch", "selectMetadataTypeLabel"))
                        .Height(300)
                        .HtmlAttributes(new { style = "width:100%" })
                        .Filter(FilterType.Contains)
                        .Messages(m =>
                        {
                            m.NoData(TranslationProvider.GetLabel("MetadataAdvancedSearch", "noRightsOnMetadataTypes"));
                        })
                        .DataSource(source =>
                        {
                            source.Custom()
                            .Transport(transport =>
                            {
                                transport.Read(read =>
                                {
                                    read
                                    .Action("GetMetadataTypeListForImpactAnalysis", "MetadataTypeList", new { domainFamilyKey = "Common", domainId = Model.IdDomain, metadataTypeIdsSelectable = Json.Serialize(Model.MetadataTypeIdsSelectable), isImport = !Model.ForImport })
                                    .Data("GetParamsForMetadataType");
                                });
                            })
                            .ServerFiltering(true)
                            .Group(g => g.Add("MetadataCategoryLabel", typeof(string)));
                        })
                );

#line default
#line hidden
#nullable disable
            // When the selected item has a non-empty MetadataTypeId, the instance list for that type is
            // loaded. Otherwise the save and import buttons are hidden and the instance area is
            // cleared. The null checks let this partial run on pages that lack either button.
            WriteLiteral(@"

    </div>
</div>

<script type=""text/javascript"">


    $(document).ready(function () {

        var dropdownListMetadataType = $('#MetadataTypeDropDown').data(""kendoDropDownList"");
        dropdownListMetadataType.bind(""change"", selectionMetadataTypeChange);

    });

    

    function selectionMetadataTypeChange(e, obj) {
        var metadataTypeSelected = e.sender.dataItem();

        var saveBtn = document.getElementById(""save-instance"");
        var importBtn = document.getElementById(""metadataImportButtonImpactAnalysis"");

        if (metadataTypeSelected.MetadataTypeId != """") {

            var selectedValue = metadataTypeSelected.MetadataTypeId;
            var url = '");
#nullable restore
            // The base URL of the instance list is resolved on the server with domainFamilyKey
            // ImpactAnalysis. The script then appends the query string in the browser, mixing
            // values written at render time with the selected id.
            Write(Url.Action("MetadataInstanceList", "ImpactAnalysisMetadata", new { domainFamilyKey = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("?isNew=\' + ");
#nullable restore
            // ToString().ToLower() turns the C# bool into a JavaScript literal written unquoted
            // into the script. For example, True becomes true, so the expression '?isNew=' + true
            // yields ?isNew=true, and no undefined True identifier appears.
            Write(Model.IsNew.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral(" + \'&forImport=\' + ");
#nullable restore
            // Written the same way as IsNew, so false here yields &forImport=false once the script
            // concatenates it.
            Write(Model.ForImport.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral(" + \'&domainId=\' + ");
#nullable restore
            // Written as an unquoted number. For example, IdDomain 12 gives '&domainId=' + 12,
            // which evaluates to &domainId=12 in the browser.
            Write(Model.IdDomain.ToString());

#line default
#line hidden
#nullable disable
            // The selected MetadataTypeId comes last in the query. jQuery load then replaces the
            // contents of #MetadataInstance with the response, so each new selection discards the
            // previously loaded instance list.
            WriteLiteral(" + \'&metadataTypeId=\' + selectedValue;\r\n\r\n            $(\'#MetadataInstance\').load(url);\r\n        }\r\n        else {\r\n\r\n            var metadataInstance = document.getElementById(\'MetadataInstance\');\r\n            if (saveBtn != null) {\r\n                saveBtn.style.visibility = \"hidden\";\r\n            }\r\n            if (importBtn != null) {\r\n                importBtn.style.visibility = \"hidden\";\r\n            }\r\n            metadataInstance.innerHTML = \"\";\r\n        }\r\n    }\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected into the page when the view is activated. This view uses it to supply the
        /// drop-down's option label and its no-data message.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Used to resolve the instance-list action URL that is written into the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Serializes Model.MetadataTypeIdsSelectable into the drop-down's read parameters.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to this view's model. Kendo() is called on it to build the drop-down.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
