/*
 * Renders the administration page for field categories, with its markup, inline script and two
 * Kendo grids that read the same GetAllFieldCategories action. In normal mode FieldCategoriesGrid
 * allows inline create and edit. The sort button swaps it for FieldCategoriesReorderGrid, whose
 * rows a Kendo Sortable lets the user drag, and each drop posts the page's new order. Deleting
 * first posts the selected ids to an assignment check, and an HTML reply opens a window listing
 * the entities that use them instead of deleting. The script shares two globals: reorderMode picks
 * which grid's selection is deleted, and indexOfEditedFieldCategory remembers the edited row so a
 * save needing confirmation can reopen it.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_FieldCategories_FieldCategoriesList), "mvc.1.0.view", "/Areas/Administration/Views/FieldCategories/FieldCategoriesList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    /// <summary>
    /// The Identifier metadata keys this page class to the view path. The model type argument only
    /// fixes the type of the injected Html helper.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/FieldCategories/FieldCategoriesList.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_FieldCategories_FieldCategoriesList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        #line hidden
        /// <summary>
        /// Holds the context of the tag helper element being rendered; it is set by Begin and
        /// restored by End on the scope manager.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives an attribute value written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, as a plain string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Runs every tag helper that was added to a given execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first access and tied to the page's writing scopes, so a tag helper's child
        /// content is captured apart from the main output.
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
        /// The one MenuPicture helper on this page, created when its element is reached during
        /// ExecuteAsync.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in call order: each Write or WriteLiteral appends to the
        /// response, so moving a call moves its HTML.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");



WriteLiteral("\r\n");


            
// Rendered before the page body. The delete and save flows in the script later fill and open a
// kendoWindow found under #attachedEntities.
Write(await Html.PartialAsync("~/Areas/Common/Views/FieldCategories/_FieldCategoriesUsedByEntitiesPopinContainer.cshtml"));

            
// The selectors follow Kendo's grid nesting (wrapper div, table, tbody, row, cell), so the update
// link is white in both grids.
WriteLiteral(@"

<style>
    #FieldCategoriesGrid>div>table>tbody>tr>td>a.k-grid-update,
    #FieldCategoriesReorderGrid>div>table>tbody>tr>td>a.k-grid-update {
        color: white !important;
    }
</style>

<div class=""row d-flex justify-content-center h-100"">
    <div id=""fieldCategories"" class=""col-11 px-0 page-content-container"">
        <div id=""page-header"" class=""page-detail page-content-row"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 d-flex align-items-center pl-0"">
                        <h1 class=""d-flex align-items-center"">
                            ");
            // Opens a scope for the MenuPicture element. The long string is an opaque element id,
            // and the body returns at once because the element has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dd77078ce34c5662067b318319faf774413bf2382aeb193079a7a1e967578acc7006", async() => {
                return;
            }
            );
            // Created through CreateTagHelper so the page's activator builds it, not plain
            // construction.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The attribute value is written into a buffer, read back as a string and then bound
            // to MenuInternalName.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_FieldCategory");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;

            // Records the bound value under its markup name "Menu", so the context's attribute
            // list matches the element as written.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper did not set its own content, the element's child content is rendered;
            // here that is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this scope and must pair with the Begin above, or later tag helpers would
            // run in the wrong context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
WriteLiteral("\r\n                            ");
            Write(Html.Translation("UI.Administration.FieldCategoriesList", "fieldCategoriesLabel"));
WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">
                            <a id=""createBtn"" onclick=""AddFieldCategory()"" class=""wrapperBtn"">
                                <div class=""icon-btn-light icon-blue kendo-button-tooltip"" data-tooltip=""");
            // The anchor whose tooltip this is calls AddFieldCategory from the script, which adds
            // an inline row to the main grid.
            Write(Html.Translation("Generic.Labels", "addButton"));
WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-plus-circle""></i>
                                    </span>
                                </div>
                            </a>

");



            
   
                // Builds the delete confirmation dialog, whose one action names the script
                // function ConfirmDeleteFieldCategories. The delete anchor below opens it by its
                // PopInName.
                var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "headerConfirmationDelete"),
                                                          TranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "messageConfirmationDelete"),
                                                           new List<DialogActionViewModel>() { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteFieldCategories", false) }, "confirmDeleteDialog", true);
            
WriteLiteral("                            ");
            // Renders the shared confirm popin from that model, so the dialog markup sits before
            // the button that opens it.
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

WriteLiteral(@"
                            <a id=""DeleteFieldCategories""");
            // Builds onclick from four parts, matching the four WriteAttributeValue calls, so it
            // reads showDialog('<PopInName>').
            BeginWriteAttribute("onclick", " onclick=\"", 3403, "\"", 3456, 4);
            WriteAttributeValue("", 3413, "showDialog(", 3413, 11, true);
            WriteAttributeValue(" ", 3424, "\'", 3425, 2, true);
// The only part that is not a literal, so it goes through the page's encoder before it is written.
WriteAttributeValue("", 3426, deleteDialogModel.PopInName, 3426, 28, false);

            WriteAttributeValue("", 3454, "\')", 3454, 2, true);
            EndWriteAttribute();
// Starts disabled. ChangeGrid passes this anchor to DisabledWrappedButtonGrids with both grids
// whenever the selection or edit state changes.
WriteLiteral(@" class=""wrapperBtn disableBtn"">
                                <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
            Write(Html.Translation("Generic.Labels", "deleteButton"));
WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-trash-alt""></i>
                                    </span>
                                </div>
                            </a>
                            <a id=""fieldCategoriesOrderBtn"" class=""wrapperBtn"">
                                <div class=""icon-btn-light kendo-button-tooltip mr-0"" data-tooltip=""");
            // The sort anchor around this tooltip has no onclick; its click handler is bound in
            // the script's ready block and switches to reorder mode.
            Write(Html.Translation("Generic.Labels", "sortButton"));
WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-arrow-down-arrow-up""></i>
                                    </span>
                                </div>
                            </a>
                            <div class=""wrapperBtn"" id=""fieldCategoriesEditButton"" style=""display:none;"">
                                <div class=""icon-btn-light icon-green kendo-button-tooltip mr-0"" data-tooltip=""");
            // The div around this tooltip is hidden at first and shown only in reorder mode, where
            // clicking it brings back the editable grid.
            Write(Html.Translation("Generic.Labels", "editButton"));
WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-edit""></i>
                                    </span>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>

        <div id=""fieldCategoriesContent"" class=""col-12 gridContainer border-distinct-item flex-fill"">
            <div class=""col-12 px-0"">
                ");
            // Main grid: a select column for multi-row selection, inline editing, and one edit
            // command per row. Create and update both post to CreateOrUpdateFieldCategory. Pages
            // hold 50 rows, with 10, 20, 50 or 100 as choices.
            Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Administration.Models.FieldCategories.FieldCategoryGridViewModel>()
                        .Name("FieldCategoriesGrid")
                        .ColumnMenu(columnMenu =>
                        {
                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                        })
                        .Columns(columns =>
                        {
                            columns.Select().Width(42);
                            columns.Bound(p => p.Label).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder")).Width(350);
                            columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                            // Kendo template run per row in the browser: code between # marks
                            // picks a green check when IsVisible is true, else a red cross.
                            columns.Bound(p => p.IsVisible).Title(TranslationProvider.GetLabel("Generic.Labels", "visible")).ClientTemplate("#if(IsVisible == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#").Width(100);
                            columns.Command(command =>
                            {
                                command.Edit().UpdateText(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));
                            }).Width(160);
                        })
                        .Events(evt =>
                        {
                            // Handlers are found by global JavaScript name, so renaming a function
                            // in the script below breaks the event without any server error.
                            evt.Edit("EditFieldCategory")
                               .Change("ChangeGrid")
                               .ColumnMenuInit("removeColumnMenuOption")
                               .Cancel("onCancel");
                        })
                        .Editable(editable => editable.Mode(GridEditMode.InLine))
                        .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }).Responsive(false))
                        .DataSource(dataSource => dataSource
                                        .Ajax()
                                        .Events(events =>
                                        {
                                            events.Error("TelerikGridErrorHandler");
                                            // The script's RequestEnd handler looks at create and
                                            // update replies for a Key that asks for confirmation.
                                            events.RequestEnd("onRequestEndFieldCategoriesGrid");
                                        })
                                        .Model(model => model.Id(p => p.Id))
                                        .Read(read => read.Action("GetAllFieldCategories", "FieldCategories", new { area = "Administration" }))
                                        .Create(create => create.Action("CreateOrUpdateFieldCategory", "FieldCategories", new { area = "Administration" }).Type(HttpVerbs.Post))
                                        .Update(update => update.Action("CreateOrUpdateFieldCategory", "FieldCategories", new { area = "Administration" }).Type(HttpVerbs.Post))
                                        .PageSize(50)
                        )
                        .Resizable(resize => resize.Columns(true))
                        .Scrollable(s => s.Height("auto"))
                        .Reorderable(reorder => reorder.Columns(true))
            );

WriteLiteral("\r\n\r\n                ");
            // Reorder grid: same columns and read action, but no command column, no editing, no
            // create or update, and no RequestEnd. It is hidden when the page loads.
            Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Administration.Models.FieldCategories.FieldCategoryGridViewModel>()
                        .Name("FieldCategoriesReorderGrid")
                        .ColumnMenu(columnMenu =>
                        {
                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                        })
                        .Columns(columns =>
                        {
                            columns.Select().Width(42);
                            columns.Bound(p => p.Label).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder")).Width(350);
                            columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                            columns.Bound(p => p.IsVisible).Title(TranslationProvider.GetLabel("Generic.Labels", "visible")).ClientTemplate("#if(IsVisible == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#").Width(100);
                        })
                        .Events(evt =>
                        {
                            evt.Change("ChangeGrid")
                               .ColumnMenuInit("removeColumnMenuOption");
                        })
                        .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }).Responsive(false))
                        .DataSource(dataSource => dataSource
                                        .Ajax()
                                        .Events(events =>
                                        {
                                            events.Error("TelerikGridErrorHandler");
                                        })
                                        .Read(read => read.Action("GetAllFieldCategories", "FieldCategories", new { area = "Administration" }))
                                        .PageSize(50)
                        )
                        .Resizable(resize => resize.Columns(true))
                        .Scrollable(s => s.Height("auto"))
                        .Reorderable(reorder => reorder.Columns(true))
            );

WriteLiteral("\r\n\r\n                ");
            // Makes the reorder grid's body rows draggable. Hint and placeholder come from the
            // gridSortable object, and each drop calls onFieldCategoryReorder.
            Write(Html.Kendo().Sortable()
                        .For("#FieldCategoriesReorderGrid")
                        .Filter("table > tbody > tr")
                        .Cursor("move")
                        .HintHandler("gridSortable.noHint")
                        .PlaceholderHandler("gridSortable.placeholder")
                        .ContainerSelector("#FieldCategoriesReorderGrid tbody")
                        .Events(events => events.Change("onFieldCategoryReorder")));

// On load the reorder grid is hidden and the grid height is set again on every window resize. The
// sort switch clears the main grid's selection as that grid is hidden.
WriteLiteral(@"
            </div>
        </div>
    </div>
</div>
<script type=""text/javascript"">
    var reorderMode = false;
    var indexOfEditedFieldCategory = undefined;
    $(document).ready(function () {
        $(""#FieldCategoriesReorderGrid"").hide();

        $(window)
            .resize(function () {
                defineHeightForGridScrollable();
            });
        defineHeightForGridScrollable();

        // When we switch to sorting mode
        $(""#fieldCategoriesOrderBtn"").on(""click"", function () {
            reorderMode = true;
            $(""#FieldCategoriesGrid"").hide();
            $(""#fieldCategoriesOrderBtn"").hide();
            $(""#FieldCategoriesReorderGrid"").show();
            $(""#fieldCategoriesEditButton"").show();

            $(""#createBtn"").addClass(""disableBtn"");

            var fieldCategoriesGrid = $(""#FieldCategoriesGrid"").data(""kendoGrid"");
            fieldCategoriesGrid.clearSelection();
        })

        // When we switch to edit mode
        ");
            // Mirrors the sort switch: it shows the main grid again, enables create, and clears
            // the selection of the reorder grid that is being hidden.
            WriteLiteral(@"$(""#fieldCategoriesEditButton"").on(""click"", function () {
            reorderMode = false;
            $(""#FieldCategoriesReorderGrid"").hide();
            $(""#fieldCategoriesEditButton"").hide();
            $(""#FieldCategoriesGrid"").show();
            $(""#fieldCategoriesOrderBtn"").show();

            $(""#createBtn"").removeClass(""disableBtn"");

            var fieldCategoriesOrderGrid = $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"");
            fieldCategoriesOrderGrid.clearSelection();
        })
    });

    /**
    * Reorder field category
    */
    function onFieldCategoryReorder(e) {
        var fieldCategoryReorderGrid = $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"")
        gridSortable.reorder(e, fieldCategoryReorderGrid);

        $.ajax({
            url: '");
            // gridSortable.reorder runs before view() is turned into JSON, so the post sends the
            // current page's rows in whatever order that call leaves. On success the main grid
            // reads again to show the new order.
            Write(Url.Action("UpdateFieldCategoriesOrder", "FieldCategories", new { area = "Administration" }));

            // onCancel drops the stored index. EditFieldCategory removes data-val-required from
            // check-box inputs so an unchecked box passes validation. For an existing row it
            // records the row's data source index.
            WriteLiteral(@"',
            type: 'post',
            data: JSON.stringify(fieldCategoryReorderGrid.dataSource.view()),
            dataType: 'json',
            contentType: 'application/json',
            success: function (result) {
                loadNotification(result);
                fieldCategoryReorderGrid.dataSource.sync();

                var fieldCategoryGrid = $(""#FieldCategoriesGrid"").data(""kendoGrid"");
                fieldCategoryGrid.dataSource.read();
            }
        });
    }

    function onCancel(){
        indexOfEditedFieldCategory = undefined;
    }

    /**
    * function ran on grid edition
    */
    function EditFieldCategory(e) {

        $('input[type=""checkbox""].check-box').each(function () { $(this).removeAttr('data-val-required'); })
        ChangeGrid();
        $("".messageHelper"").tooltip({ html: true });

        if (!e.model.isNew()) {
            var dataSource = $(""#FieldCategoriesGrid"").data(""kendoGrid"").dataSource;
            indexOfEditedFie");
            // A new row not yet changed gets IsVisible ticked, and change() updates the bound
            // model. The Description input is widened to the full cell.
            WriteLiteral(@"ldCategory = dataSource.indexOf(e.model);
        } else if (!e.model.dirty) {
            e.container
                .find(""input[name=IsVisible]"") // get the input element for the field
                .prop(""checked"", true) // tick the check box
                .change(); // trigger change in order to notify the model binding
        }

        e.container
            .find(""input[name=Description]"")[0].setAttribute(""style"", ""width :100%"");
    }

    function AddFieldCategory() {
        $(""#FieldCategoriesGrid"").data(""kendoGrid"").addRow();
    }

    //masked button hide and delete if no items selected
    function ChangeGrid(e) {
        DisabledWrappedButtonGrids([""#FieldCategoriesGrid"", ""#FieldCategoriesReorderGrid""], $(""#DeleteFieldCategories""));
    }

    function ConfirmDeleteFieldCategories() {
        showSpinner();

        if (reorderMode) {
            var grid = $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"");

        } else {
            var grid = $(""#FieldCategoriesGrid"").");
            // Gathers the Id of each selected row in the active grid. For example, rows with Id 4
            // and 9 give { fieldCategoryIds: [4, 9] }.
            WriteLiteral(@"data(""kendoGrid"");
        }

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var parameters = { fieldCategoryIds: items };

        $.ajax({
            url: '");
            // Server-built URL placed in the script string; it must be the assignment check, not
            // the delete action.
            Write(Url.Action("CheckFieldCategoriesAssignments", "FieldCategories", new { area = "Administration" }));

            // An HTML reply means some categories are still in use: it fills and opens the window
            // and deletes nothing. Any other content type goes on to delete. The spinner is hidden
            // on both success and error.
            WriteLiteral(@"',
            type: 'POST',
            data: parameters,
            success: function (data, status, jqXHR) {
                if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                    var window = $('#attachedEntities').data(""kendoWindow"");
                    window.content(data);
                    window.open();
                }
                else {
                    DeleteFieldCategories(parameters);
                }
                hideSpinner();
            },
            error: function (e) {
                console.log(e);
                hideSpinner();
            }

        });
    }

    function DeleteFieldCategories(parameters) {
        var grid = $(""#FieldCategoriesGrid"").data(""kendoGrid"");
        var gridReorder = $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"");
        $.ajax({
            type: ""POST"",
            url: """);
            // After deleting, both grids clear their selection and read again because they show
            // the same data.
            Write(Url.Action("FieldCategoriesDelete", "FieldCategories", new { area = "Administration" }));

            // Runs only for create and update replies. A Key means the server wants confirmation:
            // the attachment view is fetched and the edited row is put back into edit mode.
            WriteLiteral(@""",
            data: parameters,
            dataType: ""json"",
            success: function (result) {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
                gridReorder.clearSelection(); // call delete selection the grid
                gridReorder.dataSource.read(); // call read to refresh the grid
            },
            error: function (result, status, error) {
                loadNotification(result);
            }
        });
    }

    function onRequestEndFieldCategoriesGrid(e) {
        //Check request type
        if (e.type == ""create"" || e.type == ""update"") {

            if (e.response.Key != undefined) {
                $.ajax({
                    type: ""GET"",
                    url: """);
            // The GET sends only the Key from the reply; the row to reopen comes from
            // indexOfEditedFieldCategory stored at edit time. For example, index 2 selects
            // tr:eq(3).
            Write(Url.Action("GetFieldCategoriesAttachment", "FieldCategories", new { area = "Administration" }));

            WriteLiteral(@""",
                    data: { key: e.response.Key },
                    //dataType: ""json"",
                    success: function (data, status, jqXHR) {
                        var grid = $(""#FieldCategoriesGrid"").data(""kendoGrid"");
                        grid.editRow($(""#FieldCategoriesGrid tr:eq("" + (indexOfEditedFieldCategory + 1) + "")"")); // Add 1 to switch from array index to jquery index

                        var dataSource = grid.dataSource;
                        dataItem = dataSource.at(indexOfEditedFieldCategory);
                        dataItem.dirty = true; // Set dataItem as dirty, to enable save in grid inline editing

                        var window = $('#attachedEntities').data(""kendoWindow"");
                        window.content(data);
                        window.title('");
                                 // The label is written raw, not HTML-encoded, straight into the
                                 // single-quoted JavaScript string passed to window.title.
                                 Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "existingAttachedEntitiesUpdatePopinTitle")));

            // On failure only a console message is logged; the row stays in edit mode. A reply
            // with no Key but a Message shows the notification and reads both grids again.
            WriteLiteral(@"');
                        window.open();
                       },
                    error: function (result, status, error) {
                        console.log(""Error on loading field categories attachment"")
                    }
                });

            }
            else {
                editedRowId = undefined;
                // Response.errors == null && No notification returned from controller ==> that we returned only the new saved or updated entity
                if (typeof e.response.Message !== 'undefined') {
                    loadNotification([e.response]);
                    $(""#FieldCategoriesGrid"").data(""kendoGrid"").dataSource.read()
                    $(""#FieldCategoriesGrid"").data(""kendoGrid"").refresh();
                    $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"").dataSource.read()
                    $(""#FieldCategoriesReorderGrid"").data(""kendoGrid"").refresh();
                }
            }
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies every label read through GetLabel: grid titles, the filter text, the dialog
        /// strings and the window title.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Builds the reorder, assignment check, delete and attachment URLs that are written into
        /// the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to the page model; Translation, PartialAsync and Kendo() are all called through
        /// it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
