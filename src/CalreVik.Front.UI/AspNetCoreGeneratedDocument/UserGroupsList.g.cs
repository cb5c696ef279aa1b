#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 2 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.BLL.Core.Tools.Enumerators;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
using CalreVik.Front.UI.Models.Shared;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroups/UserGroupsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserGroups_UserGroupsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserGroupCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "UserGroups", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
#pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 9 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
  
    ViewBag.Title = Html.PageTitle("SecurityUsersGroupsList");
    Layout = nameof(PageLayoutEnum._LayoutAuthenticated);

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"userGroup\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center my-auto\">\r\n                        <h1><i class=\"fas fa-users\"></i>");
#nullable restore
#line 21 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                                                  Write(Html.Translation("Generic.Labels", "userGroups"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "87780f63aa580b9df9faedf7240f1dc75ffff9169d9f9f3a4b057874f9b612677881", async() => {
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 26 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 24 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                                                                        WriteLiteral("Administration");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 29 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                            
                                DialogViewModel deleteDialogModel = new DialogViewModel(
                                       TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "headerDeleteDialogMultiple"),
                                           TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "labelDeleteDialogMultiple"),
                                           new List<DialogActionViewModel> {
                                               new DialogActionViewModel(
                                                   TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                                                   "ConfirmDeleteUserGroups",false)},
                                           "confirmDeleteDialog", true, 550, 300);
                            

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 39 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            BeginWriteAttribute("onclick", " onclick=\"", 2794, "\"", 2847, 4);
            WriteAttributeValue("", 2804, "showDialog(", 2804, 11, true);
            WriteAttributeValue(" ", 2815, "'", 2816, 2, true);
#nullable restore
#line 42 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
WriteAttributeValue("", 2817, deleteDialogModel.PopInName, 2817, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2845, "')", 2845, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 44 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                                   Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"userGroupContent\" class=\"gridContainer\">\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
#line 55 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
           Write(Html.Kendo().Grid<UserGroupsGridViewModel>()
                    .Name("UserGroupsGrid")
                    .ColumnMenu(columnMenu => 
                        columnMenu.Messages(message => 
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        columns.Select().Width(42);
                        columns.Template("<a + class='fa fa-eye' + href='" + Url.Action("DetailUserGroup", "UserGroups", new { area = "Administration", Id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                        columns.Bound(p => p.InternalName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                        columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                        columns.Bound(p => p.IsActiveDirectoryGroup).Title("AD").Filterable(true).Width(50).ClientTemplate("#if(IsActiveDirectoryGroup == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                    })
                    .Pageable(pageable =>
                    {
                        pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 });
                    })
                    .Sortable(sortable =>
                    {
                        sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
                    })
                    .Groupable()
                    .Scrollable(s =>
                    {
                        s.Height("auto");
                    })
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s
                        .Clear()
                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                ))).Mobile()
                .Events(c =>
                {
                    c.Change("ChangeGrid");
                })
                .DataSource(dataSource => 
                    dataSource.Ajax()
                        .PageSize(20)
                        .Events(events =>
                        {
                            events.Error("TelerikGridErrorHandler");
                            events.RequestEnd("RequestEndHandler");
                        })
                        .Read(read => read.Action("GetAllUserGroups", "UserGroups", new { area = "Administration" })
                    ))
                .Resizable(resize =>
                {
                    resize.Columns(true);
                })
                .Reorderable(reorder =>
                {
                    reorder.Columns(true);
                })
                    );

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </div>
        </div>

    </div>
</div>
<script type=""text/javascript"">

");
            WriteLiteral("\r\n    //WARNING : let script after body \r\n    $(document).ready(function () {\r\n        $(window)\r\n            .resize(function () {\r\n                DefineHeightContent(\"#userGroup\", \"#userGroupContent\");\r\n                DefineTabstripWithGridHeight();\r\n            });\r\n        DefineHeightContent(\"#userGroup\", \"#userGroupContent\");\r\n        DefineTabstripWithGridHeight();\r\n\r\n        $(\'#userGroupContent\').scroll(scrollEventAction);\r\n\r\n    });\r\n    //masked button delete if no items selected\r\n    function ChangeGrid()\r\n    {\r\n        DisabledWrappedButtonGrid($(\"#UserGroupsGrid\"), $(\"#Delete\"));\r\n    }\r\n\r\n    function RequestEndHandler(arg)\r\n    {\r\n        if (arg.hasOwnProperty(\'response\') && arg.response.hasOwnProperty(\'Total\'))\r\n        {\r\n            $(\'#NumberOfUserGroups\').html(arg.response.Total);\r\n        }\r\n    }\r\n    function ConfirmDeleteUserGroups()\r\n    {\r\n        var grid = $(\"#UserGroupsGrid\").data(\"kendoGrid\");\r\n        var sele" +
                "ctedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++)\r\n        {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            items.push(item.Id);\r\n        }\r\n\r\n        var request = { selectedItems: items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
#nullable restore
#line 129 "D:\RepositoryProject\CalreVik.Net\Web\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
            Write(Url.Action("UserGroupsDelete", "UserGroups", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            success: function(result)\r\n            {\r\n                console.log(\"success\");\r\n                loadNotification(result);\r\n                grid.clearSelection(); // call delete selection the grid\r\n                grid.dataSource.read(); // call read to refresh the grid\r\n            },\r\n            error: function(result, status, error)\r\n            {\r\n                loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
