/*
 * Renders the administration list of browser-extension URL detections as an editable table, or a
 * translated notice when the list is empty. Each row shows one entry's Name and UrlBase and a set
 * of controls whose ids end with that entry's Id. The same Id is passed as a string to the page's
 * updateUrl, saveUpdateUrl, cancelUrl and deleteUrl handlers, so it matches the suffix on the
 * row's read view, hidden edit box and hidden save and cancel buttons. A script written after the
 * table runs checkUrlFormat on each URL input when it loses focus. Labels come from
 * TranslationProvider and the Html helper, both injected before ExecuteAsync runs.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionItems), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System.Collections.Generic;
    using System.Linq;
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
    
    /// <summary>
    /// The identifier is the view's app-relative path, the key under which this partial is found
    /// when it is rendered by name.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionItems : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<CalreVik.Front.BLL.BrowserExtension.BrowserExtensionUrlDetection>>
    {
        #line hidden
        /// <summary>
        /// Writes the markup strictly in call order to the page's output: literal HTML through
        /// WriteLiteral, model values through Write, which HTML-encodes them, and attribute values
        /// through BeginWriteAttribute/EndWriteAttribute pairs. Moving a call moves its output, so
        /// edits must keep each open tag's pieces together and in sequence.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");

#nullable restore
#line 6 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
 // Any() needs a non-null Model, and a null list throws ArgumentNullException here. With three
 // entries the table branch runs and writes three rows. With zero entries only the notice in the
 // else branch is written, and neither the table nor the blur script appears.
 if (Model.Any())
{

#line default
#line hidden
#nullable disable
            // The header cells are fixed text rather than lookups through TranslationProvider like
            // the other labels, and the empty third header sits above the action buttons.
            WriteLiteral("    <div class=\"col-12\">\r\n        <table class=\"tableEdit\">\r\n            <tbody>\r\n                <tr class=\"trLine\">\r\n                    <th class=\"formLabel important-text\">Nom</th>\r\n                    <th class=\"formLabel important-text\">Url</th>\r\n                    <th class=\"formLabel\"></th>\r\n                </tr>\r\n");
#nullable restore
#line 14 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                 // Writes one row per entry, in list order. The row's ids are built only from the
                 // entry's Id, so Ids must be unique in the list for each id to name a single
                 // element.
                 foreach (var browserextesionurl in Model)
                {

#line default
#line hidden
#nullable disable
            // The name cell is read-only text; only the URL cell below has an edit mode.
            WriteLiteral("                    <tr class=\"trLine\">\r\n                        <td class=\"formLabel col-2\">\r\n                            <div class=\"row mx-0\">\r\n                                <div class=\"col-11 px-0\">\r\n                                    <label>");
#nullable restore
#line 19 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                     // Write HTML-encodes Name, so any markup in a name shows as
                                     // plain text.
                                     Write(browserextesionurl.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                </div>\r\n                            </div>\r\n                        </td>\r\n                        <td class=\"py-2\">\r\n                            <div");
            // The last argument, 2, is the number of WriteAttributeValue calls that follow before
            // EndWriteAttribute: the literal prefix and the Id. The onclick attributes below pass
            // 3 because they add a closing literal.
            BeginWriteAttribute("id", " id=\"", 1260, "\"", 1281, 2);
            WriteAttributeValue("", 1265, "read-url-", 1265, 9, true);
#nullable restore
#line 23 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
// For an entry with Id 42 this completes id="read-url-42", the visible read view of the URL.
WriteAttributeValue("", 1274, browserextesionurl.Id, 1274, 7, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"standard-text\">");
#nullable restore
#line 23 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                   // UrlBase is shown as encoded plain text while the
                                                                                   // row is not being edited.
                                                                                   Write(browserextesionurl.UrlBase);

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                            <div");
            // The edit wrapper, edit-url-42 for Id 42, starts hidden with display:none, and only
            // script can show it.
            BeginWriteAttribute("id", " id=\"", 1357, "\"", 1378, 2);
            WriteAttributeValue("", 1362, "edit-url-", 1362, 9, true);
#nullable restore
#line 24 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 1371, browserextesionurl.Id, 1371, 7, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"standard-text\" style=\"display:none;\">\r\n                                ");
#nullable restore
#line 25 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                            // For Id 42 the text box gets name and id input-url-42 and type=url,
                            // and it is pre-filled with UrlBase. The name is not a model property
                            // path, so the value comes from the explicit UrlBase argument unless
                            // ModelState holds an entry under that same name, which the helper
                            // prefers.
                            Write(Html.TextBox("input-url-" + browserextesionurl.Id.ToString(), browserextesionurl.UrlBase, new { @type = "url" }));

#line default
#line hidden
#nullable disable
            // data-for carries the same input-url-{Id} string as the text box id, which is the id
            // the blur script passes to checkUrlFormat. Keep both in step if the naming changes.
            WriteLiteral("</div>\r\n                            <span class=\"text-danger\" data-for=\"input-url-");
#nullable restore
#line 26 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                      Write(browserextesionurl.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" style=\"display:none;\">");
#nullable restore
#line 26 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                                          // The message is written raw, so any markup in the
                                                                                                          // translation is rendered as HTML inside the hidden
                                                                                                          // span.
                                                                                                          Write(Html.Raw(TranslationProvider.GetLabel("Generic.Errors", "invalidUrlFormat")));

#line default
#line hidden
#nullable disable
            // The edit button is visible at first, and its onclick calls updateUrl with the Id
            // quoted as a string.
            WriteLiteral("</span>\r\n                        </td>\r\n                        <td class=\"col-1\">\r\n                            <div class=\"buttons-action m-0 pr-0\">\r\n                                <div");
            BeginWriteAttribute("id", " id=\"", 1935, "\"", 1956, 2);
            WriteAttributeValue("", 1940, "edit-btn-", 1940, 9, true);
#nullable restore
#line 30 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 1949, browserextesionurl.Id, 1949, 7, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn \"");
            // Writes three values: the prefix updateUrl(', the Id and the closing '). For Id 42
            // the attribute reads onclick="updateUrl('42')".
            BeginWriteAttribute("onclick", " onclick=\"", 1977, "\"", 2007, 3);
            WriteAttributeValue("", 1987, "updateUrl(\'", 1987, 11, true);
#nullable restore
#line 30 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 1998, browserextesionurl.Id, 1998, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2005, "\')", 2005, 2, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    <div class=\"icon-btn-light icon-green  kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 31 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                                            // The tooltip text is looked up through the
                                                                                                            // Html.Translation helper.
                                                                                                            Write(Html.Translation("Generic.Labels", "editButton"));

#line default
#line hidden
#nullable disable
            // Closes the edit button and opens the save button, whose id and onclick follow.
            WriteLiteral("\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\">\r\n                                            <i class=\"far fa-edit\"></i>\r\n                                        </span>\r\n                                    </div>\r\n                                </div>\r\n\r\n                                \r\n                                <div");
            BeginWriteAttribute("id", " id=\"", 2597, "\"", 2618, 2);
            WriteAttributeValue("", 2602, "save-btn-", 2602, 9, true);
#nullable restore
#line 37 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 2611, browserextesionurl.Id, 2611, 7, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn \"");
            BeginWriteAttribute("onclick", " onclick=\"", 2639, "\"", 2673, 3);
            // For Id 42 this gives onclick="saveUpdateUrl('42')". The save button starts hidden,
            // like the edit box.
            WriteAttributeValue("", 2649, "saveUpdateUrl(\'", 2649, 15, true);
#nullable restore
#line 37 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 2664, browserextesionurl.Id, 2664, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2671, "\')", 2671, 2, true);
            EndWriteAttribute();
            WriteLiteral(" style=\"display:none;\">\r\n                                    <div class=\"icon-btn-light icon-green  kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 38 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                                            Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            // The cancel button starts hidden and uses the orange icon with the undo glyph.
            WriteLiteral("\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\">\r\n                                            <i class=\"far fa-save\"></i>\r\n                                        </span>\r\n                                    </div>\r\n                                </div>\r\n\r\n                                <div");
            BeginWriteAttribute("id", " id=\"", 3251, "\"", 3274, 2);
            WriteAttributeValue("", 3256, "cancel-btn-", 3256, 11, true);
#nullable restore
#line 44 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 3267, browserextesionurl.Id, 3267, 7, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn \"");
            BeginWriteAttribute("onclick", " onclick=\"", 3295, "\"", 3325, 3);
            // For Id 42 this gives onclick="cancelUrl('42')".
            WriteAttributeValue("", 3305, "cancelUrl(\'", 3305, 11, true);
#nullable restore
#line 44 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 3316, browserextesionurl.Id, 3316, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3323, "\')", 3323, 2, true);
            EndWriteAttribute();
            WriteLiteral(" style=\"display:none;\">\r\n                                    <div class=\"icon-btn-light icon-orange kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 45 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                                              Write(Html.Translation("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\">\r\n                                            <i class=\"far fa-undo\"></i>\r\n                                        </span>\r\n                                    </div>\r\n                                </div>\r\n\r\n                                <a class=\"wrapperBtn\"");
            // The delete control is an anchor without href that acts only through onclick; for Id
            // 42 it calls deleteUrl('42'). Unlike the other three buttons, it carries no id.
            BeginWriteAttribute("onclick", " onclick=\"", 3922, "\"", 3952, 3);
            WriteAttributeValue("", 3932, "deleteUrl(\'", 3932, 11, true);
#nullable restore
#line 51 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
WriteAttributeValue("", 3943, browserextesionurl.Id, 3943, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3950, "\')", 3950, 2, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 52 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                                                                                                Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            // Closes the action cell and the row, and the loop then starts the next entry.
            WriteLiteral("\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\">\r\n                                            <i class=\"far fa-trash-alt\"></i>\r\n                                        </span>\r\n                                    </div>\r\n\r\n                                </a>\r\n                            </div>\r\n                        </td>\r\n                    </tr>\r\n");
#nullable restore
#line 61 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
                }

#line default
#line hidden
#nullable disable
            // Once the document is ready, binds checkUrlFormat to the blur of every url-type input
            // on the page, passing the input's id, for example input-url-42. The script sits
            // inside the non-empty branch, so an empty list installs no handler.
            WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    <script>\r\n        $(document).ready(function () {\r\n            $(\"input[type=\'url\']\").on(\"blur\", function () {\r\n                var id = $(this).attr(\'id\');\r\n                checkUrlFormat(id);\r\n            });\r\n        });\r\n    </script>\r\n");
#nullable restore
#line 74 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
}
else
{

#line default
#line hidden
#nullable disable
            // In the empty-list branch, a centered notice replaces the table.
            WriteLiteral("    <div class=\"d-flex justify-content-center my-2\">\r\n        <span>");
#nullable restore
#line 77 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
          // The notice text is written raw from the translation.
          Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.ApplicationSettings", "messageNoUrlFound")));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n    </div>\r\n");
#nullable restore
#line 79 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml"
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor view activator fills this property through RazorInject before ExecuteAsync
        /// runs, and the default! initializer only quiets nullable warnings. This provider supplies
        /// the raw error and empty-list texts.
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
        /// <summary>
        /// Typed to the list model; this page uses it for TextBox, Raw and the Translation
        /// extension.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<List<CalreVik.Front.BLL.BrowserExtension.BrowserExtensionUrlDetection>> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
