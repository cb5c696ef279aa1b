/*
 * Renders the body of the API-token popup from a OneTimeOnlyAPiTokenViewModel. The assembly
 * attribute registers the compiled page under its view path, which is how MVC finds it by that
 * path. ExecuteAsync writes markup and model values in strict order: optional name and expiration
 * rows, the warning, the token with a copy button, a close button, and then an inline script. That
 * script binds handlers to ids written earlier in the same output and closes the host window named
 * ApiTokenDisplay. The token is written twice, HTML-encoded in the visible paragraph and raw
 * inside a JavaScript string.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_ProfileUserMenu_UserApiToken__ApiTokenSummaryContent), "mvc.1.0.view", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    
    #line 1 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    #line 3 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    #line 4 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.TagHelpers;
    
    #line default
    #line hidden
    #line 5 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 6 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 7 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 9 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 10 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 11 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 12 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 13 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 14 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 15 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 16 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 18 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #pragma warning disable 0105
    /// <summary>
    /// Body of the API-token popup, loaded into the ApiTokenDisplay window. It shows the token, a
    /// warning that it is shown only once, a copy button and a close button.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_ProfileUserMenu_UserApiToken__ApiTokenSummaryContent : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.APITokens.OneTimeOnlyAPiTokenViewModel>
    {
        #pragma warning restore 1998
        /// <summary>
        /// Resolves every label this page writes directly from the UIUserContextualApiToken set:
        /// the expiration label, the once-only warning and the close label. The copy tooltip uses
        /// Html.Translation instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the popup's view model. This page uses it for the Translation helper on the
        /// tooltip and for Raw in the copy script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.APITokens.OneTimeOnlyAPiTokenViewModel> Html { get; private set; }
        #pragma warning disable 1998
        /// <summary>
        /// Writes the card markup and then the script that wires the buttons. The script relies on
        /// the ids written above it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The card and card-body divs opened here are closed only in the literal just before
            // the script, so the conditional rows that follow must stay inside them.
            WriteLiteral("\r\n<div class=\"card border-0\">\r\n    <div class=\"card-body py-0\" >\r\n");
#nullable restore
#line (5,3)-(13,3) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
          // The name and expiration rows appear only when ExtensionUsage is false. Otherwise the
          // card starts directly with the warning.
          if (!Model.ExtensionUsage) {

#line default
#line hidden
#nullable disable
            // This literal opens the h1, and the next literal closes it, so the token name write
            // must stay between the two.
            WriteLiteral("            <div class=\"row\">\r\n                <h1 class=\"col-12 h-100 mb-1\">");
#nullable restore
#line (7,48)-(7,68) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                        // Write HTML-encodes the token name before inserting it
                                        // into the heading.
                                        Write(Model.TokenName);

#line default
#line hidden
#nullable disable
            // Closes the heading row and opens the expiration row. The label, the separator and
            // the date all go into the single col-12 div opened at the end of this literal.
            WriteLiteral(@"</h1>
            </div>
            <div class=""row mb-3 mt-1"">
                <div class=""col-12 h-100"">");
#nullable restore
#line (10,44)-(10,119) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                    // Write HTML-encodes the label if it is a plain string. A
                                    // value that is already IHtmlContent is written unchanged.
                                    Write(TranslationProvider.GetLabel("UIUserContextualApiToken", "expirationDateLabel"));

#line default
#line hidden
#nullable disable
            // Joins label and value, so a label L and a value V render as "L : V".
            WriteLiteral(" : ");
#nullable restore
#line (10,125)-(10,162) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                                                    // Shown exactly as the model formats it; no date
                                                                    // formatting happens in this view.
                                                                    Write(Model.FormatedExpirationDate);

#line default
#line hidden
#nullable disable
            // Closes the expiration column and row. Every tag opened inside the if block is also
            // closed inside it, so the markup stays balanced whether ExtensionUsage is true or
            // false.
            WriteLiteral("</div>\r\n\r\n            </div>\r\n");
#nullable restore
#line (12,3)-(13,3) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
          }

#line default
#line hidden
#nullable disable
            // From here on, output does not depend on ExtensionUsage: the warning row, the token
            // row and the close button are written for every model.
            WriteLiteral("        <div class=\"row m-0\">\r\n            <div class=\"col-12 w-100 alert alert-warning warningMessage\" role=\"alert\" id=\"alertMessage\">\r\n                ");
#nullable restore
#line (17,17)-(17,125) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
           // The warning text comes from the apiTokenOnlyOnceDisplayMessage label and is placed
           // inside the alert div opened just above.
           Write(TranslationProvider.GetLabel("UIUserContextualApiToken", "apiTokenOnlyOnceDisplayMessage"));

#line default
#line hidden
#nullable disable
            // Closes the warning row and opens the token row. The token paragraph takes 11 of the
            // 12 grid columns and the copy button takes the remaining 1, so the two share one
            // line.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"row mx-0 mb-3\">\r\n            <p class=\"card-title col-11 pl-0\">");
#nullable restore
#line (21,48)-(21,68) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                        // The token is written twice. Here it is HTML-encoded for
                                        // display, and in copyToken it is inserted raw for the
                                        // clipboard.
                                        Write(Model.ApiToken);

#line default
#line hidden
#nullable disable
            // The copyTokenButton id is used both for the tooltip setup and for the click binding
            // in the ready handler.
            WriteLiteral("</p>\r\n            <div id=\"copyTokenButton\" class=\"wrapperBtn col-1 pl-0\">\r\n                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line (23,91)-(23,171) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                                                                          // The translated text lands inside the double-quoted
                                                                                          // data-tooltip attribute, which is closed by the
                                                                                          // quote at the start of the next literal.
                                                                                          Write(Html.Translation("UIUserContextualApiToken", "copyTokenButtonLabel"));

#line default
#line hidden
#nullable disable
            // The close-api-token-button id is bound to closeApiTokenPopin in the ready handler.
            WriteLiteral(@""">
                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-copy""></i></span>
                </div>
            </div>
        </div>

        <div class=""row"">
            <div class=""buttons-action-popin col-12 "">
                <button type=""button"" class=""bt-action-cancel-popin"" id=""close-api-token-button"">
                    <i class=""fas fas fa-times mr-2""></i>
                    <span>
                        ");
#nullable restore
#line (32,25)-(32,110) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                   // The close label sits inside the span of the button whose id the ready handler
                   // binds to closeApiTokenPopin.
                   Write(TranslationProvider.GetLabel("UIUserContextualApiToken", "closeButtonLabel"));

#line default
#line hidden
#nullable disable
            // This body is inserted into an already-loaded page. jQuery runs a ready callback at
            // once when the document is already ready, so the bindings attach as soon as the
            // script runs. closeApiTokenPopin depends on the host window being named
            // ApiTokenDisplay. navigator.clipboard is available only in secure contexts, that is
            // HTTPS or localhost.
            WriteLiteral(@"
                    </span>
                </button>
            </div>

        </div>
    </div>
</div>

<script type=""text/javascript"">
    $(document).ready(function () {
        
        prepareButtonTooltips(""#copyTokenButton"");
        $(""#close-api-token-button"").on(""click"", closeApiTokenPopin);
        $(""#copyTokenButton"").on(""click"", copyToken)
    })

    function closeApiTokenPopin() {
        var window = $('#ApiTokenDisplay').data(""kendoWindow"");
        window.close();
    }

    function copyToken() {
        // Copy token to the clipboard
        navigator.clipboard.writeText('");
#nullable restore
#line (52,39)-(52,58) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml"
                                // Raw writes the token unencoded, so the clipboard receives the
                                // same characters shown on screen rather than HTML entities. The
                                // value sits between single quotes, which close on the next line.
                                Write(Html.Raw(Model.ApiToken));

#line default
#line hidden
#nullable disable
            // Closes the writeText call, the copyToken function and the script element. Nothing is
            // written after this, so the script is the last thing in the popup body, after every
            // element it looks up by id.
            WriteLiteral("\');\r\n    }\r\n</script>");
        }
    }
}
#pragma warning restore 1591
