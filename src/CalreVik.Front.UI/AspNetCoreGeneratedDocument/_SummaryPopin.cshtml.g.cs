#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared_Popins__SummaryPopin), "mvc.1.0.view", "/Views/Shared/Popins/_SummaryPopin.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#nullable restore
#line 1 "D:\telerik\UI\Views\_ViewImports.cshtml"
using System.Data.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/Popins/_SummaryPopin.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Shared_Popins__SummaryPopin : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #line hidden
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            Write((Html.Kendo().Window()
            .Name("itemSummary")
            .Content("loading element summary...")
            .Modal(true)
            .Draggable()
            .Resizable()
            .Pinned(true)
            .Actions(actions => actions.Clear())
            .Actions(actions => actions.Close())
            .Visible(false)
            .Events(ev => ev.Open("openTelerikPopIn").Close("closeTelerikPopIn"))
            ));
            WriteLiteral("\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
