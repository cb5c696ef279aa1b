#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.Areas_Organization_Views_UserComments_UserCommentsList), @"mvc.1.0.view", @"/Areas/Organization/Views/UserComments/UserCommentsList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line default
    using global::Kendo.Mvc;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Fluent;
    using global::CalreVik.BLL.Core.Entities.Globalization;
    using global::CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    using global::CalreVik.Front.BLL.MVC.Models;
    using global::CalreVik.Front.BLL.MVC.TagHelpers;
    using global::CalreVik.Front.UI.Areas.Organization.Models.UserComments;
    using global::CalreVik.Front.UI.Models.Shared.Dialogs;
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/UserComments/UserCommentsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_UserComments_UserCommentsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        #pragma warning disable 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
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
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,2)-(32,27) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"

    ViewBag.Title = Html.PageTitle("OrganizationCommentsList");

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (34,2)-(34,57) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(await Html.PartialAsync("Popins/_SummaryPopin"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\r\n    function onDataBoundUserCommentsGrid() {\r\n        $(\"#UserCommentsGrid .fa-comments\").on(\"click\", showHistorySummary);\r\n        $(\"#UserCommentsGrid .userCommentEdit \").on(\"click\", editUserComments);\r\n        $(\"#UserCommentsGrid .answerComment\").on(\"click\", answerComments);\r\n        enableGridGrouping()\r\n    }\r\n\r\n    function answerComments(e) {\r\n\r\n        // We get the Id of the domain group displayed on the cell\r\n        var grid = $(\"#UserCommentsGrid\").data(\"kendoGrid\");\r\n        var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n        var userCommentId = model.Id;\r\n        var url = \'");
#nullable restore
#line (55,20)-(55,73) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(Url.Action("AnswerComments", "UserComments", new { area = "Organization" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\' + \"?userCommentId=\" + userCommentId;\r\n        var title = \'");
#nullable restore
#line (56,21)-(58,77) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "comment"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        // We load the content of the popin\r\n        openSummaryPopin(url, title, \"70%\", \"65%\");\r\n    }\r\n\r\n    function editUserComments(e) {\r\n        var grid = $(\"#UserCommentsGrid\").data(\"kendoGrid\");\r\n        var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n        var userCommentId = model.Id;\r\n        var url = \'");
#nullable restore
#line (67,20)-(67,84) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(Url.Action("UserCommentEditInPopin", "UserComments", new { area = "Organization" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\' + \"?userCommentId=\" + userCommentId;\r\n        // We load the content of the popin\r\n        openSummaryPopin(url, \"\", \"60%\", \"60%\");\r\n    }\r\n\r\n    function showHistorySummary(e) {\r\n        // We get the Id of the domain group displayed on the cell\r\n        var grid = $(\"#UserCommentsGrid\").data(\"kendoGrid\");\r\n        var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n        var userCommentId = model.Id;\r\n        var url = \'");
#nullable restore
#line (77,20)-(77,81) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(Url.Action("UserCommentsHistory", "UserComments", new { area = "Organization" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\' + \"?userCommentId=\" + userCommentId;\r\n        var title = \'");
#nullable restore
#line (78,21)-(80,64) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(TranslationProvider.GetLabel("Generic.Labels", "Historical"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        // We load the content of the popin\r\n        openSummaryPopin(url, title, \"60%\", \"60%\");\r\n    }\r\n\r\n    function ConfirmDeleteUserComments() {\r\n        var grid = $(\"#UserCommentsGrid\").data(\"kendoGrid\");\r\n\r\n        var selectedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++) {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            items.push(item.Id);\r\n        }\r\n\r\n        var request = { userCommentsId: items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
#nullable restore
#line (99,16)-(99,77) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(Url.Action("UserCommentsDeletion", "UserComments", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            success: function (result) {\r\n                loadNotification(result);\r\n                grid.clearSelection(); // call delete selection the grid\r\n                grid.dataSource.read(); // call read to refresh the grid\r\n            },\r\n            error: function (result, status, error) {\r\n                loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n\r\n    function ChangeGrid() {\r\n        DisabledWrappedButtonGrid($(\"#UserCommentsGrid\"), $(\"#Delete\"));\r\n        DisabledWrappedButtonGrid($(\"#UserCommentsGrid\"), $(\"#Validation\"));\r\n    }\r\n\r\n</script>\r\n\r\n<style>\r\n\r\n    .buttons-action > div:last-child > div {\r\n        margin-right: 0 !important;\r\n    }\r\n</style>\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"commentContainer\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n\r\n                <div class=\"col-12 d-flex flex-row px-0\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "30a45e4c48930d7716d50c4b45a6b525ce7f99f9f8b634ddaab6e34ac349a95512229", async() => {
            }
            );
            this.__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Organization_UserComments");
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
            WriteLiteral("\r\n                            ");
#nullable restore
#line (135,29)-(135,103) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
Write(Html.Translation("UI.Organization.UserCommentsManagements", "headerPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n");
#nullable restore
#line (140,29)-(144,29) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
            var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerDeleteDialog")
                                                              , TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "labelDeleteDialog")
                                                              , new System.Collections.Generic.List<DialogActionViewModel> { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUserComments", false) }
                                                              , "confirmDeleteDialog", true);

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line (145,29)-(145,125) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            BeginWriteAttribute("onclick", " onclick=\"", 6082, "\"", 6134, 3);
            WriteAttributeValue("", 6092, "showDialog(\'", 6092, 12, true);
            WriteAttributeValue("", 6104, 
#nullable restore
#line (147,120)-(147,148) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                     deleteDialogModel.PopInName

#line default
#line hidden
#nullable disable
            , 6104, 28, false);
            WriteAttributeValue("", 6132, "\')", 6132, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line (148,101)-(148,167) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                                                                                                     Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "deleteButton")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-trash-alt\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"col-12 gridContainer border-distinct-item flex-fill\" id=\"commentContent\">\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
#line (165,17)-(165,113) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_UserPictureTemplate.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                ");
#nullable restore
#line (166,17)-(233,18) "D:\web-based_system_for_organizing_and_analyzing_bibliographic_health_information_in_pulmonary_hypertension\MetaAnaylisis\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                Write(Html.Kendo().Grid<UserCommentsGridViewModel>()
                                .Name("UserCommentsGrid")
                                .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                                .Columns(columns =>
                                {
                                    columns.Select().Width(42);
                                    columns.Template("#if(AllowEdition){#<div class='d-flex flex-row justify-content-center userCommentEdit' style='width: 20px !important;'><i class='decoration-none fas fa-edit'></i></div>#}#").Title(" ").Width(42);
                                    columns.Bound(c => c.Content).Encoded(false).Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUserComment")).Width(500);
                                    columns.Bound(c => c.CreateUser.UserFullName).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUser")).ClientTemplate("#= getUserPicture(data.CreateUser) #").HtmlAttributes(new { @class = "grid-cell-user-picture" }, true).Filterable(true).Width(80);
                                    columns.Bound(c => c.CreationInformation.LastActionDateTime).ClientTemplate("#=CreationInformation.LastActionDateTimeFormatted#").Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridPublish"));
                                    columns.Bound(c => c.UpdateInformation.LastActionDateTime).ClientTemplate("#=UpdateInformation.LastActionDateTimeFormatted#").Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUpdate"));
                                    columns.Bound(c => c.MetadataType).Filterable(true).Title(TranslationProvider.GetLabel("Generic.Labels", "metadataType"));
                                    columns.Bound(c => c.MainLabelMetadataInstance).Title(TranslationProvider.GetLabel("Generic.Labels", "headerMetadataMainLabel")).ClientTemplate("<div class='d-flex flex-row justify-content-center'><a href='" + Url.Action("MetadataInstanceAction", "Metadata", new { id = "#=MetadataInstanceId #", Area = "AdvancedModule" }) + "' target='_blank'>#:MainLabelMetadataInstance#<a /></div>");
                                    columns.Template("<div class='d-flex flex-row justify-content-center historyComment'><i class='far fa-comments'></i></div>").Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridHistorical")).Width(50);
                                    columns.Template("#if(data.ParentId == null){#<div class='d-flex flex-row justify-content-center answerComment'><i class='far fa-comment'></i></div>#}#").Title(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "comment"));
                                })
                                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 })
                                    .Responsive(false))
                                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                                .Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))))
                                .Filterable(f => f.Extra(true)
                                                  .Operators(o => o.ForString(s =>
                                                                        s.Clear()
                                                                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                                                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                                                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                                                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                                .Mobile()
                                .PersistSelection(true)
                                .Events(c => c.Change("ChangeGrid").ColumnMenuInit("removeColumnMenuOption").Group("disableGridGrouping")
                                                .DataBound("onDataBoundUserCommentsGrid").Sort("disableFilterOnGroupedColumn")
                                                .ColumnMenuOpen("disableColumnFilterMenuOnGroupedColumn"))
                                .DataSource(dataSource => dataSource.Ajax().PageSize(20)
                                    .Events(events => events.Error("TelerikGridErrorHandler"))
                                    .Read(read => read.Action("GetComments", "UserComments", new { area = "Organization" }))
                                    .Group(g => g.Add(c => c.MetadataType))
                                    .Group(g => g.Add(c => c.MainLabelMetadataInstance))
                                    .Sort(s => s.Add(c => c.CreationInformation.LastActionDateTime)))
                                .Resizable(resize => resize.Columns(true)).Reorderable(reorder => reorder.Columns(true))
                                .Scrollable(s => s.Height("auto")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n</div>\r\n<script>\r\n\r\n    //WARNING : let script after body\r\n    $(document).ready(function () {\r\n        $(window)\r\n            .resize(function () {\r\n                defineHeightForGridScrollable();\r\n            });\r\n        defineHeightForGridScrollable();\r\n    });\r\n</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; }
    }
}
#pragma warning restore 1591
