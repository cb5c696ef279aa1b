#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::Microsoft.AspNetCore.Mvc;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute(@"Identifier", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "metadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            if (Model.ForImport)
            {
                WriteLiteral("    <div id=\"metadataInstanceSelection\" class=\"row mt-3\">\r\n        <div class=\"col text-left\">\r\n            <h2>\r\n                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e7010463d72e80e57324b2e98863439cdd9c467f7bba4b3bd3ac3f8c278fc9aa5641", async() => {
                    return;
                }
                );
                __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                BeginWriteTagHelperAttribute();
                WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n\r\n            </h2>\r\n        </div>\r\n        <div class=\"col text-right mr-3\">\r\n            ");
                Write(Kendo.Mvc.UI.HtmlHelperExtension.Kendo(Html).DropDownList().Name("MetadataInstanceDropDown").DataTextField("Text").DataValueField("Value").OptionLabel(" ") .HtmlAttributes(new  {
                         style = "width:100%"
                     } ) .Filter(Kendo.Mvc.UI.FilterType.Contains) .DataSource(source =>
                {
                    source.Read(read =>
                    {
                        read.Action("GetMetadataInstanceList", "ImpactAnalysisMetadata", Model);
                    })
                    .ServerFiltering(true);
                })
                );
                WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            }
            else if (Model.IsNew)
            {
                WriteLiteral("    <div id=\"propertiesMetadataInstance\" class=\"h-100\"></div>\r\n");
            }
            WriteLiteral("<script type=\"text/javascript\">\r\n\r\n\r\n    $(document).ready(function () {\r\n\r\n        var dropdownListMetadataInstance = $(\'#MetadataInstanceDropDown\').data(\"kendoDropDownList\");\r\n        if (dropdownListMetadataInstance != null) {\r\n            dropdownListMetadataInstance.bind(\"change\", selectionMetadataInstanceChange);\r\n        }\r\n\r\n        var saveBtn = document.getElementById(\"save-instance\");\r\n\r\n        if (");
            Write(Model.IsNew.ToString().ToLower());
            WriteLiteral(" == true) {\r\n            var url = \'");
            Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));
            WriteLiteral("?id=\' + ");
            Write(Model.IdMetadataType);
            WriteLiteral(" + \'&domainId=\' + ");
            Write(Model.IdDomain);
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
        }
        #pragma warning restore 1998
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
