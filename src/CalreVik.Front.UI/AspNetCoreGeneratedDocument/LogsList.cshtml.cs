/*
 * Renders the administration page that lists log files: a header with a menu picture, a translated
 * title and a file count, then delete, archive and download-all buttons, a spinner dialog, a Kendo
 * grid of LogFileGridViewModel rows, and an inline script. Markup is written strictly in page
 * order, and each tag helper element is built between a Begin and an End on the scope manager. The
 * grid loads its rows by Ajax from GetLogsList, and each reply's Total is shown in the
 * NumberOfFiles span. deleteSelection and archiveSelection read the ticked rows, collect their
 * FullNameUrl ids and POST them to DeleteSelection or BuildArchiveForSelection. The
 * spinnerDialogModel built in the body is shared by the partial and the script, which both rely on
 * its PopInName.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Abstractions;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#nullable restore
#line 1 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using System;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using Microsoft.CodeAnalysis.CSharp.Syntax;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.BLL.Core.Entities.Security;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Contracts.Dtos.Tenants;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.BLL.Core.Services.Security.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC.Filters;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.BLL.MVC.Models.Dialogs;

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.Logs;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using CalreVik.BLL.Core.Entities.Security.Enumerators;

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
using Microsoft.Extensions.Options;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Razor page for the LogsList view, typed to CalreVikViewModelBase. The Identifier metadata
    /// ties the class to the view path, which is how the view engine finds it.
    /// CreateNewOnMetadataUpdate makes a hot-reload edit produce a fresh type rather than patch
    /// this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/LogViewer/LogsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_LogViewer_LogsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVikViewModelBase>
    {
        /// <summary>
        /// These static attributes belong to the download-all anchor. The wrapperBtnTop class gives
        /// it the same styling as the delete and archive buttons.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("downloadBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Together with the area and controller below, this action name produces the link to
        /// LogViewer/DownloadAll in the Administration area.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "DownloadAll", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The controller value is assigned to the anchor's Controller property before the helper
        /// runs, and is recorded under the name asp-controller.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "LogViewer", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper element being built. Begin replaces it, and End
        /// hands back the one that was current before the matching Begin, so Begin and End must
        /// stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. It is reused for the Menu value and then for the asp-area
        /// value, so each use must read it straight after its own capture ends.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Stays null until the __tagHelperScopeManager property is first read.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first use and reused for every tag helper on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            // Creates the manager on the first read and returns the same instance on every later
            // read during this render.
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager is given the page's StartTagHelperWritingScope and
                    // EndTagHelperWritingScope, so a tag helper's child content is written into a
                    // buffer rather than straight into the response.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the menu picture helper for the one MenuPicture element. It is created fresh by
        /// CreateTagHelper when that element is built.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        /// <summary>
        /// Holds the anchor helper for the download-all link. It is assigned just before its
        /// Action, Area and Controller are set.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// Created once per page instance. It runs every tag helper added to an execution context
        /// when RunAsync is called.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// The page is written out strictly in sequence, so the order of the writes below is the
        /// order of the HTML.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 34 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
  
    // The page title uses the same translation key as the heading text that follows.
    ViewBag.Title = TranslationProvider.GetLabel("UI.Administration.LogsList", "PageTitle");
    // The page renders inside the authenticated layout.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable

            // Opens the page container whose id, logsListContainer, is passed to
            // DefineHeightContent in the script. The markup stops inside the h1, where the menu
            // picture goes.
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\" id=\"logsListContainer\">\r\n    <div class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0\">\r\n                        <h1>\r\n                            ");
            // This renders the MenuPicture tag helper self-closing. Its Menu attribute value is
            // passed in as MenuInternalName.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "6277ced634a9cb05332293c031cd00b1883624ae95669d3128808004de747bb67871", async() => {
            }
            );
            // CreateTagHelper resolves the helper through the page's tag helper factory, so any
            // dependencies it has are supplied there.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            // Only helpers added to the context are run by __tagHelperRunner.
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // Text written from here until EndWriteTagHelperAttribute is captured as the attribute
            // value instead of going to the response.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 40 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                             // Because the capture is open, this literal becomes the Menu
                             // attribute value and is not written into the page.
                             WriteLiteral("Administration_Informations_LogViewer")

#line default
#line hidden
#nullable disable
            ;
            // Closes the capture and returns the captured text, here
            // Administration_Informations_LogViewer.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The menu internal name is copied from the attribute text written just above.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Records the value under the name Menu on the context, alongside the MenuInternalName
            // property set just above.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs the menu picture helper. After this, Output holds whatever tag and content it
            // produced.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the tag helper leaves the content unchanged, the element's own child content is
            // rendered instead. For the download-all anchor this child content is the icon and its
            // tooltip.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // For this self-closing element the body delegate is empty, so this step adds
                // nothing.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element into the h1, ahead of the title text.
            Write(__tagHelperExecutionContext.Output);
            // Closes the element's scope. __tagHelperExecutionContext goes back to what it was
            // before Begin.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Separates the picture from the title text inside the h1.
            WriteLiteral("\r\n                            ");
#nullable restore
#line 41 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                       // Writes the title text after the menu picture, using the same
                       // UI.Administration.LogsList and PageTitle keys as ViewBag.Title.
                       Write(Html.Translation("UI.Administration.LogsList", "PageTitle"));

#line default
#line hidden
#nullable disable
            // Closes the heading and opens the paragraph that shows the file count.
            WriteLiteral("\r\n                        </h1>\r\n                        <p>\r\n                            ");
#nullable restore
#line 43 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                       // Writes the translated label that comes before the count span.
                       Write(Html.Translation("UI.Administration.LogsList", "NumberOfFiles"));

#line default
#line hidden
#nullable disable
            // The span stays empty until the first grid read completes and RequestEndHandler fills
            // it in.
            WriteLiteral(" : <span id=\"NumberOfFiles\"></span>\r\n                        </p>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n\r\n                            <div id=\"deleteBtn\" class=\"wrapperBtnTop\" onclick=\"javascript: deleteSelection();\">\r\n                                <div class=\"iconBtn-dark\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 49 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                                                      // Tooltip text for the delete button. Its onclick
                                                      // calls deleteSelection, which is defined in the
                                                      // script at the end of the page. The call only
                                                      // happens on a click, after that script has loaded.
                                                      Write(Html.Translation("UI.Administration.LogsList", "DeleteSelection"));

#line default
#line hidden
#nullable disable
            // Closes the delete button and opens the archive button, whose onclick calls
            // archiveSelection.
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            <div id=\"createArchiveBtn\" class=\"wrapperBtnTop\" onclick=\"javascript: archiveSelection();\">\r\n                                <div class=\"iconBtn-purple\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 55 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                                                      // Tooltip text for the archive button.
                                                      Write(Html.Translation("UI.Administration.LogsList", "CreateArchiveForSelection"));

#line default
#line hidden
#nullable disable
            // Closes the archive button and leaves the indentation where the download-all anchor
            // is written.
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-file-archive\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            // The download-all button is a plain anchor built from asp-area, asp-controller and
            // asp-action. Unlike delete and archive, it follows the link directly without asking
            // for confirmation.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "6277ced634a9cb05332293c031cd00b1883624ae95669d3128808004de747bb612311", async() => {
                // This delegate is the anchor's body. It runs later, when SetOutputContentAsync
                // asks for the child content, and not at this point. Its writes land in the
                // anchor's content buffer.
                WriteLiteral("\r\n                                <div class=\"iconBtn-purple mr-0\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 59 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                                                      // Tooltip text for the download-all link, written
                                                      // inside the anchor.
                                                      Write(Html.Translation("UI.Administration.LogsList", "DownloadAllLogs"));

#line default
#line hidden
#nullable disable
                // Closes the tooltip and icon markup inside the anchor.
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-download\"></i></span>\r\n                                </div>\r\n                            ");
            }
            );
            // A new anchor helper instance is created for this element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // id and class are not bound to any helper property. They are passed through to the
            // rendered tag unchanged, so the button keeps its downloadBtn id.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Action, Area and Controller must all be assigned before RunAsync below, because the
            // anchor helper builds the href from them when it runs.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            // Recording the bound attribute on the context keeps it on the element's attribute
            // list. Attributes bound to helper properties are not copied into the rendered tag.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 52 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
// The area value is written into a buffer and then assigned to the anchor's Area property.
WriteLiteral("Administration");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            // The captured area text is recorded under asp-area, using the same double-quote style
            // as the other attributes.
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            // Runs the anchor helper. It sets the href from the route values assigned above.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // This is where the body delegate above runs and writes the tooltip and download
                // icon into the anchor.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished anchor, with its href, id and class, into the button row.
            Write(__tagHelperExecutionContext.Output);
            // Closes the anchor's scope before the rest of the header markup is written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the header block. The spinner dialog model is built right after, inside the
            // outer column.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n\r\n\r\n        </div>\r\n");
#nullable restore
#line 67 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
            // The dialog body holds div#downloadableArchives and ul#archiveList. The archive
            // success handler appends to exactly these ids, so they must stay in step with the
            // script selectors.
            var spinnerDialogModel = new SpinnerDialogViewModel("Building archive", "<div id='downloadableArchives'>Archived logs :<ul id='archiveList'></ul></div>");

#line default
#line hidden
#nullable disable
            // Indentation before the spinner partial's markup.
            WriteLiteral("        ");
#nullable restore
#line 68 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
   // The spinner dialog markup has to be in the page before archiveSelection can open it by name.
   Write(await Html.PartialAsync("~/Views/Shared/_SpinnerDialog.cshtml", spinnerDialogModel));

#line default
#line hidden
#nullable disable
            // Opens the grid container. Its id, logsListContent, is the second argument to
            // DefineHeightContent in the ready handler.
            WriteLiteral("\r\n\r\n\r\n        <div class=\"col-12 gridContainer\" id=\"logsListContent\">\r\n            ");
#nullable restore
#line 72 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
       // The grid is named "grid". The page scripts look it up with $("#grid").data("kendoGrid"),
       // so a rename has to change both places.
       Write(Html.Kendo().Grid<LogFileGridViewModel>()
                .Name("grid")          
                .ColumnMenu(columnMenu =>
                {
                    // Only the Filter entry of the column menu gets a translated text. Other menu
                    // entries keep their defaults.
                    columnMenu.Messages(message =>
                    {
                        // Takes the text from the shared Generic.Labels group, not from the page's
                        // own group.
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                                    .Columns(columns =>
                                    {
                                        // This is the checkbox selection column. Rows ticked here
                                        // are what grid.select() returns to the delete and archive
                                        // scripts.
                                        columns.Select().Width(42);
                                        // Name is a string column, so it uses the string filter
                                        // operators defined in Filterable below.
                                        columns.Bound(p => p.Name)
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderName"));
                                        // Directory is also filtered with the same string
                                        // operators.
                                        columns.Bound(p => p.Directory)
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderDirectory"));
                                        // The date format is fixed rather than taken from the
                                        // culture: day/month/year, then 24-hour time with seconds.
                                        columns.Bound(p => p.CreationTime)
                                            .Format("{0:dd/MM/yyyy HH:mm:ss}")
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderCreationTime"))
                                            .Width(200);
                                        // Uses the same fixed day/month/year, 24-hour format and
                                        // width as CreationTime, so the two date columns line up.
                                        columns.Bound(p => p.LastWriteTime)
                                            .Format("{0:dd/MM/yyyy HH:mm:ss}")
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderLastWriteTime"))
                                            .Width(200);
                                        // The column is bound to the raw Length, so sorting and
                                        // filtering work on the byte count. The cell itself
                                        // displays LengthFormatted through the client template.
                                        columns.Bound(p => p.Length)
                                            .ClientTemplate("#= LengthFormatted#")
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderFileLength"))
                                            .Width(120);
                                        // This column is bound to FullNameUrl, which is also the
                                        // model Id. The preview link, the download link and the
                                        // ids posted for delete and archive therefore all use the
                                        // same key.
                                        columns.Bound(p => p.FullNameUrl)
                                            .ClientTemplate("<a class='fa fa-search k-icon-32' href='" + Url.Action("PreviewFile", "LogViewer", new { area = "Administration", fileName = "#=FullNameUrl#" }) + "'></a>&nbsp;" +
                                                            "<a class='fa fa-download k-icon-32' href='" + Url.Action("DownloadFile", "LogViewer", new { area = "Administration", fileName = "#=FullNameUrl#" }) + "'></a>")
                                            .Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderFileActions"))
                                            .Width(100);
                                    })
                                    .Pageable(pageable => pageable
                                        .Refresh(true)
                                        .ButtonCount(10)
                                        .PageSizes(new[] { 10, 20, 50, 100, 1000 })
                                    )
                                    .Sortable(sortable => sortable
                                        .AllowUnsort(true)
                                        .SortMode(GridSortMode.MultipleColumn)
                                        .ShowIndexes(true))
                                    .Groupable()
                                    .Scrollable(s=>s.Height("auto"))
                                    .Filterable(f => f.Extra(true).Operators(o =>
                                                           o.ForString(s => s.Clear()
                                                               .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                               .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                               .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                               .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                                           )))
                                    .Mobile()
                                    .DataSource(dataSource => dataSource.Ajax()
                                        .PageSize(10)
                                        .Events(events => { events.Error("TelerikGridErrorHandler"); events.RequestEnd("RequestEndHandler"); })
                                        .Model(model => model.Id(p => p.FullNameUrl))
                                        .Read(read => read.Action("GetLogsList", "LogViewer", new { area = "Administration"}))
                                    )
                                    .Resizable(resize => resize.Columns(true))
                                    .Reorderable(reorder => reorder.Columns(true))
                                    .PersistSelection(true)
           );

#line default
#line hidden
#nullable disable
            // Total comes from the server's reply to the Ajax read. It counts all matching files
            // across every page, not just the rows on screen. The hasOwnProperty checks leave the
            // counter unchanged when a reply has no Total.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    // Function to return number of records in the grid and display it in the span tag\r\n    function RequestEndHandler(arg)\r\n    {\r\n        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))\r\n        {\r\n            $('#NumberOfFiles').html(arg.response.Total);\r\n        }\r\n    }\r\n\r\n\r\n    // Fonction to POST request to build archive\r\n    function archiveSelection()\r\n    {\r\n        var grid = $(\"#grid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n\r\n        if (selectedElements.length > 0)\r\n        {\r\n            var message = \"");
#nullable restore
#line 132 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                    // Html.Raw writes the label without HTML encoding. Its text goes unchanged
                    // between the double quotes of the JavaScript string literal that follows.
                    Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "ConfirmArchive")));

#line default
#line hidden
#nullable disable
            // The translated label has to contain a {0} placeholder. JavaScript replace with a
            // string pattern only substitutes the first {0}. For example, "Archive {0} files?"
            // with 3 rows selected becomes "Archive 3 files?".
            WriteLiteral("\"\r\n                    .replace(\"{0}\", selectedElements.length);\r\n\r\n            if (confirm(message))\r\n            {\r\n                showDialog(\'");
#nullable restore
#line 136 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                       // The dialog is opened and its spinner shown with the same PopInName that
                       // the spinner partial was built with. Passing any other name would not find
                       // the dialog markup.
                       Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            // PopInName is written between single quotes, so the script receives it as a
            // JavaScript string.
            WriteLiteral("\');\r\n                showSpinnerElement(\'");
#nullable restore
#line 137 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                               // The spinner is shown after the dialog is opened. It stays visible
                               // until the success or error handler hides it.
                               Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            // Each selected row is mapped back to its data item, and its id (FullNameUrl) is
            // collected. The ids are sent as form data under the key selectedItems.
            WriteLiteral(@"');

                var items = [];
                for (var i = 0; i < selectedElements.length; i++)
                {
                    var item = grid.dataItem(selectedElements[i]);

                    items.push(item.id);
                }

                var request = { selectedItems: items };

                $.ajax({
                    type: ""POST"",
                    data: request,
                    url: '");
#nullable restore
#line 154 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                     // This server-built URL keeps the archive request within the Administration
                     // area routing.
                     Write(Url.Action("BuildArchiveForSelection", "LogViewer", new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            // The success handler expects a JSON reply with an archivePath property. That value is
            // used both as the query value and as the visible link text.
            WriteLiteral("',\r\n                    success: function(result)\r\n                    {\r\n                        var archivePath = result.archivePath;\r\n                        var url = \"");
#nullable restore
#line 158 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                               // The URL is built on the server so that the area and controller
                               // routing stay consistent. The query string is then added in the
                               // browser.
                               Write(Url.Action("DownloadArchive", "LogViewer", new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            // The archive path returned by BuildArchiveForSelection is handed to DownloadArchive
            // as the logArchive query value. Each successful build appends one more entry, so the
            // list grows with every archive made while the page stays open.
            WriteLiteral("?logArchive=\" + archivePath;\r\n\r\n                        $(\'div#downloadableArchives\').show();\r\n                        $(\'div#downloadableArchives ul#archiveList\')\r\n                            .append(\'<li><a href=\"\' + url + \'\"><span>\' + archivePath + \'</span></a></li>\');\r\n\r\n                        hideSpinnerElement(\'");
#nullable restore
#line 166 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                                       // Only the spinner is hidden here. The script does not
                                       // close the dialog, so the growing archive list stays
                                       // visible.
                                       Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            // On a failed request the spinner is hidden before the message is shown. Without that
            // step the spinner would keep running behind the alert.
            WriteLiteral(@"');
                    },
                    error: function(result)
                    {
                        console.log(""An error occurred while calling controller."");
                        hideSpinnerElement('");
            // The same PopInName as above, so the spinner that showSpinnerElement started is the
            // one that gets hidden.
            Write(spinnerDialogModel.PopInName);
            // This message is a fixed English string and is not taken from the translation
            // provider. Nothing is added to the archive list on failure.
            WriteLiteral(@"');
                        alert(""An error occurred while calling controller."");
                    }
                });
            }
        }
        else
        {
            var noSelection = """);
#nullable restore
#line 176 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                         // This label is shown when no rows are ticked, and no request is sent.
                         Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "WarnNoSelection")));

#line default
#line hidden
#nullable disable
            // Closes archiveSelection. deleteSelection below uses no dialog or spinner, only a
            // confirm before its POST.
            WriteLiteral(@""";
            alert(noSelection);
        }
    }

    // Fonction to POST request to delete selected files
    function deleteSelection()
    {
        var grid = $(""#grid"").data(""kendoGrid"");
        var selectedElements = grid.select();

        if (selectedElements.length > 0)
        {
            var message = """);
#nullable restore
#line 188 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                      // Like ConfirmArchive, this label is written raw into a JavaScript string,
                      // and its first {0} is replaced with the number of selected rows. For
                      // example, "Delete {0} files?" with 2 rows selected becomes "Delete 2
                      // files?".
                      Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "ConfirmDelete")));

#line default
#line hidden
#nullable disable
            // Deletion uses the same id collection as archiving. The POST is only sent after the
            // user confirms.
            WriteLiteral("\"\r\n                .replace(\"{0}\", selectedElements.length);\r\n\r\n            if (confirm(message))\r\n            {\r\n                var items = [];\r\n                for (var i = 0; i < selectedElements.length; i++)\r\n                {\r\n                    var item = grid.dataItem(selectedElements[i]);\r\n                    items.push(item.id);\r\n                }\r\n\r\n                var request = { selectedItems: items };\r\n\r\n                $.ajax({\r\n                    type: \"POST\",\r\n                    data: request,\r\n                    url: \'");
#nullable restore
#line 204 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
                     // The ids are posted under selectedItems, the same key used for archiving. On
                     // an error the handler only logs to the console, so the grid and the count
                     // stay as they were and the user gets no alert.
                     Write(Url.Action("DeleteSelection", "LogViewer", new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            // Reading the grid again drops the deleted rows. It also fires RequestEndHandler,
            // which refreshes the file count.
            WriteLiteral(@"',
                    error: function(result)
                    {
                        console.log(""An error occurred while calling controller."");
                    },
                    success: function (result)
                    {
                        console.log(result);
                        grid.dataSource.read(); // call read to refresh the grid
                    }
                });
            }
        }
        else
        {
            alert(""");
#nullable restore
#line 223 "/home/vsts/work/1/s/src/CalreVik.Front.UI/Areas/Administration/Views/LogViewer/LogsList.cshtml"
              // The same no-selection label as in archiveSelection, passed straight to alert.
              Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "WarnNoSelection")));

#line default
#line hidden
#nullable disable
            // The first height calculation runs once when the document is ready. Later ones run on
            // every window resize so the grid keeps filling the container.
            WriteLiteral(@""");
        }
    }
    //WARNING : let script after body 
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent('#logsListContainer', '#logsListContent');
                DefineTabstripWithGridHeight();
            });
        DefineHeightContent('#logsListContainer', '#logsListContent');
        DefineTabstripWithGridHeight();

        $('#userGroupContent').scroll(scrollEventAction);

    });
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor sets the injected properties before ExecuteAsync runs, so they can be used
        /// anywhere in the page body.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Injected along with the other properties below. The page body itself does not read it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the preview, download, archive and delete URLs, each with area set to
        /// Administration so they resolve inside the Administration area.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// Injected view component helper. The page body does not read it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Injected JSON helper. The page body does not read it either.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model, CalreVikViewModelBase. The page body uses it for Translation,
        /// Kendo and PartialAsync calls.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVikViewModelBase> Html { get; private set; }
    }
}
#pragma warning restore 1591
