#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Domains__AddUserGroupRoleForDomain : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
WriteLiteral("<script>\r\n    var dataSource = new kendo.data.DataSource\r\n    ({\r\n        autoSync: true,\r\n        schema: {\r\n            model: {\r\n                fields: {\r\n                    RoleName: { type: \"string\"},\r\n                    RoleId: { type: \"number\"},\r\n                    UserGroupName: { type: \"string\"},\r\n                    UserGroupId: { type: \"number\"}\r\n                }\r\n            }\r\n        }\r\n    });\r\n\r\n    // Grid virtuel des associations dans le window popup\r\n    $(\"#gridAddUserGroupRoleForDomain\").kendoGrid({\r\n        dataSource: dataSource,\r\n        scrollable: { Height: \"Auto\" },\r\n        columns: [\r\n            { selectable: true, width: \"50px\" },\r\n            {\r\n                field: \"RoleName\",\r\n                title: \'");
            Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "UI.Administration.RoleSummary", "headerRoleName"));
WriteLiteral("\'\r\n            },\r\n            {\r\n                field: \"RoleId\",\r\n                hidden: true\r\n            },\r\n            {\r\n                field: \"UserGroupName\",\r\n                title: \'");
            Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "UI.Administration.UserGroupSummary", "headerUserGroupName"));
WriteLiteral("\'\r\n            },\r\n            {\r\n                field: \"UserGroupId\",\r\n                hidden: true\r\n            }],\r\n        change: function (e)\r\n        {\r\n            DisabledWrappedButtonGrid($(\"#gridAddUserGroupRoleForDomain\"), $(\"#deleteUserRole\"));\r\n        }\r\n    });\r\n\r\n    var gridAddUserGroupRoleForDomain = $(\'#gridAddUserGroupRoleForDomain\').data(\"kendoGrid\"); // Grid virtuel des associations\r\n    var currentDomainId = ");
            Write(Model.CurrentDomainId);
WriteLiteral("; // Get the user\'s id for action association (usergroup, role)\r\n    var windowAddUserGroupRoleForDomain = $(\'#windowAddUserGroupRoleForDomain\').data(\"kendoWindow\"); // Window popup pour les associations\r\n\r\n    $(document)\r\n        .ready(function()\r\n        {\r\n            var roleDrop = $(\"#RoleDropDown\").data(\"kendoDropDownList\");\r\n            var userGroupDrop = $(\"#UserGroupDropDown\").data(\"kendoDropDownList\");\r\n            var gridAddUserGroupRoleForDomain = $(\"#gridAddUserGroupRoleForDomain\").data(\"kendoGrid\");\r\n            \r\n            resizeGridContentForPopin(\"#gridAddUserGroupRoleForDomain\");\r\n\r\n            windowAddUserGroupRoleForDomain.bind(\"resize\", function () {\r\n                resizeGridContentForPopin(\"#gridAddUserGroupRoleForDomain\")\r\n            })\r\n\r\n            prepareButtonTooltips(\'#add-user-group-role-for-domain\');\r\n\r\n            // boutton ajouter Role, user group in the window of associations\r\n            $(\"#btnAddLine\")\r\n                .on(\"click\",\r\n                    function(");
WriteLiteral(@")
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
                            function (da");
WriteLiteral(@"taItem)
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
            Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Notifications", "existingAssociation"));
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
                        gridAddUserGroupRoleForDomain.dataSource.sync().then(function(){
                            gridAddUserGroupRoleForDomain.refresh();
                            if (gridAddUserGroupRoleForDomain.dataSource.data().length == 0) {
                                $(""#saveUserGroupRoleForDomain"").prop(""disabled"", true);
                            }
                            $(""#deleteUserRole"").addClass(""disableBtn"");
                        });
                        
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
            Write(Microsoft.AspNetCore.Mvc.UrlHelperExtensions.Action(Url, "SaveUserGroupRolesForDomain", "Domains", new
            {
                area = @"Administration",
            }
            ));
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
 ");
WriteLiteral(@"                   });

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


<div class=""col-12 h-100 d-flex flex-column align-items-start"" id=""add-user-group-role-for-domain"">
    <!-- #region DropDownLists with Groups and Roles -->
    <div class=""row w-100 mx-0"">
        <div class=""col-5 px-0"">
            ");
            Write((Kendo.Mvc.UI.Fluent.DropDownListBuilder)(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.DropDownList, Kendo.Mvc.UI.Fluent.DropDownListBuilder>)(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.DropDownList, Kendo.Mvc.UI.Fluent.DropDownListBuilder>)(global::Kendo.Mvc.UI.HtmlHelperExtension.Kendo<global::CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel>(Html).DropDownList())
            ).Name("RoleDropDown")
            ).HtmlAttributes(new
            {
                @class = "mr-2",
            }
            )
            ).DataTextField("Text")
            .DataValueField("Value")
            .Filter("contains")
            .DataSource(source =>
            {
                source.Read(read =>
                {
                    read.Action("GetRoles", "UserGroupRole", new
                    {
                        area = @"Administration",
                    }
                    );
                }
                ).ServerFiltering(true);
            }
            )));
WriteLiteral(@"
        </div>
        <div class=""col-5 pr-0"">
            ");
            Write((Kendo.Mvc.UI.Fluent.DropDownListBuilder)(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.DropDownList, Kendo.Mvc.UI.Fluent.DropDownListBuilder>)(global::Kendo.Mvc.UI.HtmlHelperExtension.Kendo<global::CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel>(Html).DropDownList())
            .Name("UserGroupDropDown")
            ).DataTextField("Text")
            .DataValueField("Value")
            .Filter("contains")
            .DataSource(source =>
            {
                source.Read(read =>
                {
                    read.Action("GetUserGroups", "UserGroupRole", new
                    {
                        area = @"Administration",
                    }
                    );
                }
                ).ServerFiltering(true);
            }
            )));
WriteLiteral(@"
        </div>
        <div class=""col-2 px-0 d-flex justify-content-end"">
            <div class=""wrapperBtn"" id=""btnAddLine"">
                <div class=""icon-btn-light icon-blue kendo-button-tooltip mr-0"" data-tooltip=""");
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "addButton")));
WriteLiteral(@""">
                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-plus-circle""></i></span>
                </div>
            </div>
            <div class=""wrapperBtn disableBtn"" id=""deleteUserRole"">
                <div class=""icon-btn-light kendo-button-tooltip mr-0"" data-tooltip=""");
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "deleteButton")));
WriteLiteral(@""">
                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-trash-alt""></i></span>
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
    <div class=""row w-100 mx-0"">
        <div class=""buttons-action-popin col-12 px-0"">
            <button class=""bt-action-valid-popin mr-2"" id=""saveUserGroupRoleForDomain"" disabled=""disabled"">
                <i class=""fas fa-check""></i>
                <span>
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9ced897a518b0fc84c74d8e5553cb559235bc60ead7b65e00d828732dcd09ff420702", async() => {
                return;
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
WriteLiteral("\r\n                </span>\r\n            </button>\r\n            <button class=\"bt-action-cancel-popin\" id=\"cancelUserGroupRoleForDomain\">\r\n                <i class=\"fas fa-arrow-left\"></i>\r\n                <span>\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9ced897a518b0fc84c74d8e5553cb559235bc60ead7b65e00d828732dcd09ff422907", async() => {
                return;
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
WriteLiteral("\r\n                </span>\r\n            </button>\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n</div>");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
