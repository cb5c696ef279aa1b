/*
 * Renders the technical "Runtime infos" page inside the _LayoutTechnical layout. It first shows
 * the request thread's UI culture and the session's active language, then writes one line per
 * entry of the model's Informations collection. A keyed entry is written as "key : value", and an
 * entry with a blank key is written as its value alone. Values go through Html.Raw, so they reach
 * the page unencoded and may carry markup. A closing script resizes the container to its content
 * on document ready and on every window resize.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Technical_Views_Administration_RuntimeInfos), "mvc.1.0.view", "/Areas/Technical/Views/Administration/RuntimeInfos.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.Extensions;
    using CalreVik.BLL.Core.Authentication;
    #line 1 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
    using Microsoft.Net.Http.Headers;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9cfd9159d951292929e110b531c03c23c8a4b5da", @"/Areas/Technical/Views/Administration/RuntimeInfos.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Technical/Views/_ViewImports.cshtml")]
    public class Areas_Technical_Views_Administration_RuntimeInfos : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Technical.Models.RuntimeInfosViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page body in order to the output; nothing here is awaited, which is why
        /// warning 1998 (async without await) is switched off around it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write, and the boolean says whether
            // the written text is a fixed literal (true) or a computed value (false).
            BeginContext(174, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
  
    // _LayoutTechnical wraps this body after it has run and can read ViewBag.Title, so both values
    // only need to be set somewhere in ExecuteAsync.
    ViewBag.Title = "Runtime infos";
    Layout = "_LayoutTechnical";

#line default
#line hidden
            BeginContext(339, 245, true);
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\" id=\"runtimeInfoContainer\">\r\n    <div class=\"col-11 px-0\">\r\n        <div class=\"gridContainer\" id=\"runtimeInfoContent\">\r\n            <h2>Runtime infos</h2>\r\n\r\n            Active culture (thread) : ");
            EndContext();
            BeginContext(585, 48, false);
#line 12 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
                                // CurrentUICulture rather than CurrentCulture is shown, so this is
                                // the culture used for resource lookup on this thread, for example
                                // "fr-FR".
                                Write(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());

#line default
#line hidden
            EndContext();
            BeginContext(633, 61, true);
            WriteLiteral("\r\n            <br />\r\n            Active culture (session) : ");
            EndContext();
            BeginContext(695, 45, false);
#line 14 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
                                // The manager is resolved from the request's services; with no
                                // active language the ?. yields null and nothing follows the
                                // label.
                                Write(ViewContext.GetService<INavigationContextManager>().ActiveLanguage?.EnglishName);

#line default
#line hidden
            EndContext();
            BeginContext(740, 22, true);
            WriteLiteral("\r\n            <br />\r\n");
            EndContext();
#line 16 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
             // Entries are written in the collection's own order, one line each.
             foreach (var elements in Model.Informations)
            { 

#line default
#line hidden
#line 17 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
                 // An entry with a blank key (an empty line) prints its value without the " : "
                 // label.
                 if (!string.IsNullOrWhiteSpace(elements.Key))
                {
                    

#line default
#line hidden
            BeginContext(934, 15, false);
#line 19 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
               // Write HTML-encodes the key, so a key such as "A<B" shows as text.
               Write(elements.Key);

#line default
#line hidden
            EndContext();
            BeginContext(977, 3, true);
            WriteLiteral(" : ");
            EndContext();
#line 19 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
                                     
                }

#line default
#line hidden
            BeginContext(1025, 28, false);
#line 21 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
           // Html.Raw skips encoding, so a value may carry markup; for example the entry ("OS",
           // "<b>Linux</b>") renders "OS : " followed by a bold Linux and a line break.
           Write(Html.Raw(elements.Value));

#line default
#line hidden
            EndContext();
            BeginContext(1055, 24, true);
            WriteLiteral("                <br />\r\n");
            EndContext();
#line 23 "CalreVik.Front.UI/Areas/Technical/Views/Administration/RuntimeInfos.cshtml"
            }

#line default
#line hidden
            BeginContext(1094, 312, true);
            // The ids passed to DefineHeightContent match the outer container and inner content
            // divs written at the start of the page, so renaming either id means changing it in
            // both places.
            WriteLiteral(@"        </div>
    </div>
</div>

<script>
    $(document).ready(function () {
        DefineHeightContent('#runtimeInfoContainer', '#runtimeInfoContent')
        $(window).resize(function () {
            DefineHeightContent('#runtimeInfoContainer', '#runtimeInfoContent')
        })
    })
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are set on the page before ExecuteAsync runs; Html is the one the loop
        /// uses for Html.Raw.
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
        public IHtmlHelper<CalreVik.Front.UI.Areas.Technical.Models.RuntimeInfosViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
