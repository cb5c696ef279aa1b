/*
 * Renders the administration page that lists tags. It sets the layout, menu key and title, then
 * writes a header with add and delete buttons and a confirm-delete dialog. Below that it renders a
 * Kendo grid of TagGridViewModel rows that reads, creates and updates through Ajax calls to
 * TagsCustomization actions, followed by inline script that handles the grid's events. The C# side
 * and the script side are tied together only by string names: the grid name, the event handler
 * names, the dialog action callback and the element ids must match on both sides. Labels come from
 * the injected TranslationProvider and from the Html Translation helper.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_TagsCustomization_TagsList), "mvc.1.0.view", "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.Models;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Framework;
    using System.Security.Claims;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using CalreVik.Front.UI.Areas.Administration.Models.Tags;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    
    #line 3 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    
    #line default
    #line hidden
    #line 6 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    
    #line default
    #line hidden
    #line 7 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    
    #line default
    #line hidden
    #line 8 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    
    #line default
    #line hidden
    #line 9 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    using CalreVik.Framework.Extensions;
    
    #line default
    #line hidden
    #line 10 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    #line 11 "/Areas/Administration/Views/TagsCustomization/TagsList.cshtml"
    using CalreVik.Framework.Helpers;
    
    #line default
    #line hidden
    
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d91ddebbeee47cb8450b80940f03a2de2754f674", @"/Areas/Administration/Views/TagsCustomization/TagsList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_TagsCustomization_TagsList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom into the response buffer, so the order of the Write calls
        /// is the order of the markup. The only awaited call is the confirm-popin partial.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(406, 2, true);
            WriteLiteral("\r\n");
            EndContext();

            // The layout renders after this body has run, so values put in ViewBag here, including
            // Title, are already set when the layout reads them.
            ViewBag.ActiveMenuPath = "Administration_Custom_Tags";
            Layout = "_LayoutAuthenticated";
            // The page title is resolved by PageTitleHtmlHelper from the key "CustomTagsList"
            // rather than being written as literal text.
            ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "CustomTagsList");

            BeginContext(591, 678, true);
            WriteLiteral(@"
<style>
    .colorCircle {
        width: 25px;
        height: 25px;
        border-radius: 25px;
    }

    #TagsGrid>table>tbody>tr>td>a.k-grid-update
    {
        color: white !important;
    }
</style>

<div class=""row d-flex justify-content-center"">
    <div id=""tag"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 d-flex align-items-center pl-0"">
                        <h1>
                            <i class=""fas fa-hashtag""></i>
                            ");
            EndContext();
            BeginContext(1270, 92, false);
            // The heading text is looked up by section "UI.Administration.TagsList" and key
            // "tagsLabel", so it follows the current UI language.
            Write(HtmlHelpersExtensions.Translation((IHtmlHelper) Html, (string) "UI.Administration.TagsList", (string) "tagsLabel"));
            EndContext();
            BeginContext(1362, 438, true);
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <!-- #region Button Add and Delete  -->
                        <div class=""buttons-action pr-0"">
                            <a id=""createBtn"" onclick=""AddTag()"" class=""wrapperBtn"">
                                <div class=""iconBtn-blue"">
                                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(1801, 81, false);
            Write(HtmlHelpersExtensions.Translation((IHtmlHelper) Html, (string) "Generic.Labels", (string) "addButton"));
            EndContext();
            BeginContext(1882, 169, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </a>\r\n\r\n");
            EndContext();
            BeginContext(3636, 2, true);
            WriteLiteral("\r\n");
            EndContext();

            // The single dialog action names "ConfirmDeleteTag" as its callback, which is the
            // script function defined further down that posts the delete. Renaming either one
            // breaks the confirm button.
            var deleteDialogModel = new DialogViewModel(
                TranslationProvider.GetLabel("UI.Administration.TagsList", "headerConfirmationDelete"),
                TranslationProvider.GetLabel("UI.Administration.TagsList", "messageConfirmationDelete"),
                new List<DialogActionViewModel>
                {
                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteTag", false)
                },
                "confirmDeleteDialog", true, 550, 300, null);

            BeginContext(4696, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(4725, 81, false);
            // The partial is awaited in place so that the dialog markup lands at this point of the
            // output, before the delete button that opens it.
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
            EndContext();
            BeginContext(4806, 69, true);
            // The delete button starts with the disableBtn class. ChangeGrid later passes
            // #DeleteTags to DisabledWrappedButtonGrid each time the grid selection changes or a
            // row is edited.
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            // Builds onclick from four pieces, and the second piece has a space prefix. For a
            // PopInName of X the attribute reads showDialog( 'X'). Because the name comes from the
            // same dialog model, it matches the dialog rendered just above.
            BeginWriteAttribute("onclick", " onclick=\"", 4875, "\"", 4928, 4);
            WriteAttributeValue("", 4885, "showDialog(", 4885, 11, true);
            WriteAttributeValue(" ", 4896, "'", 4897, 2, true);
            WriteAttributeValue("", 4898, deleteDialogModel.PopInName, 4898, 28, false);
            WriteAttributeValue("", 4926, "')", 4926, 2, true);
            EndWriteAttribute();
            BeginContext(4929, 145, true);
            WriteLiteral(" id=\"DeleteTags\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(5075, 84, false);
            Write(HtmlHelpersExtensions.Translation((IHtmlHelper) Html, (string) "Generic.Labels", (string) "deleteButton"));
            EndContext();
            BeginContext(5159, 477, true);
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-trash-alt""></i></span>
                                </div>
                            </div>
                        </div>


                        <!-- #endregion Button Add, Delete and order -->
                    </div>
                </div>
            </div>
        </div>

        <div id=""tagContent"" class=""gridContainer"">

            <div class=""col-12 px-0"">
                ");
            EndContext();
            BeginContext(5638, 7049, false);
            // The name "TagsGrid" becomes the element id that the script selectors and the
            // k-grid-update CSS rule above depend on.
            Write(Kendo.Mvc.UI.HtmlHelperExtension.Kendo(Html).Grid<TagGridViewModel>()
                .Name("TagsGrid")
                .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(message =>
                    {
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                .Columns(columns =>
                {
                    // The checkbox column makes rows selectable. ConfirmDeleteTag reads those rows
                    // back through grid.select(), and the width is in pixels.
                    columns.Select().Width(42);
                    // Id is kept as a hidden bound column so that dataItem(row).Id is available to
                    // the delete request.
                    columns.Bound(t => t.Id).Hidden(true);
                    columns.Bound(t => t.Label).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder")).Width("20%");
                    columns.Bound(t => t.DescriptionLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder")).Width("30%");
                    // The client template writes each row's Color into an inline background-color
                    // on a circle. New rows get "transparent" from the model default set further
                    // down.
                    columns.Bound(t => t.Color).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerColor")).ClientTemplate(@"<div class='d-flex justify-content-center'><div class='colorCircle' style='background-color:#: Color #'></div></div>").Width("7%");
                    columns.Bound(t => t.MetadataCount).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerAttachedMetadata"));
                    columns.Bound(t => t.Priority).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerPriority"));
                    // The template shows a green check for IsVisible true and a red cross for any
                    // other value, including null.
                    columns.Bound(p => p.IsVisible).Filterable(true).Width(100).Title(TranslationProvider.GetLabel("Generic.Labels", "visible")).ClientTemplate(@"#if(IsVisible == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                    // With inline edit mode, this command swaps the row into editors and shows a
                    // save button whose text is the translated "saveButton". That button's colour
                    // is set by the CSS rule at the top.
                    columns.Command(command => { command.Edit().UpdateText(TranslationProvider.GetLabel("Generic.Labels", "saveButton")); }).Width(160);
                })
                .Editable(editable =>
                {
                    editable.Mode(GridEditMode.InLine);
                })
                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                .Scrollable(s => s.Height("auto"))
                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                .Events(c =>
                {
                    // Handler names are passed as strings and resolved as global functions in the
                    // script below, so they must match exactly.
                    c.Change("ChangeGrid");
                    c.Edit("EditGrid");
                })
                .Groupable()
                .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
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
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .Events(events => events.Error("TelerikGridErrorHandler").RequestEnd("onRequestEndTagsGrid"))
                    .Filter(f =>
                    {
                        // The grid opens filtered to IsVisible == true, so hidden tags are not
                        // listed until the user removes this filter.
                        f.Add(r => r.IsVisible).IsEqualTo(true);
                    })
                    .Model(model =>
                    {
                        // Declaring Id as the model id lets Kendo tell a new row (id still at its
                        // default) from an existing one. EditGrid's isNew() check relies on this.
                        model.Id(p => p.Id);
                        model.Field(f => f.Color).DefaultValue("transparent");
                    })
                    .Create(create => create.Action("CreateOrUpdateTag", "TagsCustomization").Type(HttpVerbs.Post))
                    .Read(read => read.Action("GetAllTags", "TagsCustomization"))
                    .Update(update => update.Action("CreateOrUpdateTag", "TagsCustomization").Type(HttpVerbs.Post))
                    .PageSize(20)
                )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
            );
            EndContext();
            // EditGrid sets IsVisible to true only on a new, untouched row. Calling change() after
            // ticking the box is what pushes the value into the bound model; without it the new tag keeps
            // the model's own IsVisible value. It also expects a DescriptionLabel input in the
            // edited row.
            BeginContext(12688, 2199, true);
            // The script below relies on jQuery and on helpers such as
            // DefineTabstripWithGridHeight, DisabledWrappedButtonGrid and loadNotification being
            // defined globally. ConfirmDeleteTag collects the Id of every selected row into tagIds
            // and posts them. On success it clears the selection and rereads the grid; on error it
            // only shows the notification.
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>


<script type=""text/javascript"">

    function DefineHeightContentView() {
        var heightTopBar = $(""#topbar"").height();
        $("".spacer"").height(heightTopBar);

        DefineHeightContent(""#tag"", ""#tagContent"");
    }

    //WARNING : let script after body 
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineTabstripWithGridHeight();
            });

        DefineTabstripWithGridHeight();

        $('#tagContent').scroll(scrollEventAction);

    });

    // Get the priority numeric textbox
    function numericTextBox()
    {
        return {
            fieldId: $(""#Priority"").data(""kendoNumericTextBox"").value()
        };
    }

    //masked button hide and delete if no items selected
    function ChangeGrid() {
        DisabledWrappedButtonGrid($(""#TagsGrid""), $(""#DeleteTags""));
        DisabledWrappedButtonGrid($(""#TagsGrid""), $(""#HideTags""));
    }

    /**
     * function ran on grid edition
     */
    function EditGrid(e)
    {
        ChangeGrid();
        $("".messageHelper"").tooltip({ html: true });
        if (e.model.isNew() && !e.model.dirty) {
            e.container
                .find(""input[name=IsVisible]"") // get the input element for the field
                .prop(""checked"", true) // tick the check box
                .change(); // trigger change in order to notify the model binding
        }

        e.container
            .find(""input[name=DescriptionLabel]"")[0].setAttribute(""style"", ""width :100%"");
    }

    function ConfirmHideTag() {

    }

    function AddTag()
    {
        $(""#TagsGrid"").data(""kendoGrid"").addRow();
    }

    function ConfirmDeleteTag() {
        var grid = $(""#TagsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { tagIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(14888, 78, false);
            // The delete URL is built on the server with the Administration area and written into
            // the script's url string, so it follows the app's routing.
            Write(Microsoft.AspNetCore.Mvc.UrlHelperExtensions.Action(Url, "DeleteTags", "TagsCustomization", new { area = "Administration" }));
            EndContext();
            BeginContext(14966, 1132, true);
            // onRequestEndTagsGrid acts only on create and update responses. A response with
            // neither Errors nor Message is treated as the saved entity and gets a translated
            // success notification. A response that has a Message is shown as that notification
            // instead. For example, a create answered with a Message takes the second branch only.
            // Both branches reread the grid.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // unselect item into the grid
                grid.dataSource.read(); // refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    function onRequestEndTagsGrid(e)
    {
        //Check request type
        if (e.type == ""create"" || e.type == ""update"")
        {
            // Response.errors == null && No notification returned from controller ==> that we returned only the new saved or updated entity
            if (e.response.Errors == null && typeof e.response.Message === 'undefined')
            {
                if (e.type == ""create"") // display notification for creation mode
                {
                    loadNotification(
                        [
                            {
                                NameEntity: '',
                                Message: '");
            EndContext();
            BeginContext(16099, 103, false);
            // The translated success text is written between the single quotes of the script's
            // Message literal.
            Write(HtmlHelpersExtensions.Translation((IHtmlHelper) Html, (string) "UI.Administration.TagsList", (string) "messageAddTagSuccess"));
            EndContext();
            BeginContext(16202, 43, true);
            WriteLiteral("',\r\n                                Type: '");
            EndContext();
            BeginContext(16246, 29, false);
            // The notification Type is the literal "success" for both create and update.
            Write("success");
            EndContext();
            BeginContext(16275, 370, true);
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
            EndContext();
            BeginContext(16646, 106, false);
            // The update notification reuses the same shape as the create one and differs only by
            // its translation key.
            Write(HtmlHelpersExtensions.Translation((IHtmlHelper) Html, (string) "UI.Administration.TagsList", (string) "messageUpdateTagSuccess"));
            EndContext();
            BeginContext(16752, 43, true);
            WriteLiteral("',\r\n                                Type: '");
            EndContext();
            BeginContext(16796, 29, false);
            Write("success");
            EndContext();
            // The Message check is separate from the first branch, so an error or already-exists
            // response still triggers a grid reread.
            BeginContext(16825, 590, true);
            WriteLiteral(@"'
                            }
                        ]);
                }
                $(""#TagsGrid"").data(""kendoGrid"").dataSource.read();
            }

            // If Json contains a message ==> we have a notification to display like already exists or error in the back office
            if (typeof e.response.Message !== 'undefined')
            {
                loadNotification([e.response]); // Error notification and already exists notification
                $(""#TagsGrid"").data(""kendoGrid"").dataSource.read();
            }
        }
    }

</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor page sets these injected properties before ExecuteAsync runs.
        /// TranslationProvider is the one that supplies the dialog texts and every grid title and
        /// filter label.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; }
    }
}
#pragma warning restore 1591
