/*
 * Emits a Kendo client template, in a script block with id executionResultStatus, that draws one
 * status icon in a centered cell. In the browser, the template switches on data.Status. The values
 * Added, Updated, Deleted, InWarning and InError each pick their own Font Awesome icon, and every
 * icon shows data.StatusLabel as its left-placed tooltip. Any other status value leaves the div
 * empty. The server writes the markup verbatim and reads no model data.
 */
#pragma checksum "Areas/Import/Views/ClientTemplate/_ExecutionResultStatus.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "1283fd2db308807a037bb1fdda8bd7b57f7a49b7"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_ClientTemplate__ExecutionResultStatus), "mvc.1.0.view", "/Areas/Import/Views/ClientTemplate/_ExecutionResultStatus.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.UI;
#line 1 "Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#line 2 "Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
    /// <summary>
    /// These hashes pin the class to the exact content of its view source and of the shared imports
    /// file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1283fd2db308807a037bb1fdda8bd7b57f7a49b7", @"/Areas/Import/Views/ClientTemplate/_ExecutionResultStatus.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_ClientTemplate__ExecutionResultStatus : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The async-without-await warning is suppressed because the method only writes one
        /// literal.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 1009, true);
            // The script type keeps the browser from running this block as JavaScript. Inside it,
            // #...# runs client-side code and #:...# writes a value HTML-encoded, so a status
            // label containing markup appears as text. The two warning and error cases add
            // text-danger to the icon.
            WriteLiteral(@"<script id=""executionResultStatus"" type=""text/x-kendo-template"">
    <div class=""text-center"">
        #switch(data.Status){
        case ""Added"":#
        <i class=""fas fa-plus-circle fa-lg"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case ""Updated"":#
        <i class=""fas fa-edit fa-lg"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""Deleted"":#
        <i class=""fas fa-trash-alt fa-lg"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""InWarning"":#
        <i class=""fas fa-exclamation-triangle text-danger fa-lg"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""InError"":#
        <i class=""fas fa-times text-danger fa-lg"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        }#
    </div>

</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected helpers are filled before rendering. The template doesn't use them.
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
