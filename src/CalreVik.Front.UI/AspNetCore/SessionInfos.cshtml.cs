/*
 * Lists every session in the model as nested HTML lists inside the technical layout. ExecuteAsync
 * sets the title and layout, then opens the container and an outer list. For each entry of
 * SessionList it writes the session key, its element count and a clear link, followed by an inner
 * list of its SessionElements, each with a link that removes that one element. Both kinds of link
 * carry the session key as a route value. A closing script sizes the container on load and on
 * resize.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Technical_Views_Administration_SessionInfos), "mvc.1.0.view", "/Areas/Technical/Views/Administration/SessionInfos.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.Extensions;
    #line 1 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
    using Microsoft.Net.Http.Headers;
    
    #line default
    #line hidden
    /// <summary>
    /// Each attribute records the SHA1 of one source file, this view and the _ViewImports it
    /// inherits, so a runtime that compiles views can tell whether this class is stale. The
    /// _ViewImports hash is the same as on the other Technical views because they share that file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"bca26edacf1e794e6cc9ef560f3c02b10151a629", @"/Areas/Technical/Views/Administration/SessionInfos.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Technical/Views/_ViewImports.cshtml")]
    public class Areas_Technical_Views_Administration_SessionInfos : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Technical.Models.Sessions.SessionsListInfoModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Renders the session list: one item per session with a clear link, and a nested list of
        /// its elements, each with its own remove link.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The source offsets follow the view's layout. This two-character span ends at offset
            // 86 and the next literal starts at 171, so the 85 characters in between are the code
            // block that sets Title and Layout and writes nothing.
            BeginContext(84, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
  
    ViewBag.Title = "Sessions management";
    // The layout is resolved only after this body has run, so a _LayoutTechnical that cannot be
    // found in the view locations makes the render fail at that point, not here.
    Layout = "_LayoutTechnical";

#line default
#line hidden
            BeginContext(171, 229, true);
            // The container divs and the outer <ul> opened here are closed only by the final
            // literal, so everything the session loop writes ends up inside them.
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\" id=\"userSessionContainer\">\r\n    <div class=\"col-11 px-0\">\r\n        <div class=\"gridContainer\" id=\"userSessionContent\">\r\n            <h2>Existing sessions</h2>\r\n\r\n            <ul>\r\n");
            EndContext();
#line 15 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                 // An empty SessionList leaves only the bare <ul></ul>.
                 foreach (var session in Model.SessionList)
                { 

#line default
#line hidden
            BeginContext(480, 72, true);
            // The <li> opened here for one session stays open through its nested list and is
            // closed by the literal written after the inner loop.
            WriteLiteral("                    <li>\r\n                        <span>Session with id ");
            EndContext();
            BeginContext(553, 18, false);
#line 17 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                                           // Write HTML-encodes the key, so a key holding
                                           // characters such as < or & is shown as text rather
                                           // than parsed as markup.
                                           Write(session.SessionKey);

#line default
#line hidden
            EndContext();
            BeginContext(571, 12, true);
            WriteLiteral(" containing ");
            EndContext();
            BeginContext(584, 31, false);
#line 17 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                                                                                         // Count() walks SessionElements here and the inner
                                                                                         // loop walks it again. Both passes must see the same
                                                                                         // elements, or the shown count will not match the
                                                                                         // listed entries.
                                                                                         Write(session.SessionElements.Count());

#line default
#line hidden
            EndContext();
            BeginContext(615, 42, true);
            WriteLiteral(" elements</span>\r\n                        ");
            EndContext();
            BeginContext(658, 88, false);
#line 18 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                   // With no controller given, ActionLink uses the current controller and area.
                   // The session key travels as the "sessionId" route value of a plain GET link.
                   Write(Html.ActionLink("Clear session", "ClearSession", new { sessionId = session.SessionKey }));

#line default
#line hidden
            EndContext();
            BeginContext(746, 38, true);
            // This inner <ul> is written even for a session with no elements, which then shows an
            // empty list under its clear link.
            WriteLiteral("<br />\r\n                        <ul>\r\n");
            EndContext();
#line 20 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                             // Element keys only need to be unique within one session, because
                             // every remove link also carries the session key.
                             foreach (var element in session.SessionElements)
                            { 

#line default
#line hidden
            BeginContext(894, 74, true);
            WriteLiteral("                                <li>\r\n                                    ");
            EndContext();
            BeginContext(969, 11, false);
#line 22 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                               // The key is encoded here for display, while the link below passes
                               // the same raw key as a route value, which the URL generator
                               // escapes for the URL.
                               Write(element.Key);

#line default
#line hidden
            EndContext();
            BeginContext(980, 38, true);
            WriteLiteral("\r\n                                    ");
            EndContext();
            BeginContext(1019, 119, false);
#line 23 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                               // Both route values are required for a removal: "sessionId" picks the
                               // session and "elementKey" picks the entry inside it.
                               Write(Html.ActionLink("Remove element", "RemoveSessionKey", new { sessionId = session.SessionKey, elementKey = element.Key }));

#line default
#line hidden
            EndContext();
            BeginContext(1138, 47, true);
            // Each element's <li> is closed right after its remove link, so the elements sit as
            // siblings in the inner list.
            WriteLiteral("<br />\r\n                                </li>\r\n");
            EndContext();
#line 25 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                            } 

#line default
#line hidden
            BeginContext(1216, 90, true);
            // Tags close in the reverse order of opening: the inner </ul>, then a spacing <br />,
            // then the session's </li>.
            WriteLiteral("                        </ul>\r\n                        <br />\r\n                    </li>\r\n");
            EndContext();
#line 29 "CalreVik.Front.UI/Areas/Technical/Views/Administration/SessionInfos.cshtml"
                } 

#line default
#line hidden
            BeginContext(1325, 331, true);
            // The selectors must stay in step with userSessionContainer and userSessionContent
            // above. DefineHeightContent runs on load and on each resize.
            WriteLiteral(@"            </ul>
        </div>
    </div>
</div>

<script>
    $(document).ready(function () {
        DefineHeightContent('#userSessionContainer', '#userSessionContent')
        $(window).resize(function () {
            DefineHeightContent('#userSessionContainer', '#userSessionContent')
        })
    })
</script>");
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
        /// Both ActionLink calls above go through this helper, which is typed to the page model
        /// SessionsListInfoModel.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Technical.Models.Sessions.SessionsListInfoModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
