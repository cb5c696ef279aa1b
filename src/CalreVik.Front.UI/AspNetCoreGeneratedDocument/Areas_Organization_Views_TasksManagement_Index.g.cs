#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Organization_Views_TasksManagement_Index), "mvc.1.0.view", "/Areas/Organization/Views/TasksManagement/Index.cshtml")]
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
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.UI.Areas.Organization.Models.TasksManagement;
    using CalreVik.Front.UI.Models.Shared;
    using CalreVik.Front.UI.Models.Shared.Dialogs;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/TasksManagement/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_TasksManagement_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementViewModel>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");

            ViewBag.Title = Html.PageTitle("OrganizationTasksManagement");
            ViewBag.ActiveMenuPath = "Organization_Tasks";
            Layout = "_LayoutAuthenticated";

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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cc5dcc66295776a5a599972752925148e64c8efd89c24f05722e6cc4cf664be98146", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("TasksFeatureLabels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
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
        </div>

        <div>
            <div class=""col-12 px-0"" id=""taskManagementContent"">
                ");
            Write(Html.Kendo().TabStrip()
                        .Name("SoftwareTabStrip")
                        .Animation(animation =>
                        {
                            animation.Open(effect => effect.Fade(Kendo.Mvc.UI.FadeDirection.In));
                        })
                        .Items(tabstrip =>
                        {

                            tabstrip.Add()
                                    .Text(TranslationProvider.GetLabel("TasksFeatureLabels", "myTasksToDo"))
                                    .Selected(true)
                                    .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                                    .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async __razor_template_writer =>
                                    {
                                        PushWriter(__razor_template_writer);
                                        WriteLiteral("\r\n                <div class=\"col-12\">\r\n                             ");
                                        Write(Html.Kendo().Grid<TasksManagementGridViewModel>()
                                        .Name("MyTasksToDoGrid")
                                        .ColumnMenu(columnMenu =>
                                        {
                                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                        })
                                        .Columns(columns => {
                                               columns.Bound(p => p.NameLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName")).Width("18%");
                                               columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'>"
                                                    + "<div class='d-flex' style='max-width:26px; position:relative;'>"
                                                        + "<img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>"
                                                        + "#if(StateColor != null){#" + "<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>" + "#}#"
                                                    + "</div>"
                                                + "</div>").Width("3%");
                                               columns.Bound(p => p.MetadataInstanceLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata")).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Width("12%");
                                               columns.Bound(p => p.CreationUser).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel")).Width("9%");
                                               columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                               columns.Bound(p => p.RoleOrUserLabelAssignment).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment")).Width("9%");
                                               columns.Bound(p => p.DeadLine).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel")).ClientTemplate("# if (ExpiredTaskDeadLine == true) { #" +
                                                "<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                                "# } else { #" +
                                                "<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                                "# } #").Width("7%");
                                               columns.Bound(p => p.CurrentTaskState).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel")).Width("9%");

                                        })
                                        .Pageable(pageable => pageable
                                                .Refresh(true)
                                                .ButtonCount(10)
                                                .PageSizes(new[] { 10, 20, 50, 100 })
                                        )
                                        .Sortable(sortable => sortable
                                                .AllowUnsort(true)
                                                .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                                .ShowIndexes(true)
                                        )
                                        .Groupable()
                                        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                                        .Mobile()
                                        .DataSource(dataSource => dataSource
                                            .Ajax()
                                            .PageSize(20)
                                            .ServerOperation(true)
                                            .Events(events => events.Error("TelerikGridErrorHandler"))
                                            .Read(read => read.Action("GetAllTasksForUser", "TasksManagement", new { area = "Organization" }))
                                            .Group(g => g.Add(c => c.CurrentTaskState))
                                            .Sort(s => s.Add(t => t.DeadLine))
                                        )
                                        .Resizable(resize => resize
                                                .Columns(true)
                                        )
                                        .Scrollable(s => s
                                                .Height("auto")
                                        )
                                        .Reorderable(reorder => reorder
                                               .Columns(true)
                                        ));
                                        WriteLiteral("\r\n                </div>");
                                        PopWriter();
                                    }));

                            tabstrip.Add()
                                       .Text(TranslationProvider.GetLabel("TasksFeatureLabels", "myDemandsLabel"))
                                       .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                                       .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async __razor_template_writer =>
                                       {
                                        PushWriter(__razor_template_writer);
                                        WriteLiteral("\r\n                    <div class=\"col-12\">\r\n                             ");
                                        Write(Html.Kendo().Grid<TasksManagementGridViewModel>()
                                        .Name("MyDemandsGrid")
                                        .ColumnMenu(columnMenu =>
                                        {
                                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                        })
                                        .Columns(columns => {
                                               columns.Bound(p => p.NameLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName")).Width("18%");
                                               columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'>"
                                                    + "<div class='d-flex' style='max-width:26px; position:relative;'>"
                                                        + "<img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>"
                                                        + "#if(StateColor != null){#" + "<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>" + "#}#"
                                                    + "</div>"
                                                + "</div>").Width("3%");
                                               columns.Bound(p => p.MetadataInstanceLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata")).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Width("12%");
                                               columns.Bound(p => p.CreationUser).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel")).Width("9%");
                                               columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                               columns.Bound(p => p.RoleOrUserLabelAssignment).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment")).Width("9%");
                                               columns.Bound(p => p.DeadLine).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel")).ClientTemplate("# if (ExpiredTaskDeadLine == true) { #" +
                                                "<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                                "# } else { #" +
                                                "<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                                "# } #").Width("7%");
                                               columns.Bound(p => p.CurrentTaskState).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel")).Width("9%");

                                        })
                                        .Pageable(pageable => pageable
                                                .Refresh(true)
                                                .ButtonCount(10)
                                                .PageSizes(new[] { 10, 20, 50, 100 })
                                        )
                                        .Sortable(sortable => sortable
                                                .AllowUnsort(true)
                                                .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                                .ShowIndexes(true)
                                        )
                                        .Groupable()
                                        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                                        .Mobile()
                                        .DataSource(dataSource => dataSource
                                            .Ajax()
                                            .PageSize(20)
                                            .ServerOperation(true)
                                            .Events(events => events.Error("TelerikGridErrorHandler"))
                                            .Read(read => read.Action("GetAllTasksCreatedByUser", "TasksManagement", new { area = "Organization" }))
                                            .Group(g => g.Add(c => c.CurrentTaskState))
                                            .Sort(s => s.Add(t => t.DeadLine))
                                        )
                                        .Resizable(resize => resize
                                                .Columns(true)
                                        )
                                        .Scrollable(s => s
                                                .Height("auto")
                                        )
                                        .Reorderable(reorder => reorder
                                               .Columns(true)
                                        ));
                                        WriteLiteral("\r\n                    </div> ");
                                        PopWriter();
                                       }));

                            if (Model.UserHasTasksAdministration)
                            {
                                tabstrip.Add()
                                        .Text(TranslationProvider.GetLabel("TasksFeatureLabels", "allTasksLabel"))
                                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async __razor_template_writer =>
                                        {
                            PushWriter(__razor_template_writer);
                            WriteLiteral("\r\n                <div class=\"col-12\">\r\n\t\t                <div class=\"buttons-action pr-0 \">\r\n");
                              DialogViewModel deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                                                    TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTaskMessageDialog"),
                                                                                    new List<DialogActionViewModel>
                                                                                    {
                                                                                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteTask", false)
                                                                                    }, "confirmDeleteDialog");
                              Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
            WriteLiteral("\t\t\t\t                <div class=\"wrapperBtnTop disableBtn\"");
            BeginWriteAttribute("onclick", " onclick=\"", 20571, "\"", 20623, 3);
            WriteAttributeValue("", 20581, "showDialog(\'", 20581, 12, true);
            WriteAttributeValue("", 20593, deleteDialogModel.PopInName, 20593, 28, false);
            WriteAttributeValue("", 20621, "\')", 20621, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"DeleteTaskAdministration\">\r\n\t\t\t\t\t                <div class=\"iconBtn-dark mr-0\">\r\n\t\t\t\t\t\t                <div class=\"tooltipText\">");
                                                               Write(Html.Translation("Generic.Labels", "deleteButton"));
            WriteLiteral("</div>\r\n\t\t\t\t\t\t                <span><i class=\"fas fa-trash-alt\"></i></span>\r\n\t\t\t\t\t                </div>\r\n\t\t\t\t                </div>\r\n");
            WriteLiteral("\t\t                </div>\r\n                </div>\r\n                        <div class=\"col-12\">\r\n                            ");
                       Write(Html.Kendo().Grid<TasksManagementGridViewModel>()
                                        .Name("AllTasksGrid")
                                        .ColumnMenu(columnMenu =>
                                        {
                                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                                        })
                                        .Columns(columns => {
                                            columns.Select().Width("3%").IncludeInMenu(false);
                                            columns.Bound(p => p.Id).Hidden(true);
                                            columns.Bound(p => p.NameLabel).Width("18%").Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName"));
                                            columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType")).ClientTemplate("<div class='row d-flex justify-content-center'>"
                                                    + "<div class='d-flex' style='max-width:26px; position:relative;'>"
                                                        + "<img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>"
                                                        + "#if(StateColor != null){#" + "<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>" + "#}#"
                                                    + "</div>"
                                                + "</div>").Width("3%");
                                            columns.Bound(p => p.MetadataInstanceLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "singleMetadata")).ClientTemplate("<a href='#: MetadataRedirectUrl #'> #: MetadataInstanceLabel #</a>").Width("12%");
                                            columns.Bound(p => p.CreationUser).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel")).Width("9%");
                                            columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                                            columns.Bound(p => p.RoleOrUserLabelAssignment).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment")).Width("9%");
                                            columns.Bound(p => p.DeadLine).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel")).ClientTemplate("# if (ExpiredTaskDeadLine == true) { #" +
                                            "<span style='color: red; font-weight: bold;'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                            "# } else { #" +
                                            "<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span>" +
                                            "# } #").Width("7%");
                                            columns.Bound(p => p.CurrentTaskState).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel")).Width("9%");

                                        })
                                        .Pageable(pageable => pageable
                                                .Refresh(true)
                                                .ButtonCount(10)
                                                .PageSizes(new[] { 10, 20, 50, 100 })
                                        )
                                        .Sortable(sortable => sortable
                                                .AllowUnsort(true)
                                                .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                                                .ShowIndexes(true)
                                        )
                                        .Groupable()
                                        .Events(e => e.Change("onChangeAlTasksGrid"))
                                        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                                        .Mobile()
                                        .DataSource(dataSource => dataSource
                                            .Ajax()
                                            .PageSize(20)
                                            .ServerOperation(true)
                                            .Events(events => events.Error("TelerikGridErrorHandler"))
                                            .Read(read => read.Action("GetAllTasksCombined", "TasksManagement", new { area = "Organization" }))
                                            .Group(g => g.Add(c => c.CurrentTaskState))
                                            .Sort(s => s.Add(t => t.DeadLine))
                                        )
                                        .Resizable(resize => resize
                                                .Columns(true)
                                        )
                                        .Scrollable(s => s
                                                .Height("auto")
                                        )
                                        .Reorderable(reorder => reorder
                                               .Columns(true)
                                        ));
            WriteLiteral("\r\n                        </div>\r\n\r\n\t                 ");
                            PopWriter();
                                        }));
                            }
                        }));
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
             Write(Url.Action("DeleteTasksAdministration", "TasksManagement", new { area="Organization"}));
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
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementViewModel> Html { get; private set; }
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "tasksLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
