/*
 * Emits a Kendo client template, in a script block with id AssociationDefinitionTemplate, for
 * showing one association definition. For each data item, the template writes data.Text and then
 * one list entry per element of data.Elements in the form "MetadataTypeLabel :
 * LinkTerminationLabel". For example, an item with two elements yields two li entries, and an
 * empty Elements array yields an empty ul. The server writes it as a fixed literal.
 */
#pragma checksum "Areas/Import/Views/AssociationCsvImport/_TemplateAssociationDefinition.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "1477537a7b4c1af16afc39b4a8e10ba302156107"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_AssociationCsvImport__TemplateAssociationDefinition), "mvc.1.0.view", "/Areas/Import/Views/AssociationCsvImport/_TemplateAssociationDefinition.cshtml")]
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1477537a7b4c1af16afc39b4a8e10ba302156107", @"/Areas/Import/Views/AssociationCsvImport/_TemplateAssociationDefinition.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_AssociationCsvImport__TemplateAssociationDefinition : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The warning about an async method with no await is turned off because the body is a
        /// single synchronous write.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 449, true);
            // The loop reads data.Elements.length, so every data item must carry an Elements
            // array; without one, the template fails in the browser. The #:...# expressions
            // HTML-encode Text and both labels before inserting them.
            WriteLiteral(@"<script id=""AssociationDefinitionTemplate"" type=""text/kendo-tmpl"">
    <div style=""margin-bottom:8px; margin-top:2px"">
        <div>
            #:data.Text#
        </div>
        <ul>
            #for(var i = 0  ; i < data.Elements.length ; i++){#
            <li>
                #:data.Elements[i].MetadataTypeLabel# : #:data.Elements[i].LinkTerminationLabel#
            </li>
            #}#
        </ul>
    </div>
</script>

");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are injected before rendering but aren't used by this template.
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
