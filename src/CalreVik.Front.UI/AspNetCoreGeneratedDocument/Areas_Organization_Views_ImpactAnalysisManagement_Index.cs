/*
 * Renders the organization-level impact analysis management page. It sets the title, the active
 * menu path and the authenticated layout, then writes page styles and a header whose text comes
 * from a Translation tag helper. The body is a Kendo TabStrip with two tabs, each holding a
 * server-paged Kendo grid that reads its rows by Ajax from the ImpactAnalysisManagement
 * controller. A trailing script enables each delete button only while rows are selected, locks
 * rows not marked deletable, and posts the selected ids for deletion before reloading both grids.
 * The tab contents are written through PushWriter/PopWriter pairs, and the tag-helper fields hold
 * state for just the single header tag helper.
 */
#pragma warning disable 1591
#region [ Using ]

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using CalreVik.Front.BLL.MVC.TagHelpers;
using CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement;
using CalreVik.Front.UI.Models.Shared.Dialogs;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;

#endregion

namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// The identifier is the view path used to match this page class to its Index.cshtml view. The
    /// model type makes Model an ImpactAnalysisManagementViewModel, whose
    /// CanDeletePublishedImpactAnalysis flag decides what the first tab shows.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/ImpactAnalysisManagement/Index.cshtml")]
    internal sealed class Areas_Organization_Views_ImpactAnalysisManagement_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement.ImpactAnalysisManagementViewModel>
    {
        /// <summary>
        /// Holds the fixed itemKey="headerPage" attribute. It is static because its value never
        /// changes, and it is reused both to set the helper's ItemKey and to record the attribute
        /// on the execution context, so the two always match.
        /// </summary>
        private static readonly TagHelperAttribute ItemKeyAttribute = new TagHelperAttribute("itemKey", "headerPage", HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Runs the tag helpers collected in an execution context; one runner serves every tag
        /// helper on the page.
        /// </summary>
        private readonly TagHelperRunner _tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Holds the context of the tag helper element currently being rendered. It is set by
        /// ScopeManager.Begin and reset by ScopeManager.End.
        /// </summary>
        private TagHelperExecutionContext _tagHelperExecutionContext;
        /// <summary>
        /// Backing field for ScopeManager, left null until first use.
        /// </summary>
        private TagHelperScopeManager _scopeManager;
        /// <summary>
        /// Holds the instance created for the header's Translation element, so its GroupKey and
        /// ItemKey can be set before it runs.
        /// </summary>
        private TranslationTagHelper _translationTagHelper;

        /// <summary>
        /// Creates the scope manager lazily on first access. It needs the page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope delegates so that tag helper
        /// child content is captured in its own buffer.
        /// </summary>
        private TagHelperScopeManager ScopeManager
        {
            get
            {
                // The manager is built once per page instance, so nested Begin/End calls share one
                // stack of execution contexts.
                if (_scopeManager == null)
                {
                    _scopeManager = new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return _scopeManager;
            }
        }

        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The title and menu path go into ViewBag for the layout to read; the layout renders
            // around the body after this method has written it.
            ViewBag.Title = Html.PageTitle("OrganizationImpactAnalysis");
            // This key presumably tells the layout which menu entry to highlight; it must match
            // the menu's own key exactly.
            ViewBag.ActiveMenuPath = "Organization_ImpactAnalysis";

            // Renders this output inside _LayoutAuthenticated.
            Layout = "_LayoutAuthenticated";

            WriteLiteral("\r\n\r\n");
            // Page-specific CSS. It tightens tab header spacing and active-tab styling, and hides
            // the anchor button inside any header cell whose data-field is State while padding
            // that cell. The literal continues in the next WriteLiteral call.
            WriteLiteral(@"

<style>
    .buttons-action > a:last-child > div {
        margin-right: 0 !important;
    }

    #tabstrip h2 {
        line-height: 1;
        font: inherit bold;
        margin: 0;
    }

        #tabstrip h2 span {
            background: none;
            vertical-align: top;
        }

    #tabstrip p {
        margin: 0;
        padding: 0;
    }

    div[data-field=""State""] > a.k-button {
        display: none !important;
    }


    div[data-field=""State""] {
        padding-right: 1.5em;
    }

    .k-tabstrip-top > .k-tabstrip-items .k-item {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        background-color: inherit !important;
    }

    .k-tabstrip-items .k-link {
        padding: 5px 20px 8px 20px;
    }

    ul.k-tabstrip-items > li.k-state-active > span.k-link {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        padding-bottom: -2px !important;
    }

    li.");
            WriteLiteral(@"k-state-default span.k_link {
        margin-bottom: 3px;
    }

</style>

<div class=""row d-flex justify-content-center"">

    <div id=""container"" class=""col-11 px-0"">

        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <h1>
                    <i class=""fas fa-map-signs""></i>
                    ");

            // Opens a scope for the Translation element in the page header. The long string is the
            // element's unique id, and the lambda returns a completed task because the element has
            // no child content.
            _tagHelperExecutionContext = ScopeManager.Begin("Translation", TagMode.StartTagAndEndTag, "2e8525c07c2c1719278580132ad846be3e45545828f5829f476a59ea83c772777969", () => Task.CompletedTask);
            // The tag helper instance is created through the page so its dependencies are supplied
            // before it is added to the context and run.
            _translationTagHelper = CreateTagHelper<TranslationTagHelper>();
            _tagHelperExecutionContext.Add(_translationTagHelper);
            // The group and item keys select the header label; each is also recorded as an
            // attribute so the output reflects what the helper received.
            _translationTagHelper.GroupKey = "UIOrganizationImpactAnalysisManagement";
            _tagHelperExecutionContext.AddTagHelperAttribute("groupKey", _translationTagHelper.GroupKey, HtmlAttributeValueStyle.DoubleQuotes);
            // The cast is needed because TagHelperAttribute.Value is typed as object.
            _translationTagHelper.ItemKey = (string)ItemKeyAttribute.Value;
            _tagHelperExecutionContext.AddTagHelperAttribute(ItemKeyAttribute);
            // Runs every tag helper in the context; the Translation helper produces the header
            // text here.
            await _tagHelperRunner.RunAsync(_tagHelperExecutionContext);
            // When the helper left the content unchanged, the element's own child content is used
            // instead, which is empty for this element.
            if (!_tagHelperExecutionContext.Output.IsContentModified)
            {
                await _tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished tag helper output inside the h1.
            Write(_tagHelperExecutionContext.Output);
            // Closes the scope and restores the enclosing context, of which there is none at this
            // level.
            _tagHelperExecutionContext = ScopeManager.End();

            WriteLiteral(@"
                </h1>
            </div>
        </div>

        <div id=""impactAnalysisManagementContainer"" class=""col-12 px-0"">
            ");
            // Builds the tab strip; Write emits its markup and initialization script. Tab contents
            // are HelperResult callbacks, run while the tab strip is rendered, that write into the
            // writer the strip supplies.
            Write(Html.Kendo().TabStrip()
        .Name("tabstrip")
        .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
        .Items(tabstrip => {
            // The first tab lists published impact analyses and is selected when the page opens.
            tabstrip.Add()
                .Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "allImpactAnalysisPublished"))
                .ContentHtmlAttributes(new { @class="fullHeightTabstrip" })
                .Selected(true)
                .Content(item => new HelperResult(async writer =>
                {
                    // Sends Write/WriteLiteral output to the tab's writer so the markup lands
                    // inside this tab. The matching PopWriter must run before the callback
                    // returns, or later page output would go to the tab's writer.
                    PushWriter(writer);
                    WriteLiteral("\r\n");
                    // The delete toolbar for published items is rendered only when the model
                    // grants deletion rights for them.
                    if (Model.CanDeletePublishedImpactAnalysis)
                    {
                        WriteLiteral("                                <div class=\"col-12\">\r\n                                    <div class=\"buttons-action pr-0\">\r\n");
                        // The dialog's single action names the
                        // confirmDeletePublishedImpactAnalysisInstances script function, which
                        // runs on confirm. The remaining arguments give the pop-in name, a flag,
                        // and a 300 by 550 size.
                        var deletePublishedDialogModel = new DialogViewModel(
                                        TranslationProvider.GetLabel("Generic.Labels","headerConfirmDelete"),
                                        TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","contentConfirmDeleteImpactAnalysisInstances"),
                                        new List<DialogActionViewModel>()
                                        {
                                            new DialogActionViewModel(
                                                TranslationProvider.GetLabel("Generic.Labels","confirmButton"),
                                                "confirmDeletePublishedImpactAnalysisInstances"
                                            )
                                        },
                                        "confirmDeleteDialog",
                                        true,
                                        dialogHeight: 300,
                                        dialogWidth: 550
                                    );
                        // Renders the shared confirmation pop-in with this model; the button below
                        // opens it by its PopInName.
                        Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deletePublishedDialogModel));
                        // The button starts with the disableBtn class. The grid's Change handler
                        // toggles it through DisabledWrappedButtonGrid, and it finds the button by
                        // the id written just below.
                        WriteLiteral("                                                        <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog('");
                        Write(deletePublishedDialogModel.PopInName);
                        WriteLiteral("')\" id=\"DeleteImpactAnalysisInstancePublished\">\r\n                                                            <div class=\"iconBtn-dark mr-0\">\r\n                                                                <div class=\"tooltipText\">");
                        Write(Html.Translation("Generic.Labels","deleteButton"));
                        WriteLiteral("</div>\r\n                                                                <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                                            </div>\r\n                                                        </div>\r\n");
                        WriteLiteral("                                    </div>\r\n                                </div>\r\n");
                    }
                    // Opens the column that wraps the published grid; this markup is written
                    // whether or not the toolbar was shown.
                    WriteLiteral("                            <div class=\"col-12\">\r\n                                ");
                    // The grid's name becomes its DOM id, which the script uses as
                    // #ImpactAnalysisPublishedGrid. ServerOperation(true) sends paging, sorting,
                    // filtering and grouping to GetAllImpactAnalysisInstancesPublished, 20 rows
                    // per page by default, with 10, 20, 50 or 100 offered. String filters are
                    // limited to the eight translated operators, and read errors go to the
                    // TelerikGridErrorHandler script function.
                    Write(Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                                .Name("ImpactAnalysisPublishedGrid")
                                .Scrollable(s => s.Height("auto"))
                                .ColumnMenu(columnMenu =>
                                {
                                    columnMenu.Messages(message =>
                                    {
                                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                                    });
                                })
                                .Columns(columns => 
                                    {
                                        // Without rights, no checkbox column is added, so
                                        // grid.select() yields no rows and the delete path is not
                                        // reachable from this tab.
                                        if (Model.CanDeletePublishedImpactAnalysis)
                                        {
                                            // The checkbox column is kept out of the column menu
                                            // so users cannot hide it.
                                            columns.Select().Width(42).IncludeInMenu(false);
                                        }
                                        // Url.Action builds the link on the server with Kendo
                                        // template placeholders such as #=MenuKey# as route
                                        // values, and the grid substitutes each row's values when
                                        // it renders that row.
                                        columns.Template(@"<a + class='fa fa-eye' +  href='" + Url.Action("ImpactAnalysisForLoad", "ImpactAnalysis", new { Area = "ImpactAnalysis", submenuKey = "#=MenuKey#", impactAnalysisId = "#=ImpactAnalysisId#", metadataInstanceId = "#=MetadataInstanceId#" }) + "'></a>").Title(" ").Width(42);
                                        columns.Bound(p => p.Labels.MetadataTypeMainLabel).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","headerTitleGridMetadataType"));
                                        columns.Bound(p => p.Labels.MetadataInstanceMainLabel).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","headerTitleGridMetadata"));
                                        columns.Bound(p => p.ImpactAnalysisDescription).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","headerTitleGridDescription"));
                                        // The Published flag is shown as a green check or a red
                                        // cross, but the column starts hidden in this tab; it can
                                        // be shown from the column menu.
                                        columns.Bound(p => p.Published).Filterable(true).Width(100).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","headerTitleGridPublish")).ClientTemplate("#if(Published == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#").Visible(false);
                                        // The creation and update tracking columns start hidden as
                                        // well; only visualization time and count are visible by
                                        // default.
                                        columns.Bound(p => p.TrackingDetails.UserFullNameCreation).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserCreation")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.FormattedCreationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeCreation")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.UserFullNameUpdate).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserUpdate")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.FormattedUpdateTime).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeUpdate")).Visible(false);
                                        columns.Bound(p => p.FormattedLastVisualizationTime).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeVisualization"));
                                        columns.Bound(p => p.VisualizationCount).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridVisualizationCount"));
                                    })
                                .Pageable(pageable => pageable
                                .Refresh(true)
                                .ButtonCount(10)
                                .PageSizes(new[] { 10, 20, 50, 100 }))
                                .Sortable(sortable => sortable
                                .AllowUnsort(true)
                                .SortMode(GridSortMode.MultipleColumn)
                                )
                                .Groupable()
                                .Events(e => e.Change("onChangePublishedImpactAnalysisInstance"))
                                .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                                    .Contains(TranslationProvider.GetLabel("Generic.Labels","Contains"))
                                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels","NotContains"))
                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is not equal to"))
                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels","Starts with"))
                                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels","End with"))
                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NullOrEmpty"))
                                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NotNullOrEmpty")))))
                                .Mobile()
                                .DataSource(dataSource => dataSource
                                .Ajax()
                                .PageSize(20)
                                .ServerOperation(true)
                                .Events(events => events.Error("TelerikGridErrorHandler"))
                                .Read(read => read.Action("GetAllImpactAnalysisInstancesPublished", "ImpactAnalysisManagement", new { Area = "Organization" }))
                                )
        .Resizable(resize => resize.Columns(true))
        .Reorderable(reorder => reorder.Columns(true))
                                );
                    // Closes the grid's wrapper div before the tab content ends.
                    WriteLiteral("\r\n                            </div>\r\n                        ");
                    // Restores the writer that was active before PushWriter, pairing with the
                    // earlier call.
                    PopWriter();
                }));

    // The second tab lists the current user's impact analyses. Its delete toolbar is always
    // rendered, and rows are instead locked one by one through the Deletable field.
    tabstrip.Add()
            .Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "myImpactAnalysis"))
            .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
            .Content(item => new HelperResult(async writer =>
            {
                // Redirects output into this tab's writer, paired with the PopWriter at the end of
                // the callback.
                PushWriter(writer);
                WriteLiteral("\r\n                        <div class=\"col-12\">\r\n                            <div class=\"buttons-action pr-0\">\r\n");
                // Same dialog setup as the published tab, except that confirming calls
                // confirmDeleteImpactAnalysisInstancesForUser.
                var deleteDialogModel = new DialogViewModel(
                                TranslationProvider.GetLabel("Generic.Labels","headerConfirmDelete"),
                                TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement","contentConfirmDeleteImpactAnalysisInstances"),
                                new List<DialogActionViewModel>()
                                {
                                    new DialogActionViewModel(
                                        TranslationProvider.GetLabel("Generic.Labels","confirmButton"),
                                        "confirmDeleteImpactAnalysisInstancesForUser"
                                    )
                                },
                                "confirmDeleteDialog",
                                true,
                                dialogHeight: 300,
                                dialogWidth: 550
                            );
                // Renders the confirmation pop-in for this tab.
                Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                // The button starts disabled and is tied to the grid by the id
                // DeleteImpactAnalysisInstanceForUser, which the script toggles.
                WriteLiteral("                                                    <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog('");
                Write(deleteDialogModel.PopInName);
                WriteLiteral("')\" id=\"DeleteImpactAnalysisInstanceForUser\">\r\n                                                        <div class=\"iconBtn-dark mr-0\">\r\n                                                            <div class=\"tooltipText\">");
                Write(Html.Translation("Generic.Labels", "deleteButton"));
                WriteLiteral("</div>\r\n                                                            <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                                        </div>\r\n                                                    </div>\r\n");
                WriteLiteral("                                </div>\r\n                                <div class=\"col-12 mt-1 px-0\">\r\n                                    ");
                // Reads rows from GetAllImpactAnalysisInstancesForUser. Change updates the delete
                // button, DataBound locks rows that are not deletable, and Page recomputes the
                // select-all checkbox. ShowIndexes numbers the sort order when several columns are
                // sorted.
                Write(Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                                .Name("ImpactAnalysisForUserGrid")
                                .Scrollable(s => s.Height("auto"))
                                .ColumnMenu(columnMenu =>
                                {
                                    columnMenu.Messages(message =>
                                    {
                                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                                    });
                                })
                                .Columns(columns => {
                                    // The checkbox column is always present here. Each cell gets
                                    // deletable="#=Deletable#", so a row whose Deletable is false
                                    // renders td[deletable="false"], and manageNotDeletableItem
                                    // disables that row's checkbox.
                                    columns.Select()
                                    .Width(42)
                                    .IncludeInMenu(false)
                                    .HtmlAttributes(new {
                                                            @deletable = "#=Deletable#"
                                                        });
                                    columns.Template(@"<a + class='fa fa-eye' +  href='" + Url.Action("ImpactAnalysisForLoad", "ImpactAnalysis", new { Area = "ImpactAnalysis", submenuKey = "#=MenuKey#", impactAnalysisId = "#=ImpactAnalysisId#", metadataInstanceId = "#=MetadataInstanceId#" }) + "'></a>").Width(42).Title(" ");
                                    columns.Bound(p => p.Labels.MetadataTypeMainLabel).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadataType"));
                                    columns.Bound(p => p.Labels.MetadataInstanceMainLabel).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadata"));
                                    columns.Bound(p => p.ImpactAnalysisDescription).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridDescription"));
                                    // Unlike the published tab, the Published column is visible
                                    // here, because this list can mix published and unpublished
                                    // items.
                                    columns.Bound(p => p.Published).Filterable(true).Width(100).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridPublish")).ClientTemplate("#if(Published == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                                    columns.Bound(p => p.TrackingDetails.UserFullNameCreation).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserCreation")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.FormattedCreationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeCreation")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.UserFullNameUpdate).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserUpdate")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.FormattedUpdateTime).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeUpdate")).Visible(false);
                                    columns.Bound(p => p.FormattedLastVisualizationTime).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeVisualization"));
                                    columns.Bound(p => p.VisualizationCount).Title(@TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridVisualizationCount"));
                                })
                                .Pageable(pageable => pageable
                                .Refresh(true)
                                .ButtonCount(10)
                                .PageSizes(new[] { 10, 20, 50, 100 })
                                )
                                .Sortable(sortable => sortable
                                .AllowUnsort(true)
                                .SortMode(GridSortMode.MultipleColumn)
                                .ShowIndexes(true)
                               )
                                .Groupable()
                                .Events(e => e.Change("onChangeImpactAnalysisInstanceForUser").DataBound("onDataBoundImpactAnalysisForUser").Page("manageSelectAllCheckboxInColumnHeader"))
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
                                .DataSource(dataSource => dataSource
                                .Ajax()
                                .PageSize(20)
                                .ServerOperation(true)
                                .Events(events => events.Error("TelerikGridErrorHandler"))
                                .Read(read => read.Action("GetAllImpactAnalysisInstancesForUser", "ImpactAnalysisManagement", new { Area = "Organization" })))
                                              .Resizable(resize => resize.Columns(true))
                            .Scrollable(s => s.Height("auto"))
                            .Reorderable(reorder => reorder.Columns(true))
                        );
                // Closes this tab's wrappers; PopWriter follows so the closing markup still lands
                // in the tab.
                WriteLiteral("\r\n\r\n                                </div>\r\n                            </div>\r\n                        ");
                // Returns output to the page writer; the tab strip expression then completes and
                // is written.
                PopWriter();
            }));
}));
            // On document ready and on each window resize, recomputes the container and tab strip
            // heights so the grids fill the page. The delete flow: a confirm handler fetches its
            // grid, collects ImpactAnalysisId from each selected row, and posts the list.
            // manageNotDeletableItem disables and greys each checkbox in a non-deletable cell,
            // then manageSelectAllCheckboxInColumnHeader disables the header select-all while any
            // such row is on the current page. Example: a page of 20 rows with one Deletable=false
            // row leaves select-all disabled and that row's checkbox inert.
            WriteLiteral(@"
        </div>


    </div>
</div>
<script>
    $(document).ready(function () {

        $(window)
            .resize(function () {
                DefineHeightContent('#container', '#impactAnalysisManagementContainer');
                DefineTabstripHeight();
                DefineTabstripWithGridAndActionBtnHeight();
            });

        DefineHeightContent('#container', '#impactAnalysisManagementContainer');
        DefineTabstripHeight();
        DefineTabstripWithGridAndActionBtnHeight();
        $('#impactAnalysisContent').scroll(scrollEventAction);
    });

    //masked button delete if no items selected
    function onChangePublishedImpactAnalysisInstance() {
        DisabledWrappedButtonGrid($(""#ImpactAnalysisPublishedGrid""), $(""#DeleteImpactAnalysisInstancePublished""));
    }

    //masked button delete if no items selected
    function onChangeImpactAnalysisInstanceForUser() {
        DisabledWra");
            // Continues the script from the previous literal; the two writes together form one
            // function call.
            WriteLiteral(@"ppedButtonGrid($(""#ImpactAnalysisForUserGrid""), $(""#DeleteImpactAnalysisInstanceForUser""));
    }


    function onDataBoundImpactAnalysisForUser() {
        manageNotDeletableItem();
    }

    function confirmDeletePublishedImpactAnalysisInstances() {
        var grid = $(""#ImpactAnalysisPublishedGrid"").data(""kendoGrid"");

        confirmDeleteImpactAnalysisInstances(grid);
    }

    function confirmDeleteImpactAnalysisInstancesForUser()
    {
        var grid = $(""#ImpactAnalysisForUserGrid"").data(""kendoGrid"");

        confirmDeleteImpactAnalysisInstances(grid)
    }

    function refreshContentGrids() {
        refreshGrid('ImpactAnalysisPublishedGrid');
        refreshGrid('ImpactAnalysisForUserGrid');
    }

    function refreshGrid(idOfGrid) {
        var grid = $(""#"" + idOfGrid).data(""kendoGrid"");
        grid.clearSelection();
        grid.dataSource.read();
    }


    function manageNotDeletableItem() {
        $('td[deletable=""false""] > input').each(
            function () {
                $(this).attr(""disabled"", true);
                $(this).css(""background-color"", ""lightgrey"");
            }
        )
        manageSelectAllCheckboxInColumnHeader();
    }

    function manageSelectAllCheckboxInColumnHeader() {
        // Select all undelatable impact analysis into current page
        var undeletableImpactAnalysisIntoCurrentPage = $('#ImpactAnalysisForUserGrid  td[deletable=""false""] > input');
        var existUndeletableImpactAnalysisIntoCurrentPage = undeletableImpactAnalysisIntoCurrentPage.length > 0
        // If exist undeletable impact analysis in current page, we disable the select all button
        $('#ImpactAnalysisForUserGrid  th[data-index=""0""] > input').attr(""disabled"", existUndeletableImpactAnalysisIntoCurrentPage);
        // Permite to reload avaibility of delete button with page context
        DisabledWrappedButtonGrid($(""#ImpactAnalysisForUserGrid""), $(""#DeleteImpactAnalysisInstanceForUser""));
    }

    function confirmDeleteImpactAnalysisInstances(grid) {
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.ImpactAnalysisId);
        }

        var request = { ids: items };

        $.ajax({
            type: ""POST"",
            url: """);
             // The delete URL is resolved on the server and written into the script's url string,
             // so route changes are picked up without editing the script.
             Write(Url.Action("ImpactAnalysisInstancesDelete", "ImpactAnalysisManagement", new { Area = "Organization" }));
            // jQuery sends { ids: [4, 9] } as form data ids[]=4&ids[]=9. On success, the
            // notification shows result.resultMessage and result.type, and both grids clear their
            // selection and reload, so deleted rows disappear from either tab.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
                refreshContentGrids();
            },
            error: function(result, status, error)
            {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
            }
        });
    }

</script>
<script id=""template"" type=""text/kendo-tmpl"">
    ");
// Renders a small grid as a Kendo client template inside a text/kendo-tmpl script.
// ToClientTemplate escapes the output so the #=ImpactAnalysisId# placeholder in its name is filled
// when the template is instantiated for an item.
Write(Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                .Name("grid_#=ImpactAnalysisId#")
                .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(message =>
                    {
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                .Columns(columns => {
                    columns.Bound(o => o.ImpactAnalysisId);
                    columns.Bound(o => o.Labels.MetadataInstanceMainLabel);
                    columns.Bound(o => o.Labels.MetadataTypeMainLabel);
                    columns.Bound(o => o.Published);
                    columns.Bound(o => o.TrackingDetails.UserFullNameCreation);
                    columns.Bound(o => o.TrackingDetails.FormattedCreationTime);
                    columns.Bound(o => o.TrackingDetails.UserFullNameUpdate);
                    columns.Bound(o => o.TrackingDetails.FormattedUpdateTime);
                    columns.Bound(o => o.FormattedLastVisualizationTime);
                    columns.Bound(o => o.VisualizationCount);
                })
                .Pageable()
                .Sortable()
                .ToClientTemplate()
            );

            // Closes the template script block, ending the page body.
            WriteLiteral("\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are set before ExecuteAsync runs. TranslationProvider supplies every
        /// tab, column, dialog and filter label used above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Injected with the other page helpers; the markup above makes no direct use of it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url resolves the eye-link and delete action URLs used in the grids and the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the page model; Kendo(), PageTitle, Translation and PartialAsync are
        /// all called on it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement.ImpactAnalysisManagementViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
