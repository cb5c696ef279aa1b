#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceImpactAnalysis), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceImpactAnalysis : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "metadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null!;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null!;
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
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
 if (Model.ForImport)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div id=\"metadataInstanceSelection\" class=\"row mt-3\">\r\n        <div class=\"col text-left\">\r\n            <h2>\r\n                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b022373fe1eff48d84ea7e4c2c17a18fd004fa5e47ea8f0bd7e54205aed070075633", async() => {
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
#nullable restore
#line 13 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
       Write(Html.Kendo().DropDownList()
                     .Name("MetadataInstanceDropDown")
                     .DataTextField("Text")
                     .DataValueField("Value")
                     .OptionLabel(" ")
                     .HtmlAttributes(new { style="width:100%"})
                     .Filter(FilterType.Contains)
                     .DataSource(source =>{source.Read(read =>{read.Action("GetMetadataInstanceList", "ImpactAnalysisMetadata",Model);}).ServerFiltering(true);})
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 23 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
}
else if (Model.IsNew)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div id=\"propertiesMetadataInstance\"></div>\r\n");
#nullable restore
#line 27 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral(@"<script type=""text/javascript"">


    $(document).ready(function () {

        var dropdownListMetadataInstance = $('#MetadataInstanceDropDown').data(""kendoDropDownList"");
        if (dropdownListMetadataInstance != null) {
            dropdownListMetadataInstance.bind(""change"", selectionMetadataInstanceChange);
        }

        var saveBtn = document.getElementById(""save-instance"");

        if (");
#nullable restore
#line 47 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
      Write(Model.IsNew.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral(" == true) {\r\n            var url = \'");
#nullable restore
#line 48 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
             Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata",new {area="ImpactAnalysis"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("?id=\' + ");
#nullable restore
#line 48 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
                                                                                                                                         Write(Model.IdMetadataType);

#line default
#line hidden
#nullable disable
            WriteLiteral(" + \'&domainId=\' + ");
#nullable restore
#line 48 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceImpactAnalysis.cshtml"
                                                                                                                                                                                               Write(Model.IdDomain);

#line default
#line hidden
#nullable disable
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
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
