/*
 * Emits a Kendo client template, in a script block with id statesExecution, that turns data.Status
 * into a single icon with a tooltip. In the browser, the template switches over seven statuses:
 * InError, InWarning, Ok, BeingProcessed, AwaitingProcessing, BeingImported and Aborted. Each
 * status gets its own Font Awesome icon, and each icon shows the HTML-encoded data.StatusLabel as
 * its tooltip on the left. An unlisted status renders an empty centered div. The server writes the
 * markup unchanged and reads no model.
 */
#pragma checksum "Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "79933778dca22d31ad1dac3957507ae4af66906b"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_ClientTemplate__StatesExecution), "mvc.1.0.view", "/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml")]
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"79933778dca22d31ad1dac3957507ae4af66906b", @"/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_ClientTemplate__StatesExecution : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The method only writes literals, which is why the async-without-await warning is
        /// disabled around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 1324, true);
            // In the switch, InError and InWarning get red icons and Ok gets a green check. The
            // processing, waiting, importing and aborted states keep the default icon color.
            WriteLiteral(@"<script id=""statesExecution"" type=""text/x-kendo-template"">
    <div class=""text-center"">
        #switch(data.Status){
        case ""InError"":#
        <i class=""fas fa-times text-danger"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case ""InWarning"":#
        <i class=""fas fa-exclamation-triangle text-danger"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""Ok"":#
        <i class=""fas fa-check text-success"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""BeingProcessed"":#
        <i class=""fas fa-spinner"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""AwaitingProcessing"":#
        <i class=""far fa-clock"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""BeingImported"":#
        <i class=""fas fa-circle-");
            // This call continues the previous literal on the same writer with no separator, so
            // the two pieces join into the class name fa-circle-notch used for BeingImported.
            WriteLiteral(@"notch"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        case  ""Aborted"":#
        <i class=""far fa-window-close"" data-toggle=""tooltip"" data-placement=""left"" title=""#:data.StatusLabel#""></i>
        #break;
        }#

    </div>

</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected before rendering, as on every view of this kind. The template doesn't read
        /// them.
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
