#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #nullable restore
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.Models;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    #nullable disable
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/TasksManagement/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_TasksManagement_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.TasksManagement.TasksManagementViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "tasksLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            
            #nullable restore

             ViewBag.Title = Html.PageTitle("OrganizationTasksManagement");
            
            #line default
            #line hidden
            #nullable disable

            
            #nullable restore

             ViewBag.ActiveMenuPath = "Organization_Tasks";
            
            #line default
            #line hidden
            #nullable disable

            
            #nullable restore

              Layout = "_LayoutAuthenticated";
            
            #line default
            #line hidden
            #nullable disable

            WriteLiteral(@"
<div class=""row d-flex justify-content-center h-100"">
    <div id=""taskManagementContainer"" class=""col-11 px-0 page-content-container"">
        <div id=""page-header"" class=""page-detail page-content-row"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <h1 class=""d-flex align-items-center"">
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "31a70969a10a4369a5b5ba3bcefe4af4f5d0fc175c4a1136866cc0ae407c78407135", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Organization_Tasks");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "31a70969a10a4369a5b5ba3bcefe4af4f5d0fc175c4a1136866cc0ae407c78408875", async() => {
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

        <div id=""tasks-management-container"" class=""col-12 gridContainer border-distinct-item flex-fill"">
            <div class=""col-12 px-0 "">
                ");
            Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_MetadataTypePictureTemplate.cshtml"));
            WriteLiteral("\r\n                ");
            Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_UserPictureTemplate.cshtml"));
            WriteLiteral("\r\n                ");
            Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_TaskStatePictureTemplate.cshtml"));
            WriteLiteral("\r\n");
            
            #nullable restore

             var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                                TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTaskMessageDialog"), 
                                                                new List<DialogActionViewModel>{ new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteSelectedTasks")}, 
                                                                "confirmDeleteDialog");

            
            #line default
            #line hidden
            #nullable disable

            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
            WriteLiteral("\r\n                ");
            Write(Html.Kendo().Grid<TaskGridItemViewModel>().Name("all-tasks-grid")
                        .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                        .Columns(columns =>
                        {
                            if (Model.UserHasTasksAdministration)
                            {
                                columns.Select().Width(42).Resizable(false);
                            }
                            columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "metadataType")).ClientTemplateId("metadata-type-picture-grid-template").Width(70).HtmlAttributes(new { @class = "grid-cell-icon" }, allCells: true);
                            columns.Bound(p => p.MetadataInstanceLabel).ClientTemplate("<a href=\"#:MetadataRedirectUrl#\"> #:MetadataInstanceLabel#</a>").Title(TranslationProvider.GetLabel("Generic.Labels", "sourceMetadata")).Width(225);
                            columns.Bound(p => p.CreateUser.UserFullName).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "creatorLabel")).ClientTemplate("#= getUserPicture(data.CreateUser) #").HtmlAttributes(new { @class = "grid-cell-user-picture" }, allCells: true).Width(90);
                            columns.Bound(p => p.NameLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskName")).Width(250);
                            columns.Bound(p => p.DescriptionLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "taskDescription"));
                            columns.Bound(t => t.DomainLabel).Visible(!Model.OnlyOneDomainAccess).Title(TranslationProvider.GetLabel("Generic.Labels", "domain")).Width(260);
                            columns.Bound(p => p.RoleOrUserLabelAssignment).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "userOrRoleAssignment")).Width(150);
                            columns.Bound(p => p.DeadLine).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "deadLineLabel")).ClientTemplate("# if (ExpiredTaskDeadLine == true) { #<span class='expired-date'>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } else { #<span>#= DeadLine ? kendo.format('{0:d}', kendo.parseDate(DeadLine)) : '' #</span># } #").Width(125);
                            columns.Bound(p => p.TaskStateLabel).Title(TranslationProvider.GetLabel("TasksFeatureLabels", "stateLabel")).ClientTemplateId("task-state-picture-grid-template").Width(60);
                        }).Pageable(pageable => pageable
                            .Refresh(true)
                            .ButtonCount(10)
                            .PageSizes(new[] {10,20, 50, 100})
                            .Responsive(false))
                        .Sortable(sortable => sortable
                            .AllowUnsort(true)
                            .SortMode(GridSortMode.SingleColumn)
                            .ShowIndexes(true))
                        .Groupable( g => g.Messages( m => m.Empty( TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))) )
                        .Events(e => e.Change("onChange").ColumnMenuInit("removeColumnMenuOption").Group("disableGridGrouping").DataBound("enableGridGrouping"))
                        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))))
                        )
                        .Mobile()
                        .ToolBar(toolbar =>{
                            toolbar.Search().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "searchInTasksLabel"));
                            if(Model.UserHasTasksAdministration)
                            {
                                toolbar.Custom()
                                    .HtmlAttributes(new { id="delete-tasks-btn", @class = "custom-toolbar-btn custom-btn-disabled", title=TranslationProvider.GetLabel("TasksFeatureLabels", "labelTooltipDelete") , onclick="showDialog('" + deleteDialogModel.PopInName + "')"})
                                    .ClientTemplate("<div class='custom-btn kendo-button-tooltip' data-tooltip=\"" + TranslationProvider.GetLabel("Generic.Labels", "deleteButton") + "\"> <span><i class='fa-regular fa-trash-alt'></i></span></div>");
                            }
                        })
                        .HtmlAttributes(new { @class = "toolbar-transparent" })
                        .DataSource(dataSource => dataSource.Ajax()
                            .PageSize(20)
                            .ServerOperation(true)
                            .Events(events => events.Error("TelerikGridErrorHandler"))
                            .Read(read => read.Action("GetAllTasksCombined", "TasksManagement", new {area = "Organization"}))
                            .Group(g => g.Add(c => c.TaskStateLabel))
                            .Sort(s => s.Add(t => t.DeadLine))
                        )
                        .Resizable(resize => resize.Columns(true))
                        .Scrollable(s => s.Height("auto"))
                        .Reorderable(reorder => reorder.Columns(true))
            );
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>

<script>

    function onChange(e){
        var grid = $(""#all-tasks-grid"").data(""kendoGrid"");
        $('#delete-tasks-btn').toggleClass(""custom-btn-disabled"", grid.select().length == 0);
    }

    function confirmDeleteSelectedTasks() {

        var grid = $(""#all-tasks-grid"").data(""kendoGrid""); // read the data in the grid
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
            
            #nullable restore
            Write(Url.Action("DeleteTasksAdministration", "TasksManagement", new {area = "Organization"}));
            
            #line default
            #line hidden
            #nullable disable

            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            success: function (result) {\r\n                window.loadNotification(result);\r\n                grid.clearSelection(); // call delete selection the grid\r\n                grid.dataSource.read(); // call read to refresh the grid\r\n            },\r\n            error: function (result, status, error) {\r\n                window.loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n\r\n    $(document).ready(function () {\r\n        $(window)\r\n            .resize(function () {\r\n                defineHeightForGridScrollable();\r\n            });\r\n        defineHeightForGridScrollable();\r\n        \r\n        preparePictureTooltips(\"#tasks-management-container\");\r\n        prepareButtonTooltips(\"#tasks-management-container\");\r\n    });\r\n\r\n</script>");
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
    }
}
#pragma warning restore 1591
