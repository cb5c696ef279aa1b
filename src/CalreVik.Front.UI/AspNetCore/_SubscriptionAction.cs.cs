/*
 * Renders the subscribe and unsubscribe control for one metadata item as HTML, followed by an
 * inline script that drives it. ExecuteAsync writes the markup top to bottom and writes nothing
 * further when the model says metadata is not functional. Each of the up to four translated labels
 * runs TranslationTagHelper through the same execution context, scope manager and runner fields,
 * in a fixed Begin, run, write, End order. The model's Id decides which of the two buttons the
 * script shows at page load. The script then posts to the SubscribeMetadata or UnsubscribeMetadata
 * action and swaps the buttons on success, sharing the page-level subscriptionId variable between
 * the two calls.
 */
#pragma checksum "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "69c55570b40d10c7c3c936742716376c54fa2c89"
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_MetadataSubscription__SubscriptionAction), "mvc.1.0.view", "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using System.Text.Encodings.Web;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc;
    using Kendo.Mvc.Extensions;
    
    #nullable restore
#line 1 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "/Areas/Common/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.BLL;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 5 "/Areas/Common/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 6 "/Areas/Common/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    /// <summary>
    /// Ties the view and its imports file to SHA1 hashes of their source text.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"69c55570b40d10c7c3c936742716376c54fa2c89", @"/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_MetadataSubscription__SubscriptionAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription.SubscriptionActionViewModel>
    {
        /// <summary>
        /// Holds the context of the translation tag currently being processed. Begin replaces it
        /// for each tag and End restores the outer one, which here is the initial value because the
        /// tags are not nested.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner is created per page instance and reused for all four translation tags.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the group key text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, before it is copied to the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing store for the scope manager. It stays null until the first translation tag asks
        /// for it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily built scope manager. It is wired to the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope so that tag bodies write into their own buffer and not into the
        /// response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check makes the manager be created once per page instance and then
                // reused for every tag.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// A single field is reused for each translation tag. Each tag assigns a fresh instance
        /// from CreateTagHelper, so settings from an earlier label never carry over.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// These static attributes hold the item keys of the four labels, in the order unsubscribe,
        /// subscribe, cards only and cards with children. The group key is not stored here because
        /// each tag writes it through a writing scope.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "unsubscribe", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "subscribe", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelCardsForDropdown", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelCardsAndChildrenForDropdown", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole partial in document order. Every chunk of output is wrapped in a
        /// BeginContext and EndContext pair.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(99, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
      
        // When metadata is not functional, only the leading newline has been written. No buttons,
        // token or script reach the page, so the rest of the script can rely on its elements
        // existing.
        if (!Model.IsMetadataFunctional)
        {
            return;
        }
    

#line default
#line hidden
            // The unsubscribe button sits in the div with id metadataUnsubscribe. The script
            // attaches its click handler to that div and hides or shows the div with d-none.
            BeginContext(155, 277, true);
            WriteLiteral("<div class=\"subscription d-flex flex-row justify-content-around align-content-center wrapperBtn mx-1\">\r\n    <div id=\"metadataUnsubscribe\">\r\n        <button class=\"btn fixed bt-orange mt-1\">\r\n            <i class=\"fas fa-envelope-open\"></i>\r\n            <span>\r\n                ");
            EndContext();
            BeginContext(432, 112, false);
            // The tag is self-closing and its body delegate is empty, so the helper has no child
            // content to work with. Only its groupKey and itemKey attributes drive the output.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "69c55570b40d10c7c3c936742716376c54fa2c896282", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The group key is written into a temporary writing scope and read back as a string.
            // It is then both assigned to the helper and recorded as an attribute on the context.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The item key comes from the static attribute object, so no new attribute is
            // allocated for each render.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The runner runs the helper with the attributes set above. If the helper did not
            // replace the content, SetOutputContentAsync fills it from the empty body.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The tag output goes to the page writer, and End then pops the scope. Leaving out End
            // would leave the stale context in place for the next tag.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(544, 259, true);
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n    <div id=\"metadataSubscribe\">\r\n        <button class=\"btn dropdown-toggle fixed bt-orange mt-1\" data-toggle=\"dropdown\">\r\n            <i class=\"fas fa-envelope\"></i>\r\n            <span>\r\n                ");
            EndContext();
            BeginContext(803, 110, false);
            // Same steps as the unsubscribe label: the Generic.Labels group with the subscribe
            // item key, placed inside the dropdown toggle button.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "69c55570b40d10c7c3c936742716376c54fa2c898564", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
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
            EndContext();
            BeginContext(913, 406, true);
            // The first menu item always renders, with data-parent="false". The script's Subscribe
            // function reads this attribute as the IsMetadataParent value it posts.
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <ul class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n            <li class=\"dropdown-item text-center dropdownSelectSubscription\" data-parent=\"false\">\r\n                    <span>\r\n                        ");
            EndContext();
            BeginContext(1319, 123, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "69c55570b40d10c7c3c936742716376c54fa2c8910998", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Subscription");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // This label and the children option use the Subscription group, not Generic.Labels.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1442, 54, true);
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n");
            EndContext();
#line 27 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
              // The second menu item is written only when AllowSubscriptionForChildren is true.
              // Its data-parent="true" makes Subscribe post IsMetadataParent as true, so clicking
              // it subscribes the item together with its children.
              if (Model.AllowSubscriptionForChildren)
              {

#line default
#line hidden
            BeginContext(1565, 154, true);
            WriteLiteral("                <li class=\"dropdown-item text-center dropdownSelectSubscription\" data-parent=\"true\">\r\n                    <span>\r\n                        ");
            EndContext();
            BeginContext(1719, 134, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "69c55570b40d10c7c3c936742716376c54fa2c8913581", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Subscription");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1853, 54, true);
            WriteLiteral("\r\n                    </span>\r\n                </li>\r\n");
            EndContext();
#line 34 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
                  }

#line default
#line hidden
            BeginContext(1922, 102, true);
            // subscriptionId is global to the page, so only one copy of this partial can be used
            // per page without the copies overwriting each other's Id and element ids.
            // The antiforgery token the unsubscribe call posts.
            WriteLiteral("        </ul>\r\n    </div>\r\n</div>\r\n");
            Write(Html.AntiForgeryToken());
            // The empty string is the value Unsubscribe checks to decide whether there is anything
            // to cancel.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n    var subscriptionId = \'\';\r\n\r\n");
            EndContext();
#line 45 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
     // With an Id, its value is written unquoted into the script. For example, Id 42 yields
     // "subscriptionId = 42;", so subscriptionId becomes a number and the !== '' test in
     // Unsubscribe passes.
     if (Model.Id.HasValue)
    {

#line default
#line hidden
                BeginContext(2060, 8, true);
                WriteLiteral("        ");
                EndContext();
                BeginContext(2070, 17, true);
                WriteLiteral("subscriptionId = ");
                EndContext();
                BeginContext(2088, 14, false);
#line 47 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
                                       // The value goes through Write, so it is HTML-encoded
                                       // before it lands inside the script.
                                       Write(Model.Id.Value);

#line default
#line hidden
                EndContext();
                BeginContext(2102, 3, true);
                WriteLiteral(";\r\n");
                EndContext();
#line 48 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
    }

#line default
#line hidden
            BeginContext(2112, 43, true);
            // The code inside the ready callback runs once the DOM is loaded, so the button divs
            // written above already exist when they are toggled.
            WriteLiteral("\r\n    $(document).ready(function()\r\n    {\r\n");
            EndContext();
#line 52 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
       
      // The same HasValue test picks the starting button. Both divs are always rendered, and the
      // other one is hidden through d-none.
      if (Model.Id.HasValue)
      {

#line default
#line hidden
                BeginContext(2199, 12, true);
                WriteLiteral("            ");
                EndContext();
                BeginContext(2213, 29, true);
                WriteLiteral("DisplayUnsubscribeButton();\r\n");
                EndContext();
#line 55 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
      }
      else
      {

#line default
#line hidden
                BeginContext(2278, 12, true);
                WriteLiteral("            ");
                EndContext();
                BeginContext(2292, 27, true);
                WriteLiteral("DisplaySubscribeButton();\r\n");
                EndContext();
#line 58 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
      }
    

#line default
#line hidden
            BeginContext(2330, 626, true);
            // Every element with the dropdownSelectSubscription class gets Subscribe as its click
            // handler, so inside Subscribe this is the clicked li. jQuery's data() turns the
            // "true" or "false" text into a boolean. DisplayUnsubscribeButton and
            // DisplaySubscribeButton only toggle d-none on the two divs.
            WriteLiteral("\r\n        $(\".dropdownSelectSubscription\").on(\"click\", Subscribe);\r\n        $(\"#metadataUnsubscribe\").on(\"click\", Unsubscribe);\r\n    });\r\n\r\n    function DisplayUnsubscribeButton()\r\n    {\r\n        $(\"#metadataSubscribe\").addClass(\"d-none\");\r\n        $(\"#metadataUnsubscribe\").removeClass(\"d-none\");\r\n    }\r\n\r\n    function DisplaySubscribeButton()\r\n    {\r\n        $(\"#metadataUnsubscribe\").addClass(\"d-none\");\r\n        $(\"#metadataSubscribe\").removeClass(\"d-none\");\r\n    }\r\n\r\n    function Subscribe()\r\n    {\r\n\r\n        var isMetadataParent = $(this).data(\"parent\");\r\n        var body = JSON.stringify({\r\n            MetadataId: ");
            EndContext();
            BeginContext(2957, 16, false);
#line 87 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
                   // MetadataId is written as-is inside the object literal passed to
                   // JSON.stringify, so its rendered text must be a valid JavaScript value.
                   Write(Model.MetadataId);

#line default
#line hidden
            EndContext();
            BeginContext(2973, 73, true);
            WriteLiteral(",\r\n            IsMetadataParent: isMetadataParent});\r\n        var url = \'");
            EndContext();
            BeginContext(3047, 80, false);
#line 89 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
             // Url.Action builds the SubscribeMetadata route in the Common area. The result is
             // placed inside a single-quoted JavaScript string.
             Write(Url.Action("SubscribeMetadata","MetadataSubscription",new { area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(3127, 645, true);
            // Subscribe sends the JSON body without the antiforgery token. On success it expects a
            // Notifications property and an Id, and it stores the Id in subscriptionId so a later
            // Unsubscribe works without reloading the page. On error it only logs, so the visible
            // button does not change.
            WriteLiteral(@"';
        $.ajax({
            type: ""POST"",
            url: url,
            data: body,
            dataType: ""json"",
            contentType: ""application/json; charset=utf-8"",
            success: function(result)
            {
                loadNotification(result.Notifications);
                subscriptionId = result.Id;
                DisplayUnsubscribeButton();
            },
            error: function(result, status, error)
            {
                console.log(error);
            }
        });

    }

    function Unsubscribe()
    {
        if (subscriptionId !== '') {
            var url = '");
            EndContext();
            BeginContext(3773, 82, false);
#line 110 "/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml"
                 // When subscriptionId is still the empty string, Unsubscribe sends no request and
                 // just shows the subscribe button again.
                 Write(Url.Action("UnsubscribeMetadata","MetadataSubscription",new { area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(3855, 581, true);
            // The unsubscribe call is a POST with the Id in the subscribeId field and the page's
            // antiforgery token. Its success response is handed to loadNotification as it is,
            // unlike the subscribe response, which wraps notifications in a Notifications
            // property. subscriptionId keeps its old value after success.
            WriteLiteral(@"';
            $.ajax({
                type: ""POST"",
                url: url,
                data: { subscribeId: subscriptionId, __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val() },
                dataType: ""json"",
                success: function (notifications) {
                    loadNotification(notifications);
                    DisplaySubscribeButton();
                },
                error: function (result, status, error) {
                    console.log(error);
                }
            });
        }
        else {
            DisplaySubscribeButton();
        }
    }

</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the two action URLs that the script posts to.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the page's view model and writes the antiforgery hidden input that the
        /// unsubscribe request reads by name.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription.SubscriptionActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
