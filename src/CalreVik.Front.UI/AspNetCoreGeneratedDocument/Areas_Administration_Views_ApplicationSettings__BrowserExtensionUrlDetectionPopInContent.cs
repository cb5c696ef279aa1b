/*
 * Renders the content of the URL-detection pop-in. A form with id url-detection-form holds a
 * hidden Id, an antiforgery token, a Name box and a url-type UrlBase box, and the validate and
 * cancel buttons follow outside the form. The script checks UrlBase with checkUrlFormat on blur
 * and again on a validate click, stopping if the check fails, and otherwise POSTs the serialized
 * form to CreateUrlDetection. A Result of success closes the pop-in-url-detection window and calls
 * refreshUrlList, and every successful reply shows a notification built from the response. A
 * failed request shows a translated error notification instead.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionPopInContent), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services;
    using CalreVik.Contracts.Constants;
    using CalreVik.Framework.Abstractions;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInC" +
        "ontent.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionPopInContent : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.BrowserExtension.BrowserExtensionUrlDetection>
    {
        /// <summary>
        /// A static attribute added to the form tag at render time. It gives the form the id
        /// url-detection-form, which the script looks up before serializing.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("url-detection-form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        /// <summary>
        /// Holds the execution context of the form tag while its helpers run; Begin sets it and End
        /// restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// Runs the helpers added to the current execution context against the shared output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access, the scope manager ties helper scopes to the page's
        /// writing-scope methods, so the form's child content is buffered rather than written
        /// straight to the page.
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
        /// <summary>
        /// The form helper and its end-of-form companion both process the same form element; the
        /// second writes any content queued for the end of the form.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Emits the script first, then the form through the tag helper pipeline, then the buttons.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
            // The bindings run inside the ready callback and target #UrlBase and
            // #valid-url-detection-form, both written after this script. checkUrlFormat must
            // return a falsy value for a bad URL, because that return value is what cancels the
            // POST.
            WriteLiteral("\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#UrlBase\").on(\"blur\", function () {\r\n            var id = $(this).attr(\'id\');\r\n            checkUrlFormat(id);\r\n        });\r\n\r\n        $(\"#valid-url-detection-form\").click(function () {\r\n\r\n            if (!checkUrlFormat(\'UrlBase\')) {\r\n                return;\r\n            }\r\n\r\n            var form = $(\"#url-detection-form\");\r\n            var url = \'");
#nullable restore
#line 28 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                 // The POST goes to the same action name that the container script requests with
                 // GET; here it receives the form fields.
                 Write(Url.Action("CreateUrlDetection", "ApplicationSettings", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // form.serialize() encodes every named field inside the form, so the hidden Id, the
            // token, Name and UrlBase are all sent. The buttons sit outside the form and add
            // nothing.
            WriteLiteral(@"';
            $.ajax({
                type: ""POST"",
                url: url,
                data: form.serialize(),
                success: function (data) {
                    if (data.Result == '");
#nullable restore
#line 33 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                   // The constant is HTML-encoded into the script; success has no
                                   // special characters, so the comparison is against the literal
                                   // word success.
                                   Write("success");

#line default
#line hidden
#nullable disable
            // Only a success result closes the window and reloads the list. loadNotification runs
            // for any successful reply, so a non-success Result still shows the server's message
            // while the window stays open.
            WriteLiteral(@"'){
                        $(""#pop-in-url-detection"").data(""kendoWindow"").close();
                        refreshUrlList();
                    }
                    loadNotification(
                        [
                            {
                                NameEntity: data.Notification.NameEntity,
                                Message: data.Notification.Message,
                                Type: data.Notification.Type
                            }
                        ]
                    );
                },
                error: function (result, status, error) {
                    loadNotification(
                        [
                            {
                                NameEntity: """",
                                Message: """);
#nullable restore
#line 54 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                       // The error text is built from the translation at render
                                       // time and inserted raw between double quotes inside the
                                       // script.
                                       Write(Html.Raw(Html.TranslationString("UI.Administration.ApplicationSettings", "errorNotificationUrlDetection")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                Type: \'");
#nullable restore
#line 55 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                  // Passes the constant error as the notification type.
                                  Write("error");

#line default
#line hidden
#nullable disable
            // The cancel button only closes the window, and nothing is sent.
            WriteLiteral("\'\r\n                            }\r\n                        ]\r\n                    );\r\n                }\r\n            });\r\n        });\r\n\r\n        $(\"#cancel-button-url-detection\").click(function () {\r\n            $(\"#pop-in-url-detection\").data(\"kendoWindow\").close();\r\n        });\r\n    });\r\n</script>\r\n\r\n");
            // Begin opens a scope for the form element. The lambda holds the form's child content
            // and runs only when a helper or SetOutputContentAsync asks for that content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "11460aa4e6f683b0312de27559bad5dfb82a0c1a5631e93767941851ce2de2249730", async() => {
                WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 76 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
// The Id and the antiforgery token travel as hidden fields, so they are part of the serialized
// POST even though the user never edits them.
Write(Html.HiddenFor(model => model.Id));
Write(Html.AntiForgeryToken());

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n    <div class=\"row mx-0 my-2\">\r\n        <div class=\"col-12 my-1\">\r\n            <span class=\"important-text\">");
#nullable restore
#line 78 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                    Write(Html.Translation("UI.Administration.ApplicationSettings", "popInNameLabelUrlDetection"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"col-12 my-1\">\r\n            ");
#nullable restore
#line 81 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
       // TextBoxFor gives this input the name and id Name, so it posts under that key.
       Write(Html.TextBoxFor(model => model.Name, new { @class = "input-popin" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
        </div>
    </div>
    <div class=""row mx-0 my-2"">
        <div class=""col-12 my-1"">
            <span class=""important-text"">");
#nullable restore
#line 86 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                    Write(Html.Translation("UI.Administration.ApplicationSettings", "popInUrlBaseLabelUrlDetection"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"col-12 my-1\">\r\n            ");
#nullable restore
#line 89 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
       // The input's name and id become UrlBase, which is the id the ready callback binds to and
       // the one checkUrlFormat('UrlBase') targets.
       Write(Html.TextBoxFor(model => model.UrlBase, new { @class = "input-popin", @type = "url" }));

#line default
#line hidden
#nullable disable
                // data-for="UrlBase" matches the input id passed to checkUrlFormat, which links
                // the hidden error message to this field.
                WriteLiteral("\r\n\r\n            <span class=\"text-danger\" data-for=\"UrlBase\" style=\"display:none;\">");
#nullable restore
#line 91 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
                                                                             Write(Html.Raw(TranslationProvider.GetLabel("Generic.Errors", "invalidUrlFormat")));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span>\r\n        </div>\r\n\r\n    </div>\r\n");
            }
            );
            // The helpers must be created and added to the context before RunAsync, and the id
            // attribute is added alongside them.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // RunAsync runs each helper's processing against the shared form output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the buffered child content from the lambda is
            // rendered now; skipping this step would drop the form's fields.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form, then End pops the scope. Begin and End must stay paired,
            // or later tag helpers would use the wrong context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The validate and cancel buttons are type=button and sit outside the form, so
            // clicking them never submits it natively; the click handlers are the only path.
            WriteLiteral("\r\n<div class=\"row\">\r\n    <div class=\"buttons-action-popin buttons-action-popin-fixed-bottom col-12 \">\r\n        <button type=\"button\" class=\"bt-action-valid-popin mr-2\" id=\"valid-url-detection-form\">\r\n            <i class=\"fas fas fa-check mr-2\"></i>\r\n            <span>\r\n                ");
#nullable restore
#line 112 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
           // The button captions come from TranslationProvider.GetLabel.
           Write(TranslationProvider.GetLabel("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button type=\"button\" class=\"bt-action-cancel-popin\" id=\"cancel-button-url-detection\">\r\n            <i class=\"fas fas fa-times mr-2\"></i>\r\n            <span>\r\n                ");
#nullable restore
#line 117 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml"
           Write(TranslationProvider.GetLabel("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view activator before ExecuteAsync runs; it supplies the URL error message
        /// and the button captions.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.BLL.BrowserExtension.BrowserExtensionUrlDetection> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
