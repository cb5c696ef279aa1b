#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection_ConnectivityConnectionList), "mvc.1.0.view", "/Areas/Import/Views/Connection/ConnectivityConnectionList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.UI.Areas.Import.Models.Connection;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/ConnectivityConnectionList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection_ConnectivityConnectionList
        : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionListViewModel>
    {
        private static readonly TagHelperAttribute ItemKeyAttribute = new TagHelperAttribute("itemKey", "headerPage", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute CreateButtonIdAttribute = new TagHelperAttribute("id", new HtmlString("create-btn"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute CreateActionAttribute = new TagHelperAttribute("asp-action", "CreateConnectivityConnection", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute CreateButtonClassAttribute = new TagHelperAttribute("class", new HtmlString("wrapperBtnTop"), HtmlAttributeValueStyle.DoubleQuotes);

        private readonly TagHelperRunner tagHelperRunner = new TagHelperRunner();
        private TagHelperExecutionContext tagHelperExecutionContext;
        private string tagHelperStringValueBuffer;
        private TagHelperScopeManager scopeManager;
        private MenuPictureTagHelper menuPictureTagHelper;
        private TranslationTagHelper translationTagHelper;
        private AnchorTagHelper anchorTagHelper;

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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionListViewModel> Html { get; private set; }

        private TagHelperScopeManager ScopeManager
        {
            get
            {
                if (scopeManager == null)
                {
                    scopeManager = new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return scopeManager;
            }
        }

        private async Task WriteTagHelperOutputAsync()
        {
            await tagHelperRunner.RunAsync(tagHelperExecutionContext);
            if (!tagHelperExecutionContext.Output.IsContentModified)
            {
                await tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(tagHelperExecutionContext.Output);
            tagHelperExecutionContext = ScopeManager.End();
        }

        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            ViewBag.Title = Html.PageTitle("ScheduleImport");
            ViewBag.ActiveMenuPath = "Import_Connection";
            Layout = "_LayoutAuthenticated";
            WriteLiteral("\r\n\r\n");
            Write(await Html.PartialAsync("~/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContainerPopIn.cshtml"));
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n\r\n    <div id=\"container\" class=\"col-11 px-0 page-content-container\">\r\n\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"page-header-content\" class=\"w-100 my-auto\">\r\n            </div>\r\n            <div class=\"col-12 px-0 d-flex flex-row\">\r\n                <div class=\"col-6 pl-0 d-flex align-items-center\">\r\n                    <h1 class=\"d-flex align-items-center\">\r\n                        ");

            tagHelperExecutionContext = ScopeManager.Begin("MenuPicture", TagMode.SelfClosing, "4662b617df8f3d9b6ab7f857f0e5725d3426aa98a10cc933c8658199241641a98390", async () => { });
            menuPictureTagHelper = CreateTagHelper<MenuPictureTagHelper>();
            tagHelperExecutionContext.Add(menuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Import_Connection");
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            menuPictureTagHelper.MenuInternalName = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("Menu", menuPictureTagHelper.MenuInternalName, HtmlAttributeValueStyle.DoubleQuotes);
            await WriteTagHelperOutputAsync();

            WriteLiteral("\r\n                        ");

            tagHelperExecutionContext = ScopeManager.Begin("Translation", TagMode.StartTagAndEndTag, "4662b617df8f3d9b6ab7f857f0e5725d3426aa98a10cc933c8658199241641a910143", async () => { });
            translationTagHelper = CreateTagHelper<TranslationTagHelper>();
            tagHelperExecutionContext.Add(translationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIImportConnection");
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            translationTagHelper.GroupKey = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("groupKey", translationTagHelper.GroupKey, HtmlAttributeValueStyle.DoubleQuotes);
            translationTagHelper.ItemKey = (string)ItemKeyAttribute.Value;
            tagHelperExecutionContext.AddTagHelperAttribute(ItemKeyAttribute);
            await WriteTagHelperOutputAsync();

            WriteLiteral("\r\n                    </h1>\r\n                </div>\r\n                <div class=\"col-6 pr-0\">\r\n                    <!-- #region Button Add and Delete  -->\r\n                    <div class=\"buttons-action pr-0\">\r\n                        ");

            tagHelperExecutionContext = ScopeManager.Begin("a", TagMode.StartTagAndEndTag, "4662b617df8f3d9b6ab7f857f0e5725d3426aa98a10cc933c8658199241641a912348", async () =>
            {
                WriteLiteral("\r\n                            <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
                Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "addButton")));
                WriteLiteral("\">\r\n                                <span class=\"d-flex align-items-center justify-content-center\">\r\n                                    <i class=\"far fa-plus-circle\"></i>\r\n                                </span>\r\n                            </div>\r\n                        ");
            });
            anchorTagHelper = CreateTagHelper<AnchorTagHelper>();
            tagHelperExecutionContext.Add(anchorTagHelper);
            tagHelperExecutionContext.AddHtmlAttribute(CreateButtonIdAttribute);
            anchorTagHelper.Action = (string)CreateActionAttribute.Value;
            tagHelperExecutionContext.AddTagHelperAttribute(CreateActionAttribute);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Import");
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            anchorTagHelper.Area = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("asp-area", anchorTagHelper.Area, HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral("ConnectivityConnection");
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            anchorTagHelper.Controller = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("asp-controller", anchorTagHelper.Controller, HtmlAttributeValueStyle.DoubleQuotes);
            tagHelperExecutionContext.AddHtmlAttribute(CreateButtonClassAttribute);
            await WriteTagHelperOutputAsync();

            WriteLiteral("\r\n\r\n                        ");
            Write(await Component.InvokeAsync("PopIn", new { headerDialog = TranslationProvider.GetLabel("UIImportConnection", "headerConfirmDeleteConnection"), messageDialog = TranslationProvider.GetLabel("UIImportConnection", "contentConfirmDeleteConnection"), actionText = TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), popInName = "confirmDeleteConnectionGrid", actionCallJs = "confirmDeleteConnection" }));
            WriteLiteral("\r\n\r\n                        <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog( 'confirmDeleteConnectionGrid')\" id=\"delete-connection\">\r\n                            <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "deleteButton")));
            WriteLiteral("\">\r\n                                <span class=\"d-flex align-items-center justify-content-center\">\r\n                                    <i class=\"far fa-trash-alt\"></i>\r\n                                </span>\r\n                            </div>\r\n                        </div>\r\n\r\n                        <div class=\"wrapperBtnTop disableBtn\" onclick=\"onClickTestConnection()\" id=\"test-connection\">\r\n                            <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
            Write(Html.Raw(TranslationProvider.GetLabel("UIImportConnection", "testButton")));
            WriteLiteral("\">\r\n                                <span class=\"d-flex align-items-center justify-content-center\">\r\n                                    <i class=\"far fa-network-wired\"></i>\r\n                                </span>\r\n                            </div>\r\n                        </div>\r\n\r\n\r\n                    </div>\r\n                    <!-- #endregion Button Add, Delete and order -->\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"connection-container\" class=\"col-12 gridContainer border-distinct-item flex-fill\" style=\"overflow:hidden\">\r\n\r\n            <div id=\"connection-grid-content\" class=\"row mx-0\" style=\"overflow-y: auto\">\r\n                <div class=\"col-12 p-0\">\r\n\r\n                    <div>\r\n                        ");
            Write(Html.Kendo().Grid<ConnectivityConnectionGridViewModel>()
                .Name("connection-grid")
                .Scrollable(s => s.Height("auto"))
                .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(
                      message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))
                    );
                })
                .Columns(columns =>
                {
                    columns.Select().Width(42).IncludeInMenu(false);
                    columns.Template($"<a class='decoration-none fas fa-edit' href='{Url.Action("ConnectivityConnectionAction", "ConnectivityConnection", new { area = "Import", id = "#=Id#" })}'></a>")
                    .Title(" ")
                    .Width(45);
                    columns.Bound<string>(p => p.Name).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridName"));
                    columns.Bound<string>(p => p.Description).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridDescription"));
                    columns.Bound<string>(p => p.Technology).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridTechnology"));
                    columns.Bound<string>(p => p.Domains).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridDomains"));
                    columns.Bound<string>(p => p.Agent).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridAgent"));
                    columns.Bound<int>(p => p.CountSchedule).Title(TranslationProvider.GetLabel("UIImportConnection", "headerTitleGridCount"));
                })
                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 }).Responsive(false))
                .Events(e => e.Change("changeGrid").ColumnMenuInit("removeColumnMenuOption"))
                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn))
                .Filterable(f => f.Extra(true)
                .Operators(o => o.ForString(s => s.Clear()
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
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .PageSize(20)
                    .ServerOperation(true)
                    .Events(events => events.Error("TelerikGridErrorHandler"))
                    .Read(read => read.Action("GetAllConnectionForUser", "ConnectivityConnection", new { area = "Import" }))
                )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
            );
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n<script>\r\n\r\n    $(document).ready(function () {\r\n        $(window)\r\n            .resize(function () {\r\n                defineHeightForGridScrollable();\r\n            });\r\n        defineHeightForGridScrollable();\r\n    })\r\n    /*Delete connection*/\r\n\r\n    function confirmDeleteConnection() {\r\n        showSpinner();\r\n        var items = getSelectedConnection();\r\n        var parameters = { listConnectionIds: items };\r\n\r\n        $.ajax({\r\n            url: '");
            Write(Url.Action("CheckConnectionUsage", "ConnectivityConnection", new { area = "Import" }));
            WriteLiteral("',\r\n            type: 'POST',\r\n            data: parameters,\r\n            success: function (data, status, jqXHR) {\r\n                if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html\r\n                    var window = $('#connection-used').data(\"kendoWindow\");\r\n                    window.content(data);\r\n                    window.open();\r\n                }\r\n                else {\r\n                    deleteConnections(parameters);\r\n                }\r\n            },\r\n            error: function (e) {\r\n                console.log(e);\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            }\r\n\r\n        });\r\n    }\r\n\r\n    function deleteConnections() {\r\n        var items = getSelectedConnection();\r\n        var request = { listConnectionIds: items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
            Write(Url.Action("DeleteSelectedConnection", "ConnectivityConnection", new { area = "Import" }));
            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            success: function (result) {\r\n                loadNotification(result);\r\n                refreshGrid();\r\n            },\r\n            error: function (result, status, error) {\r\n                loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n\r\n    function refreshGrid() {\r\n\r\n        var grid = $(\"#connection-grid\").data(\"kendoGrid\");\r\n        grid.clearSelection();\r\n        grid.dataSource.read();\r\n    }\r\n\r\n    function getSelectedConnection() {\r\n        var grid = $(\"#connection-grid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++) {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            items.push(item.Id);\r\n        }\r\n        return items;\r\n    }\r\n\r\n    function onClickTestConnection() {\r\n\r\n        var items = getSelectedConnection();\r\n\r\n        var request = { selectedItems: items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
            Write(Url.Action("TestConnection", "ConnectivityConnection", new { area = "Import" }));
            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            beforeSend: function () {\r\n                showSpinner();\r\n            },\r\n            success: function (result) {\r\n                loadNotification(result.Notifications);\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            }\r\n        });\r\n    }\r\n\r\n\r\n\r\n    //masked button delete if no items selected\r\n    function changeGrid() {\r\n        DisabledWrappedButtonGrid($(\"#connection-grid\"), $(\"#delete-connection\"));\r\n        DisabledWrappedButtonGrid($(\"#connection-grid\"), $(\"#test-connection\"));\r\n    }\r\n</script>\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
