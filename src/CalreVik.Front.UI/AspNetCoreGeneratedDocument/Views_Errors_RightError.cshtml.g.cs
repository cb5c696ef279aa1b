#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Errors_RightError), "mvc.1.0.view", "/Views/Errors/RightError.cshtml")]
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
    using global::Kendo.Mvc.Extensions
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
    using global::CalreVik.BLL.Core.Authentication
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
    using global::CalreVik.Front.UI.Models.Shared.Errors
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Errors/RightError.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Errors_RightError : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Errors.RightErrorViewModel>
    #nullable disable
    {
        #line hidden
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
            #line 2 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
  
    ViewBag.Title = "Error";
    ViewBag.ActiveMenuPath = Model.ActiveMenuPath;

    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            WriteLiteral("\r\n<div class=\"container-fluid text-center align-self-center\">\r\n    <img class=\"fit-picture\" src=\"/media/ErrorPictures/illustration_404_CalreVik.jpg\">\r\n    <h1 class=\"text-danger\">");
            #nullable restore
#line 37 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                       Write(Html.Translation("Generic.Errors", "rightsError"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</h1>\r\n\r\n    <h2 class=\"text-danger\">");
            #nullable restore
#line 39 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                         Write(Html.Translation("Generic.Errors", "rightsErrorMessage"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</h2>\r\n\r\n    <h2>");
            #nullable restore
#line 41 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
              Write(Html.Translation("Generic.Errors", "missingRights"));

#line default
#line hidden
            #nullable disable
            WriteLiteral(" ");
            #nullable restore
#line 41 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                        Write(Model.ReturnUrl);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</h2>\r\n    ");
            #nullable restore
#line 42 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
Write(Html.Translation("Generic.Errors", "contactAdminForRight"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n");
            #nullable restore
#line 43 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
      
        var navigationContextManager = this.ViewContext.GetService<INavigationContextManager>();
        if (!Context.User.Identity.IsAuthenticated || navigationContextManager.User == null)
        {
            var currentRoute = Model.ReturnUrl;

#line default
#line hidden
            #nullable disable
            WriteLiteral("            <a");
            BeginWriteAttribute("href", " href=\"", 1152, "\"", 1250, 1);
#nullable restore
#line 46 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
WriteAttributeValue("", 1159, Url.Action("Login", "Account", new { area = "", ReturnUrl = currentRoute }), 1159, 91, false);

#line default
#line hidden
            #nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
            #nullable restore
#line 46 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                    Write(Html.Translation("Generic.Errors", "goToLoginPage"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</a>\r\n");
            #nullable restore
#line 47 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
        }
    

#line default
#line hidden
            #nullable disable
            WriteLiteral("    <div>\r\n        \r\n");
            #nullable restore
#line 50 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
         if (Model?.ShowAuthentication ?? false)
        {

#line default
#line hidden
            #nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
            #nullable restore
#line 52 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "authentication"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</strong> <code>");
            #nullable restore
#line 52 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                              Write(Model.Authentication);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
            #nullable restore
#line 54 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
        }

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n");
            #nullable restore
#line 56 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
         if (Model?.ShowNavigationContext ?? false)
        {

#line default
#line hidden
            #nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
            #nullable restore
#line 58 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "navigationContext"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</strong> <code>");
            #nullable restore
#line 58 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                                     Write(Model.NavigationContext);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
            #nullable restore
#line 60 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
        }

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n");
            #nullable restore
#line 62 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
         if (Model?.ShowRequestId ?? false)
        {

#line default
#line hidden
            #nullable disable
            WriteLiteral("            <div>\r\n                <strong>");
            #nullable restore
#line 64 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                   Write(Html.Translation("Generic.Errors", "requestLabel"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</strong> <code>");
            #nullable restore
#line 64 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                           Write(Model.RequestId);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</code>\r\n            </div>\r\n");
            #nullable restore
#line 66 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
        }

#line default
#line hidden
            #nullable disable
            WriteLiteral("    </div>\r\n\r\n    <p>\r\n        <a");
            BeginWriteAttribute("href", " href='", 2218, "'", 2243, 1);
#nullable restore
#line 70 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
WriteAttributeValue("", 2225, Model.HomePageUrl, 2225, 18, false);

#line default
#line hidden
            #nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
            #nullable restore
#line 70 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/Errors/RightError.cshtml"
                                                                  Write(Html.Translation("Generic.Errors", "goToHomePage"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</a>\r\n    </p>\r\n</div>\r\n");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Shared.Errors.RightErrorViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
