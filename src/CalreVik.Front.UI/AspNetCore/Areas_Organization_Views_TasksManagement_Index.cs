/*
 * Renders the organization task-management page: it sets the title, active menu path and
 * authenticated layout, writes page styles and a translated heading, then a Kendo tab strip whose
 * tabs each hold a task grid loaded by Ajax from the TasksManagement controller. The tabs for the
 * user's tasks to do and for the tasks the user created are always added; a third tab, with every
 * task, a checkbox selection column and a delete button, is added only when the model's
 * UserHasTasksAdministration flag is true. ExecuteAsync writes everything in document order, and
 * each tab's content lambda pushes its own writer and pops it when done. A closing script posts
 * the Ids of the selected rows for deletion, refreshes the grid, and sizes the tab area on load,
 * on resize and on tab click.
 */
#pragma warning disable 1591

namespace AspNetCore {
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    /// <summary>
    /// Each attribute pairs a SHA1 checksum with the path of a view file this class renders: the
    /// page itself and the area's imports file. The checksum strings are opaque values and are not
    /// meant to be read or edited by hand.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"bccedd637e3efaed8c97b354d56360148e68d32f", @"/Areas/Organization/Views/TasksManagement/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Organization/Views/_ViewImports.cshtml")]
    public class Areas_Organization_Views_TasksManagement_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper element being rendered; it is set by the scope
        /// manager's Begin and reset by its End, so Begin and End must stay paired.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, which is then copied into a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Runs every tag helper added to an execution context, in order, to produce that element's
        /// output.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the lazily built scope manager below; it stays null until the first
        /// tag helper element is rendered.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Builds the scope manager on first access and reuses it afterwards, so every Begin/End
        /// pair on this page shares one manager and its nesting stack.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager receives this page's StartTagHelperWritingScope and
                    // EndTagHelperWritingScope, which lets it capture a tag helper's child content
                    // into a buffer instead of the page output.
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Tag helper instance for the heading's Translation element; a new instance is created
        /// each time that element is rendered.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Shared, immutable attribute for the Translation element's itemKey; its value is also
        /// cast to string and assigned to the helper's ItemKey property, so both must stay in step.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"tasksLabel", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order. Every BeginContext/EndContext pair brackets one
        /// write, and its first two arguments give the position and length of that span in the
        /// source view; the flag tells whether the span is literal text. These calls are
        /// instrumentation only and leave the rendered HTML unchanged.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(230, 2, true);
            WriteLiteral("\r\n");
            EndContext();
  
