/*
 * Renders a technical administration page whose main control is a button that posts to the
 * ForceShutdownSite action of the Administration controller in the Technical area. ExecuteAsync
 * sets the title and layout, then writes a heading, the form with its action URL and anti-forgery
 * token, and a note linking back to the site's home page. No model data is read.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Technical_Views_Administration_WebsiteAdministration), "mvc.1.0.view", "/Areas/Technical/Views/Administration/WebsiteAdministration.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using System;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.Extensions;
    #line hidden
    /// <summary>
    /// These SHA1 values identify the exact view and _ViewImports sources. The second is the same
    /// as on the other Technical views, since they import the same file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b8008cbc22b56302fd5f53f220ef383006faed11", @"/Areas/Technical/Views/Administration/WebsiteAdministration.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Technical/Views/_ViewImports.cshtml")]
    public class Areas_Technical_Views_Administration_WebsiteAdministration : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first access and bound to the page's writing-scope
        /// callbacks, so tag helper child content is buffered instead of written straight to the
        /// response.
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
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, which is why warning 1998 is suppressed around it. All output
        /// is written synchronously: heading, form, then the note with its link.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = "Runtime infos";
            // This layout is resolved after the method returns, so a missing _LayoutTechnical
            // makes the render fail then, not on this line.
            Layout = "_LayoutTechnical";
            BeginContext(198, 35, true);
            WriteLiteral("\r\n<h1>Website administration</h1>\r\n");
            EndContext();
            // One span of 113 source characters starting at offset 233 covers the whole form, even
            // though it is written in five calls. 233 + 113 = 346, which is where the next literal
            // begins.
            BeginContext(233, 113, false);
            // A form posts to Technical/Administration/ForceShutdownSite with the anti-forgery
            // token that the action validates.
            WriteLiteral("<form method=\"post\" action=\"");
            // Url.Action returns null when no route matches. Write then outputs nothing, the
            // action attribute is left empty, and a browser posts the form to the current page
            // URL.
            Write(Url.Action("ForceShutdownSite", "Administration", new { area = "Technical" }));
            WriteLiteral("\">");
            // The token is written as a hidden input, so it must stay inside the form element to
            // be sent with the post.
            Write(Html.AntiForgeryToken());
            WriteLiteral("<button type=\"submit\">Force website shutdown</button></form>");
            EndContext();
            BeginContext(346, 73, true);
            // This literal opens an <i> element that stays open across the home link and is closed
            // by the short literal after it.
            WriteLiteral("\r\n<br/>\r\n<i>The website should automatically restart on first request on ");
            EndContext();
            BeginContext(420, 87, false);
#line 9 "CalreVik.Front.UI/Areas/Technical/Views/Administration/WebsiteAdministration.cshtml"
// Area = "" clears the ambient Technical area. The link then targets Home/Index at the site root
// instead of inside the Technical area.
Write(Html.ActionLink("home page", "Index", "Home", new { Area = "" }));

#line default
#line hidden
            EndContext();
            BeginContext(507, 5, true);
            // The space before </i> is part of the note text that follows the link.
            WriteLiteral(" </i>");
            EndContext();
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
        /// <summary>
        /// AntiForgeryToken and ActionLink above use this helper. It is typed to
        /// CalreVikViewModelBase even though the page never reads Model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; }
        /// <summary>
        /// One runner per page instance. It executes every tag helper added to an execution
        /// context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// These attributes are static and shared by every render, so their values are fixed for
        /// all requests.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-area", "Technical", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Administration", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ForceShutdownSite", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
