/*
 * Renders the metadata-instance part of the impact-analysis screen from a
 * MetadataInstanceActionImpactAnalysisViewModel. ExecuteAsync picks the markup from the model's
 * flags. With ForImport it writes a translated heading and a Kendo drop-down that reads instances
 * from the GetMetadataInstanceList action of ImpactAnalysisMetadata. With IsNew it writes an empty
 * propertiesMetadataInstance container, and otherwise it writes no markup. It then always writes a
 * script that lets the drop-down's change event show or hide the import button, and, when IsNew is
 * true, shows the save button and loads the MetadataInstanceCreate result into that container.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.Extensions.Localization;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core;
    using CalreVik.BLL.Core.Services;
    using ClassCalreVik = CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities.Concepts;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.MetadataModel;
    using CalreVik.BLL.Core.Entities.Task;
    using CalreVik.BLL.Core.Notification;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services;
    using CalreVik.Contracts;
    using CalreVik.Framework;
    using CalreVik.Front.BLL.MVC.Helpers.GeoDataHelper;
    
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    
    #line default
    #line hidden
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.TagHelpers;
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b21a36f558103c51fec881766b5178f5230817b8", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    public class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceImpactAnalysis : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    {
        /// <summary>
        /// Shared, immutable itemKey="metadataInstance" attribute. Its value becomes the tag
        /// helper's ItemKey, and the attribute itself is added back so the rendered element still
        /// carries it.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("itemKey", "metadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the tag helper being rendered. Begin on the scope manager sets it, and End
        /// replaces it with the enclosing context, which is none here because the Translation
        /// element is not nested.
        /// </summary>
        private TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Holds the groupKey text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is handed to the tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use and bound to this page's writing-scope callbacks, so each page
        /// object keeps one scope manager for every tag helper it renders.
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        public override async Task ExecuteAsync()
        {

      
        // ForImport is tested first, so when both flags are set only the selection markup is
        // written, and IsNew affects markup only when ForImport is false.
        if (Model.ForImport)
        {
    
#line default
#line hidden
            // Each BeginContext/EndContext pair gives the position and length of a chunk in the
            // view source, and the flag marks whether the chunk is literal markup or a C#
            // expression.
            BeginContext(130, 130, true);
            WriteLiteral("    <div id=\"metadataInstanceSelection\" class=\"row mt-3\">\r\n        <div class=\"col text-left\">\r\n            <h2>\r\n                ");
            EndContext();
            BeginContext(260, 134, false);
            // Opens a scope for a <Translation> element with start and end tags. The empty async
            // body means the element has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b21a36f558103c51fec881766b5178f5230817b85248", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey attribute is literal text, so GroupKey is always
            // "UI.AdvancedModule.ImpactAnalysis".
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // After the helper runs, SetOutputContentAsync supplies the (empty) child content only
            // if the helper did not set content itself. The output is then written, and the scope
            // is closed.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(394, 94, true);
            WriteLiteral("\r\n\r\n            </h2>\r\n        </div>\r\n        <div class=\"col text-right mr-3\">\r\n            ");
            EndContext();
            BeginContext(490, 991, false);
            // The Name becomes the element id that the script looks up. OptionLabel(" ") adds a
            // blank first entry with an empty Value, which the change handler treats as no
            // selection. Server filtering sends the typed text to the read action, and the whole
            // Model goes along as route values.
            Write(Html.Kendo().DropDownList().Name("MetadataInstanceDropDown").DataTextField("Text").DataValueField("Value").OptionLabel(" ").HtmlAttributes(new { style = "width:100%" }).Filter(FilterType.Contains).DataSource(source =>
            {
                source.Read(read =>
                {
                    read.Action("GetMetadataInstanceList", "ImpactAnalysisMetadata", Model);
                }).ServerFiltering(true);
            }
            ));
            EndContext();
            BeginContext(1482, 30, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            EndContext();
        }
        else if (Model.IsNew)
        {

#line default
#line hidden
            // Left empty here. The script fills it when IsNew is true.
            BeginContext(1543, 49, true);
            WriteLiteral("    <div id=\"propertiesMetadataInstance\"></div>\r\n");
            EndContext();
        }

#line default
#line hidden
            // Written on every branch, so the drop-down lookup is null-checked: the drop-down
            // exists only when ForImport is set.
            BeginContext(1595, 433, true);
            WriteLiteral(@"<script type=""text/javascript"">


    $(document).ready(function () {

        var dropdownListMetadataInstance = $('#MetadataInstanceDropDown').data(""kendoDropDownList"");
        if (dropdownListMetadataInstance != null) {
            dropdownListMetadataInstance.bind(""change"", selectionMetadataInstanceChange);
        }

        var saveBtn = document.getElementById(""metadataSaveButtonImpactAnalysis"");

        if (");
            EndContext();
            BeginContext(2029, 32, false);
       // C# bool.ToString gives "True" or "False". Lowercasing turns it into a JavaScript literal,
       // so IsNew=true emits "if (true == true)".
       Write(Model.IsNew.ToString().ToLower());

#line default
#line hidden
            EndContext();
            BeginContext(2061, 36, true);
            WriteLiteral(" == true) {\r\n            var url = \'");
            EndContext();
            BeginContext(2099, 95, false);
                   // Builds the MetadataInstanceCreate path in the ImpactAnalysis area. The query
                   // string is then joined on in JavaScript rather than in C#.
                   Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(2195, 8, true);
            WriteLiteral("?id=\' + ");
            EndContext();
            BeginContext(2204, 20, false);
                                                                                                                                                          // Written unquoted into the script and concatenated
                                                                                                                                                          // in the browser. For example, IdMetadataType 12 and
                                                                                                                                                          // IdDomain 3 give a URL ending in
                                                                                                                                                          // "?id=12&domainId=3".
                                                                                                                                                          Write(Model.IdMetadataType);

#line default
#line hidden
            EndContext();
            BeginContext(2224, 18, true);
            WriteLiteral(" + \'&domainId=\' + ");
            EndContext();
            BeginContext(2243, 14, false);
                                                                                                                                                                                                                                                      Write(Model.IdDomain);

#line default
#line hidden
            EndContext();
            // The rest of the script loads the create form into the container. Its change handler
            // makes the import button visible only when the selected item's Value is non-empty, so
            // choosing the blank option label hides it again.
            BeginContext(2257, 615, true);
            WriteLiteral(@";
            if (url != """") {

                saveBtn.style.visibility = ""visible"";
                $('#propertiesMetadataInstance').load(url);
            }
        }

    });


    function selectionMetadataInstanceChange(e, obj) {
        var metadataInstanceSelected = e.sender.dataItem();

        var importBtn = document.getElementById(""metadataImportButtonImpactAnalysis"");

        if (metadataInstanceSelected.Value != """") {
            importBtn.style.visibility = ""visible"";
        }
        else {
            importBtn.style.visibility = ""hidden"";
        }
    }

</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with this attribute are filled from dependency injection when the page
        /// is activated. Url supplies the create URL, and Html supplies the Kendo builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
