/*
 * Renders the administration partial for browser-extension URL detection. It writes an inline
 * script, an add button, the pop-in container, the URL item list taken from
 * Model.UrlDetectionList, and a confirm-delete dialog wrapped in a form. The script calls three
 * ApplicationSettings actions in the Administration area: refresh by GET, and delete and update by
 * POST with the anti-forgery token. Deletion runs in order: deleteUrl stores the item guid in an
 * input inside the form and opens dialog "DTPN", then the dialog's confirmDeleteUrl action reads
 * that input back and posts it. Action URLs, translated error messages and the result and type
 * strings are written into the script text when the page renders.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionView), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionView.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Routing;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    using CalreVik.BLL.Core;
    using CalreVik.BLL.Core.Services;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Services.Security;
    using CalreVik.Contracts;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Microsoft.AspNetCore.Http.Extensions;

    // Ties the view class to its .cshtml path. The class renders with a
    // BrowserExtensionSettingsViewModel as Model, and the Html helper is typed to that model as
    // well.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionV" +
    "iew.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionView : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.BrowserExtensionSettingsViewModel>
    #nullable disable
    {
        /// <summary>
        /// Static id attribute placed on the form at 263. The script uses the same id in deleteUrl
        /// to store the guid input and in confirmDeleteUrl to read it, so all three places must
        /// match.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("deletetion-url-detection-form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the tag helper element currently open between Begin at 253 and End at 270.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null!;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null!;
        /// <summary>
        /// Created on first read by the property below, so the scope manager exists only when a tag
        /// helper is actually rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Passing StartTagHelperWritingScope and EndTagHelperWritingScope lets the
                    // manager capture a tag helper's body into a buffer instead of the page
                    // output.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly top to bottom: script, add button, pop-in, list, then the form.
        /// Each Write interleaves server values into the literal text at that exact point.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<script>\r\n    function refreshUrlList() {\r\n        var url = \'");
           // The action URL lands inside a single-quoted JavaScript string. The GET response then
           // replaces the whole inner HTML of #content-url-detection, the same div filled at 246.
           // The spinner shows in beforeSend and hides in complete, which runs after both success
           // and error.
           Write(Url.Action("RefreshUrlDetection", "ApplicationSettings", new { Area = "Administration" }));
            WriteLiteral(@"';
        $.ajax({
            type: ""GET"",
            url: url,
            beforeSend: function () {
                showSpinner();
            },
            success: function (data) {
                $(""#content-url-detection"").html(data);
            },
            error: function (result, status, error) {
                console.log(""error"");
            },
            complete: function () {
                hideSpinner();
            }
        });
    }

    function confirmDeleteUrl() {
        var input = $(""#deletetion-url-detection-form"").find(""input"");
        if (input != undefined) {
            var guid = input.val();
            var url = '");
               // confirmDeleteUrl posts the guid read from the form's input together with the
               // value of the first input named __RequestVerificationToken found on the page. The
               // spinner wraps the request the same way as in refreshUrlList.
               Write(Url.Action("DeleteUrlDetection", "ApplicationSettings", new { Area = "Administration" }));
            WriteLiteral(@"';
            var parameter = {
                guid: guid,
                __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val()
            };
            $.ajax({
                type: ""POST"",
                url: url,
                data: parameter,
                beforeSend: function () {
                    showSpinner();
                },
                success: function (data) {
                    if (data.Result == '");
                               // The server response must carry Result equal to this exact string
                               // for the list to reload. The notification built from
                               // data.Notification is shown whether or not Result matched.
                               Write("success");
            WriteLiteral(@"') {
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
                                   // Used only when the request itself fails. The translated text
                                   // is written raw inside a double-quoted JavaScript string, with
                                   // an empty NameEntity.
                                   Write(Html.Raw(Html.TranslationString("UI.Administration.ApplicationSettings", "errorDeleteNotificationUrlDetection")));
            WriteLiteral("\",\r\n                                Type: \'");
                                    // Every failed delete or update request is shown with this
                                    // notification type.
                                    Write("error");
            WriteLiteral(@"'
                            }
                        ]
                    );
                },
                complete: function () {
                    hideSpinner();
                }
            });
        }
    }

    function updateUrl(guid){
        manageEditMode(guid, true);
    }
    function cancelUrl(guid){
        manageEditMode(guid, false);
        var readText = $(""#read-url-"" + guid).text();  
        $(""#input-url-"" + guid).val(readText);
    }

    function manageEditMode(guid, isEditing){

        var readDiv = $(""#read-url-"" + guid).toggle(!isEditing);
        var editDiv = $(""#edit-url-"" + guid).toggle(isEditing);
        var editBtn = $(""#edit-btn-"" + guid).toggle(!isEditing);
        var saveBtn = $(""#save-btn-"" + guid).toggle(isEditing);
        var editDiv = $(""#cancel-btn-"" + guid).toggle(isEditing);
        if (!isEditing) {
            $(""span[data-for='input-url-"" + guid + ""']"").toggle(false);
        }

    }

    function checkUrlFormat(");
            // checkUrlFormat relies on the browser's constraint validation of the input
            // (validity.valid) rather than its own pattern. It shows the span whose data-for
            // equals the input id only while the value is invalid. A false result makes
            // saveUpdateUrl return before any request is sent.
            WriteLiteral(@"inputId) {
        var isValid = $('#' +inputId).get(0).validity.valid;
        $(""span[data-for='""+inputId+""']"").toggle(!isValid);
        return isValid;
    }

    function saveUpdateUrl(guid){
        var inputId = ""input-url-"" + guid
        var input = $('#' + inputId);
        if (!checkUrlFormat(inputId)) {
            return;
        }
        url = input.val();
        var parameter = 
        {
            guid : guid,
            url : url,
            __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val()
        };
        var url = '");
               // The update posts the guid, the new URL and the token. Unlike delete, no spinner
               // is shown. When Result matches, the list reloads, which also leaves edit mode
               // because the list is re-rendered.
               Write(Url.Action("UpdateUrlDetection", "ApplicationSettings", new { Area = "Administration" }));
            WriteLiteral(@"';
            $.ajax({
                type: ""POST"",
                url: url,
                data: parameter,
                success: function (data) {
                    if (data.Result == '");
                               Write("success");
            WriteLiteral(@"'){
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
                                   // The update failure uses a different translation key from the
                                   // delete failure at 125.
                                   Write(Html.Raw(Html.TranslationString("UI.Administration.ApplicationSettings", "errorNotificationUrlDetection")));
            WriteLiteral("\",\r\n                                Type: \'");
                                    Write("error");
            WriteLiteral(@"'
                            }
                        ]
                    );
                }
            });
    }

    function deleteUrl(guid) {
        var inputCreate = $(""<input></input>"");
        inputCreate.addClass(""d-none"");
        inputCreate.attr(""type"", ""text"");
        inputCreate.attr(""name"", ""taskId"");
        inputCreate.attr(""value"", guid);
        $(""#deletetion-url-detection-form input"").remove();
        $(""#deletetion-url-detection-form"").append(inputCreate);
        showDialog(""DTPN"");
    }
</script>

<section id=""a1"" class=""px-0"">

    <div class=""row mx-0 d-flex justify-content-end"">
        <div class=""col-auto my-2"">
            <a id=""add-url-detection"" onclick=""browserExtensionUrlDetectionPopinDisplayAction()"" class=""main-theme-bg-action-button text-light"">
                <i class=""far fa-plus mr-2""></i>
                <span class=""font-theme-color"">
                    ");
               // Translated label for the add button. The button's click runs the pop-in display
               // function rather than any of the functions in this script.
               Write(Html.Translation("UI.Administration.ApplicationSettings", "buttonLabelAddUrlDetection"));
            WriteLiteral("\r\n                </span>\r\n            </a>\r\n        </div>\r\n    </div>\r\n    ");
// The pop-in container partial is rendered with no explicit model argument.
Write(await Html.PartialAsync("~/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContainer.cshtml"));
            WriteLiteral("\r\n    <div class=\"row\">\r\n        <div id=\"content-url-detection\" class=\"col-12\">\r\n            ");
       // Only the initial list is rendered here. Later refreshes replace this div's content
       // wholesale with the RefreshUrlDetection response.
       Write(await Html.PartialAsync("~/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml", Model.UrlDetectionList));
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
      // Arguments are positional. "confirmDeleteUrl" names the script function the confirm button
      // calls, and "DTPN" is the id that deleteUrl passes to showDialog, so renaming either breaks
      // the delete flow. The values true, 550 and 300 are passed through as they are.
      DialogViewModel deleteTaskDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), 
      TranslationProvider.GetLabel("UI.Administration.ApplicationSettings", "contentConfirmDeleteUrlDetection"), 
      new List<DialogActionViewModel> { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteUrl", false) }, 
      "deleteUrlDetectionDialogModel", true, 550, 300, "DTPN" );
            // The dialog is built inside the form so that the guid input deleteUrl appends sits
            // next to it.
            WriteLiteral("\r\n    ");
            // Opens the form element. The lambda renders the confirm pop-in with the dialog model
            // as the form's body, and the long string is the unique id of this tag helper
            // occurrence.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d9ff139611f6757830802ffbfec208979c21936f06704caa488563104fc583e18309", async() => {
                WriteLiteral("\r\n        ");
   Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteTaskDialogModel));
                WriteLiteral("\r\n    ");
            }
            );
            // Both helpers run on the same form element, in the order they are added.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Adds the id from 43 so the rendered form can be found by the script.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the body lambda is executed now so the dialog
            // markup is produced.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the form scope and restores any outer context before the closing section is
            // written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n\r\n</section>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected before ExecuteAsync runs. TranslationProvider supplies the three dialog labels
        /// at 248.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url builds the three action paths written into the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html supplies the translations, raw output and partial rendering used throughout the
        /// page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.BrowserExtensionSettingsViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
