/*
 * Renders a full error page inside the _LayoutAuthenticated layout, reporting that a schedule
 * agent is not defined. The page shows an illustration followed by three messages from the
 * Generic.Errors translation group in red headings: a general error, the missing agent, and a
 * prompt to contact an administrator.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_Schedule_ErrorDefaultScheduleAgent), "mvc.1.0.view", "/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"66edf72d4924268bbc935ef42f51260ec7745a5e", @"/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_Schedule_ErrorDefaultScheduleAgent : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Errors.ErrorViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#line 2 "/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml"
  
    // Set before any output, because the layout renders after this body and reads the title and
    // active menu path from ViewBag; here Import is marked as the active menu entry.
    ViewBag.Title = "Error";
    ViewBag.ActiveMenuPath = "Import";
    // Assigning Layout wraps this body in the authenticated layout rather than rendering it as a
    // standalone fragment.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            BeginContext(260, 192, true);
            // The image path is rooted at the site root, so it resolves the same whatever URL
            // returned this view.
            WriteLiteral("\r\n\r\n<div class=\"text-center\" style=\"vertical-align: middle\">\r\n    <img class=\"fit-picture\" src=\"/media/ErrorPictures/illustration_404_CalreVik.jpg\">\r\n    <h1 class=\"text-danger\">\r\n        ");
            EndContext();
            BeginContext(453, 84, false);
#line 10 "/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml"
   // The h1 text is looked up by group and key instead of being written as a literal, so the
   // wording belongs with the translations rather than in this page.
   Write(Html.Translation("Generic.Errors", "errorMessage"));

#line default
#line hidden
            EndContext();
            BeginContext(537, 53, true);
            WriteLiteral("\r\n    </h1>\r\n\r\n    <h2 class=\"text-danger\">\r\n        ");
            EndContext();
            BeginContext(591, 95, false);
#line 14 "/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml"
   // Same Generic.Errors group; the three headings differ only in their key, and this one names
   // the missing schedule agent.
   Write(Html.Translation("Generic.Errors", "scheduleAgentNotDefined"));

#line default
#line hidden
            EndContext();
            BeginContext(686, 53, true);
            WriteLiteral("\r\n\r\n    </h2>\r\n    <h2 class=\"text-danger\">\r\n        ");
            EndContext();
            BeginContext(740, 92, false);
#line 18 "/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml"
   // The last heading tells the user to contact an administrator.
   Write(Html.Translation("Generic.Errors", "contactAdministrator"));

#line default
#line hidden
            EndContext();
            BeginContext(832, 19, true);
            WriteLiteral("\r\n    </h2>\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The injected helpers are filled from the service container when the page is activated,
        /// before ExecuteAsync runs.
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
        public IHtmlHelper<CalreVik.Front.UI.Models.Shared.Errors.ErrorViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
