#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
#line 1 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
using CalreVik.BLL.Core.Authentication;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Errors/RightError.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Errors_RightError : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Errors.RightErrorViewModel>
        #nullable disable
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
  
    ViewBag.Title = "Error";
    ViewBag.ActiveMenuPath = Model.ActiveMenuPath; 
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
<div class=""container-fluid text-center align-self-center"">
    <img class=""fit-picture"" src=""/media/ErrorPictures/illustration_404_CalreVik.jpg"">
    <h1 class=""text-danger"">");
#nullable restore
#line 12 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                       Write(Html.Translation("Generic.Errors", "rightsError"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</h1>

    <h2 class=""text-danger"">");
#nullable restore
#line 14 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                       Write(Html.Translation("Generic.Errors", "rightsErrorMessage"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</h2>

    <h2>");
#nullable restore
#line 16 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
   Write(Html.Translation("Generic.Errors", "missingRights"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 16 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                             Write(Model.ReturnUrl);

#line default
#line hidden
#nullable disable
            WriteLiteral("</h2>\r\n    ");
#nullable restore
#line 17 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
Write(Html.Translation("Generic.Errors", "contactAdminForRight"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 18 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
      
        var navigationContextManager = ViewContext.GetService<INavigationContextManager>();

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
     if (!Context.User.Identity.IsAuthenticated || navigationContextManager.User == null)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <a");
            BeginWriteAttribute("href", " href=\"", 1152, "\"", 1250, 1);
#nullable restore
#line 22 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
WriteAttributeValue("", 1159, Url.Action("Login", "Account", new { area = "", returnUrl = Model.ReturnUrl }), 1159, 91, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 22 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                                                                                    Write(Html.Translation("Generic.Errors", "goToLoginPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n");
#nullable restore
#line 23 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div>\r\n        \r\n");
#nullable restore
#line 26 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
         if (Model?.ShowAuthentication ?? false)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
#nullable restore
#line 28 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "authentication"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</strong> <code>");
#nullable restore
#line 28 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                                                     Write(Model.Authentication);

#line default
#line hidden
#nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
#nullable restore
#line 30 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 32 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
         if (Model?.ShowNavigationContext ?? false)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
#nullable restore
#line 34 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "navigationContext"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</strong> <code>");
#nullable restore
#line 34 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                                                        Write(Model.NavigationContext);

#line default
#line hidden
#nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
#nullable restore
#line 36 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 38 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
         if (Model?.ShowRequestId ?? false)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
#nullable restore
#line 40 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "requestLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</strong> <code>");
#nullable restore
#line 40 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                                                   Write(Model.RequestId);

#line default
#line hidden
#nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
#nullable restore
#line 42 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("    </div>\r\n\r\n    <p>\r\n        <a");
            BeginWriteAttribute("href", " href='", 2218, "'", 2243, 1);
#nullable restore
#line 46 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
WriteAttributeValue("", 2225, Model.HomePageUrl, 2225, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 46 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\Errors\RightError.cshtml"
                                                    Write(Html.Translation("Generic.Errors", "goToHomePage"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n    </p>\r\n</div>\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Shared.Errors.RightErrorViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
