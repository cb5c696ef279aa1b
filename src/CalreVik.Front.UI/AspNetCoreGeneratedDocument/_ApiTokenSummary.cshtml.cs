/*
 * Renders a partial view that holds a single modal Kendo window, hidden at first, with a title
 * looked up through the translation provider. The view has no model of its own. It writes only a
 * leading newline and then whatever markup and script the Kendo window builder produces. The
 * window's open and close events are tied by name to script functions, openTelerikPopIn and
 * closeTelerikPopIn, that live on the hosting page. The assembly attribute registers this class
 * under its view path, so MVC can find it when that partial is requested.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_ProfileUserMenu_UserApiToken__ApiTokenSummary), "mvc.1.0.view", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummary.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models;
    using Kendo.Mvc.UI.Fluent;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    
    #line 1 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    #line 3 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    #line 4 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.TagHelpers;
    
    #line default
    #line hidden
    #line 5 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 6 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 7 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 9 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 10 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 11 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 12 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 13 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 14 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 15 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 16 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 18 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #pragma warning disable 0105
    /// <summary>
    /// The Identifier value must match the path in the assembly attribute, because both name the
    /// same view. CreateNewOnMetadataUpdate makes a hot-reload edit produce a fresh type instead of
    /// patching this one in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummary.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_ProfileUserMenu_UserApiToken__ApiTokenSummary : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view engine from dependency injection before ExecuteAsync runs. It supplies
        /// the window title from the UIUserContextualApiToken category and the
        /// apiTokenDisplayPopinName key.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html.Kendo() is called on this helper to build the window. It is typed as dynamic
        /// because the page declares no model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Carriage return and line feed are written as-is ahead of the widget output, so the
            // window markup starts on its own line.
            WriteLiteral("\r\n");
#nullable restore
#line (3,2)-(13,7) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummary.cshtml"
// The name ApiTokenDisplay is the element id that closeApiTokenPopin looks up, so the two must
// stay identical. Visible(false) keeps the window closed until something opens it. Pinned keeps it
// fixed in the viewport while the page scrolls. The two Actions calls run in order: the first
// removes the default buttons and the second adds Close back. The body is what displayApiToken
// posts to UserApiToken/DisplayApiToken in the Common area. No height is set, so the height follows
// the loaded content, while the width stays at 550.
Write(Html.Kendo().Window()
        .Name("ApiTokenDisplay")
        .Modal(true)
        .Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "apiTokenDisplayPopinName"))
        .Draggable()
        .Resizable()
        .Pinned(true)
        .Actions(actions => { actions.Clear(); })
        .Actions(actions => { actions.Close(); })
        .Visible(false)
        .Events(ev =>
        {
            // Only the function names are written into the page. Both functions must therefore
            // exist in global scope on the hosting page under exactly these names, and they run
            // when the window opens or closes.
            ev.Open("openTelerikPopIn")
            .Close("closeTelerikPopIn");
        })
        .Width(550)
);

#line default
#line hidden
#nullable disable
        }
    }
}
#pragma warning restore 1591
