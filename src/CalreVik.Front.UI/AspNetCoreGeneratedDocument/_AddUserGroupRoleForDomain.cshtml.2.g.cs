#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Domains__AddUserGroupRoleForDomain), "mvc.1.0.view", "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.Domains;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.Roles;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_Domains__AddUserGroupRoleForDomain : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel>
    #nullable disable
    {
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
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
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel> Html { get; private set; }
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral(@"<script>
    var dataSource = new kendo.data.DataSource
    ({
        autoSync: true,
        schema: {
            model: {
                fields: {
                    RoleName: { type: ""string""},
                    RoleId: { type: ""number""},
                    UserGroupName: { type: ""string""},
                    UserGroupId: { type: ""number""}
                }
            }
        }
    });

    // Grid virtuel des associations dans le window popup
    $(""#gridAddUserGroupRoleForDomain"").kendoGrid({
        dataSource: dataSource,
        scrollable: { Height: ""Auto"" },
        columns: [
            { selectable: true, width: ""50px"" },
            {
                field: ""RoleName"",
                title: '");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                    Write(Html.Translation("UI.Administration.RoleSummary", "headerRoleName"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
            },
            {
                field: ""RoleId"",
                hidden: true
            },
            {
                field: ""UserGroupName"",
                title: '");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                                    Write(Html.Translation("UI.Administration.UserGroupSummary", "headerUserGroupName"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
            },
            {
                field: ""UserGroupId"",
                hidden: true
            }],
        change: function (e)
        {
            DisabledWrappedButtonGrid($(""#gridAddUserGroupRoleForDomain""), $(""#deleteUserRole""));
        }
    });

    var gridAddUserGroupRoleForDomain = $('#gridAddUserGroupRoleForDomain').data(""kendoGrid""); // Grid virtuel des associations
    var currentDomainId = ");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                    Write(Model.CurrentDomainId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"; // Get the user's id for action association (usergroup, role)
    var windowAddUserGroupRoleForDomain = $('#windowAddUserGroupRoleForDomain').data(""kendoWindow""); // Window popup pour les associations

    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var userGroupDrop = $(""#UserGroupDropDown"").data(""kendoDropDownList"");
            var gridAddUserGroupRoleForDomain = $(""#gridAddUserGroupRoleForDomain"").data(""kendoGrid"");
            
            resizeGridContentForPopin(""#gridAddUserGroupRoleForDomain"");

            windowAddUserGroupRoleForDomain.bind(""resize"", function () {
                resizeGridContentForPopin(""#gridAddUserGroupRoleForDomain"")
            })

            // boutton ajouter Role, user group in the window of associations
            $(""#btnAddLine"")
                .on(""click"",
                    function()
                    {
                        var roleId = roleDrop.value();
                        var roleText = roleDrop.text();
                        var userGroupText = userGroupDrop.text();
                        var userGroupId = userGroupDrop.value();
                        var item = { RoleName: roleText, RoleId: roleId, UserGroupName: userGroupText, UserGroupId: userGroupId };

                        // Check if element Already exists in the grid to prevent duplicate
                        var foundDataItems = $(""#gridAddUserGroupRoleForDomain"").data(""kendoGrid"").dataSource.data().find(
                            function (dataItem)
                            {
                                return (dataItem.RoleId == item.RoleId && dataItem.UserGroupId == item.UserGroupId);
                            });
                        var foundDataItemsInserted = $(""#UserGroupRolesGridForDomain"").data(""kendoGrid"").dataSource.data().find(
                            function (dataItem)
                            {
                                return (dataItem.RoleId == item.RoleId && dataItem.UserGroupId == item.UserGroupId);
                            });
                        // If exists display info notification
                        if (foundDataItems || foundDataItemsInserted)
                        {
                            window.loadNotification(
                                [
                                    {
                                        NameEntity: roleText,
                                        Message: '");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                                                    Write(Html.Translation("Generic.Notifications", "existingAssociation"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                                        Type: ""info""
                                    }
                                ]);
                        }
                        else
                        {
                            gridAddUserGroupRoleForDomain.dataSource.add(item);
                            $(""#saveUserGroupRoleForDomain"").prop(""disabled"", false);
                        }
                    });

            // button supprimer les associations dans le grid virtuel
            $(""#deleteUserRole"")
                .on(""click"",
                    function()
                    {
                        var selectedElements = gridAddUserGroupRoleForDomain.select();
                        for (var i = 0; i < selectedElements.length; i++)
                        {
                            var item = gridAddUserGroupRoleForDomain.dataItem(selectedElements[i]);
                            gridAddUserGroupRoleForDomain.dataSource.remove(item);
                        }
                        gridAddUserGroupRoleForDomain.refresh();
                        gridAddUserGroupRoleForDomain.dataSource.sync();
                        if (gridAddUserGroupRoleForDomain.dataSource.data().length == 0)
                        {
                            $(""#saveUserGroupRoleForDomain"").prop(""disabled"", true);
                        }
                        $(""#deleteUserRole"").addClass(""disableBtn"");
                    });

            //Post when the user clicks save on window with roles and UserGroups for a given domain
            $(""#saveUserGroupRoleForDomain"")
                .on(""click"",
                    function()
                    {
                        var userGroupRoles = new Array();
                        var userGroupRole = gridAddUserGroupRoleForDomain.dataSource.data();

                            // Construction de l'objet JSON pour envoi du Model
                            for (var i = 0; i < userGroupRole.length; i++)
                            {
                                var request = {};
                                request.domainId = currentDomainId;
                                request.RoleId = userGroupRole[i].RoleId;
                                request.GroupId = userGroupRole[i].UserGroupId;
                                userGroupRoles.push(request);
                            }

                            // Convert to complex json object before post
                            userGroupRoles = JSON.stringify({ ""listUserGroupRoles"": userGroupRoles });

                            $.ajax({
                                type: 'POST',
                                url: '");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                                 Write(Url.Action("SaveUserGroupRolesForDomain", "Domains", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                                data: userGroupRoles,
                                cache: false,
                                contentType: 'application/json; charset=utf-8',
                                dataType: 'json',
                                success: function(result)
                                {
                                    window.loadNotification(result);
                                    windowAddUserGroupRoleForDomain.close();
                                    $(""#UserGroupRolesGridForDomain"").data(""kendoGrid"").dataSource
                                        .read(); // Grid in the domain action view
                                },
                                error: function(result, status, error)
                                {
                                    window.loadNotification(result);
                                    windowAddUserGroupRoleForDomain.close();
                                }
                            });
                    });

            // Cancel button of window Add user role and domain
            $(""#cancelUserGroupRoleForDomain"").on(""click"",
                function()
                {
                    windowAddUserGroupRoleForDomain.close();
                    gridAddUserGroupRoleForDomain.refresh();
                    gridAddUserGroupRoleForDomain.dataSource.sync();
                });
        });

</script>


<div class=""col-12 h-100 d-flex flex-column align-items-start"">
    <!-- #region DropDownLists with Groups and Roles -->
    <div class=""row w-100 mx-0"">
        <div class=""col-5 px-0"">
            ");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
       Write(Html.Kendo().DropDownList().Name("RoleDropDown").HtmlAttributes(new { @class = "mr-2" }).DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source => {
                source.Read(read => {
                    read.Action("GetRoles", "UserGroupRole", new { area = "Administration" });
                })
                .ServerFiltering(true);
            }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-5 pr-0\">\r\n            ");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
       Write(Html.Kendo().DropDownList().Name("UserGroupDropDown").DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source => {
                source.Read(read => {
                    read.Action("GetUserGroups", "UserGroupRole", new { area = "Administration" });
                })
                .ServerFiltering(true);
            }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-2 px-0 d-flex justify-content-end\">\r\n            <div class=\"wrapperBtn\" id=\"btnAddLine\">\r\n                <div class=\"iconBtn-blue mr-0\">\r\n                    <div class=\"tooltipText\">");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                </div>\r\n            </div>\r\n            <div class=\"wrapperBtn disableBtn\" id=\"deleteUserRole\">\r\n                <div class=\"iconBtn-dark mr-0\">\r\n                    <div class=\"tooltipText\">");
#nullable restore
#line 1 "C:\MiriRo\CalreVikRepository\CalreVik.Front.UI\Areas\Administration\Views\Domains\_AddUserGroupRoleForDomain.cshtml"
                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-trash-alt""></i></span>
                </div>
            </div>
        </div>
    </div>
    <!-- #endregion -->
    <!-- #region Grid virtuel de l'ajout des associations -->
    <div class=""row h-100 mx-0 w-100 mb-auto"">
        <div class=""col-12 px-0"">
            <div id=""gridAddUserGroupRoleForDomain""></div> ");
            WriteLiteral(@"
        </div>
    </div>
    <!-- #endregion -->
    <!-- #region Button Sauvegarder et Annuler dans la Poupup des associations -->
    <div class=""row w-100 mx-0 d-flex justify-content-end"">
        <button class=""bt"" id=""saveUserGroupRoleForDomain"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            <span>
                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d5307c26dd00d109707c07c475ece9eb4d5742cbc9ef6a9d31cafe52e39ef2b420302", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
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
            </span>
        </button>
        <button class=""bt bt-cancel"" id=""cancelUserGroupRoleForDomain"">
            <i class=""fas fa-arrow-left""></i>
            <span>
                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d5307c26dd00d109707c07c475ece9eb4d5742cbc9ef6a9d31cafe52e39ef2b422473", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
            </span>
        </button>
    </div>
    <!-- #endregion -->
</div>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
