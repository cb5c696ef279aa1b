/*
 * Renders the result page of a metadata CSV import as HTML from a MetadataImportResultModel.
 * ExecuteAsync sets the page title, layout and active menu entry, then writes the imported file,
 * simulation, target language, metadata type label and status as labelled lines. A translation tag
 * helper then emits a text keyed by group "Metadata.Import" and item "MessagesEmitted". After it,
 * the model's Messages go through the "_ExecutionMessages" partial, or a fixed notice is written
 * when Messages is null. The tag helper fields are set and cleared within ExecuteAsync, and the
 * RazorInject properties are filled by the framework before the page runs.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_MetadataCsvImport_ImportResult), "mvc.1.0.view", "/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 3 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#line 1 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 1 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2d6989f530b293f206f2b2906a4f4684bc66785e", @"/Areas/Import/Views/MetadataCsvImport/ImportResult.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_MetadataCsvImport_ImportResult : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<MetadataImportResultModel>
    {
        /// <summary>
        /// Holds the constant itemKey attribute once for all renders; groupKey, in contrast, is
        /// rebuilt on each render through the attribute buffer.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "MessagesEmitted", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the tag helper currently running; Begin on the scope manager sets it and End
        /// restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so an attribute value can be handed to the tag helper as a
        /// string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and then reused, wired to the page's writing-scope callbacks
        /// so tag helper content is captured apart from the main output.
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
        /// Reassigned by CreateTagHelper on each render, so no value carries over between requests.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write with its source offset, length
            // and whether it is literal text; the pairs must stay balanced and in this order.
            BeginContext(257, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
 
    // The title is kept in ViewBag so the h1 below can write it; ActiveMenuPath is only stored
    // here and not read by this page.
    ViewBag.Title = Html.PageTitle("ImportMetadataResults");
    Layout = "_LayoutAuthenticated";
    ViewBag.ActiveMenuPath = "Import_CSV_CSVMetadata";


#line default
#line hidden
            BeginContext(456, 6, true);
            WriteLiteral("\r\n<h1>");
            EndContext();
            BeginContext(463, 13, false);
#line 11 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
Write(ViewBag.Title);

#line default
#line hidden
            EndContext();
            BeginContext(476, 41, true);
            WriteLiteral("</h1>\r\n\r\n<label>Imported file : </label> ");
            EndContext();
            BeginContext(518, 18, false);
#line 13 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
// Write HTML-encodes the value, so markup inside model text appears as plain text; a null property
// writes nothing.
Write(Model.ImportedFile);

#line default
#line hidden
            EndContext();
            BeginContext(536, 39, true);
            WriteLiteral("\r\n<br />\r\n<label>Simulation : </label> ");
            EndContext();
            BeginContext(576, 16, false);
#line 15 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
Write(Model.Simulation);

#line default
#line hidden
            EndContext();
            BeginContext(592, 46, true);
            WriteLiteral("\r\n<br />\r\n<label>Imported language : </label> ");
            EndContext();
            BeginContext(639, 20, false);
#line 17 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
Write(Model.TargetLanguage);

#line default
#line hidden
            EndContext();
            BeginContext(659, 51, true);
            WriteLiteral("\r\n<br />\r\n<label>Imported metadata type : </label> ");
            EndContext();
            BeginContext(711, 23, false);
#line 19 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
Write(Model.MetadataTypeLabel);

#line default
#line hidden
            EndContext();
            BeginContext(734, 35, true);
            WriteLiteral("\r\n<br />\r\n<label>Status : </label> ");
            EndContext();
            BeginContext(770, 12, false);
#line 21 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
Write(Model.Status);

#line default
#line hidden
            EndContext();
            BeginContext(782, 18, true);
            WriteLiteral("\r\n<br />\r\n\r\n<span>");
            EndContext();
            BeginContext(800, 105, false);
            // Opens a scope for the self-closing translation element; the body delegate is empty
            // because a self-closing tag has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "2d6989f530b293f206f2b2906a4f4684bc66785e7881", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey literal is written into a capture buffer and read back, then set on the
            // helper and recorded as an attribute of the element.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Metadata.Import");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the static attribute, so it is always "MessagesEmitted".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The runner processes the helper; when the helper leaves the content untouched, the
            // (empty) child content is rendered into the output instead.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closing the scope restores the previous execution context; omitting it would leave
            // this element's context active for later tag helpers.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(905, 11, true);
            WriteLiteral("</span>\r\n\r\n");
            EndContext();
#line 25 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
 // Only null triggers the fallback notice; an empty, non-null Messages still goes to the partial.
 if (Model.Messages != null)
{

#line default
#line hidden
            BeginContext(954, 61, false);
#line 27 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
// The partial is awaited and its result written in place, receiving Model.Messages as its model.
Write(await Html.PartialAsync("_ExecutionMessages", Model.Messages));

#line default
#line hidden
            EndContext();
#line 27 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
                                                                  

}
else
{

#line default
#line hidden
            BeginContext(1029, 66, true);
            WriteLiteral("    <span>Unable to display messages related to execution</span>\r\n");
            EndContext();
#line 31 "D:\Workspaces\CalreVik\CalreVik.Front.UI\Areas\Import\Views\MetadataCsvImport\ImportResult.cshtml"
}

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are assigned when the page is activated; Html is the one
        /// this page uses, for PageTitle and PartialAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<MetadataImportResultModel> Html { get; private set; }
        /// <summary>
        /// Runs each tag helper attached to an execution context; one instance serves every tag
        /// helper call of this page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
