/*
 * Renders the administration page that lists association definitions: a header with add, delete
 * and hide buttons, a delete confirmation popin, a server-paged Kendo grid of definitions with a
 * nested grid per row, and the page scripts. ExecuteAsync writes markup in document order and
 * fills in translated labels from TranslationProvider and Html.Translation. The create link runs
 * through an anchor tag helper, using the shared execution context and scope manager. One dialog
 * model is built mid-render and feeds both the popin partial and the delete button's onclick. In
 * the browser, selection changes toggle the delete and hide buttons, which post the selected Ids
 * and then reload the grid.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.BLL.Enums.Layout;
    using CalreVik.BLL.Core.Entities.Permissions;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.Models;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Autofac;
    using Kendo.Mvc.UI;
    using Swashbuckle.AspNetCore.SwaggerGen;
    using System.Web;
    using Microsoft.AspNetCore.Http;
    using CalreVik.BLL.Core.Services.Helpers;
    using Microsoft.AspNetCore.Http.Extensions;
    using CalreVik.Front.UI.Helpers;
    using Newtonsoft.Json;
    using CalreVik.Front.BLL.MVC.Models.ViewModels.EntityModels;
    using CalreVik.Contracts.Administration.Requests.ControlledVocabulariesTerms;
    // Maps this page class to the AssociationDefinitionsList view path in the Administration area,
    // which is how the view engine finds it.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/AssociationDefinitions/AssociationDefinition" +
        "sList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_AssociationDefinitions_AssociationDefinitionsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    #nullable disable
    {
        /// <summary>
        /// These attributes are static readonly, so every render of the page shares them.
        /// Attributes 0 and 3 (id and class) pass straight through as HTML. Attributes 1 and 2 are
        /// also copied onto the AnchorTagHelper's Action and Controller.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "AssociationDefinitionCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "AssociationDefinitions", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper element being rendered. Begin replaces it and End
        /// restores the enclosing one, so the two calls must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the asp-area text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is assigned to the helper's Area.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access rather than in a field initializer, because it needs this
        /// instance's StartTagHelperWritingScope and EndTagHelperWritingScope methods.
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
        /// A new instance is assigned on each render by CreateTagHelper, so no helper state carries
        /// over between requests.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
    
    // Layout and ViewBag are set before any output is written. The layout renders after this body,
    // so it can read ActiveMenuPath and Title.
    this.Layout = "_LayoutAuthenticated";
    ViewBag.ActiveMenuPath = "Administration_Custom_Association";
    // The title is resolved through the translation key CustomAssociationsDefinitionsList instead
    // of a literal string, so it follows the current UI language.
    ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "CustomAssociationsDefinitionsList");

            WriteLiteral("\r\n");
            WriteLiteral("\r\n    <div class=\"row d-flex justify-content-center\">\r\n        <div id=\"associationL" +
"ist\" class=\"col-11 px-0\">\r\n            <div id=\"page-header\" class=\"page-detail\">\r\n        " +
"        <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                    <div c" +
"lass=\"col-12 d-flex flex-row px-0\">\r\n                        <div class=\"col-6 d-flex" +
" align-items-center pl-0\">\r\n                            <h1><i class=\"fa fa-link\"" +
"></i>");
                                             Write(Html.Translation("Generic.Labels", "Associations"));
            WriteLiteral("</h1>\r\n                        </div>\r\n                        <div class=\"col-6 pr-0\">\r\n" +
"                            <!-- #region Button Add and Delete association definition -->\r\n" +
"                            <div class=\"buttons-action pr-0\">\r\n                                ");
            // Begin opens the scope for the create link. The lambda holds the link's inner markup
            // (tooltip and plus icon) and runs only when the output content is requested, not at
            // this point.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b8f6738618f9926020617fba20357aaaa30654ed7bb1d6f50dd25d0e54501c428969", async() => {
                WriteLiteral("\r\n                                    <div class=\"iconBtn-blue\">\r\n                     " +
"                   <div class=\"tooltipText\">");
                                                                                    Write(Html.Translation("Generic.Labels", "addButton"));
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-plus-circle" +
"\"></i></span>\r\n                                    </div>\r\n                     " +
"           ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Action and Controller come from the static attributes. Area is captured just below,
            // so the helper resolves AssociationDefinitionCreate under AssociationDefinitions in
            // the Administration area.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The area value is written into a temporary writing scope rather than a static
            // attribute, and the captured string becomes the helper's Area.
            BeginWriteTagHelperAttribute();
                                                                                       WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // RunAsync lets the helper build the href. If the helper left the content untouched,
            // SetOutputContentAsync runs the lambda above, so the icon and tooltip end up inside
            // the anchor.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End closes the anchor scope and returns the enclosing context, which is null here
            // because the link is not nested in another tag helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");

                                 // The dialog has a translated header and message and a single
                                 // confirm action. That action's second argument matches the name
                                 // of the ConfirmDeleteAssociationDefinitions script function
                                 // defined at the end of the page. The last argument names the
                                 // popin.
                                 DialogViewModel deleteDialogModel =
                                        new DialogViewModel(
                                            TranslationProvider.GetLabel("UI.Administration.AssociationDefinitionsList", "headerDeleteMultipleAssociationsDialog"),
                                            TranslationProvider.GetLabel("UI.Administration.AssociationDefinitionsList", "messageDeleteMultipleAssociationsDialog"),
                                            new List<DialogActionViewModel>
                                            {
                                                new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteAssociationDefinitions")
                                            }, "confirmDeleteDialog");
                                
            WriteLiteral("\r\n                                ");
                           // The popin markup is rendered before the delete button, which opens it
                           // by name through the same model.
                           Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
            // The button starts with disableBtn. ChangeGrid removes that class only once a
            // deletable row is selected.
            WriteLiteral("\r\n\r\n                                <div class=\"wrapperBtn disableBtn\"");
            // Builds the onclick value from four pieces. Three are literal text and one is
            // PopInName, which is HTML-encoded because it is not marked literal. For a PopInName
            // of confirmDeleteDialog, the result is showDialog( 'confirmDeleteDialog').
            BeginWriteAttribute("onclick", " onclick=\"", 3303, "\"", 3356, 4);
            WriteAttributeValue("", 3313, "showDialog(", 3313, 11, true);
            WriteAttributeValue(" ", 3324, "'", 3325, 2, true);
            WriteAttributeValue("", 3326, deleteDialogModel.PopInName, 3326, 28, false);
            WriteAttributeValue("", 3354, "')", 3354, 2, true);
            EndWriteAttribute();
            // The id Delete is the selector that ChangeGrid uses to enable and disable this
            // button.
            WriteLiteral(" id=\"Delete\">\r\n                                    <div class=\"iconBtn-dark\">\r\n" +
"                                        <div class=\"tooltipText\">");
                                                            Write(Html.Translation("Generic.Labels", "deleteButton"));
            WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n" +
"                                    </div>\r\n                                </div>\r\n\r\n" +
"                                <div class=\"wrapperBtn disableBtn\" onclick=\"HideAssociation()\" id=\"Hide\">\r\n" +
"                                    <div class=\"iconBtn mr-0\">\r\n" +
"                                        <div class=\"tooltipText\">");
                                                            // Unlike delete, the Hide button calls
                                                            // HideAssociation directly with no confirmation
                                                            // popin. Its id Hide is also toggled by ChangeGrid.
                                                            Write(Html.Translation("Generic.Labels", "hideButton"));
            WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-eye-slash\"></i></span>\r\n" +
"                                    </div>\r\n                                </div>\r\n\r\n" +
"                            </div>\r\n                        </div>\r\n" +
"                        <!-- #endregion -->\r\n                    </div>\r\n" +
"                </div>\r\n            </div>\r\n\r\n" +
"            <!-- #region association definitions Grid -->\r\n" +
"            <div id=\"associationListContent\" class=\" gridContainer\" style=\"overflow-y:overlay;\">\r\n" +
"                ");
           // The grid name AssociationDefinitionsGrid is the selector every script function below
           // uses to reach the Kendo widget. With ServerOperation enabled, paging, sorting,
           // grouping and filtering requests go to GetAllAssociationDefinitions rather than being
           // applied in the browser. The initial filter keeps only rows with IsVisible true, so
           // hidden definitions appear only after the user changes that filter.
           Write(Html.Kendo().Grid<MetadataAssociationGridViewModel>()
                .Name("AssociationDefinitionsGrid")
                .ColumnMenu(columnMenu =>
                {
                    // Replaces the column menu's Filter caption with the translated label.
                    columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                })
                .Columns(columns =>
                {
                    // The select column adds row checkboxes. grid.select() in the scripts returns
                    // the checked rows.
                    columns.Select().Width(42);
                    // Each row gets an eye link to MetadataAssociationDetails. The Id route value
                    // is the Kendo template expression #=Id#, which the grid evaluates against
                    // each data item.
                    columns.Template(
                            "<a + class='fa fa-eye' +  href='" + Url.Action("MetadataAssociationDetails", "AssociationDefinitions", new { area = "Administration", Id = "#=Id#" }) + "'></a>")
                            .Title(" ").Width(42);
                    columns.Bound(p => p.LabelName).Title(TranslationProvider.GetLabel("UI.Administration.AssociationDefinitionsList", "nameAssociation"));
                    columns.Bound(p => p.LabelDescription).Title(TranslationProvider.GetLabel("UI.Administration.AssociationDefinitionsList", "descriptionAssociation"));
                    columns.Bound(p => p.AssociationLinkTypeLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "type"));
                    // The client template turns the flag into an icon. A row with IsVisible true
                    // shows a green check, and false or any other value shows a red cross.
                    columns.Bound(p => p.IsVisible).Filterable(true).Width(220).Title(TranslationProvider.GetLabel("Generic.Labels", "visible"))
                        .ClientTemplate("#if(IsVisible == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                    // UserDeletable is shown the same way, and the same field decides in
                    // ChangeGrid whether Delete can be enabled.
                    columns.Bound(p => p.UserDeletable).Title(TranslationProvider.GetLabel("Generic.Labels", "deletable")).ClientTemplate("#if(UserDeletable == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                })
                .Pageable(pageable => pageable
                    .Refresh(true)
                    .ButtonCount(10)
                    .PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable(sortable => sortable
                    .AllowUnsort(true)
                    .SortMode(GridSortMode.MultipleColumn)
                    .ShowIndexes(true))
                .Groupable()
                .Filterable(f=> f.Extra(true).Operators(o =>o.ForString(s => s.Clear()
                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                .ClientDetailTemplateId("template")
                .Mobile()
                .Events(c => c.Change("ChangeGrid"))
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .PageSize(20)
                    .ServerOperation(true)
                    .Model(Model => Model.Id(p => p.Id))
                    .Events(events => events
                        .Error("TelerikGridErrorHandler"))
                    .Read(read => read.Action("GetAllAssociationDefinitions", "AssociationDefinitions", new { area = "Administration" }))
                    .Filter(f => f.Add(u=> u.IsVisible).IsEqualTo(true)))
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
                .Scrollable(s => s.Height("auto"))
                .Events(events => events.DataBound("dataBound"))
            );

            // The script id template matches ClientDetailTemplateId("template") on the main grid,
            // so Kendo renders this content as each row's detail area.
            WriteLiteral("\r\n\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <script id=\"templa" +
"te\" type=\"text/kendo-tmpl\">\r\n        ");
// The grid name includes the row Id, so each expanded row gets its own widget; a row with Id 7
// gets grid_7. ToClientTemplate renders the grid as template markup. Its read action receives that
// same Id and loads only the element definitions of that association, ten per page.
Write(Html.Kendo().Grid<AssociationElementDefinitionGridViewModel>()
    .Name("grid_#=Id#")
    .ColumnMenu(columnMenu =>
    {
        columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
    })
    .Columns(columns =>
    {
        // Columns bind through nested properties, so each row's MetadataType and
        // AssociationLinkTermination must be present for these cells to render.
        columns.Bound(o => o.MetadataType.InternalName).Title(TranslationProvider.GetLabel("Generic.Labels", "metadata"));
        columns.Bound(o => o.MetadataType.InternalDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
        columns.Bound(o => o.AssociationLinkTermination.InternalName).Title(TranslationProvider.GetLabel("Generic.Labels", "type"));
    })
    .DataSource(dataSource => dataSource
        .Ajax()
        .PageSize(10)
        .Read(read => read.Action("GetAllAssociationElementDefinitionForAssociationDefinition", "AssociationDefinitions", new { area = "Administration", Id = "#=Id#" }))
    )
        .Pageable()
        .Sortable()
        .ToClientTemplate());

            // On ready and on every window resize, the content height and tabstrip height are
            // recalculated. dataBound expands the first master row after each bind, which triggers
            // that row's detail grid read. ChangeGrid runs the shared disabling helper first and
            // then narrows it. Delete is enabled only if at least one selected row has
            // UserDeletable true, and Hide only if at least one selected row is visible. For
            // example, if two rows are selected and only one is deletable, Delete is enabled. If
            // both selected rows are already hidden, Hide stays disabled.
            // ConfirmDeleteAssociationDefinitions collects the Id of every selected row into
            // selectedAssoDefIds.
            WriteLiteral(@"
    </script>

    <script>
    //WARNING : let script after body
    $(document)
        .ready(function () {

            $(window)
                .resize(function () {
                    DefineHeightContent(""#associationList"", ""#associationListContent"");
                    DefineTabstripWithGridHeight();
                });

            DefineHeightContent(""#associationList"", ""#associationListContent"");
            DefineTabstripWithGridHeight();

            $('#associationListContent').scroll(scrollEventAction);
        });

    function dataBound()
    {
        this.expandRow(this.tbody.find(""tr.k-master-row"").first());
    }

    //masked button delete if no items selected
    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#AssociationDefinitionsGrid""), $(""#Delete""));

        DisabledWrappedButtonGrid($(""#AssociationDefinitionsGrid""), $(""#Hide""));

        // Disable the delete button on the association created by the seeding
        var grid = $(""#AssociationDefinitionsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();

        var deletableItems = $.grep(selectedElements,
            function(item)
            {
                return grid.dataItem(item).UserDeletable === true;
            });

        var maskableItems = $.grep(selectedElements,
            function (item) {
                return grid.dataItem(item).IsVisible === true;
            });

        if (deletableItems.length > 0) {
            $(""#Delete"").removeClass(""disableBtn"");
        } else {
            $(""#Delete"").addClass(""disableBtn"");
        }

        if (maskableItems.length > 0) {
            $(""#Hide"").removeClass(""disableBtn"");
        } else {
            $(""#Hide"").addClass(""disableBtn"");
        }
    }

    function ConfirmDeleteAssociationDefinitions()
    {
        var grid = $(""#AssociationDefinitionsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedAssoDefIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
             // The delete URL is resolved on the server and written inside the script's string
             // literal. On success the script shows the returned notifications, clears the
             // selection and re-reads the grid. If needPortalRefresh is set, it reloads the portal
             // menu after a 2000 ms delay.
             Write(Url.Action("AssociationDefinitionsListDelete", "AssociationDefinitions", new { area = "Administration" }));
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result.notifications);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid

                if (result.needPortalRefresh) {
                    var delay = 2000;
                    setTimeout(function () {
                        menu.LoadPortalMenu(true);
                    }, delay);
                }
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    function HideAssociation()
    {
        var grid = $(""#AssociationDefinitionsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedAssoDefIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
             // HideAssociation sends the same selectedAssoDefIds payload shape to the hide action
             // and handles the response exactly as delete does: notifications, cleared selection,
             // grid re-read and delayed menu reload.
             Write(Url.Action("AssociationDefinitionsListHide", "AssociationDefinitions", new { area = "Administration" }));
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result.notifications);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid

                if (result.needPortalRefresh) {
                    var delay = 2000;
                    setTimeout(function () {
                        menu.LoadPortalMenu(true);
                    }, delay);
                }
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }
    </script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies every TranslationProvider.GetLabel call in the body. The view activator assigns
        /// it before ExecuteAsync runs, and the private setter keeps the body from replacing it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Resolves the detail link, the detail grid read URL and the delete and hide POST URLs,
        /// all as Administration area routes.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to the page's base view model. The body uses it for Kendo grids, translations, the
        /// page title and the popin partial.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