    // The page title comes from a translation key through the PageTitle HTML helper rather than
    // from a hard-coded string.
    ViewBag.Title = Html.PageTitle("OrganizationTasksManagement");
    // Read by the layout or menu code to mark the active navigation entry; the value must match
    // the menu's own path string.
    ViewBag.ActiveMenuPath = "Organization_Tasks";
    // The page body is rendered inside the _LayoutAuthenticated layout, which also has to supply
    // the script functions this page calls, such as the grid error handler and the height helpers.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            // Opens the page with an empty script block and a style block. The styles cap the task
            // grid height at 54 percent of the viewport, hide horizontal overflow in grid content,
            // tighten tab strip spacing, and hide buttons inside elements whose data-field is
            // State.
            BeginContext(605, 1668, true);
            WriteLiteral(@"
<script>
   
</script>

<style>
    .buttons-action > a:last-child > div {
        margin-right: 0 !important;
    }

    .tasksGrid{
        max-height: 54vh !important;
        overflow-x: hidden;
    }

    .k-grid-content {
        overflow-x: hidden;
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

    ul.k-tabstrip-items > li");
            // Continues the same literal across a second call; the selector beginning at the end
            // of the previous string is finished here, so the two calls must stay adjacent and in
            // this order.
            WriteLiteral(@".k-state-active > span.k-link {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        padding-bottom: -2px !important;
    }

    li.k-state-default span.k_link {
        margin-bottom: 3px;
    }

    table > tbody{
        max-height: 400px !important;
    }

</style>

<div class=""row d-flex justify-content-center"">
    <div id=""taskManagementContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <h1>
                    <i class=""fas fa-tasks""></i>
                    ");
            EndContext();
            // Starts a Translation element scope. Its child content lambda is empty, so the
            // element's output depends only on what the tag helper writes.
            BeginContext(2273, 116, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bccedd637e3efaed8c97b354d56360148e68d32f7720", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value is written into a capture buffer and read back as a string, then
            // given to both the helper property and the context's attribute list.
            BeginWriteTagHelperAttribute();
            WriteLiteral("TasksFeatureLabels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the Translation helper with group TasksFeatureLabels and item tasksLabel to
            // produce the heading text.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the content untouched, the element's own child content is
            // rendered instead; here that content is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the scope and restores any enclosing execution context; leaving this out would
            // leave the scope stack unbalanced for later tag helpers.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(2389, 160, true);
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div>\r\n            <div class=\"col-12 px-0\" id=\"taskManagementContent\">\r\n                ");
            EndContext();
            BeginContext(2551, 26033, false);
            // The tab strip named SoftwareTabStrip fades each tab in when it opens. Its Items
            // lambda adds the tabs in order, and the client script later identifies a tab by its
            // position in that order.
            Write(Html.Kendo().TabStrip()
                    .Name("SoftwareTabStrip")
                    .Animation(animation =>
                    {
                        animation.Open(effect => effect.Fade(FadeDirection.In));
                    })
                .Items(tabstrip =>
                {
                    // The first tab is selected on load. Its content is a HelperResult whose
                    // lambda receives the writer that the tab strip renders into.
                    tabstrip.Add().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "myTasksToDo")).Selected(true).ContentHtmlAttributes(new { @class = "fullHeightTabstrip" }).Content(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                        // Redirects Write and WriteLiteral to the tab's writer; the PopWriter at
                        // the end of this lambda restores the page writer, and without it the rest
                        // of the page would go into the tab content.
                        PushWriter(__razor_template_writer);
                        BeginContext(3069, 69, true);
                        WriteLiteral("\r\n                <div class=\"col-12\">\r\n                             ");
                        EndContext();
                        BeginContext(3140, 7696, false);
                        // This grid lists the tasks the current user has to do. Its seven bound
                        // columns have fixed widths of 18, 3, 12, 9, 9, 7 and 9 percent, which add
                        // up to 67 percent, so the unsized description column takes the remaining
                        // 33 percent.
                        Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementGridViewModel>()
                                 .Name("MyTasksToDoGrid")
                                 .ColumnMenu(columnMenu =>
                                 {
                                     // Replaces the column menu's Filter caption with the
                                     // translated label.
                                     columnMenu.Messages(message=> message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                 })
                                    .Columns(columns =>
                                    {
                                        columns.Bound(p => p.NameLabel)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName"))
                                                .Width("18%");
                                        // The Kendo client template shows the metadata type
                                        // picture and, only when StateColor is not null, overlays
                                        // a small dot coloured with StateColor; the #: form
                                        // HTML-encodes the inserted values.
                                        columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'><div class='d-flex' style='max-width:26px; position:relative;'><img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>#if(StateColor != null){#<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>#}#</div></div>").Width("3%");
                                        // Shows the metadata instance label as a link to
                                        // MetadataRedirectUrl; both values are HTML-encoded by the
                                        // #: syntax.
                                        columns.Bound(p => p.MetadataInstanceLabel).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata"))
                                               .Width("12%");
                                        columns.Bound(p => p.CreationUser)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel"))
                                                .Width("9%");
                                        // The only column with no width, so it absorbs whatever
                                        // space the sized columns leave.
                                        columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                        columns.Bound(p => p.RoleOrUserLabelAssignment)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment"))
                                                .Width("9%");
                                        // When ExpiredTaskDeadLine is true the date is shown in
                                        // bold red, otherwise plainly; in both branches a missing
                                        // DeadLine renders as an empty string, and a present one
                                        // is parsed and formatted with the short date pattern
                                        // {0:d}.
                                        columns.Bound(p => p.DeadLine)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel"))
                                                .ClientTemplate("# if (ExpiredTaskDeadLine == true) { #<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } else { #<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } #")
                                                .Width("7%");
                                        // Column for the task state, which is also the default
                                        // grouping set in the data source below.
                                        columns.Bound(p => p.CurrentTaskState)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel"))
                                                .Width("9%");
                                    })
                                  .Pageable(pageable => pageable.Refresh(true)
                                         .ButtonCount(10)
                                         .PageSizes(new int[] { 10, 20, 50, 100 })
                                 )
                                    .Sortable(sortable => sortable
                                             .AllowUnsort(true)
                                             .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                             .ShowIndexes(true)
                                            )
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
                                                                                                )))
                                    .Mobile()
                                    .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .PageSize(20)
                                    .ServerOperation(true)
                                    .Events(events => events.Error("TelerikGridErrorHandler"))
                                    .Read(read => read.Action("GetAllTasksForUser", "TasksManagement"))
                                    .Group(g =>
                                    {
                                        // Rows arrive grouped by CurrentTaskState and, within each
                                        // group, sorted by DeadLine in ascending order. With a
                                        // page size of 20, 45 matching tasks fill three pages: 20,
                                        // 20 and 5.
                                        g.Add(c => c.CurrentTaskState);
                                    })
                                    .Sort(s => s.Add(t => t.DeadLine))
                                        )
                                        .Resizable(resize => resize.Columns(true))
                                        .Scrollable(s => s.Height("auto"))
                                        .Reorderable(reorder => reorder.Columns(true))
                                );
                        // Closes the span for the grid write; the literal that follows closes the
                        // tab's wrapping div.
                        EndContext();
                        BeginContext(10837, 24, true);
                        WriteLiteral("\r\n                </div>");
                        EndContext();
                        // Restores the writer pushed at the start of this tab's content.
                        PopWriter();
                    }));
                    // Second tab, not selected on load, listing the tasks the current user
                    // created.
                    tabstrip.Add().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "myDemandsLabel")).ContentHtmlAttributes(new { @class = "fullHeightTabstrip" }).Content(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                        PushWriter(__razor_template_writer);
                        BeginContext(11161, 73, true);
                        WriteLiteral("\r\n                    <div class=\"col-12\">\r\n                             ");
                        EndContext();
                        BeginContext(11236, 7623, false);
                        // Configured like the to-do grid, with the same columns, widths, paging,
                        // sorting, filtering, grouping and sort order. Only the name and the read
                        // action GetAllTasksCreatedByUser differ, so a change to one grid usually
                        // has to be repeated here and in the administration grid.
                        Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementGridViewModel>()
                                 .Name("MyDemandsGrid")
                                 .ColumnMenu(columnMenu =>
                                 {
                                     // Same translated Filter caption as the other grids' column
                                     // menus.
                                     columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                 })
                                    .Columns(columns =>
                                    {
                                        columns.Bound(p => p.NameLabel)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName"))
                                                .Width("18%");
                                        // Same picture-and-state template as the first grid; both
                                        // copies must be kept identical by hand.
                                        columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'><div class='d-flex' style='max-width:26px; position:relative;'><img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>#if(StateColor != null){#<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>#}#</div></div>").Width("3%");
                                        columns.Bound(p => p.MetadataInstanceLabel).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata"))
                                               .Width("12%");
                                        columns.Bound(p => p.CreationUser)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel"))
                                                .Width("9%");
                                        columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                        columns.Bound(p => p.RoleOrUserLabelAssignment)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment"))
                                                .Width("9%");
                                        // Same expired-deadline template as the first grid: bold
                                        // red when ExpiredTaskDeadLine is true, empty when
                                        // DeadLine is missing.
                                        columns.Bound(p => p.DeadLine)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel"))
                                                .ClientTemplate("# if (ExpiredTaskDeadLine == true) { #<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } else { #<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } #")
                                                .Width("7%");
                                        columns.Bound(p => p.CurrentTaskState)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel"))
                                                .Width("9%");
                                    })
                                  .Pageable(pageable => pageable.Refresh(true)
                                         .ButtonCount(10)
                                         .PageSizes(new int[] { 10, 20, 50, 100 })
                                 )
                                    .Sortable(sortable => sortable
                                             .AllowUnsort(true)
                                             .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                             .ShowIndexes(true)
                                            )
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
                                                                                                )))
                                    .Mobile()
                                    .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .PageSize(20)
                                    .ServerOperation(true)
                                    .Events(events => events.Error("TelerikGridErrorHandler"))
                                    .Read(read => read.Action("GetAllTasksCreatedByUser", "TasksManagement"))
                                    .Group(g =>
                                    {
                                        // Same default grouping by state as the first grid.
                                        g.Add(c => c.CurrentTaskState);
                                    })
                                    .Sort(s => s.Add(t => t.DeadLine))
                                        )
                                        .Resizable(resize => resize.Columns(true))
                                        .Scrollable(s => s.Height("auto"))
                                        .Reorderable(reorder => reorder.Columns(true))
                                );
                        EndContext();
                        BeginContext(18860, 29, true);
                        WriteLiteral("\r\n                    </div> ");
                        EndContext();
                        // Restores the page writer after the demands tab content.
                        PopWriter();
                    }));
                    // The administration tab, its delete dialog and its delete button are rendered
                    // only when the model grants task administration; otherwise the strip has two
                    // tabs.
                    if (Model.UserHasTasksAdministration)
                    {
                        // Third tab holding the delete button and the grid of all tasks; its
                        // content lambda writes through its own pushed writer like the other tabs.
                        tabstrip.Add().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "allTasksLabel")).ContentHtmlAttributes(new { @class = "fullHeightTabstrip" }).Content(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                            PushWriter(__razor_template_writer);
                            BeginContext(19247, 94, true);
                            WriteLiteral("\r\n                <div class=\"col-12\">\r\n\t\t                <div class=\"buttons-action pr-0 \">\r\n");
                            EndContext();

    // Builds the confirmation dialog model from translated title and message and a single confirm
    // action bound to the name confirmDeleteTask, the function defined in the closing script. The
    // constructor's remaining arguments are passed as they stand.
    var deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                    TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTaskMessageDialog"),
                    new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>()
                    {
                        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteTask")
                    }, "confirmDeleteDialog", true, 550, 300);

                            BeginContext(20301, 81, false);
                            // Renders the shared confirmation popin partial with this model,
                            // inside the administration tab only.
                            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                            EndContext();
                            BeginContext(20386, 57, true);
                            // The delete button wrapper starts with the disableBtn class; the
                            // grid's change handler passes this button to
                            // DisabledWrappedButtonGrid.
                            WriteLiteral("\t\t\t\t                <div class=\"wrapperBtnTop disableBtn\"");
                            EndContext();
                            // Builds the onclick attribute from three parts: the literal
                            // showDialog(', the dialog's PopInName and the closing '), so clicking
                            // opens the dialog named by the model. Only the middle part is
                            // non-literal and is written through the attribute encoder.
                            BeginWriteAttribute("onclick", " onclick=\"", 20443, "\"", 20495, 3);
                            WriteAttributeValue("", 20453, "showDialog('", 20453, 12, true);
                            WriteAttributeValue("", 20465, deleteDialogModel.PopInName, 20465, 28, false);
                            WriteAttributeValue("", 20493, "')", 20493, 2, true);
                            EndWriteAttribute();
                            BeginContext(20496, 134, true);
                            // The id DeleteTaskAdministration is the selector the closing script
                            // passes to DisabledWrappedButtonGrid, so the two must match.
                            WriteLiteral(" id=\"DeleteTaskAdministration\">\r\n\t\t\t\t\t                <div class=\"iconBtn-dark mr-0\">\r\n\t\t\t\t\t\t                <div class=\"tooltipText\">");
                            EndContext();
                            BeginContext(20631, 84, false);
                            // Tooltip text for the delete button, taken from the translation
                            // helper.
                            Write(Html.Translation("Generic.Labels", "deleteButton"));
                            EndContext();
                            BeginContext(20715, 134, true);
                            WriteLiteral("</div>\r\n\t\t\t\t\t\t                <span><i class=\"fas fa-trash-alt\"></i></span>\r\n\t\t\t\t\t                </div>\r\n\t\t\t\t                </div>\r\n");
                            EndContext();
                            BeginContext(20871, 124, true);
                            WriteLiteral("\t\t                </div>\r\n                </div>\r\n                        <div class=\"col-12\">\r\n                            ");
                            EndContext();
                            BeginContext(20997, 7523, false);
                            // The administration grid reads from GetAllTasksCombined and differs
                            // from the other two grids by a selection column, a hidden Id column
                            // and a change handler. The bound widths plus the 3 percent selection
                            // column total 70 percent, leaving 30 percent for the description.
                            Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementGridViewModel>()
                                .Name("AllTasksGrid")
                                .ColumnMenu(columnMenu =>
                                {
                                    columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                })
                                .Columns(columns =>
                                {
                                    // Checkbox column for choosing rows to delete; it is excluded
                                    // from the column menu so it cannot be hidden from there.
                                    columns.Select().Width("3%").IncludeInMenu(false);
                                    // Id is bound but hidden because the delete script reads each
                                    // selected row's Id from its data item.
                                    columns.Bound(p => p.Id).Hidden(true);
                                        columns.Bound(p => p.NameLabel).Width("18%").Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName"));
                                        columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'><div class='d-flex' style='max-width:26px; position:relative;'><img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>#if(StateColor != null){#<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>#}#</div></div>").Width("3%");
                                        columns.Bound(p => p.MetadataInstanceLabel).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata"))
                                               .Width("12%");
                                        columns.Bound(p => p.CreationUser)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel"))
                                                .Width("9%");
                                        columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                        columns.Bound(p => p.RoleOrUserLabelAssignment)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment"))
                                                .Width("9%");
                                        columns.Bound(p => p.DeadLine)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel"))
                                                .ClientTemplate("# if (ExpiredTaskDeadLine == true) { #<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } else { #<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } #")
                                                .Width("7%");
                                        columns.Bound(p => p.CurrentTaskState)
                                                .Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel"))
                                                .Width("9%");
                                    })
                                .Pageable(pageable => pageable.Refresh(true)
                                                .ButtonCount(10)
                                                .PageSizes(new int[] { 10, 20, 50, 100 })
                                        )
                                .Sortable(sortable => sortable
													.AllowUnsort(true)
													.SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
													.ShowIndexes(true)
													)
                                .Groupable()
										.Events(e => e.Change("onChangeAlTasksGrid"))
                                        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                                                                                                       .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                                                                                       .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                                                       .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                                                                       .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                                                       .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                                                                                       .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                                                       .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                                                                                       .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                                                                                       )))
										.Mobile()
                                        .DataSource(dataSource => dataSource
													.Ajax()
													.PageSize(20)
													.ServerOperation(true)
													.Events(events => events.Error("TelerikGridErrorHandler"))
													.Read(read => read.Action("GetAllTasksCombined", "TasksManagement"))
													.Group(g =>
													{
														// Same default grouping by state as the other grids,
														// with sorting by DeadLine applied next.
														g.Add(c => c.CurrentTaskState);
													})
													.Sort(s => s.Add(t => t.DeadLine))
                                        )
													.Resizable(resize => resize.Columns(true))
													.Scrollable(s => s.Height("auto"))
													.Reorderable(reorder => reorder.Columns(true))
									);
                            EndContext();
                            BeginContext(28521, 54, true);
                            WriteLiteral("\r\n                        </div>\r\n\r\n\t                 ");
                            EndContext();
                            // Restores the page writer after the administration tab content.
                            PopWriter();
                        }));
                    }
                }));
            // Closes the span for the whole tab strip write.
            EndContext();
            // Closing markup and the page script. Deleting collects the Id of each selected row of
            // AllTasksGrid into taskIds and posts it as JSON; on success it shows the
            // notification, clears the selection and re-reads the grid, and on error it only shows
            // the notification. On document ready the script sizes the content and tab strip and
            // repeats this on window resize. Clicking a tab whose aria-controls value ends in -3,
            // the third pane that exists only for administrators, switches to the height rule that
            // accounts for the action buttons.
            BeginContext(28643, 955, true);
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>    
       
