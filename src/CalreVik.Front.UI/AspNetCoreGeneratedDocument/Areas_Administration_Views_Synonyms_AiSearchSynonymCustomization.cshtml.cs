/*
 * Renders the administration page for customizing search synonyms: a header with a menu picture
 * and a translated title, add and delete buttons, a delete-confirmation pop-in, and a Kendo grid
 * of SynonymViewModel rows served by the Synonyms controller in the Administration area.
 * ExecuteAsync writes the markup top to bottom. Each tag helper is opened through the scope
 * manager, configured, run, written and then closed, so every Begin must keep its matching End.
 * The grid reads rows from GetAllSynonyms and posts both new and edited rows to
 * CreateOrUpdateSynonym. The embedded script posts the selected Ids to DeleteSynonyms and re-reads
 * the grid after each save or delete.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Synonyms_AiSearchSynonymCustomization), "mvc.1.0.view", "/Areas/Administration/Views/Synonyms/AiSearchSynonymCustomization.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Collections.Generic;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;

    /// <summary>
    /// The page is typed to SynonymsCustomizationModel, yet the markup below never reads Model.
    /// Every grid row arrives later through the Ajax read, so the server render only emits the page
    /// shell.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Synonyms/AiSearchSynonymCustomization.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Synonyms_AiSearchSynonymCustomization : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.AiSearch.SynonymsCustomizationModel>
    {
        /// <summary>
        /// Static and shared by every render of the page. Its value is copied into
        /// TranslationTagHelper.ItemKey and also added as an output attribute on the translation
        /// element.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "synonymsPageTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper element being processed. Begin replaces it with a
        /// new context and End hands back the enclosing one, so it is only valid between a matching
        /// pair.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the attribute text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before that text is assigned to a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first access and reused for the rest of the render. It pushes and pops writing
        /// scopes through StartTagHelperWritingScope and EndTagHelperWritingScope so that content
        /// written inside an element can be captured.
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
        /// Each tag helper field is overwritten with a fresh instance from CreateTagHelper at every
        /// occurrence, so no state carries over between elements.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page into the response in source order: the view settings first, then
        /// the header, the dialog, the grid and finally the script block.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            
  
    // This key is the same string that the MenuPicture tag helper receives below, so the menu
    // highlight and the header icon refer to one entry.
    ViewBag.ActiveMenuPath = "Administration_Custom_Synonyms";
    // The markup below is placed inside the _LayoutAuthenticated layout page.
    Layout = "_LayoutAuthenticated";
    ViewBag.Title = Html.PageTitle("CustomSynonyms");

            WriteLiteral("\r\n");
            WriteLiteral(@"<div class=""row d-flex justify-content-center"">
    <div id=""synonyms-container"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">

            <div id=""page-header-content"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0 d-flex align-items-center my-auto"">
                        <h1>
                            ");
            // Opens the MenuPicture element. The empty async body means the element has no child
            // content of its own.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cdfc6fac84b8178e9b705f059f6e0706b6d69e9f47005fe514b4d469be610f437500", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The attribute value is written into a temporary scope rather than the page, then
            // read back as a string at the next step.
            BeginWriteTagHelperAttribute();
WriteLiteral("Administration_Custom_Synonyms");

            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Registering the attribute keeps it in the element's output under the name Menu,
            // alongside the property already set on the helper.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // If no helper replaced the content, SetOutputContentAsync renders the element's own
            // child content, which is empty here, before the element is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closing the scope restores the enclosing context. Skipping this call would leave the
            // next element nested inside this one.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            // Opens the translation element, which receives its label through two parts: a group
            // key and an item key.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cdfc6fac84b8178e9b705f059f6e0706b6d69e9f47005fe514b4d469be610f439269", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
WriteLiteral("UI.Administration.SynonymsAction");

            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // GroupKey is taken from captured text, while ItemKey comes from the static attribute.
            // Together they name the translated page title.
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
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">
                            <a id=""create-button"" onclick=""addSynonym()"" class=""wrapperBtnTop"">
                                <div class=""iconBtn-blue"">
                                    <div class=""tooltipText"">");
                                                       // Tooltip for the add button. Clicking the button
                                                       // calls addSynonym, which opens a blank inline row
                                                       // in the grid.
                                                       Write(Html.Translation("Generic.Labels", "addButton"));

            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </a>\r\n");
                            // The dialog's single action is named confirmDeleteSynonyms, the
                            // script function defined below. overridePopInName fixes the pop-in
                            // name that the delete button passes to showDialog.
                            var deleteDialogModel = new DialogViewModel(
                                headerDialog: TranslationProvider.GetLabel("UI.Administration.SynonymsAction", "headerDeleteDialogMultiple"),
                                messageDialog: TranslationProvider.GetLabel("UI.Administration.SynonymsAction", "labelDeleteDialogMultiple"),
                                actions: new List<DialogActionViewModel>() { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteSynonyms") }, htmlTag: null, overridePopInName: "confirmDeleteDialog");

            WriteLiteral("                            ");
                       // Renders the confirmation pop-in from the shared partial, so it exists in
                       // the page before the delete button can open it.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

            // The delete button starts with disableBtn. changeGrid later toggles that state from
            // the grid's selection through DisabledWrappedButtonGrid.
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // Builds onclick="showDialog('…')" from four pieces. Only the third piece, the pop-in
            // name, is not literal text.
            BeginWriteAttribute("onclick", " onclick=\"", 3124, "\"", 3177, 4);
            WriteAttributeValue("", 3134, "showDialog(", 3134, 11, true);
            WriteAttributeValue(" ", 3145, "\'", 3146, 2, true);
// PopInName is written as a non-literal value, so it passes through attribute encoding before it
// lands inside the quotes.
WriteAttributeValue("", 3147, deleteDialogModel.PopInName, 3147, 28, false);

            WriteAttributeValue("", 3175, "\')", 3175, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
                                                       Write(Html.Translation("Generic.Labels", "deleteButton"));

            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"synonyms-content\" class=\"gridContainer\">\r\n\r\n            <div class=\"col-12 px-0\">\r\n                ");
           // The grid is rendered empty and fills itself through the Ajax data source configured
           // further down.
           Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Administration.Models.AiSearch.SynonymViewModel>()
                    .Name("synonyms-grid")
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                    })
                    .Columns(columns =>
                    {
                        // The checkbox column drives the selection, whose Ids on every page
                        // confirmDeleteSynonyms reads with grid.selectedKeyNames().
                        // PersistSelection(true) depends on model.Id being set below.
                        columns.Select().Width(42);
                        columns.Bound(p => p.Name).Title(TranslationProvider.GetLabel("UI.Administration.SynonymsAction", "nameColumnLabel")).Width(300);
                        // Values is a single comma-separated string. The synonym-values template
                        // splits it on commas and HTML-encodes each piece, so "car,auto" shows as
                        // two chips. Editing uses the SynonymValuesList editor template.
                        columns.Bound(p => p.Values).EditorTemplateName("SynonymValuesList").ClientTemplateId("synonym-values").Title(TranslationProvider.GetLabel("UI.Administration.SynonymsAction", "synonymsColumnLabel"));
                        // Shows a green check when Applied is true and a red cross for any other
                        // value, including null.
                        columns.Bound(p => p.Applied).Title(TranslationProvider.GetLabel("UI.Administration.SynonymsAction", "applyColumnLabel")).ClientTemplate("#if(Applied == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#").Width(100);
                        columns.Command(command =>
                        {
                            // Saving an inline edit triggers the data source's Update action,
                            // which shares one controller action with Create.
                            command.Edit().UpdateText(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));
                        }).Width(160);
                    })
                    .Events(e =>
                    {
                        // Fires on selection changes and keeps the delete button's enabled state
                        // in step with whether any row is selected.
                        e.Change("changeGrid");
                    })
                    .Editable(editable => editable.Mode(GridEditMode.InLine))
                    .Pageable(pageable => pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new[] { 10, 20, 50, 100 }))
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true))
                    .Scrollable(s => s.Height("auto"))
                    .Filterable(f =>
                        f.Extra(true)
                            .Operators(o => o.ForString(s => s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")).StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                    .Mobile()
                    .PersistSelection(true)
                    .DataSource(dataSource => dataSource
                        .Ajax()
                            .PageSize(20)
                            .Events(events => {
                                // Server errors go to TelerikGridErrorHandler. Every finished
                                // request also reaches onRequestEndSynonymsGrid, which only acts
                                // on create and update responses.
                                events.Error("TelerikGridErrorHandler");
                                events.RequestEnd("onRequestEndSynonymsGrid");})
                            .Model(model =>
                            {
                                // A row whose Id still holds its default value is treated by the
                                // data source as new and sent to Create. Any other row is sent to
                                // Update.
                                model.Id(p => p.Id);
                                // Gives new rows an empty string so the client template's split
                                // still works: "".split(',') yields [""], which renders one empty
                                // chip instead of failing on undefined.
                                model.Field(f => f.Values).DefaultValue("");
                                // New synonyms start as applied unless the user clears the flag
                                // before saving.
                                model.Field(f => f.Applied).DefaultValue(true);
                            })
                            .Create(create => { create.Action("CreateOrUpdateSynonym", "Synonyms", new { area = "Administration" }).Type(HttpVerbs.Post); })
                            .Read(read => { read.Action("GetAllSynonyms", "Synonyms", new { area = "Administration" }); })
                            .Update(update => { update.Action("CreateOrUpdateSynonym", "Synonyms", new { area = "Administration" }).Type(HttpVerbs.Post); })
                    )
                    .Resizable(resize => { resize.Columns(true); })
                    .Reorderable(reorder => { reorder.Columns(true); })
                  );

            // The script sets the content height on load and on every window resize, and wires the
            // scroll handler. It also defines the functions that the grid events and dialog action
            // name as strings.
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>

<script id=""synonym-values"" type=""text/kendo-tmpl"">
    #var values = data.Values.split(',');#
    <div class=""row px-1"">
    #for(var i = 0  ; i < values.length ; i++){#
    <div class=""col-auto py-1 px-2 synonym-item ml-1 mt-1"" style=""width: max-content;"">
        <a class=""mr-1"">
            <span class=""synonym-text"">#= htmlEncode(values[i]) #</span>
        </a>
    </div>
    #}#
    </div>
</script>

<script type=""text/javascript"">
    $(document).ready(function () {
        DefineHeightContent('#synonyms-container', '#synonyms-content');
        DefineTabstripWithGridHeight();
        $(window)
            .resize(function () {
                DefineHeightContent('#synonyms-container', '#synonyms-content');
                DefineTabstripWithGridHeight();
            });
        $('#synonyms-content').scroll(scrollEventAction);
    });

    //masked button hide and delete if no items selected
    function changeGrid() {
        DisabledWrappedButtonGrid($(""#synonyms-grid""), $(""#delete""));
    }


    function confirmDeleteSynonyms() {
        var grid = $(""#synonyms-grid"").data(""kendoGrid"");
        var items = grid.selectedKeyNames();

        var request = { synonymIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
            // Resolved on the server, so the script posts to whatever route maps to DeleteSynonyms
            // in the Administration area. The selected Ids are sent as synonymIds.
            Write(Url.Action("DeleteSynonyms", "Synonyms", new { area = "Administration" }));
            // On success the selection is cleared before the re-read, so Ids of deleted rows are
            // not kept by persisted selection. On error only the notification is shown and the
            // selection stays.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function (result) {
                loadNotification(result);
                grid.clearSelection(); // unselect item into the grid
                grid.dataSource.read(); // refresh the grid
            },
            error: function (result, status, error) {
                loadNotification(result);
            }
        });
    }

    function addSynonym() {
        $(""#synonyms-grid"").data(""kendoGrid"").addRow();
    }

    function onRequestEndSynonymsGrid(e) {
        //Check request type
        if (e.type == ""create"" || e.type == ""update"") {
            // Response.errors == null && No notification returned from controller ==> that we returned only the new saved or updated entity
            if (e.response.Errors == null && typeof e.response.Message === 'undefined') {
                if (e.type == ""create"") // display notification for creation mode
                {
                    loadNotification(
                        [
                            {
                                NameEntity: '',
                                Message: '");
                                     // A create response with no Errors and no Message is taken as
                                     // the saved entity itself. In that case this translated
                                     // success message is shown.
                                     Write(Html.Translation("UI.Administration.SynonymsAction", "messageAddSynonymSuccess"));

            WriteLiteral("\',\r\n                                Type: \'");
                                  // The Type field tells loadNotification to style the message as
                                  // a success.
                                  Write("success");

            WriteLiteral(@"'
                            }
                        ]);
                }
                if (e.type == ""update"") // Display notification for update mode
                {
                    loadNotification(
                        [
                            {
                                NameEntity: '',
                                Message: '");
                                     // Same path as creation, with the update success label
                                     // instead.
                                     Write(Html.Translation("UI.Administration.SynonymsAction", "messageUpdateSynonymSuccess"));

            WriteLiteral("\',\r\n                                Type: \'");
                                  Write("success");

            // After either success message the grid is re-read. When the response carries a
            // Message, such as a duplicate or a back-office error, the response itself is shown as
            // the notification and the grid is still re-read.
            WriteLiteral(@"'
                            }
                        ]);
                }
                $(""#synonyms-grid"").data(""kendoGrid"").dataSource.read();
            }

            // If Json contains a message ==> we have a notification to display like already exists or error in the back office
            if (typeof e.response.Message !== 'undefined') {
                loadNotification([e.response]); // Error notification and already exists notification
                $(""#synonyms-grid"").data(""kendoGrid"").dataSource.read();
            }
        }
    }

</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies the translated labels for the grid columns, filter operators and delete dialog.
        /// It is set by the framework when the page is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Used to build the DeleteSynonyms address that is embedded in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to the page model. It renders the page title, the tooltip and message
        /// translations, the partial and the Kendo grid.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.AiSearch.SynonymsCustomizationModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
