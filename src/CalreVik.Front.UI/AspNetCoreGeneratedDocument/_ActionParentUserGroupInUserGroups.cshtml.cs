/*
 * Renders the popup content for adding parent groups to the current user group. An inline script
 * reads the model's group id and label, then wires a Kendo MultiSelect and two buttons. The
 * MultiSelect loads candidates from GetAllUserGroups, sending the group id and the typed filter
 * text with each read. Its change handler enables the add button once at least one item is chosen.
 * Add posts the current group and the selected ids to ActionParent, shows the returned
 * notification, closes the window and re-reads the #gridIsMember grid. Cancel only closes the
 * window, which the hosting page must provide along with that grid.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserGroupInUserGroups__ActionParentUserGroupInUserGroups), "mvc.1.0.view", "/Areas/Administration/Views/UserGroupInUserGroups/_ActionParentUserGroupInUserGroups.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 2 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroupInUserGroups/_ActionParentUserGroupInUserGroups.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserGroupInUserGroups__ActionParentUserGroupInUserGroups : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel>
    {
        /// <summary>
        /// Shared by every render of this view; its value becomes the ItemKey of the Translation
        /// tag helper that labels the add button.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Same role as the attribute above, but for the cancel button's label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        /// <summary>
        /// Holds the execution context of whichever Translation tag is being rendered; each Begin
        /// call replaces it and each End call restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the groupKey text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is assigned to the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use rather than at construction, so the manager is bound to this page
        /// instance's StartTagHelperWritingScope and EndTagHelperWritingScope.
        /// </summary>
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
        /// <summary>
        /// One field serves both Translation tags; CreateTagHelper fills it with a fresh instance
        /// before each tag is configured, so no settings carry over between the two buttons.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes output strictly in document order: the script block, the layout markup, the
        /// MultiSelect, then the two translated button labels.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n<script>\r\n    var currentGroup = ");
            // Emitted unquoted after "var currentGroup = ", so it must render as a JavaScript
            // literal; for example, an id of 42 produces "var currentGroup = 42;".
            Write(Model.CurrentGroupId);
            // Change counts the MultiSelect values, so 0 disables the add button and 1 or more
            // enables it. GetParamsParent takes only the first filter's value; if filter,
            // filters[0] or its value is undefined, text stays "". For example, typing "adm" sends
            // {id: currentGroup, text: "adm"}. gridParent is looked up as soon as this script
            // runs, not inside the ready handler.
            WriteLiteral(";\r\n    var gridParent = $(\"#gridIsMember\").data(\"kendoGrid\");\r\n    function Change(e)\r\n    {\r\n        //verifiy multiselect value and activate or not a button's save\r\n        var multiSelectItems = $('#selectUserGroupInUserGroupsParent').data('kendoMultiSelect');\r\n        var count = multiSelectItems.value().length;\r\n        if (count <= 0)\r\n        {\r\n            $('#addUserGroupInUserGroupsParent').prop(\"disabled\", true);\r\n        }\r\n        else\r\n        {\r\n            $('#addUserGroupInUserGroupsParent').prop(\"disabled\", false);\r\n        }\r\n\r\n    }\r\n\r\n    function GetParamsParent(val)\r\n    {\r\n        var filter = \"\";\r\n\r\n        if (typeof val.filter !== \"undefined\" && typeof val.filter.filters[0] !== \"undefined\" && typeof val.filter.filters[0].value !== \"undefined\")\r\n        {\r\n            filter = val.filter.filters[0].value;\r\n        }\r\n\r\n        return {\r\n            \"id\": currentGroup,\r\n            \"text\": filter\r\n        };\r\n    }\r\n    $(document)\r\n        .ready(function ()\r\n        {\r\n            v");
            // The window and MultiSelect are looked up once when the document is ready. The click
            // handler checks the selection again and, if it is undefined or empty, shows an info
            // notification and returns without posting.
            WriteLiteral("ar windowsAddUserGroupInUserGroups = $('#windowAddUserGroupInUserGroupsParent').data(\"kendoWindow\");\r\n            var selection = $(\"#selectUserGroupInUserGroupsParent\").data(\"kendoMultiSelect\");\r\n\r\n            $(\"#addUserGroupInUserGroupsParent\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        if (typeof selection.value() === 'undefined' || selection.value().length <= 0)\r\n                        {\r\n                            window.loadNotification(\r\n                                [\r\n                                    {\r\n                                        NameEntity: '");
            // The label sits inside single quotes in the script; Write HTML-encodes it but does
            // not escape it for JavaScript.
            Write(Model.CurrentGroupLabel);
            WriteLiteral("',\r\n                                        Message: \"");
            // The translated "noSelectedElements" text becomes the notification message, inside
            // double quotes.
            Write(Html.TranslationString("Generic.Notifications", "noSelectedElements"));
            // The request body pairs currentGroup with "parent", the array of selected ItemId
            // values.
            WriteLiteral("\",\r\n                                        Type: \"info\"\r\n                                    }\r\n                                ]);\r\n                            return null;\r\n                        }\r\n\r\n                        var requestUserGroupInUserGroup =\r\n                            { \"currentGroup\": currentGroup, \"parent\": selection.value() };\r\n                        $.ajax({\r\n                            type: \"POST\",\r\n                            url: \"");
            // Resolves the ActionParent URL of UserGroupInUserGroups within the Administration
            // area, so the script does not hard-code the route.
            Write(Url.Action("ActionParent", "UserGroupInUserGroups", new { area = "Administration" }));
            // On success the grid's data source is re-read so the new parents appear. On error the
            // notification is shown and the window closes, but the grid is left as it was.
            WriteLiteral("\",\r\n                            data: requestUserGroupInUserGroup,\r\n                            dataType: \"json\",\r\n                            success: function(result)\r\n                            {\r\n                                loadNotification(result);\r\n                                windowsAddUserGroupInUserGroups.close();\r\n                                gridParent.dataSource.read();\r\n                            },\r\n                            error: function(result, status, error)\r\n                            {\r\n                                loadNotification(result);\r\n                                windowsAddUserGroupInUserGroups.close();\r\n                            }\r\n                        });\r\n                    });\r\n            $(\"#cancelUserGroupInUserGroupsParent\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        windowsAddUserGroupInUserGroups.close();\r\n                    });\r\n        });\r\n</script>\r\n<div class=\"col-12 h-100 ");
            WriteLiteral("d-flex flex-column align-items-start\">\r\n    <!-- #region multiSelected -->\r\n    <div class=\"row mx-0 w-100 mb-auto popinMultiselectContainer\">\r\n        <div class=\"col-12 px-0 h-100\">\r\n            ");
            // ItemName is shown and ItemId is submitted. With AutoBind(false), nothing is
            // requested until the user opens or types in the widget. ServerFiltering(true) sends
            // the typed text to the server instead of filtering locally, and Change calls the
            // script's Change function.
            Write(Html.Kendo().MultiSelect()
                .Name("selectUserGroupInUserGroupsParent")
                .HtmlAttributes(new { style = "max-height: 100%; overflow: auto;" })
                .DataTextField("ItemName")
                .DataValueField("ItemId")
                .Placeholder(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectGroup"))
                .AutoBind(false)
                .Events(c => c.Change("Change"))
                .DataSource(source =>
                {
                    source.Read(read =>
                    {
                        // Data("GetParamsParent") attaches the group id and the current filter
                        // text to every read of GetAllUserGroups.
                        read.Action("GetAllUserGroups", "UserGroupInUserGroups", new { area = "Administration" }).Data("GetParamsParent");
                    })
                    .ServerFiltering(true);
                }));
            // The add button is rendered disabled, so it stays unusable until Change sees at least
            // one selected value.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n    <!-- #region button action -->\r\n    <div class=\"row mx-0 w-100 d-flex justify-content-end\">\r\n        <button class=\"bt\" id=\"addUserGroupInUserGroupsParent\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>\r\n            <span>\r\n                ");
            // Opens a scope for the Translation tag. The lambda returns at once, so the tag has no
            // child content, and the string argument is the tag's unique id.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e56e09bec1e6d959c6dae4f1512556822ca2847c3ac1bbcb8196bc5763998d8f12482", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The literal written between Begin and EndWriteTagHelperAttribute is captured as
            // text, giving "Generic.Labels" as the group key.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 153 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
            WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            // Ends attribute capture; the buffer now holds the group key string.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // Records the attribute on the context as well, so the runner and output see groupKey
            // alongside the value set on the helper.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The ItemKey comes from the static attribute, here "validButton".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the helper, which can set its own output content from GroupKey and ItemKey.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the content untouched, the empty child content is rendered
            // instead.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope and brings back the enclosing context (null here), before the
            // cancel button starts a new one.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button class=\"bt bt-cancel\" id=\"cancelUserGroupInUserGroupsParent\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>\r\n                ");
            // Repeats the same sequence for the cancel button. The steps differ only in the unique
            // id and in using the "cancelButton" ItemKey.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e56e09bec1e6d959c6dae4f1512556822ca2847c3ac1bbcb8196bc5763998d8f14680", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 161 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_ActionParentUserGroupInUserGroups.cshtml"
            WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The ItemKey comes from the "cancelButton" attribute defined at the top of the class.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the label span, the button row and the outer flex container opened before the
            // script's markup.
            WriteLiteral(@"
            </span>
        </button>
    </div>
    <!-- #endregion -->

</div>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are marked for injection and must be set before ExecuteAsync runs; Url
        /// and Html are used above for the route and for translation and Kendo helpers.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to UserGroupInUserGroupsActionViewModel, so TranslationString and Kendo() are
        /// called on the same helper that knows the model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