<script>

    //WARNING : let script after body 
    //masked button delete if no items selected
    function onChangeAlTasksGrid()
    {
        DisabledWrappedButtonGrid($(""#AllTasksGrid""), $(""#DeleteTaskAdministration""));
    }


    function confirmDeleteTask() {
        var grid = $(""#AllTasksGrid"").data(""kendoGrid"");

        confirmDeleteSelectedTasks(grid)
    }

    function confirmDeleteSelectedTasks(grid) {

        var gridAllTasks = $(""#AllTasksGrid"").data(""kendoGrid""); // read the data in the grid
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { taskIds: items };

        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(29599, 89, false);
            // Inserts the URL of the DeleteTasksAdministration action in the Organization area
            // into the script's url string, so the post follows the application's routing instead
            // of a fixed path.
            Write(Url.Action("DeleteTasksAdministration", "TasksManagement", new{area = "Organization"}));
            EndContext();
            BeginContext(29688, 1559, true);
            // Finishes the ajax call and the ready handler; the tab test compares against
            // SoftwareTabStrip-3, so renaming the strip or reordering its tabs requires changing
            // this string.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function (result) {
                window.loadNotification(result);
                gridAllTasks.clearSelection(); // call delete selection the grid
                gridAllTasks.dataSource.read(); // call read to refresh the grid
            },
            error: function (result, status, error) {
                window.loadNotification(result);
            }
        });
    }

    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent('#taskManagementContainer', '#taskManagementContent');
                DefineTabstripWithGridHeight();
                DefineTabstripHeight();
            });
        DefineHeightContent('#taskManagementContainer', '#taskManagementContent');
        DefineTabstripWithGridHeight();
        DefineTabstripHeight();

        $('.k-item[role=""tab""]').click(function () {
            if (this.attributes['aria-controls'].value == ""SoftwareTabStrip-3"") {
                DefineTabstripWithGridAndActionBtnHeight();
                $(window)
                    .resize(function () {
                        DefineTabstripWithGridAndActionBtnHeight();
                    });
            } else {
                DefineTabstripWithGridHeight();
                $(window)
                    .resize(function () {
                        DefineTabstripWithGridHeight();
                    });
            }
        })
    });

</script>");
            // Closes the final literal span; nothing is written after the script.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected when the page is activated; supplies every label, grid title and filter
        /// operator caption on the page through GetLabel(group, key).
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Injected URL helper used to build the delete endpoint written into the script.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Injected HTML helper, typed on the page model, used for the page title, the Kendo
        /// widgets, the confirmation partial and the translated tooltip.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
