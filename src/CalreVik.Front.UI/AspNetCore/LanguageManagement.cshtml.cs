/*
 * Renders the Administration area's language management page, which has a header and a three-tab
 * Kendo strip for listing, exporting and importing languages. ExecuteAsync sets the title, layout
 * and active menu, then writes HTML in page order. It runs the MenuPicture and translation tag
 * helpers through one shared runner and scope manager. It builds the tab strip, whose first tab
 * holds the languages grid and the delete dialog. It ends with inline script that sizes the layout
 * and posts selected language ids for deletion. The injected members at the end supply
 * translations, URLs and HTML helpers to every step.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Administration_Views_Language_LanguageManagement), @"mvc.1.0.view", @"/Areas/Administration/Views/Language/LanguageManagement.cshtml")]
#pragma warning restore 1591

namespace AspNetCore
{
    #line default
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;
using Kendo.Mvc.UI;
using CalreVik.Front.UI.Areas.Administration;
using CalreVik.Front.UI.Models;
using CalreVik.Front.UI.Models.Shared;
using CalreVik.Front.UI.Models.Queries;
using CalreVik.Front.UI.Models.Exceptions;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using CalreVik.Front.UI.Areas.Administration.Models.Languages;
using CalreVik.Front.UI.Models.Shared.Dialogs;
using CalreVik.Front.UI.Models.Shared.Grid;
using CalreVik.Front.BLL.MVC.HtmlHelpers.Dialogs.Models;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.UI.Utils.Enumerations;
using CalreVik.Front.BLL.MVC.Enumerations;
using CalreVik.BLL.Core.Entities.Licenses;
using CalreVik.BLL.Core.Entities.Licenses.Models;
using CalreVik.Front.UI.Models.Shared.Notifications;
using CalreVik.Front.UI.Utils.Constants;
using CalreVik.Front.BLL.MVC.TagHelpers;
using CalreVik.Front.UI.Utils.CustomActionFilter;
#pragma warning restore 1591

    /// <summary>
    /// Ties this class to the view path and to the Administration _ViewImports file by SHA1 hash;
    /// the second hash is the same one carried by the imports class further down.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"10f2cfa444a6d9a3768b0a75e7516bf6ed55254f", @"/Areas/Administration/Views/Language/LanguageManagement.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_Language_LanguageManagement : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LanguageManagementViewModel>
    {
        /// <summary>
        /// A single static instance holding itemKey="labelLanguage" is reused on every render; its
        /// Value is cast to string and assigned to the translation helper's ItemKey.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("itemKey", "labelLanguage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag currently being rendered; Begin and End on the scope
        /// manager replace it, so each tag's work must sit between its own Begin and End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the attribute text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, before it is copied onto a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and kept for the rest of this page instance, so both tag
        /// helper blocks share one scope stack.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The start and end writing-scope callbacks let a tag's child content be
                    // written into its own buffer instead of the page output.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One runner serves every tag helper on the page; it runs whatever helpers were added to
        /// the context it is given.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Each of these two fields is replaced by a fresh CreateTagHelper instance on every
        /// render, so they only hold the helper for the tag being processed.
        /// </summary>
        private MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
// The title key goes through PageTitleHtmlHelper; the active menu path below is the same string
// later passed to MenuPicture, so both refer to one menu entry.
ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "AdministrationLanguageManagement");
Layout = "_LayoutAuthenticated";
ViewBag.ActiveMenuPath = @"Administration_Custom_Language";
            // Each BeginContext marks an offset, a length and a literal flag in the view source,
            // for example offset 617 and length 2 for the line break below, and must be closed by
            // the EndContext that follows it.
            BeginContext(617, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(671, 328, true);
            WriteLiteral(@"<!-- #region Header -->

<div class=""row d-flex justify-content-center"">
    <div id=""language"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""w-100 my-auto"">
                <div class=""breadcrumbs""></div>
                <h1>
                    ");
            EndContext();
            BeginContext(999, 67, false);
            // Opens a scope for a MenuPicture element with start and end tags; the child content
            // delegate is empty, so the element has no inner markup of its own.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "10f2cfa444a6d9a3768b0a75e7516bf6ed55254f6822", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The literal menu name is captured into the buffer first and only then assigned to
            // MenuInternalName.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_Language");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Records the value under the attribute name "Menu" on the context, alongside the
            // property already set on the helper.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the empty child content is run so the output
            // still has content set before it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this tag's scope and returns the enclosing context, which restores the
            // field for the next tag.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1066, 22, true);
            WriteLiteral("\r\n                    ");
            EndContext();
            BeginContext(1088, 125, false);
            // The translation tag follows the same Begin, create, assign, run, write and End order
            // as the menu picture; only the helper type and its attributes differ.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "10f2cfa444a6d9a3768b0a75e7516bf6ed55254f8639", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIAdministrationLanguage");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // GroupKey comes from the literal captured just above, while ItemKey comes from the
            // static attribute field, so that key is never rebuilt per render.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1213, 109, true);
            WriteLiteral(@"
                </h1>
            </div>
        </div>
        <div id=""languageContent"">
            ");
            EndContext();
            BeginContext(1324, 8503, false);
       // The tab strip named "tabstrip" fades its tabs in and holds three tabs: available
       // languages, export and import; its tab labels come from TranslationProvider.
       Write(
                Html.Kendo().TabStrip()
                    .Name("tabstrip")
                    .Animation(animation => animation
                        .Open(effect => effect.Fade(FadeDirection.In))
                    )
                    .Items(tabstrip =>
                    {
                        // Only this first tab is marked selected. Its content is a template that
                        // runs when the strip renders, not at this point in ExecuteAsync.
                        tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelAvailable")).Selected(true).ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                        {
                            // Redirects writes to the template writer so the tab body lands inside
                            // the tab; the PopWriter at the end of this lambda restores the page
                            // writer.
                            PushWriter(__razor_template_writer);
                            BeginContext(1854, 329, true);
                            WriteLiteral("\r\n            <section id=\"a1\" class=\"px-0\">\r\n                <div class=\"col-12 d-flex flex-row\">\r\n                    <div class=\"col-6 d-flex align-items-center\">\r\n                    </div>\r\n                    <div class=\"col-6\">\r\n                        <div class=\"row buttons-action pr-0\">\r\n                            <a");
                            EndContext();
                            BeginWriteAttribute("href", " href=\"", 2183, "\"", 2265, 1);
                            // The add button links to LanguageCreate on the Languages controller
                            // in the Administration area.
                            WriteAttributeValue("", 2190, Url.Action("LanguageCreate", "Languages", new {area = "Administration"}), 2190, 75, false);
                            EndWriteAttribute();
                            BeginContext(2266, 146, true);
                            WriteLiteral(" class=\"wrapperBtnTop\">\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                            EndContext();
                            BeginContext(2413, 81, false);
                            Write(Html.Translation("Generic.Labels","addButton"));
                            EndContext();
                            BeginContext(2494, 167, true);
                            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </a>\r\n");
                            EndContext();
                                // The dialog carries a translated header, text and one confirm
                                // action named "ConfirmDeleteLanguage", matching the script
                                // function further down. The _ConfirmPopin partial renders it, and
                                // its PopInName is reused in the delete button's onclick so both
                                // point to the same dialog.
                                DialogViewModel deleteDialogModel = new DialogViewModel(
                                    TranslationProvider.GetLabel("UIAdministrationLanguage",
                                        "headerDeleteDialogMultiple"),
                                    TranslationProvider.GetLabel("UIAdministrationLanguage",
                                        "labelDeleteDialogMultiple"),
                                    new List<DialogActionViewModel>
                                    {
                                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteLanguage")
                                    }
                                    , "confirmDeleteDialog", true
                                    , 550);
                            BeginContext(3646, 28, true);
                            WriteLiteral("                            ");
                            EndContext();
                            BeginContext(3675, 81, false);
                            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                            EndContext();
                            BeginContext(3756, 69, true);
                            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
                            EndContext();
                            // Joins four parts into onclick: "showDialog(", a quote written with a
                            // leading space, the dialog's PopInName and "')", giving showDialog(
                            // '<PopInName>').
                            BeginWriteAttribute("onclick", " onclick=\"", 3825, "\"", 3878, 4);
                            WriteAttributeValue("", 3835, "showDialog(", 3835, 11, true);
                            WriteAttributeValue(" ", 3846, "'", 3847, 2, true);
                            WriteAttributeValue("", 3848, deleteDialogModel.PopInName, 3848, 28, false);
                            WriteAttributeValue("", 3876, "')", 3876, 2, true);
                            EndWriteAttribute();
                            BeginContext(3879, 150, true);
                            // The button gets id "DeleteLanguages" and starts with the disableBtn
                            // class; on each grid change the script hands this element and the
                            // grid to DisabledWrappedButtonGrid.
                            WriteLiteral(" id=\"DeleteLanguages\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
                            EndContext();
                            BeginContext(4030, 84, false);
                            Write(Html.Translation("Generic.Labels","deleteButton"));
                            EndContext();
                            BeginContext(4114, 313, true);
                            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n\r\n                <div class=\"col-12\">\r\n                    ");
                            EndContext();
                            BeginContext(4429, 3801, false);
                    // The grid name "LanguagesGrid" must match the selector used in
                    // ChangeGridLanguages and ConfirmDeleteLanguage, or those scripts find no
                    // grid.
                    Write(Html.Kendo().Grid<LanguageGridViewModel>()
                    .Name("LanguagesGrid").ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                            .Columns(columns =>
                            {
                                // This checkbox column creates the row selection that
                                // grid.select() returns when ConfirmDeleteLanguage collects ids.
                                columns.Select().Width(30);
                            // The client template places each row's Id in the link to
                            // LanguageAction; the eye column cannot be sorted, filtered or
                            // grouped.
                            columns.Bound(p => p.Id).ClientTemplate("<a class='decoration-none fa fa-eye' href='" + @Url.Action("LanguageAction", "Languages", new {id = "#=Id#"}) + "'></a>").Title(" ").Sortable(false).Filterable(false).Groupable(false).Width(50);
                            columns.Bound(l => l.Label).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelLanguage"));
                            // The template builds a flag class from the row's Icon, so Icon "fr"
                            // renders <span class='flag-icon flag-icon-fr'>; the title uses a key
                            // from the license group.
                            columns.Bound(l => l.Icon).Title(TranslationProvider.GetLabel("UIAdministrationLicense", "licenseModuleLabel")).ClientTemplate("<span class='flag-icon flag-icon-#=data.Icon#'></span>");
                            // Shows a green check only when DefaultLanguage is truthy; any other
                            // row leaves the cell empty.
                            columns.Bound(l => l.DefaultLanguage).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelDefaultlanguage")).ClientTemplate("#if(data.DefaultLanguage){# <i class='fas fa-check text-success'></i>#}#");
                    })
                    .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                                                                       .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                                                       .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                       .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                                       .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                       .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                                                       .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                       .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                                                       .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
            .Mobile()
            .Events(c =>
            {
                                                                // The change handler is named by string, so a global
                                                                // JavaScript function ChangeGridLanguages must exist
                                                                // when the grid raises the event.
                                                                c.Change(@"ChangeGridLanguages");
                                                            })
            .DataSource(dataSource => dataSource
                      .Ajax()
                      .PageSize(20)
                      .ServerOperation(true)
                      .Events(events => events.Error("TelerikGridErrorHandler"))
                      .Read(read => read.Action("GetAllLanguagesForGrid", "Languages")))
                      .Resizable(resize => resize.Columns(true))
                      .Reorderable(reorder => reorder.Columns(true))
                      );
                            EndContext();
                            BeginContext(8231, 68, true);
                            WriteLiteral("\r\n                </div>\r\n            </section>\r\n                  ");
                            EndContext();
                            PopWriter();
                        }));
                        // The export tab only wraps the _Export partial, which gets
                        // Model.ExportModel.
                        tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelExport")).ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                            .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                            {
                                PushWriter(__razor_template_writer);
                                BeginContext(8579, 300, true);
                                WriteLiteral("\r\n            <section id=\"a2\" class=\"px-0\">\r\n                <div class=\"row section-header mb-3\">\r\n                    <div class=\"col-6\">\r\n                    </div>\r\n                </div>\r\n                <div class=\"row\">\r\n                    <div class='col-12 px-0'>\r\n                        ");
                                EndContext();
                                BeginContext(8880, 98, false);
                                Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Export.cshtml", Model.ExportModel));
                                EndContext();
                                BeginContext(8978, 96, true);
                                WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </section>\r\n                  ");
                                EndContext();
                                PopWriter();
                            }));
                        // The import tab works the same way with the _Import partial and
                        // Model.ImportModel.
                        tabstrip.Add().Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelImport")).ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                            .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                            {
                                PushWriter(__razor_template_writer);
                                BeginContext(9358, 300, true);
                                WriteLiteral("\r\n            <section id=\"a3\" class=\"px-0\">\r\n                <div class=\"row section-header mb-3\">\r\n                    <div class=\"col-6\">\r\n                    </div>\r\n                </div>\r\n                <div class=\"row\">\r\n                    <div class='col-12 px-0'>\r\n                        ");
                                EndContext();
                                BeginContext(9659, 98, false);
                                Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Import.cshtml", Model.ImportModel));
                                EndContext();
                                BeginContext(9757, 96, true);
                                WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </section>\r\n                  ");
                                EndContext();
                                PopWriter();
                            }));
                    }));
            EndContext();

            // On document ready and on every window resize, the script recomputes the content and
            // tab strip heights; it also binds scrollEventAction to scrolling of #languageContent.
            BeginContext(9883, 1212, true);
            // ConfirmDeleteLanguage reads every selected row's Id into an array and posts it as
            // languagesId. With two rows selected, for example, the request is { languagesId:
            // [id1, id2] }.
            WriteLiteral(@"
            <script type=""text/javascript"">
            $(document)
                .ready(function () {

                    $(window)
                        .resize(function () {
                            DefineHeightContent(""#language"", ""#languageContent"");
                            DefineTabstripHeight();
                        });
                    DefineHeightContent(""#language"", ""#languageContent"");
                    DefineTabstripHeight();

                    $('#languageContent').scroll(scrollEventAction);
                });
    //masked button delete if no items selected
    function ChangeGridLanguages()
    {
        DisabledWrappedButtonGrid($(""#LanguagesGrid""), $(""#DeleteLanguages""));
    }
    function ConfirmDeleteLanguage()
    {
        var grid = $(""#LanguagesGrid"").data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { languagesId: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(11096, 75, false);
             // The delete URL is written between two literal pieces of the script, so it ends up
             // inside the quotes of the ajax url option.
             Write(Url.Action("LanguagesDelete", "Languages", new {area = "Administration"}));
            EndContext();
            // On success the script shows the notification, clears the selection, rereads the grid
            // and then reloads the whole page; on error it only shows the notification.
            BeginContext(11171, 661, true);
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
                // Reload page to refresh CSVImportMenu
                window.location.reload();
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

            </script>
            <!-- #endregion -->
        </div>
    </div>
</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled in before ExecuteAsync runs;
        /// TranslationProvider supplies every label and dialog text on the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LanguageManagementViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
