/*
 * Renders the technical AI search administration page: a header with a menu picture and translated
 * title, then a two-tab Kendo strip. The first tab shows the index name and whether it is
 * initialized, the indexer's field-value counts, a running or status icon, and a run button. The
 * second tab lists synonym maps in a server-paged grid, with a confirmation popin for deleting
 * them. All markup is appended in order inside ExecuteAsync, and tag helpers share one
 * execution-context field and one lazily built scope manager, so each Begin must be closed by End
 * before the next one starts. An inline script ties grid selection, the delete POST and the
 * indexer POST to controller actions whose URLs are resolved when the page renders.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Technical_Views_AISearchManagement_AiSearchAdministration), "mvc.1.0.view", "/Areas/Technical/Views/AISearchManagement/AiSearchAdministration.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core.Services.AISearch;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Framework.Helpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Technical;
    using CalreVik.Front.UI.Areas.Technical.Controllers;
    using CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement;
    using CalreVik.Front.UI.Areas.Technical.Models.AISearchManagement;
    using CalreVik.Front.UI.Models.Shared.Dialogs;

    /// <summary>
    /// View class typed on AiSearchAdministrationViewModel; the Identifier metadata ties it to its
    /// view path, and CreateNewOnMetadataUpdate makes a metadata update swap in a new type instead
    /// of patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Technical/Views/AISearchManagement/AiSearchAdministration.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Technical_Views_AISearchManagement_AiSearchAdministration : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Technical.Models.AISearchManagement.AiSearchAdministrationViewModel>
    {
        /// <summary>
        /// Three static itemKey attributes shared by every render of the page: index 0 is used by
        /// the header title, 1 by the index card title and 2 by the indexer card title; each is
        /// both copied into TranslationTagHelper.ItemKey and added to the context's attribute list.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "headerPage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "indexCardTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "indexerCardTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 0169
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute; it is overwritten for each tag helper just before being
        /// copied into that helper's property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Current tag execution context: every Begin replaces it and every End replaces it again
        /// with the context End returns, so consecutive tags never share output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner serves every tag on the page; RunAsync executes the helpers registered on the
        /// context passed to it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first access so that the StartTagHelperWritingScope and
        /// EndTagHelperWritingScope delegates bind to this page instance; later accesses return the
        /// same manager, which holds the context scopes.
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
        /// Holds the helper being configured for the current tag; the translation field below is
        /// reassigned for each of its three tags, each time with a fresh instance from
        /// CreateTagHelper.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page top to bottom; order matters because Write and WriteLiteral append
        /// to whichever writer is current, which changes inside the tab content lambdas.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            ViewBag.Title = "AI Search management";
            // Same menu key as the one the MenuPicture tag receives below, so both refer to one
            // menu entry.
            ViewBag.ActiveMenuPath = "Technical_Administration_AISearchAdministration";
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"ai-search-administration\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"w-100 my-auto\">\r\n                <div class=\"breadcrumbs\"></div>\r\n                <h1>\r\n                    ");
            // The body lambda is empty, so the tag has no child content of its own; only the
            // helper decides what is rendered.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f5888430d6255b2632e22e13706890839689f2f88a58f5f7d6636cd4706306078067", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The Menu attribute text is captured into the buffer, assigned to MenuInternalName,
            // then recorded on the context under the name Menu.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Technical_Administration_AISearchAdministration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper did not set content itself, the (empty) body is run so the output
            // still has its content set before it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the MenuPicture scope; it must come before the next Begin or the translation
            // tag would nest inside it.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f5888430d6255b2632e22e13706890839689f2f88a58f5f7d6636cd4706306079860", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UITechnicalAiSearchAdministration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The cast holds because the static attribute was created with a string value.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n        <div id=\"ai-search-administrationContent\">\r\n            ");
            // Kendo tab strip with a fade-in open animation; its markup and initialization are
            // written at this point, inside the content div.
            Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
                .Items(tabstrip =>
                {
                    // First tab, selected on load; its label comes from the translation provider
                    // with the same group key as the header.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "indexerTitle"))
                        .Selected(true)
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter __razor_template_writer) =>
                        {
                            // Redirects every following Write into the tab's writer until
                            // PopWriter; without this pair the card markup would land in the outer
                            // page instead of inside the tab.
                            PushWriter(__razor_template_writer);
                            WriteLiteral("\r\n                        <section id=\"a2\" class=\"px-0\">\r\n\r\n                            <div class=\"row mt-4\">\r\n");
                            WriteLiteral("                                <div class=\"col-4 px-0 d-flex justify-content-center card-technical-container\">\r\n                                    <div class=\"card\" style=\"width: 18rem;\">\r\n                                        <div class=\"card-body  text-center\">\r\n                                            <h5 class=\"card-title\">\r\n                                                ");
                            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f5888430d6255b2632e22e13706890839689f2f88a58f5f7d6636cd47063060713579", async() => {
                            }
                            );
                            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                            BeginWriteTagHelperAttribute();
                            WriteLiteral("UITechnicalAiSearchAdministration");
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
                            WriteLiteral("\r\n                                            </h5>\r\n                                            ");
                            // Index name is written through Write, which HTML-encodes it.
                            Write(Model.IndexName);
                            WriteLiteral("\r\n                                            <div class=\"w-100 text-center my-3\">\r\n                                                <i");
                            // Class attribute composed of three values; the final argument, 3,
                            // matches the number of WriteAttributeValue calls before
                            // EndWriteAttribute. With IndexIsInitialized true the result is
                            // class="fas fa-circle-check status-ok icon-status-50pt"; with false
                            // it holds fa-circle-xmark status-ko instead.
                            BeginWriteAttribute("class", " class=\"", 5642, "\"", 5758, 3);
                            WriteAttributeValue("", 5650, "fas", 5650, 3, true);
                            WriteAttributeValue(" ", 5653, Model.IndexIsInitialized ? "fa-circle-check status-ok" : "fa-circle-xmark status-ko", 5654, 87, false);
                            WriteAttributeValue(" ", 5741, "icon-status-50pt", 5742, 17, true);
                            EndWriteAttribute();
                            WriteLiteral("></i>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                                <div class=\"col-4 px-0 d-flex justify-content-center  card-technical-container\">\r\n                                    <div class=\"card\" style=\"width: 18rem;\">\r\n                                        <div class=\"card-body text-center\">\r\n                                            <h5 class=\"card-title\">\r\n                                                ");
                            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f5888430d6255b2632e22e13706890839689f2f88a58f5f7d6636cd47063060717488", async() => {
                            }
                            );
                            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                            BeginWriteTagHelperAttribute();
                            WriteLiteral("UITechnicalAiSearchAdministration");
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
                            WriteLiteral("\r\n                                            </h5>\r\n");
                            // When IndexerError is true the counts are not emitted at all, so no
                            // elements with ids indexed-field-values-count or
                            // total-field-values-count exist on the page.
                            if (!Model.IndexerError)
                            {
                                WriteLiteral("                                                    <span id=\"indexed-field-values-count\">");
                                // Both counts are cast to long before being formatted with
                                // ToN0String.
                                Write(((long)Model.IndexedFieldValues).ToN0String());
                                WriteLiteral("</span>\r\n                                                    <span>/</span>\r\n                                                    <span id=\"total-field-values-count\">");
                                Write(((long)Model.TotalFieldValuesToIndex).ToN0String());
                                WriteLiteral("</span>\r\n");
                            }
                            WriteLiteral("                                            <div");
                            BeginWriteAttribute("class", " class=\"", 7103, "\"", 7175, 5);
                            WriteAttributeValue("", 7111, "w-100", 7111, 5, true);
                            WriteAttributeValue(" ", 7116, "text-center", 7117, 12, true);
                            WriteAttributeValue(" ", 7128, "my-3", 7129, 5, true);
                            // Spinner block gets d-none unless IndexerIsRunning is true; the
                            // status block below uses the opposite condition, so exactly one of
                            // the two is visible when the page loads.
                            WriteAttributeValue("  ", 7133, Model.IndexerIsRunning ? "" : "d-none", 7135, 39, false);
                            WriteAttributeValue(" ", 7174, "", 7175, 1, true);
                            EndWriteAttribute();
                            WriteLiteral(" id=\"indexing-icon\">\r\n                                                <i class=\"fas fa-spinner icon-status-50pt\"></i>\r\n                                            </div>\r\n                                            <div");
                            BeginWriteAttribute("class", " class=\"", 7395, "\"", 7467, 5);
                            WriteAttributeValue("", 7403, "w-100", 7403, 5, true);
                            WriteAttributeValue(" ", 7408, "text-center", 7409, 12, true);
                            WriteAttributeValue(" ", 7420, "my-3", 7421, 5, true);
                            // Mirror of the spinner condition: running hides the status icon, not
                            // running shows it. runIndexer in the script flips the same two
                            // elements on the client.
                            WriteAttributeValue("  ", 7425, Model.IndexerIsRunning ? "d-none" : "", 7427, 39, false);
                            WriteAttributeValue(" ", 7466, "", 7467, 1, true);
                            EndWriteAttribute();
                            WriteLiteral(" id=\"indexer-status\">\r\n                                                <i");
                            BeginWriteAttribute("class", " class=\"", 7541, "\"", 7769, 3);
                            WriteAttributeValue("", 7549, "fas", 7549, 3, true);
                            WriteAttributeValue(" ", 7552, "icon-status-50pt", 7553, 17, true);
                            // Three-way choice on Status: Success gives a green check
                            // (fa-circle-check status-ok), InProgress gives a warning triangle,
                            // and every other value gives a red cross (fa-circle-xmark status-ko).
                            WriteAttributeValue(" ", 7569, Model.Status == AiSearchIndexerStatusEnum.Success ? "fa-circle-check status-ok" : (Model.Status == AiSearchIndexerStatusEnum.InProgress ? "fa-triangle-exclamation status-warning" : "fa-circle-xmark status-ko"), 7570, 199, false);
                            EndWriteAttribute();
                            WriteLiteral("></i>\r\n                                            </div>\r\n                                            <div");
                            BeginWriteAttribute("class", " class=\"", 7877, "\"", 7989, 3);
                            WriteAttributeValue("", 7885, "buttons-action", 7885, 14, true);
                            WriteAttributeValue(" ", 7899, "justify-content-center", 7900, 23, true);
                            // The run button wrapper gets d-none for every Status except
                            // InProgress, so the button is shown only while the status is
                            // InProgress.
                            WriteAttributeValue(" ", 7922, Model.Status != AiSearchIndexerStatusEnum.InProgress ? "d-none" : "", 7923, 66, false);
                            EndWriteAttribute();
                            WriteLiteral(">\r\n                                                <a class=\"fixed\" onclick=\"runIndexer()\" id=\"run-indexer-btn\">\r\n                                                    <i class=\"fas fa-play\"></i>\r\n                                                    <span class=\"p-0\">\r\n                                                        ");
                            // Button label taken through the Html.Translation helper with the
                            // page's group key.
                            Write(Html.Translation("UITechnicalAiSearchAdministration", "runLabel"));
                            WriteLiteral("\r\n                                                    </span>\r\n                                                </a>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </section>\r\n                    ");
                            PopWriter();
                        }));

                    // Second tab, not selected on load, holding the synonym maps grid and its
                    // delete action.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "synonymsTitle"))
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter __razor_template_writer) =>
                        {
                            // Same writer pairing as the first tab; PopWriter below restores the
                            // outer writer.
                            PushWriter(__razor_template_writer);
                            WriteLiteral("\r\n                        <section id=\"a1\" class=\"px-0\">\r\n                            <div class=\"col-12 d-flex flex-row\">\r\n\r\n                                <div class=\"col-12 p-0\">\r\n                                    <div class=\"row buttons-action pr-0\">\r\n");
                            // The dialog model is built before the partial is rendered, so one
                            // instance supplies both the popin markup and the PopInName used by
                            // the delete button's onclick.
                            var deleteDialogModel = new DialogViewModel(
                                headerDialog: TranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "headerDeleteDialog"),
                                messageDialog: TranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "confirmationMessageForSynonymMapDeletion"),
                                actions: new List<DialogActionViewModel>
                                {
                                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteSynonymsMap")
                                },
                                htmlTag: null, overridePopInName: "confirmDeleteDialog"
                            );
                            WriteLiteral("                                            ");
                            // The confirmation popin partial is awaited and written inside the tab
                            // writer, so it belongs to this tab's markup.
                            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                            // The delete wrapper starts with disableBtn; changeGridSynonymsMap
                            // hands it to DisabledWrappedButtonGrid each time the grid selection
                            // changes.
                            WriteLiteral("\r\n\r\n                                            <div class=\"wrapperBtnTop disableBtn\"");
                            // Four attribute parts make up onclick; for example, if PopInName is
                            // confirmDeleteDialog the result is onclick="showDialog(
                            // 'confirmDeleteDialog')", since the quote is written with a leading
                            // space prefix.
                            BeginWriteAttribute("onclick", " onclick=\"", 10725, "\"", 10778, 4);
                            WriteAttributeValue("", 10735, "showDialog(", 10735, 11, true);
                            WriteAttributeValue(" ", 10746, "'", 10747, 2, true);
                            WriteAttributeValue("", 10748, deleteDialogModel.PopInName, 10748, 28, false);
                            WriteAttributeValue("", 10776, "')", 10776, 2, true);
                            EndWriteAttribute();
                            WriteLiteral(" id=\"delete-synonyms-map-btn\">\r\n                                                <div class=\"iconBtn-dark mr-0\">\r\n                                                    <div class=\"tooltipText\">");
                            Write(Html.Translation("Generic.Labels", "deleteButton"));
                            WriteLiteral("</div>\r\n                                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                                </div>\r\n                                            </div>\r\n\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n\r\n                                <div class=\"col-12\">\r\n                                    ");
                            // Grid of SynonymsMapGridViewModel rows; the checkbox select column
                            // allows multi-row selection, and the Name of each selected row is
                            // what the script sends for deletion.
                            Write(Html.Kendo()
                                .Grid<SynonymsMapGridViewModel>()
                                .Name("synonyms-map-grid")
                                .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                                .Columns(columns =>
                                {
                                    // Checkbox column fixed at 42 pixels, followed by the Name
                                    // column with a translated title.
                                    columns.Select().Width(42);
                                    columns.Bound(l => l.Name).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                                })
                                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                                .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s
                                    .Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                                .Mobile()
                                .Events(c => c.Change("changeGridSynonymsMap"))
                                .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .PageSize(20)
                                    .ServerOperation(true)
                                    .Events(events =>
                                    {
                                        // Read failures are passed to the script function named
                                        // TelerikGridErrorHandler.
                                        events.Error("TelerikGridErrorHandler");
                                    })
                                    .Read(read => read.Action(nameof(AiSearchManagementController.GetAllSynonymsForGrid), "AiSearchManagement",
                                        new { area = "Technical" })))
                                .Resizable(resize => resize.Columns(true))
                                .Reorderable(reorder => reorder.Columns(true)));
                            WriteLiteral("\r\n                                </div>\r\n                            </section>\r\n                        ");
                            PopWriter();
                        }));
                }));
            // Inline script: on document ready and on every window resize it recomputes the
            // content and tab strip heights. changeGridSynonymsMap updates the delete button on
            // selection change. confirmDeleteSynonymsMap gathers the Name of each selected row;
            // with rows a and b selected it posts { synonymsMapsNames: ["a","b"] }, and on success
            // clears the selection before re-reading the data source. Both outcomes pass the
            // response to loadNotification. Doubled quotes in this verbatim string are output as
            // single quote characters.
            WriteLiteral(@"
            <script type=""text/javascript"">
                $(document)
                    .ready(function () {

                        $(window)
                            .resize(function () {
                                DefineHeightContent(""#ai-search-administration"", ""#ai-search-administration-content"");
                                DefineTabstripHeight();
                            });
                        DefineHeightContent(""#ai-search-administration"", ""#ai-search-administration-content"");
                        DefineTabstripHeight();

                        $('#ai-search-administration-content').scroll(scrollEventAction);
                    });
                //masked button delete if no items selected
                function changeGridSynonymsMap() {
                    DisabledWrappedButtonGrid($(""#synonyms-map-grid""), $(""#delete-synonyms-map-btn""));
                }
                function confirmDeleteSynonymsMap() {
                    var grid = $(""#synonyms-map-grid"").data(""kendoGrid"");

                    var selectedElements = grid.select();
                    var items = [];
                    for (var i = 0; i < selectedElements.length; i++) {
                        var item = grid.dataItem(selectedElements[i]);
                        items.push(item.Name);
                    }

                    var data = { synonymsMapsNames: items };
                    $.ajax({
                        type: ""POST"",
                        url: """);
            // Delete URL is resolved on the server when the page renders and inserted into the
            // script as a string literal, with the Technical area route value.
            Write(Url.Action(nameof(AiSearchManagementController.DeleteSynonymsMaps), "AiSearchManagement", new { area = "Technical" }));
            // Rest of the delete call and the runIndexer function: runIndexer posts with no data,
            // and on success hides the status block and shows the spinner, matching the
            // server-rendered state for a running indexer. On error it only shows the notification
            // and leaves both icons as they were.
            WriteLiteral(@""",
                        data: data,
                        dataType: ""json"",
                        success: function (result) {
                            loadNotification(result);
                            grid.clearSelection(); // call delete selection the grid
                            grid.dataSource.read(); // call read to refresh the grid
                        },
                        error: function (result, status, error) {
                            loadNotification(result);
                        }
                    });
                }

                function runIndexer() {
                    $.ajax({
                        type: ""POST"",
                        url: """);
            // Indexer URL is resolved the same way as the delete URL, so both point at actions of
            // the AiSearchManagement controller in the Technical area.
            Write(Url.Action(nameof(AiSearchManagementController.RunIndexer), "AiSearchManagement", new { area = "Technical" }));
            WriteLiteral(@""",
                        success: function (result) {
                            loadNotification(result);
                            $(""#indexer-status"").addClass(""d-none"");
                            $(""#indexing-icon"").removeClass(""d-none"");
                        },
                        error: function (result, status, error) {
                            loadNotification(result);
                        }
                    });
                }

            </script>
        </div>
    </div>
</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties filled by the Razor activator before ExecuteAsync runs; TranslationProvider
        /// supplies the tab, dialog, grid and filter labels, Url builds the script's action URLs,
        /// and the typed Html helper provides Kendo() and Translation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Technical.Models.AISearchManagement.AiSearchAdministrationViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
