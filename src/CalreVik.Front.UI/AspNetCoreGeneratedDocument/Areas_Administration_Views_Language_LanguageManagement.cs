/*
 * Renders the language administration page. The page has a header with a menu picture and a
 * translated title, then a three-tab strip. The first tab lists languages in a server-paged Kendo
 * grid with add and delete buttons. The other two tabs embed the export and import partial views,
 * bound to the model's ExportModel and ImportModel. ExecuteAsync writes the HTML in document
 * order, running each tag helper inside a scope that the lazily created scope manager opens and
 * closes around it. A closing script ties grid selection to the delete button and posts the
 * selected ids for deletion.
 */
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using CalreVik.Front.UI.Areas.Administration.Models.Languages;
using CalreVik.Front.UI.Models.Shared.Dialogs;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// The Identifier metadata maps this class to the view path the view engine looks up. The
    /// second attribute asks the runtime to create a new type, rather than patch this one, when
    /// metadata is updated while the app runs.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Language/LanguageManagement.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Language_LanguageManagement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Languages.LanguageManagementViewModel>
    {
        /// <summary>
        /// Holds the constant itemKey="labelLanguage" attribute for the header's translation tag
        /// helper. It is static because its value never changes between renders.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelLanguage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the tag helper being processed. Begin and End reassign it, so it always
        /// points at the innermost open scope.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to the current execution context, in one call per element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. That text is then copied into a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazy scope manager. It starts as null and is filled on first use.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access because its constructor needs the page's instance methods
        /// StartTagHelperWritingScope and EndTagHelperWritingScope, which a C# field initializer
        /// cannot reference.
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
        /// Instance for the header's MenuPicture element. It is replaced through CreateTagHelper
        /// each time that element is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        /// <summary>
        /// Instance for the header's translation element. Like the menu picture helper, it is
        /// created fresh before use.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page body. Literal HTML, tag helper output and Kendo widgets are
        /// emitted in the exact order they appear on the page, so moving a step moves its markup.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // PageTitle resolves the title from the "AdministrationLanguageManagement" key.
            // ViewBag values set here are available to the layout, which renders after this body.
            ViewBag.Title = CalreVik.Front.BLL.MVC.HtmlHelpers.PageTitleHtmlHelper.PageTitle(Html, "AdministrationLanguageManagement");
            Layout = "_LayoutAuthenticated";
            // Uses the same string that is later passed to MenuPictureTagHelper.MenuInternalName,
            // so the active menu path and the header icon refer to one menu entry.
            ViewBag.ActiveMenuPath = "Administration_Custom_Language";
            WriteLiteral("\r\n<!-- #region Header -->\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"language\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"w-100 my-auto\">\r\n                <div class=\"breadcrumbs\"></div>\r\n                <h1 class=\"d-flex align-items-center\">\r\n                    ");
            // Opens a scope for the MenuPicture element with an empty body. The identifier string
            // only distinguishes this occurrence from other tag helper uses.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "965944dc3070ae0bcee08716d7d2896efd9902baf63c72220a5d911e6477fb3f7112", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The attribute value is written into a temporary buffer instead of the page, then
            // read back as a string for MenuInternalName.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_Language");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Also records the value on the context under its HTML name "Menu", so the helper's
            // output sees the attribute as written.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper left the content untouched, the element's own (empty) body is
            // executed and used as content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the scope and restores the outer context. Each Begin must be matched by this
            // End, or later tag helpers would nest inside this one.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            // Translation element for group "UIAdministrationLanguage". With the static itemKey
            // "labelLanguage", it is the same pair used below for the grid's Label column title.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "965944dc3070ae0bcee08716d7d2896efd9902baf63c72220a5d911e6477fb3f8864", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIAdministrationLanguage");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Value is typed as object, so the constant attribute is cast back to string before
            // being assigned to ItemKey.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n        <div id=\"languageContent\" class=\"flex-fill\">\r\n            <div class=\"saveForm row mx-0 d-flex justify-content-center h-100\">\r\n                <div class=\"col-12 px-0 h-100\">\r\n                    ");
            // Builds the tab strip and writes its HTML and initialization script into the page.
            // Each tab's Content delegate runs only when the strip renders, not when the Items
            // lambda executes.
            Write(
                Html.Kendo().TabStrip()
                        .Name("tabstrip")
                        .HtmlAttributes(new
                        {
                            @class = " h-100"
                        })
                        .Animation(animation =>
                        {
                            // Tabs fade in when opened.
                            animation.Open(effect => effect.Fade(Kendo.Mvc.UI.FadeDirection.In));
                        })
                        .Items(tabstrip =>
                        {
                            // The first tab is marked Selected, so the language grid is the view
                            // shown on page load.
                            tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelAvailable"))
                              .Selected(true)
                              .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer border-distinct-item" })
                              .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter __razor_template_writer) =>
                              {
                                  // Redirects Write and WriteLiteral into the tab's template
                                  // writer so this markup becomes tab content. The matching
                                  // PopWriter at the end is needed, or later output would go to
                                  // the wrong writer.
                                  PushWriter(__razor_template_writer);
                                  WriteLiteral("\r\n                        <section id=\"a1\" class=\"p-0\">\r\n                            <div class=\"col-12 d-flex flex-row\">\r\n                                <div class=\"col-6 d-flex align-items-center\">\r\n                                </div>\r\n                                <div class=\"col-6 pr-0\">\r\n                                    <div class=\"row buttons-action pr-0\">\r\n                                        <a");
                                  // Writes an href pointing at the LanguageCreate action in the
                                  // Administration area. Url.Action produces the path.
                                  BeginWriteAttribute("href", " href=\"", 2750, "\"", 2839, 1);
                                  WriteAttributeValue("", 2757, Url.Action("LanguageCreate", "Languages", new { area = "Administration" }), 2757, 82, false);
                                  EndWriteAttribute();
                                  WriteLiteral(" class=\"wrapperBtnTop\">\r\n                                            <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
                                  Write(Html.Translation("Generic.Labels", "addButton"));
                                  WriteLiteral("\">\r\n                                                <span class=\"d-flex align-items-center justify-content-center\">\r\n                                                    <i class=\"far fa-plus-circle\"></i>\r\n                                                </span>\r\n                                            </div>\r\n                                        </a>\r\n");
                                  // The dialog has a single confirm action whose callback name,
                                  // "ConfirmDeleteLanguage", must match the script function
                                  // defined at the bottom of the page. Its pop-in name,
                                  // "confirmDeleteDialog", is reused in the delete button's
                                  // onclick.
                                  var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UIAdministrationLanguage", "headerDeleteDialogMultiple"), TranslationProvider.GetLabel("UIAdministrationLanguage", "labelDeleteDialogMultiple"), new List<DialogActionViewModel>
                                  {
                                      new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteLanguage")
                                  }, "confirmDeleteDialog");
                                  WriteLiteral("                                        ");
                                  // Renders the confirmation pop-in from the dialog model. It is
                                  // hidden until showDialog is called with its name.
                                  Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                                  WriteLiteral("\r\n\r\n                                        <div class=\"wrapperBtnTop disableBtn\"");
                                  // The onclick is assembled from four pieces into showDialog(
                                  // 'confirmDeleteDialog'). The space comes from the second
                                  // piece's prefix, which JavaScript ignores.
                                  BeginWriteAttribute("onclick", " onclick=\"", 4768, "\"", 4821, 4);
                                  WriteAttributeValue("", 4778, "showDialog(", 4778, 11, true);
                                  WriteAttributeValue(" ", 4789, "\'", 4790, 2, true);
                                  WriteAttributeValue("", 4791, deleteDialogModel.PopInName, 4791, 28, false);
                                  WriteAttributeValue("", 4819, "\')", 4819, 2, true);
                                  EndWriteAttribute();
                                  // The element id DeleteLanguages is what ChangeGridLanguages
                                  // passes to DisabledWrappedButtonGrid. The wrapper also starts
                                  // with the disableBtn class.
                                  WriteLiteral(" id=\"DeleteLanguages\">\r\n                                            <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
                                  Write(Html.Translation("Generic.Labels", "deleteButton"));
                                  WriteLiteral(@""">
                                                <span class=""d-flex align-items-center justify-content-center"">
                                                    <i class=""far fa-trash-alt""></i>
                                                </span>
                                            </div>
                                        </div>

                                    </div>
                                </div>
                            </div>

                            <div class=""col-12"">
                                ");
                                  // The grid's Name, LanguagesGrid, becomes the element id the
                                  // script queries. It pages 20 rows by default (choices 10, 20,
                                  // 50 or 100). With ServerOperation(true), paging, multi-column
                                  // sorting and string filters are all sent to
                                  // GetAllLanguagesForGrid rather than applied in the browser.
                                  // Read errors go to TelerikGridErrorHandler, and row selection
                                  // changes fire ChangeGridLanguages.
                                  Write(
                                    Html.Kendo().Grid<LanguageGridViewModel>()
                                    .Name("LanguagesGrid")
                                    .ColumnMenu(columnMenu =>
                                    {
                                        // Replaces the column menu's Filter caption with the
                                        // translated label.
                                        columnMenu.Messages(message =>
                                        {
                                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                                        });
                                    })
                                    .Columns(columns =>
                                    {
                                        // Checkbox selection column. The rows ticked here are what
                                        // grid.select() returns in ConfirmDeleteLanguage.
                                        columns.Select().Width(42);
                                        // Eye-icon link to LanguageAction. The template passes the
                                        // Kendo client expression #=Id# as the Id route value, so
                                        // each row's own Id is filled in by the grid template.
                                        columns.Template("<a class='decoration-none fa fa-eye' href='" + Url.Action("LanguageAction", "Languages", new { area = "Administration", Id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                                        // Shows the language label. Its title uses the same
                                        // translation key as the page header.
                                        columns.Bound(l => l.Label).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelLanguage"));
                                        // Renders a flag by appending the row's Icon value to the
                                        // flag-icon- CSS class. The column title comes from the
                                        // UIAdministrationLicense label group.
                                        columns.Bound(l => l.Icon).Title(TranslationProvider.GetLabel("UIAdministrationLicense", "licenseModuleLabel")).ClientTemplate("<span class='flag-icon flag-icon-#=data.Icon#'></span>");
                                        // The cell holds a green check only when DefaultLanguage
                                        // is true. For every other row the template outputs
                                        // nothing.
                                        columns.Bound(l => l.DefaultLanguage).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelDefaultlanguage")).ClientTemplate("#if(data.DefaultLanguage){# <i class='fas fa-check text-success'></i>#}#");
                                    })
                                    .Events(c => c.ColumnMenuInit("removeColumnMenuOption"))
                                    .Pageable(pageable => pageable
                                    .Refresh(true)
                                    .ButtonCount(10)
                                    .PageSizes(new[] { 10, 20, 50, 100 })
                                    .Responsive(false))

                                    .Sortable(sortable => sortable
                                        .AllowUnsort(true)
                                        .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                        .ShowIndexes(true)
                                     )
                                    .Scrollable(s => s.Height("auto"))
                                    .Filterable(f => f
                                            .Extra(true)
                                            .Operators(o => o.ForString(s => s.Clear()
                                                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                                    ))
                                    )
                                    .Mobile()
                                    .Events(c => c.Change("ChangeGridLanguages").ColumnMenuInit("removeColumnMenuOption"))
                                    .DataSource(dataSource => dataSource
                                        .Ajax()
                                        .PageSize(20)
                                        .ServerOperation(true)
                                        .Events(events => events.Error("TelerikGridErrorHandler"))
                                        .Read(read => read.Action("GetAllLanguagesForGrid", "Languages", new { area = "Administration" }))
                                    )
                                    .Resizable(resize => resize.Columns(true))
                                    .Reorderable(reorder => reorder.Columns(true))
                                  );
                                  // Closes the first tab's section before the template writer is
                                  // popped.
                                  WriteLiteral("\r\n                            </div>\r\n                        </section>\r\n                    ");
                                  PopWriter();
                              }));

                            // Second tab, not selected initially. It uses the same content classes
                            // as the first tab.
                            tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelExport"))
                             .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer border-distinct-item" })
                             .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter __razor_template_writer) =>
                             {
                                 PushWriter(__razor_template_writer);
                                 WriteLiteral("\r\n                        <section id=\"a2\" class=\"px-0\">\r\n                            <div class=\"row section-header mb-3\">\r\n                                <div class=\"col-6\">\r\n                                </div>\r\n                            </div>\r\n                            <div class=\"row\">\r\n                                <div class='col-12 px-0'>\r\n                                    ");
                                 // Renders the export partial with Model.ExportModel. Because the
                                 // model is dereferenced here, the action must supply a non-null
                                 // view model.
                                 Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Export.cshtml", Model.ExportModel));
                                 WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </section>\r\n                    ");
                                 PopWriter();
                             }));

                            // Third tab, built the same way as the export tab.
                            tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelImport"))
                             .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer border-distinct-item" })
                             .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter __razor_template_writer) =>
                             {
                                 PushWriter(__razor_template_writer);
                                 WriteLiteral("\r\n                        <section id=\"a3\" class=\"px-0\">\r\n                            <div class=\"row section-header mb-3\">\r\n                                <div class=\"col-6\">\r\n                                </div>\r\n                            </div>\r\n                            <div class=\"row\">\r\n                                <div class='col-12 px-0'>\r\n                                    ");
                                 // Renders the import partial with Model.ImportModel, which also
                                 // requires a non-null model.
                                 Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Import.cshtml", Model.ImportModel));
                                 WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </section>\r\n                    ");
                                 PopWriter();
                             }));
                        })
            );
            // The script resizes the grid's scroll area on load and on every window resize.
            // ConfirmDeleteLanguage collects the Id of each selected row into languagesId. For
            // example, with two rows ticked it posts an array of those two ids, and with none
            // ticked it posts an empty array.
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n            \r\n            <script type=\"text/javascript\">\r\n                $(document)\r\n                    .ready(function () {\r\n\r\n                        $(window)\r\n                            .resize(function () {\r\n                                defineHeightForGridScrollable();\r\n                            });\r\n                        defineHeightForGridScrollable();\r\n                    });\r\n                //masked button delete if no items selected\r\n                function ChangeGridLanguages() {\r\n                    DisabledWrappedButtonGrid($(\"#LanguagesGrid\"), $(\"#DeleteLanguages\"));\r\n                }\r\n                function ConfirmDeleteLanguage() {\r\n                    var grid = $(\"#LanguagesGrid\").data(\"kendoGrid\");\r\n\r\n                    var selectedElements = grid.select();\r\n                    var items = [];\r\n                    for (var i = 0; i < selectedElements.length; i++) {\r\n                        var item = grid.dataItem(selectedElements[i]);\r\n                        items.push(item.Id);\r\n                    }\r\n\r\n                    var request = { languagesId: items };\r\n                    $.ajax({\r\n                        type: \"POST\",\r\n                        url: \"");
            // The delete URL is resolved on the server and written between the script's string
            // literals, so it follows the app's routing.
            Write(Url.Action("LanguagesDelete", "Languages", new { area = "Administration" }));
            // On success the script shows the notification, clears the selection and re-reads the
            // grid, then reloads the whole page. On failure only the notification is shown, using
            // the request object.
            WriteLiteral("\",\r\n                        data: request,\r\n                        dataType: \"json\",\r\n                        success: function (result) {\r\n                            loadNotification(result);\r\n                            grid.clearSelection(); // call delete selection the grid\r\n                            grid.dataSource.read(); // call read to refresh the grid\r\n                            // Reload page to refresh CSVImportMenu\r\n                            window.location.reload();\r\n                        },\r\n                        error: function (result, status, error) {\r\n                            loadNotification(result);\r\n                        }\r\n                    });\r\n                }\r\n\r\n            </script>\r\n            <!-- #endregion -->\r\n        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Supplies every translated label on the page through GetLabel(group, key). Like the other
        /// injected properties, it is set before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }

        /// <summary>
        /// Builds the create, view and delete URLs with the Administration area as a route value.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }

        /// <summary>
        /// Typed to the page's view model. It drives Kendo widget creation, partial rendering and
        /// the Translation helper calls.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Languages.LanguageManagementViewModel> Html { get; private set; }
    }
}
