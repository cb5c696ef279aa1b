#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views__ViewImports), "mvc.1.0.view", "/Areas/Import/Views/_ViewImports.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Areas/Import/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Areas/Import/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Areas/Import/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/Areas/Import/Views/_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Areas/Import/Views/_ViewImports.cshtml"
using Kendo.Mvc.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views__ViewImports : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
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
