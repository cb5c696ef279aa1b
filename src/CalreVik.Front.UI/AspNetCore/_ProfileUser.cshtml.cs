/*
 * Renders the logged-in user's profile panel as an HTML fragment: a close link whose tooltip comes
 * from a translation lookup, five partial views placed in Bootstrap grid columns, and a script
 * that binds the close link to a client-side handler. ExecuteAsync writes literal markup and
 * computed values strictly in page order. It awaits each partial before writing the next chunk, so
 * each partial's output lands in its slot. Three partials receive Model.LoggedUserActions, and the
 * other two get this page's own ProfileUserModel. The view engine fills the injected properties at
 * the end before ExecuteAsync runs, and Html is what the body uses.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_ProfileUser__ProfileUser), "mvc.1.0.view", "/Areas/Common/Views/ProfileUser/_ProfileUser.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#line 2 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 3 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 4 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Options;

#line default
#line hidden
#line 5 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 6 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL;

#line default
#line hidden
#line 7 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 8 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 9 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 10 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 11 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 12 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Framework;

#line default
#line hidden
#line 13 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 14 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 15 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 16 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core;

#line default
#line hidden
#line 17 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 18 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 19 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services;

#line default
#line hidden
#line 20 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
#line 21 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 22 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 23 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 24 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 25 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 26 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 27 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 28 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 29 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 30 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using Microsoft.CSharp.RuntimeBinder;

#line default
#line hidden
#line 31 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Framework.Extensions;

#line default
#line hidden
#line 32 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Services;

#line default
#line hidden
#line 33 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 1 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 2 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 3 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 4 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 5 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 6 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 7 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 8 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
#line 10 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
using CalreVik.Front.UI.Areas.Common.Models;

#line default
#line hidden
#line 11 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"

#line default
#line hidden
    /// <summary>
    /// Each attribute records a SHA1 of one Razor source, the view itself and the imports it pulls
    /// in, so the hosting layer can tell whether this class still matches those sources.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"608bdc7eddcb8899090b249721b2f60183420fff", @"/Areas/Common/Views/ProfileUser/_ProfileUser.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_ProfileUser__ProfileUser : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.ProfileUser.ProfileUserModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the output as an alternating sequence of WriteLiteral for fixed markup and Write
        /// for computed values. Each one is wrapped in a BeginContext/EndContext pair, and nothing
        /// is returned apart from the task.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // BeginContext takes a start position and length within the view source plus a flag
            // that is true for literal text. For example, (197, 259, true) covers the opening
            // markup, and each later pair starts near where the previous span ended: 457 plus 83
            // reaches 540, where the next literal begins. Every BeginContext here has a matching
            // EndContext before the next one starts.
            BeginContext(197, 259, true);
            WriteLiteral(@"

<div class=""col-12"">
    <div class=""row mb-3"">
        <div class=""col-12  d-flex justify-content-end"">
            <a class=""wrapperBtn""  id=""closeProfileUser"">
                <div class=""iconBtn-red"">
                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(457, 83, false);
#line 10 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
                                                // Looks up the label under the "Generic.Labels"
                                                // group with key "closeButton" and writes it inside
                                                // the tooltip div opened by the previous literal.
                                                // Write outputs IHtmlContent unchanged and
                                                // HTML-encodes other values.
                                                Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
            EndContext();
            // Closes the tooltip and the close link, then opens the two-column row. "col-12
            // col-lg-6" makes each column full width below the large breakpoint and half width
            // from it upward.
            BeginContext(540, 250, true);
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-times""></i></span>
                </div>
            </a>
        </div>
    </div>
    <div class=""row"">
        <!-- user information -->
        <div class=""col-12 col-lg-6"">
            ");
            EndContext();
            BeginContext(791, 80, false);
#line 19 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Called without a model argument, so the partial receives this page's ProfileUserModel
       // through the current ViewData. Awaiting it keeps the identity block ahead of the markup
       // written next.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_IdentityUser.cshtml"));

#line default
#line hidden
            EndContext();
            BeginContext(871, 108, true);
            WriteLiteral("\r\n\r\n        </div>\r\n        <!-- Right and timezone -->\r\n        <div class=\"col-12 col-lg-6\">\r\n            ");
            EndContext();
            BeginContext(980, 102, false);
#line 23 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Passes only Model.LoggedUserActions, so inside the partial the model is that value and
       // not the whole ProfileUserModel. Model must be set before this line runs, or the member
       // access throws.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_RightUser.cshtml", Model.LoggedUserActions));

#line default
#line hidden
            EndContext();
            BeginContext(1082, 139, true);
            // Ends the first row and opens a second row whose first column uses "col-md-6". That
            // column switches to half width at the medium breakpoint, while its sibling column
            // below switches at large.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n\r\n    <div class=\"row\">\r\n        <!-- subscription -->\r\n        <div class=\"col-12 col-md-6\">\r\n            ");
            EndContext();
            BeginContext(1222, 105, false);
#line 29 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Renders first in the subscription column and, like the rights partial above, receives
       // Model.LoggedUserActions as its model.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_DefaultRight.cshtml", Model.LoggedUserActions));

#line default
#line hidden
            EndContext();
            BeginContext(1327, 14, true);
            WriteLiteral("\r\n            ");
            EndContext();
            BeginContext(1342, 84, false);
#line 30 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Follows the default-right partial in the same column and receives the page's own model,
       // because no model argument is given.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_SubscriptionUser.cshtml"));

#line default
#line hidden
            EndContext();
            BeginContext(1426, 72, true);
            WriteLiteral("\r\n        </div>   \r\n        <div class=\"col-12 col-lg-6\">\r\n            ");
            EndContext();
            BeginContext(1499, 80, false);
#line 32 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Opens the second column of the lower row and receives the page's own model.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_TimeZoneUser.cshtml"));

#line default
#line hidden
            EndContext();
            BeginContext(1579, 14, true);
            WriteLiteral("\r\n            ");
            EndContext();
            BeginContext(1594, 108, false);
#line 33 "D:\META-DATA-ANALYSIS-CORE-FRONT\02 CalreVik.Front.UI\Areas\Common\Views\ProfileUser\_ProfileUser.cshtml"
       // Third partial to receive Model.LoggedUserActions; it sits under the time-zone block in
       // the same column.
       Write(await Html.PartialAsync("~/Areas/Common/Views/ProfileUser/_DefaultLanguage.cshtml", Model.LoggedUserActions));

#line default
#line hidden
            EndContext();
            BeginContext(1702, 181, true);
            // Closes the grid and emits a script that attaches profileUser.displayProfileUser to
            // clicks on #closeProfileUser. The id in the first literal and this selector must stay
            // identical, or the close link does nothing. If this fragment is inserted after the
            // page has loaded, jQuery runs the ready callback right away, so the binding still
            // happens. The profileUser object must exist on the page when that callback runs.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#closeProfileUser\").on(\"click\", profileUser.displayProfileUser);\r\n    })\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view engine through property injection before ExecuteAsync. Its setter is
        /// private, so only that injection path assigns it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Injected helper that turns lambda expressions over the model into model expressions.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Injected URL builder, available to the page for generating links.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// Injected helper for invoking view components from the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Injected helper for serializing values to JSON inside the markup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to ProfileUserModel. It is the helper that both the translation call and every
        /// PartialAsync call in ExecuteAsync go through, so it must be set before rendering starts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.ProfileUser.ProfileUserModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
