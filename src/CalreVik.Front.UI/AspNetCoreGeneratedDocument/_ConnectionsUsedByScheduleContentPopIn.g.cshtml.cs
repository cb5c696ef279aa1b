/*
 * Renders the popup body that lists, for each connection in the model, the schedules that use it.
 * The list sits between two translated messages and above a close button. Each message and the
 * button label come from TranslationTagHelper, which runs three times through the same begin, run,
 * write and end sequence. Each connection becomes a clickable header paired with a block whose id
 * is "connection-content-" plus ConnectionId. The inline collapseConnection function toggles that
 * block through the header's data-contentid. With more than one connection, every block starts
 * collapsed under a left caret; with exactly one, it starts open under a down caret.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionsUsedByScheduleContentPopIn), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContentPopIn.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
using CalreVik.Front.UI.Areas.Import.Models.Connection;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The page model is a list of connection usages, each carrying an id, a label and its
    /// schedules.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContentPopIn.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionsUsedByScheduleContentPopIn : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<List<ConnectivityConnectionUsageForScheduleModel>>
    {
        /// <summary>
        /// Holds the context of the translation tag currently being processed. Each Begin replaces
        /// it and the matching End restores the enclosing one, so the three translation blocks are
        /// processed one after another, never nested.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered groupKey text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the scope manager, left null until first use.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The manager is created on first access and bound to this page's
                // StartTagHelperWritingScope and EndTagHelperWritingScope. That binding lets tag
                // helper content be captured into the page's writer stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field is reused for all three translation tags. CreateTagHelper assigns a fresh
        /// instance at each tag, so GroupKey and ItemKey never carry over from the previous tag.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// These static attributes are shared by every render. They hold the item keys in the order
        /// the page uses them: the explanatory message, the contact-admin message, then the close
        /// button label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "connectionUsedDeletionPopInContent", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "connectionUsedDeletionContactAdminContent", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "closeButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<div class=\"col-12 px-0\" id=\"connection-used-content\">\r\n    <div class=\"col-12 d-flex flex-row px-0\">\r\n        ");
            // Opens a self-closing "translation" element. The empty async body means the tag has
            // no child content. The string argument is the tag's unique id and is passed as given.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "bca5b0881ab5313352d954ab74cf33713eda9ffbf882feebbebbcc672e3ec8fa5707", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // groupKey goes through the attribute buffer: the literal is written, then captured
            // back as a string. The result, "UIImportConnection", is both assigned to the helper
            // and recorded as an output attribute.
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIImportConnection");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // RunAsync lets the helper process the element. If the helper left the content
            // untouched, SetOutputContentAsync fills it from the (empty) child content before the
            // output is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End closes this tag's scope so the next translation tag starts from a clean context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n    </div>\r\n    <ul class=\"mt-1 py-1\" style=\"max-height:160px; overflow-y:auto;\">\r\n");
#nullable restore
         // Iterates the model directly. An empty list produces the list area with no connection
         // headers. A null model throws here before anything further is written.
         foreach (var connection in Model)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div class=\"row mt-1 mx-0 d-flex align-items-center \" data-contentid=\"connection-content-");
#nullable restore
                                                                                                                            // ConnectionId is written into data-contentid so the
                                                                                                                            // header's click can find its block. If two
                                                                                                                            // connections shared an id, jQuery's "#id" lookup
                                                                                                                            // would match the first block for both headers.
                                                                                                                            Write(connection.ConnectionId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" onclick=\"collapseConnection(this);\">\r\n                <span class=\"col-auto px-0 clickable-element mr-2\">");
#nullable restore
                                                             // Write HTML-encodes the label before output.
                                                             Write(connection.ConnectionLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <i");
            // The arguments give the attribute prefix and suffix, their positions in the view
            // source, and the number of value parts that follow (five here).
            BeginWriteAttribute("class", " class=\"", 805, "\"", 903, 5);
            WriteAttributeValue("", 813, "col-auto", 813, 8, true);
            WriteAttributeValue(" ", 821, "px-0", 822, 5, true);
            WriteAttributeValue(" ", 826, "clickable-element", 827, 18, true);
            WriteAttributeValue(" ", 844, "fas", 845, 4, true);
#nullable restore
// Chooses the initial caret from the connection count. With three connections, every header shows
// fa-caret-left; with one, it shows fa-caret-down. collapseConnection swaps both classes on each
// click, so caret and block state stay in step only because this choice matches the
// collapsed-class test below.
WriteAttributeValue(" ", 848, Model.Count > 1 ? "fa-caret-left" : "fa-caret-down", 849, 54, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></i>\r\n            </div>\r\n            <div");
            // The id is built from two parts. For example, ConnectionId 42 gives
            // "connection-content-42", the same value the header's data-contentid names.
            BeginWriteAttribute("id", " id=\"", 947, "\"", 1000, 2);
            WriteAttributeValue("", 952, "connection-content-", 952, 19, true);
#nullable restore
WriteAttributeValue("", 971, connection.ConnectionId, 971, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 1001, "\"", 1114, 6);
            WriteAttributeValue("", 1009, "col-12", 1009, 6, true);
            WriteAttributeValue(" ", 1015, "d-flex", 1016, 7, true);
            WriteAttributeValue(" ", 1022, "flex-row", 1023, 9, true);
            WriteAttributeValue(" ", 1031, "px-0", 1032, 5, true);
            WriteAttributeValue(" ", 1036, "collapsable-popin-element", 1037, 26, true);
#nullable restore
// Uses the same Model.Count > 1 test as the caret. With more than one connection, each block
// starts with collapsed-popin-element; with one connection, no collapsed class is added and the
// block shows open.
WriteAttributeValue(" ", 1062, Model.Count > 1 ? "collapsed-popin-element" : "", 1063, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                <ul class=\"mt-1\">\r\n");
#nullable restore
                     // Lists every schedule of this connection. A connection with no schedules
                     // gets an empty inner list.
                     foreach (var schedule in connection.Schedules)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <li>\r\n");
#nullable restore
                             // HaveLink chooses between an anchor that opens Link in a new tab and
                             // a plain span. Either way, the label is shown.
                             if (schedule.HaveLink)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <a");
            BeginWriteAttribute("href", " href=\"", 1398, "\"", 1419, 1);
#nullable restore
// Link is written through WriteAttributeValue, which HTML-encodes it inside the href.
WriteAttributeValue("", 1405, schedule.Link, 1405, 14, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" target=\"_blank\">");
#nullable restore
                                                                   // The schedule label is HTML-encoded as the anchor
                                                                   // text.
                                                                   Write(schedule.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n");
#nullable restore
                            }
                            else
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <span>");
#nullable restore
                                 // Without a link, the label is HTML-encoded inside a plain span.
                                 Write(schedule.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        </li>\r\n");
#nullable restore
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </ul>\r\n            </div>\r\n");
#nullable restore
        }

#line default
#line hidden
#nullable disable
            // After the list, the second translation tag writes the contact-admin message using
            // the same group key and the second static item key.
            WriteLiteral("    </ul>\r\n    <div class=\"col-12 d-flex flex-row px-0 pb-2 mb-4\">\r\n        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "bca5b0881ab5313352d954ab74cf33713eda9ffbf882feebbebbcc672e3ec8fa14461", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIImportConnection");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The close button uses the fixed id "bt-close-popin"; the script below binds its
            // click handler by that id.
            WriteLiteral("\r\n    </div>\r\n</div>\r\n<div class=\"row\">\r\n    <div class=\"buttons-action-popin buttons-action-popin-fixed-bottom col-12 \">\r\n        <button id=\"bt-close-popin\" class=\"bt-action-cancel-popin\">\r\n            <i class=\"fas fa-times mr-2\"></i>\r\n            <span>\r\n                ");
            // The third translation tag takes its group from "Generic.Labels" rather than
            // "UIImportConnection" and supplies the button text.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "bca5b0881ab5313352d954ab74cf33713eda9ffbf882feebbebbcc672e3ec8fa16706", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // On document ready, a click on the close button closes the window found through the
            // kendoWindow data on "#connection-used". This content must therefore be loaded inside
            // that window. collapseConnection prefixes "#" to the header's data-contentid, toggles
            // collapsed-popin-element on the matching block, and swaps fa-caret-down and
            // fa-caret-left on the header's icon.
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    $(document)\r\n        .ready(function () {\r\n            $(\"#bt-close-popin\").on(\"click\",\r\n                function () {\r\n                    $('#connection-used').data(\"kendoWindow\").close();\r\n                });\r\n        });\r\n\r\n        function collapseConnection(element){\r\n            var contentId = \"#\" + $(element).attr(\"data-contentid\");\r\n            $(contentId).toggleClass(\"collapsed-popin-element\");\r\n            $(element).children(\"i\").toggleClass(\"fa-caret-down fa-caret-left\");\r\n        }\r\n\r\n</script>\r\n");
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
        #line hidden
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is typed to the list model, matching the page's model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<List<ConnectivityConnectionUsageForScheduleModel>> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
