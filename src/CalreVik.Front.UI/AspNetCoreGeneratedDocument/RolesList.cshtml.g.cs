#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Roles_RolesList), "mvc.1.0.view", "/Areas/Administration/Views/Roles/RolesList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Http.Features;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Framework;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core.Services.Globalization;
    using CalreVik.Front.UI.Areas.Administration.Models.Roles;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Roles/RolesList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Roles_RolesList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = Html.PageTitle("SecurityRolesList");
            Layout = "_LayoutAuthenticated";
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            Write(await Html.PartialAsync("Popins/_SummaryPopin"));
            WriteLiteral("\r\n");
            Write(await Html.PartialAsync("~/Areas/Common/Views/Security/_RoleUsagePopinContainer.cshtml"));
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"role\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center my-auto\">\r\n                        <h1><i class=\"fas fa-tags\"></i>");
            Write(Html.Translation("Generic.Labels", "roles"));
            WriteLiteral("</h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f8b5c775fd30473a628262c8c192fb94a24743e94fdc12e3be18b640053a80a88405", async() => {
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                Write(Html.Translation("Generic.Labels", "addButton"));
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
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
                            
                            var deleteDialogModel = new DialogViewModel
                                (
                                    TranslationProvider.GetLabel("UI.Administration.RolesDelete", "headerDeleteDialogMultiple"),
                                    TranslationProvider.GetLabel("UI.Administration.RolesDelete", "labelDeleteDialogMultiple"),
                                    new List<DialogActionViewModel>()
                                    {
                                        new DialogActionViewModel( TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),"ConfirmDeleteRoles", false)
                                    },
                                    "confirmDeleteDialog",
                                    true,
                                    550,
                                    300
                                );
                            
            WriteLiteral("                            ");
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            BeginWriteAttribute("onclick", " onclick=\"", 2929, "\"", 2982, 4);
            WriteAttributeValue("", 2939, "showDialog(", 2939, 11, true);
            WriteAttributeValue(" ", 2950, "'", 2951, 2, true);
            WriteAttributeValue("", 2952, deleteDialogModel.PopInName, 2952, 28, false);
            WriteAttributeValue("", 2980, "')", 2980, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
            Write(Html.Translation("Generic.Labels", "deleteButton"));
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"roleContent\" class=\"gridContainer\">\r\n\r\n            <div class=\"col-12 px-0\">\r\n                ");
           Write(Html.Kendo().Grid<RoleGridViewModel>()
                        .Name("RolesGrid")
                        .ColumnMenu(columnMenu =>
                        {
                            columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                        })
                        .Columns(columns =>
                        {
                            columns.Select().Width(42);
                            columns.Template("<a class='decoration-none fa fa-eye' href='" + Url.Action("RoleDetails", "Roles", new { area = "Administration", id = "#=Id#" }) + "'></a>")
                            .Title(" ")
                            .Width(42);
                            columns.Bound(p => p.Name).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder")).HtmlAttributes(new { @class = "cell-clickable" }).Width(220);
                            columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder")).HtmlAttributes(new { @class = "cell-clickable" });
                        })
                        .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                        .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                        .Groupable()
                        .Scrollable(s => s.Height("auto"))
                        .Filterable(f => f
                            .Extra(true)
                            .Operators(o => o.ForString(s => s
                            .Clear()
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
                        .PersistSelection(true)
                        .Events(c => c.Change("ChangeGrid"))
                        .DataSource(dataSource => dataSource
                            .Ajax()
                            .PageSize(20)
                            .Events(events => events.Error("TelerikGridErrorHandler"))
                            .Read(read => read.Action("GetAllRole", "Roles", new { area = "Administration" }))
                        )
                        .Resizable(resize => resize.Columns(true))
                        .Reorderable(reorder => reorder.Columns(true))
                        .Events(events => events.DataBound("onDataBoundRolesGrid"))
    );
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
                WriteLiteral(@"<script type=""text/javascript"">
//WARNING : let script after body
        $(document).ready(function () {
            $(window)
                .resize(function () {
                    DefineHeightContent('#role', '#roleContent');
                    DefineTabstripWithGridHeight();
                });
            DefineHeightContent('#role', '#roleContent');
            DefineTabstripWithGridHeight();

            $('#roleContent').scroll(scrollEventAction);

        });

/**
* Add events on each RolesGrid cell during the dataBound event
*/
function onDataBoundRolesGrid() {
    $(""#RolesGrid .cell-clickable"").on(""click"", showRoleSummary);
}

    /**
     * Display of the popin of the details of the role
     */
    function showRoleSummary(e)
    {
        // We get the Id of the role displayed on the row
        var grid = $(""#RolesGrid"").data(""kendoGrid"");
        var model = grid.dataItem($(e.target).closest(""tr""));
        var roleId = model.Id;
        var url = '");
              Write(Url.Action("RoleSummary", "SecuritySummary", new { area = "Administration" }));
                WriteLiteral("?roleId=\' + roleId;\r\n        var title = \'");
                Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.RoleSummary", "roleSummaryTitle")));
                WriteLiteral(@"';
        // We load the content of the popin
        openSummaryPopin(url, title, 900, 500);
    }

    //masked button delete if no items selected
    function ChangeGrid()
    {
        // Disable the delete button on non deletable roles
        var grid = $(""#RolesGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var nonDeletableRoleSelected = false;

        // Loop over each element to see if one of the elements is non-deletable.
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            if (item.UserDeletable === false)
            {
                nonDeletableRoleSelected = true;
                break;
            }
        }

        // If items are selected and all of them can be deleted, activate the delete button
        if (selectedElements.length > 0 && !nonDeletableRoleSelected)
        {
            $(""#Delete"").removeClass(""disableBtn"");
        }
        else
        {
            $(""#Delete"").addClass(""disableBtn"");
        }

    }

    function ConfirmDeleteRoles() {
        showSpinner();

        var grid = $(""#RolesGrid"").data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var parameters = { roleIds: items, __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val() };

        $.ajax({
            url: '");
              Write(Url.Action("CheckRolesAssignments", "Roles", new { area = "Administration" }));
                WriteLiteral(@"',
            type: 'POST',
            data: parameters,
            success: function (data, status, jqXHR) {
                if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                    var window = $('#attached-entities').data(""kendoWindow"");
                    window.content(data);
                    window.open();
                }
                else {
                    DeleteRoles(parameters);
                }
                hideSpinner();
            },
            error: function (e) {
                console.log(e);
                hideSpinner();
            }

        });
    }

    function DeleteRoles(parameters)
    {
        var grid = $(""#RolesGrid"").data(""kendoGrid"");
        $.ajax({
            type: ""POST"",
            url: """);
              Write(Url.Action("RolesDelete", "Roles", new { area = "Administration" }));
                WriteLiteral(@""",
            data: parameters,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result.notifications);
                if (result.ableToConfigureSecurity) {
                    window.location.reload();
                }else{
                    window.location.href = """);
                                          Write(Url.Action("Index", "Dashboard", new { area = "Dashboard" }));
                WriteLiteral("\"\r\n                }\r\n                \r\n            },\r\n            error: function(result, status, error)\r\n            {\r\n                loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #nullable disable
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
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "RoleCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Roles", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
