#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserInUserGroups__AddUserIntoUserGroupsPopup), "mvc.1.0.view", "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc.TagHelpers;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
using System;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.Front.UI.Areas.Administration;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc;
    using CalreVik.Framework.Extensions;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
#nullable restore
using Newtonsoft.Json;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserInUserGroups__AddUserIntoUserGroupsPopup : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups.AddUserInUserGroupsViewModel>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<style>\r\n\r\n    .k-multiselect-wrap li {\r\n        float: none;\r\n        display: block;\r\n        text-align: left;\r\n    }\r\n\r\n        .k-multiselect-wrap li > span.k-select {\r\n            text-align: left;\r\n        }\r\n</style>\r\n\r\n<script>\r\n\r\n    function Change(e)\r\n    {\r\n        //verifiy multiselect value and activate or not a button\'s save\r\n        var multiSelectItems = $(\'#selectedUserGroups\').data(\'kendoMultiSelect\');\r\n        var count = multiSelectItems.value().length;\r\n        if (count <= 0)\r\n        {\r\n            $(\'#addUserInUserGroups\').prop(\"disabled\", true);\r\n        }\r\n        else\r\n        {\r\n            $(\'#addUserInUserGroups\').prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    function ShowSelection()\r\n    {\r\n        var selection = $(\"#selectItemsContainer #selectedUserGroups\").data(\"kendoMultiSelect\").value();\r\n        console.log(selection);\r\n\r\n        $(\'#selectItemsContainer span#selectionSummary\').html(\"Selected groups : \" + selection);\r\n    }\r\n\r\n    function ScrollBottom(multiselect)\r");
            WriteLiteral("\n    {\r\n        // Scroll to bottom of div containing the multiselect\r\n        var objDiv = $(multiselect.sender.wrapper);\r\n        objDiv.scrollTop(objDiv.prop(\'scrollHeight\'));\r\n    }\r\n\r\n    function GetParams(val)\r\n    {\r\n        //console.log(\"Text : \" + val.filter.filters[0]);\r\n        //console.log(\"Type : \" + $(\'#elementType\').val());\r\n\r\n        var type = $(\'#selectItemsContainer #elementType\').val();\r\n\r\n        var filter = \"\";\r\n        //if (typeof val.filter.filters[0] !== \"undefined\")\r\n        if (typeof val.filter !== \"undefined\" && typeof val.filter.filters[0] !== \"undefined\" && typeof val.filter.filters[0].value !== \"undefined\")\r\n        {\r\n            filter = val.filter.filters[0].value;\r\n        }\r\n\r\n        return {\r\n            \"type\": type,\r\n            \"text\": filter\r\n        };\r\n    }\r\n</script>\r\n\r\n<div id=\"selectItemsContainer\" class=\"col-12 h-100 d-flex flex-column align-items-start\">\r\n    <div class=\"row mx-0 w-100 mb-5\">\r\n        <div class=\"col-12 px-0\">\r\n            <h2 class=\"fon");
            WriteLiteral("t-weight-normal\">\r\n                ");
            Write(TranslationProvider.GetLabelFormat("UI.Administration.UsersAction", "labelAddUserInUserGroups", Model.FullName));
            WriteLiteral("\r\n            </h2>\r\n        </div>\r\n    </div>\r\n    <div class=\"row mx-0 w-100 my-1\">\r\n        <div class=\"col-12 px-0\">\r\n            <label>");
#nullable restore
              Write(Html.TranslationString("Generic.Labels", "userGroups"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row mx-0 w-100 mb-auto mt-1 popinMultiselectContainer\">\r\n        <div class=\"col-12 px-0 h-100\">\r\n            ");
#nullable restore
       Write(Html.Kendo().MultiSelect().Name("selectedUserGroups").DataTextField("UserGroupLabel").HtmlAttributes(new { style = "max-height: 100%; overflow: auto;", }).DataValueField("UserGroupId").Placeholder(Html.TranslationString("UI.Administration.UsersAction", "labelSelectUserGroup")).AutoBind(false).Events(c => { c.Change("Change"); }).MinLength(2).EnforceMinLength(true).DataSource(source =>
                {
                    source.Read(read => { read.Action("GetUserGroups", "UserInUserGroups", new { area = "Administration", userId = Model.UserId }).Data("GetParams"); }).ServerFiltering(true);
                }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <span id=\"selectionSummary\"></span>\r\n\r\n    <div class=\"row w-100 mx-0\">\r\n        <div class=\"buttons-action-popin col-12 px-0\">\r\n            <button class=\"bt-action-valid-popin mr-2\" id=\"addUserInUserGroups\" disabled=\"disabled\">\r\n                <i class=\"fas fa-check\"></i>\r\n                <span>\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "beb48eff1bff119515d0a31605ed99654cd22d2acfa0f6e63d906745a532754111052", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </span>\r\n            </button>\r\n            <button class=\"bt-action-cancel-popin\" id=\"cancelUserInUserGroups\">\r\n                <i class=\"fas fa-arrow-left\"></i>\r\n                <span>\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "beb48eff1bff119515d0a31605ed99654cd22d2acfa0f6e63d906745a532754113261", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </span>\r\n            </button>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document)\r\n        .ready(function ()\r\n        {\r\n            var windowsAddUserIntoUserGroups = $(\'#UserInUserGroupsWindow\').data(\"kendoWindow\");\r\n            var multiSelectUserGroups = $(\"#selectedUserGroups\").data(\"kendoMultiSelect\");\r\n            var userInUserGroupsGrid = $(\"#UserInUserGroupsGrid\").data(\"kendoGrid\");\r\n\r\n            $(\"#addUserInUserGroups\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        var currentUser = ");
#nullable restore
                                     Write(Model.UserId.GetValueOrThrow());

#line default
#line hidden
#nullable disable
            WriteLiteral(@";

                        var newUserInUserGroupModel =
                            { ""currentUser"": currentUser, ""selectedGroupsIds"": multiSelectUserGroups.value() };

                        if (typeof multiSelectUserGroups.value() !== 'undefined' && multiSelectUserGroups.value().length > 0)

                        {
                            $.ajax({
                                type: ""POST"",
                                url:
                                    """);
#nullable restore
                                Write(Url.Action("SaveUserInUserGroups", "UserInUserGroups", new { area = "Administration", }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                            data: newUserInUserGroupModel,
                            dataType: ""json"",
                            success: function(result)
                            {
                                window.loadNotification(result);
                                multiSelectUserGroups.value(""""); // remove selected values from multiselect
                                multiSelectUserGroups.trigger(""change""); // clean the multiselect component
                                windowsAddUserIntoUserGroups.close();
                                userInUserGroupsGrid.clearSelection(); // call delete selection the grid
                                userInUserGroupsGrid.dataSource.read(); // call read to refresh the grid
                            },
                            error: function(result, status, error)
                            {
                                window.loadNotification(result);
                                multiSelectUserGroups.value("""")");
            WriteLiteral(@"; // remove selected values from multielect
                                multiSelectUserGroups.trigger(""change"");// clean the multiselect component
                                windowsAddUserIntoUserGroups.close();
                                userInUserGroupsGrid.clearSelection(); // call delete selection the grid
                                userInUserGroupsGrid.dataSource.read(); // call read to refresh the grid
                            }
                            });
                        }
                        else
                        {
                            window.loadNotification(
                                [
                                    {
                                        NameEntity: '");
#nullable restore
                                                 Write(Model.FullName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n                                        Message: \'");
#nullable restore
                                             Write(Html.TranslationString("Generic.Notifications", "noSelectedElements"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n                                        Type: \"info\"\r\n                                    }\r\n                                ]);\r\n                        }\r\n                    });\r\n\r\n            $(\"#cancelUserInUserGroups\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        // Reinitialize the multiselect after closing the window\r\n                        var multiSelect = $(\"#selectedUserGroups\").data(\"kendoMultiSelect\");\r\n\r\n                        multiSelect.value(\"\");\r\n                        multiSelect.trigger(\"change\");\r\n                        windowsAddUserIntoUserGroups.close();\r\n                    });\r\n        });\r\n</script>\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups.AddUserInUserGroupsViewModel> Html { get; private set; }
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
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
