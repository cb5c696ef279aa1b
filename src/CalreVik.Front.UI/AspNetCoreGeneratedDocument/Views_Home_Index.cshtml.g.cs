#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Home_Index), "mvc.1.0.view", "/Views/Home/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using global::Microsoft.AspNetCore.Html;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    #line default
    using global::Kendo.Mvc
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::Kendo.Mvc.UI
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::Kendo.Mvc.UI.Fluent
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.BLL.Core
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.BLL.Services
    #nullable disable
    ;
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers
    #nullable disable
    ;
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    using global::CalreVik.Front.UI
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.Front.UI.Models
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Collections.Generic
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Linq
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Threading.Tasks
    #nullable disable
    ;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    #nullable disable
    {
        #line hidden
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
            #line 2 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Home/Index.cshtml"
  
    ViewBag.Title = "Home Page";
    Layout = "_LayoutAuthenticated";
    ViewBag.ActiveMenuPath = "";

#line default
#line hidden
            WriteLiteral("\r\n<h2>Home page</h2>\r\n");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
