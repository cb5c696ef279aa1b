/*
 * Renders a help panel from a list of help items, then adds the client script that drives it. Each
 * item becomes one of two Bootstrap collapse cards. An editable item gets a "complement" card with
 * a reader view, edit, save and close buttons, and a Kendo Editor. A read-only item gets a plain
 * help card. The script relies on the fixed element ids written here (complementContent,
 * complementEditor, editorDiv, readerDiv, helpWindow) and on Model.HelpId. It wires expand
 * handling, image upload into the editor, switching between reader and editor, and an AJAX save to
 * Help/SaveHelpComplement.
 */
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
#nullable restore
#line 1 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
using CalreVik.Front.BLL.MVC.Extensions.Razor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
using CalreVik.Front.UI.Helpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
using CalreVik.BLL.Core.Entities.Security;

#line default
#line hidden
#nullable disable
    // Razor page typed on PanelBarViewModel. ExecuteAsync writes the markup in document order, and
    // the injected helpers supply labels, raw HTML, the Kendo editor and the save URL.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/_HelpPanel.cshtml")]
    #nullable restore
    internal sealed class Views_Shared__HelpPanel : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.PanelBarViewModel>
    #nullable disable
    {
        /// <summary>
        /// Shared src attribute for the trailing script tag. The "~/" prefix is turned into an
        /// application-relative path by the UrlResolutionTagHelper when the tag runs.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/lib/kendo-ui/js/kendo.expansionpanel.min.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Holds the context of the tag helper element being rendered. It is set by the scope
        /// manager's Begin and restored by End, so the two calls must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to the current execution context and fills its output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the lazily built scope manager; it stays null until the first tag
        /// helper element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The manager is built on first use around this page's writing-scope methods, so
                // tag helper child content is buffered by the page itself.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Receives a fresh instance from CreateTagHelper each time the script tag is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// Used for the edit, save and close tooltip labels, all read from the "Generic.Labels"
        /// group.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the SaveHelpComplement action URL that the save handler posts to.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Supplies Translation for card headings, Raw for unencoded HTML, and the Kendo Editor
        /// builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Shared.PanelBarViewModel> Html { get; private set; }
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");


            // Styles for the cards, the collapse arrow, scrolling bodies and tooltips. The
            // ".k-window.helpWindow > .k-overlay" rule targets the helpWindow class that the help
            // window script adds to Kendo windows, so any overlay stays inside that window.
            WriteLiteral("<style>\r\n    .panel-title {\r\n        position: relative;\r\n    }\r\n\r\n    .cardShadow {\r\n        box-shadow: 0 0.125rem 0.25rem rgba(0, 0, 0, 0.2) !important\r\n    }\r\n    .collapser {\r\n        position: absolute;\r\n        right: 15px;\r\n        top: 15px;\r\n    }\r\n\r\n    .panel-heading-full.panel-heading {\r\n        padding: 0;\r\n    }\r\n\r\n    .panel-heading-full .panel-title {\r\n        padding: 10px 15px;\r\n    }\r\n\r\n        .panel-heading-full .panel-title::after {\r\n            top: 10px;\r\n            right: 15px;\r\n        }\r\n\r\n    .k-window div.k-window-content {\r\n        overflow-y: overlay;\r\n    }\r\n\r\n    .k-window\r\n     {\r\n        border-radius: 4px;\r\n    }\r\n    .k-window-titlebar{\r\n        border-bottom-left-radius: 0px;\r\n        border-bottom-right-radius: 0px;\r\n        border-top-left-radius: 4px;\r\n        border-top-right-radius: 4px;\r\n    }\r\n\r\n    .accordionScroll {\r\n        overflow-y: overlay;\r\n    }\r\n\r\n    .tooltipLeft {\r\n        width: 120px !important;\r\n        white-space: pre-line !important;\r\n        top: 0px !important;\r\n        left: -125px !important;\r\n    }\r\n\r\n    .tooltipLeft:before {\r\n        top: 10px !important;\r\n        left: 118px !important;\r\n    }\r\n\r\n    .k-window.helpWindow > .k-overlay {\r\n        position: absolute !important;\r\n        top: 0 !important;\r\n        left: 0 !important;\r\n        width: 100% !important;\r\n        height: 100% !important;\r\n    }\r\n</style>\r\n<div id=\"accordion\">\r\n");


#nullable restore
#line 66 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
     // Each help item renders at most one card. If HelpViewModels is null, the foreach throws a
     // NullReferenceException before any card is written.
     foreach (var helpViewModel in Model.HelpViewModels)
    {
        if (helpViewModel.IsEditable)
        {
            // An editable item is shown when the user may edit it or it already has text. For
            // example, IsEditable true, empty Content and UserCanEditComplement false renders
            // nothing. A non-editable item with empty Content is skipped by the else-if below.
            if (Model.UserCanEditComplement || !string.IsNullOrEmpty(helpViewModel.Content))
            {


                // The value is captured once and feeds both the reader view and the editor's
                // initial value.
                var complement = helpViewModel.Content;

#line default
#line hidden
#nullable disable


                // The ids written here are fixed strings, not derived from the item. The script at
                // the end and the onclick arrow toggle find these elements by these ids.
                WriteLiteral("                <div id=\"accordionHelpComplement\">\r\n                    <div class=\"card cardShadow\">\r\n                        <div class=\"card-header helperHeader\" id=\"headingOne\" data-toggle=\"collapse\" data-target=\"#collapseOne\" aria-expanded=\"true\" aria-controls=\"collapseOne\" onclick=\"expandCollapsePanel(\'stateCollapseOne\')\">\r\n                            <h2 class=\"mb-0 panel-title font-weight-normal\">\r\n                                ");


#nullable restore
#line 76 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                           Write(Html.Translation("Generic.Labels", "complement"));

#line default
#line hidden
#nullable disable


                // "collapse show" renders the card expanded, and data-parent ties it to its own
                // accordion container.
                WriteLiteral("\r\n                            </h2>\r\n\r\n\r\n                            <i id=\"stateCollapseOne\" class=\"collapser fas fa-angle-up\">\r\n                            </i>\r\n                        </div>\r\n\r\n                        <div id=\"collapseOne\" class=\"collapse show accordionScroll\" aria-labelledby=\"headingOne\" data-parent=\"#accordionHelpComplement\">\r\n                            <div class=\"card-body\">\r\n                                <div id=\"readerDiv\">\r\n");


#nullable restore
#line 86 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                     // Only editors get the edit button. Without #mybutton the
                                     // reader view has no way to reveal editorDiv, so other users
                                     // see text only.
                                     if (Model.UserCanEditComplement)
                                    {

#line default
#line hidden
#nullable disable


                WriteLiteral("                                        <div class=\"buttons-action\">\r\n                                            <div class=\"wrapperBtn\" id=\"mybutton\">\r\n                                                <div class=\"icon-btn-light icon-green kendo-button-tooltip\" data-tooltip=\"");


#nullable restore
#line 90 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                                                                                                            // The label is written unencoded into the
                                                                                                                            // data-tooltip attribute, so it appears exactly as
                                                                                                                            // stored.
                                                                                                                            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "editButton")));

#line default
#line hidden
#nullable disable


                WriteLiteral(@""">
                                                    <span class=""d-flex align-items-center justify-content-center"">
                                                        <i class=""far fa-edit""></i>
                                                    </span>
                                                </div>
                                            </div>
                                        </div>
");


#nullable restore
#line 98 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                    }

#line default
#line hidden
#nullable disable


                // complementContent is read when the editor opens and overwritten with the editor
                // text after a successful save.
                WriteLiteral("                                    <div id=\"complementContent\">\r\n                                        ");


#nullable restore
#line 100 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                   // Html.Raw keeps stored HTML, such as pasted images or lists,
                                   // rendering as markup instead of escaped text.
                                   Write(Html.Raw(complement));

#line default
#line hidden
#nullable disable


                // editorDiv starts hidden. The click handlers always toggle it together with
                // readerDiv, so exactly one of the two is visible.
                WriteLiteral("\r\n                                    </div>\r\n                                </div>\r\n\r\n                                <div id=\"editorDiv\" style=\"display: none;\">\r\n                                    <div class=\"buttons-action\">\r\n                                        <div class=\"wrapperBtn\" id=\"saveHelpComplement\">\r\n                                    <div class=\"icon-btn-light icon-green kendo-button-tooltip\" data-tooltip=\"");


#nullable restore
#line 106 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                                                                                                Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "saveButton")));

#line default
#line hidden
#nullable disable


                WriteLiteral(@""">
                                        <span class=""d-flex align-items-center justify-content-center"">
                                            <i class=""far fa-save""></i>
                                        </span>
                                            </div>
                                        </div>
                                        <div class=""wrapperBtn"" id=""closeHelpComplement"">
                                    <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");


#nullable restore
#line 113 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                                                                             Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "closeButton")));

#line default
#line hidden
#nullable disable


                WriteLiteral(@""">
                                        <span class=""d-flex align-items-center justify-content-center"">
                                            <i class=""far fa-times""></i>
                                        </span>
                                            </div>
                                        </div>
                                    </div>
                                    ");


#nullable restore
#line 120 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                               // The editor's name "complementEditor" is the id the script uses to
                               // reach it through data("kendoEditor"). Tools() starts with
                               // Clear(), so only the tools listed after it appear.
                               // Value(complement) seeds the editor, although the open handler
                               // reloads it from complementContent anyway.
                               Write(Html.Kendo()
                                    .Editor()
                                    .Name("complementEditor")
                                    .Value(complement)
                                    .Tools(tools => tools
                                    .Clear()
                                    .Bold()
                                    .Italic()
                                    .Underline()
                                    .Strikethrough()
                                    .JustifyLeft()
                                    .JustifyCenter()
                                    .JustifyRight()
                                    .JustifyFull()
                                    .FontName()
                                    .FontSize()
                                    .CleanFormatting()
                                    .FormatPainter()
                                    .InsertUnorderedList()
                                    .InsertOrderedList()
                                    .Outdent()
                                    .Indent()
                                    .CreateLink()
                                    .Unlink()
                                    .CustomButton(x =>
                                    {
                                        // The custom insertImage tool runs the JavaScript written
                                        // below. It creates a detached file input, opens it, and
                                        // hands the selection to uploadInputChange from the page
                                        // script. It then stops the default tool action, and 1 ms
                                        // later hides any editor dialog and overlay that appeared.
                                        x.Name("insertImage")
                                          .Exec(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                                          {
                                              // Redirects writes into the template writer so the
                                              // literal becomes the button's Exec handler text
                                              // instead of page output. PopWriter must follow, or
                                              // all later markup would go to the wrong writer.
                                              PushWriter(__razor_template_writer);
                                              WriteLiteral("\r\n                                                                                              function(evt) {\r\n                                                                                               var uploadInput = $(\"<input type='file'/>\");\r\n                                                                                              uploadInput.click();\r\n                                                                                              uploadInput.on(\"change\", uploadInputChange);\r\n\r\n                                                                                              evt.event.preventDefault();\r\n\r\n                                                                                              setTimeout(function(){\r\n                                                                                                $(\".k-editor-window\").css(\"display\", \"none\") ;\r\n                                                                                                $(\".k-overlay\").css(\"display\", \"none\") ;\r\n                                                                                              }, 1)\r\n\r\n                                                                                              }\r\n                                                                                           ");
                                              PopWriter();
                                          }));
                                    })
                                    .TableEditing()));

#line default
#line hidden
#nullable disable


                // Closes the editor area, card body, collapse, card and accordion container of the
                // complement card.
                WriteLiteral("\r\n\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n");


#nullable restore
#line 168 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
            }
        }
        else if (!string.IsNullOrEmpty(helpViewModel.Content))
        {

#line default
#line hidden
#nullable disable


                // The read-only help card is separated from any preceding card by a line break.
                WriteLiteral("                <br>\r\n                <div id=\"accordionHelp\"");


                // With zero value parts, this writes an empty class attribute on the accordionHelp
                // div.
                BeginWriteAttribute("class", " class=\"", 8814, "\"", 8822, 0);
                EndWriteAttribute();
                WriteLiteral(">\r\n                    <div class=\"card cardShadow\">\r\n                        <div class=\"card-header helperHeader\" id=\"headingTwo\" data-toggle=\"collapse\" data-target=\"#collapseTwo\" aria-expanded=\"true\" aria-controls=\"collapseTwo\" onclick=\"expandCollapsePanel(\'stateCollapseTwo\')\">\r\n                            <h2 class=\"mb-0 panel-title font-weight-normal\">\r\n                                ");


#nullable restore
#line 179 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                           Write(Html.Translation("Generic.Labels", "help"));

#line default
#line hidden
#nullable disable


                // Uses collapseTwo and headingTwo, so the read-only card expands and collapses
                // independently of the complement card.
                WriteLiteral("\r\n                            </h2>\r\n                            <i id=\"stateCollapseTwo\" class=\"collapser fas fa-angle-up\">\r\n                            </i>\r\n                        </div>\r\n\r\n                        <div id=\"collapseTwo\" class=\"collapse show accordionScroll\" aria-labelledby=\"headingTwo\" data-parent=\"#accordionHelp\">\r\n                            <div class=\"card-body\">\r\n                                <div id=\"helpContent\">\r\n                                    ");


#nullable restore
#line 186 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                               // Help text is written unencoded so its stored HTML renders as
                               // markup.
                               Write(Html.Raw(helpViewModel.Content));

#line default
#line hidden
#nullable disable


                WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n");


#nullable restore
#line 193 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
        }
    }

#line default
#line hidden
#nullable disable


            // Closes the outer accordion div opened before the loop.
            WriteLiteral("</div>\r\n\r\n");


            // Begins the script tag that loads the Kendo expansion panel file. Its body is empty,
            // so only the resolved src attribute matters.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116b5c9aa2a7da21fc3ee1b2dc2d9efee4c8dcdf3e60324849cf457ce421bbc518693", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Runs the URL resolution helper, which rewrites the "~/" src into a path under the
            // application base.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The content is left unmodified here, so the empty child content is taken as the
            // element body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the scope and restores the previous execution context, pairing with Begin
            // above.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // timeOutFunctionId debounces expansion. Each show event cancels the pending timer and
            // schedules avoidOverflow on #helpWindow 500 ms later, so two quick expands give one
            // call. The help window script also declares this name at top level, so on a shared
            // page both scripts use one variable. uploadInputChange reads the first chosen file as
            // a data URL and keeps the input in window.UPLOAD_TO_DESTROY.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n    var timeOutFunctionId;\r\n\r\n    function workAfterExpand() {\r\n        avoidOverflow($(\'#helpWindow\'));\r\n    }\r\n\r\n    $(\'#collapseOne\').on(\'show.bs.collapse\', function (e) {\r\n        clearTimeout(timeOutFunctionId);\r\n        timeOutFunctionId = setTimeout(workAfterExpand, 500);\r\n    });\r\n\r\n    $(\'#collapseTwo\').on(\'show.bs.collapse\', function (e) {\r\n        clearTimeout(timeOutFunctionId);\r\n        timeOutFunctionId = setTimeout(workAfterExpand, 500);\r\n    });\r\n\r\n        function uploadInputChange(ev) {\r\n            if (this.files && this.files[0]) {\r\n                var reader = new FileReader();\r\n\r\n                reader.onload = imageIsLoaded;\r\n                reader.readAsDataURL(this.files[0]);\r\n                window.UPLOAD_TO_DESTROY = this;\r\n            }\r\n        }\r\n\r\n        function imageIsLoaded(ev) {\r\n            var editor = $(\"#complementEditor\").data(\"kendoEditor\");\r\n            var base64Src = ev.target.result;\r\n            var img = $(\"<img src=\'\" + base");
            // imageIsLoaded pastes an img with the base64 source into the editor, removes the
            // temporary element, and unbinds and removes the stored file input. On document ready,
            // #helpWindow gets data-info "help_" plus the help id.
            WriteLiteral("64Src + \"\' />\")[0];\r\n\r\n            editor.paste(img.outerHTML);\r\n            img.remove();\r\n\r\n            if (UPLOAD_TO_DESTROY) {\r\n                $(UPLOAD_TO_DESTROY).off(\"change\");\r\n                $(UPLOAD_TO_DESTROY).remove();\r\n                delete UPLOAD_TO_DESTROY;\r\n            }\r\n        }\r\n\r\n        $(document).ready(function () {\r\n            $(\'#helpWindow\').attr(\'data-info\', \'help_\' +  ");


#nullable restore
#line 246 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                                                       // Written without quotes, so it concatenates as a
                                                       // JavaScript literal. For example, HelpId 42 makes
                                                       // data-info "help_42".
                                                       Write(Model.HelpId);

#line default
#line hidden
#nullable disable


            // Edit and close share one handler. It swaps the two views and reloads the editor from
            // complementContent on every toggle. Closing therefore discards unsaved edits at once,
            // and opening always starts from the last saved text.
            WriteLiteral(");\r\n        });\r\n\r\n\r\n        $(function () {\r\n            $(\"#mybutton, #closeHelpComplement\").click(function () {\r\n                $(\"#editorDiv\").toggle();\r\n                $(\"#readerDiv\").toggle();\r\n                 var readText = $(\"#complementContent\").html();\r\n                 $(\"#complementEditor\").data(\"kendoEditor\").value(readText);\r\n                  // Reposition the help window if it overflows after the editor toggle\r\n                  avoidOverflow($(\'#helpWindow\'))\r\n            });\r\n        });\r\n\r\n        $(function () {\r\n            $(\"#saveHelpComplement\").click(function () {\r\n                var url = \'");


#nullable restore
#line 261 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                      // The action URL is resolved on the server and written inside a
                      // single-quoted JavaScript string.
                      Write(Url.Action("SaveHelpComplement", "Help", new { area = "Common" }));

#line default
#line hidden
#nullable disable


            // The editor value is read at click time, so it includes any pasted base64 images.
            WriteLiteral("\';\r\n                var userEditorText = $(\"#complementEditor\").data(\"kendoEditor\").value();\r\n                var data = { helpId: ");


#nullable restore
#line 263 "/Areas/Common/Views/Shared/_HelpPanel.cshtml"
                               // Sends the same help id that was written into data-info,
                               // identifying which complement to save.
                               Write(Model.HelpId);

#line default
#line hidden
#nullable disable


            // On success, the reader view is updated from the client's editor text rather than
            // from the response. The notification is then shown and the reader view restored. On
            // error, only the spinner is hidden and a notification shown, so the editor stays open
            // with the text intact.
            WriteLiteral(@", helpComplementText: userEditorText };
                $.ajax({
                    method: ""POST"",
                    url: url,
                    data: data,
                    dataType: ""json"",
                    beforeSend: function () {
                        showSpinner();
                    },
                    success: function (result)
                    {
                        hideSpinner();
                        $(""#complementContent"").html(userEditorText);
                        loadNotification(result);
                        $(""#editorDiv"").toggle();
                        $(""#readerDiv"").toggle();

                        makeResponsiveContent(""complementContent"");
                    },

                    error: function (result) {
                        hideSpinner();
                        loadNotification(result);
                    }
                });
            });
        });
</script>
");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
