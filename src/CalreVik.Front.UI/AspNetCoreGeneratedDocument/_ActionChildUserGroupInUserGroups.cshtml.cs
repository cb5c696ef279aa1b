/*
 * Renders the administration pop-in for adding child users or user groups to the group given by
 * the view model's CurrentGroupId, as one script block, a type dropdown, a Kendo multiselect and
 * two translated buttons. ExecuteAsync writes these pieces in page order, and the script refers to
 * element ids and global functions that the markup further down declares. When an id or function
 * name changes, it must change on both sides. On save, the script posts the selected ids to the
 * ActionChild action, closes the window and re-reads the member grid so that the new children show
 * up.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserGroupInUserGroups__ActionChildUserGroupInUserGroups), "mvc.1.0.view", "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
#nullable restore
#line 1 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using System.Collections.Generic;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Administration.Controllers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The Identifier metadata ties this page class to its view path under the Administration area.
    /// The model type supplies CurrentGroupId, which is the only model value the output uses.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups" +
        ".cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserGroupInUserGroups__ActionChildUserGroupInUserGroups : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel>
    {
        /// <summary>
        /// Static so that every render reuses it. The itemKey "validButton" is paired with the
        /// group key "Generic.Labels" to look up the save button's label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Same pairing as the save button, but with itemKey "cancelButton" for the cancel button's
        /// label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0649
        /// <summary>
        /// Holds the context of the Translation element being rendered. Begin replaces it and End
        /// restores the previous one, so it is only meaningful between a Begin/End pair.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        /// <summary>
        /// Runs every tag helper registered on a context. One runner serves both buttons.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, which here is always "Generic.Labels".
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Starts null and is filled on first access by the property below.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily builds the scope manager around the page's own writing-scope callbacks, so that
        /// tag helper content is captured instead of written straight to the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Only the first access creates the manager; later Begin/End calls reuse it, so
                // the scope stack persists across both buttons.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// A single field reused for both buttons. Each button assigns a fresh instance from
        /// CreateTagHelper, so no GroupKey or ItemKey carries over from the first button.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in a fixed order: script, dropdown, multiselect, then buttons
        /// and style. The document-ready handler in the script only binds after the markup below
        /// exists, which lets it look up the widgets by id.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Leading line break before the script block.
            WriteLiteral("\r\n");
            WriteLiteral(@"
<script>
    var currentGroup = ");
#nullable restore
#line 9 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
                  // The id is written unquoted into the script, so it becomes a bare script
                  // literal. For example, 42 yields "var currentGroup = 42;". It also goes through
                  // Write, which HTML-encodes it.
                  Write(Model.CurrentGroupId);

#line default
#line hidden
#nullable disable
            // Doubled quotes in this verbatim string become single quotes in the output. Change
            // enables the save button only while the multiselect holds at least one value.
            // GetParamsChild returns the current group id plus the first filter value, or "" when
            // no filter exists; for example, typing "ad" sends {id: 42, text: "ad"}.
            // FilterDataSource shows or hides item parents by the classes userItem and
            // userGroupItem. This text ends mid-identifier and the next literal continues it, so
            // the output reads kendoWindow.
            WriteLiteral(@";
    var selectFilter = $(""#selectTypeAddUserGroupInUserGroups"");
    var gridChild = $(""#gridMember"").data(""kendoGrid"");

    function Change()
    {
        //verifiy multiselect value and activate or not a button's save
        var multiSelectItems = $('#selectUserGroupInUserGroupsChild').data('kendoMultiSelect');
        var count = multiSelectItems.value().length;
        if (count <= 0)
        {
            $('#addUserGroupInUserGroupsChild').prop(""disabled"", true);
        }
        else
        {
            $('#addUserGroupInUserGroupsChild').prop(""disabled"", false);
        }

    }

    function GetParamsChild(val)
    {
        var filter = """";
        if (val !== undefined && typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"")
        {
            filter = val.filter.filters[0].value;
        }

        return {
            ""id"": currentGroup,
            ""text"": filter
        };
    }

    /**
     * Hide/Show user or/and userGroups depends on type selected (users/groups/all)
     */
    function FilterDataSource()
    {
        if ($(""#selectTypeAddUserGroupInUserGroups"").val() === ""groups"")
        {
            $("".userItem"").parent().hide();
            $("".userGroupItem"").parent().show();
        }
        else if ($(""#selectTypeAddUserGroupInUserGroups"").val() === ""users"")
        {
            $("".userItem"").parent().show();
            $("".userGroupItem"").parent().hide();
        }
        else
        {
            $("".userItem"").parent().show();
            $("".userGroupItem"").parent().show();
        }
    }

    $(document)
        .ready(function ()
        {
            var windowsAddUserGroupInUserGroups = $('#windowAddUserGroupInUserGroupsChild').data(""kendoWind");
            // The save handler reads the multiselect's current values at click time, so the list
            // of children is whatever is selected when the button is pressed. It sends them
            // together with currentGroup as form data.
            WriteLiteral("ow\");\r\n            var multiSelectData = $(\"#selectUserGroupInUserGroupsChild\").data(\"kendoMultiSelect\");\r\n\r\n            $(\"#addUserGroupInUserGroupsChild\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        var requestUserGroupInUserGroup =\r\n                            { \"currentGroup\": currentGroup, \"children\": multiSelectData.value(),\"users\":\"test\" };\r\n                        $.ajax({\r\n                            type: \"POST\",\r\n                            url: \"");
#nullable restore
#line 90 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
                             // Resolves the route to the ActionChild action of the
                             // UserGroupInUserGroups controller in the Administration area. It is
                             // written between script quotes as the POST url.
                             Write(Url.Action("ActionChild", "UserGroupInUserGroups", new {area = "Administration"}));

#line default
#line hidden
#nullable disable
            // On success, the handler shows the result, closes the window and calls
            // gridChild.dataSource.read() so the member grid reloads. On error, it shows the
            // result and closes the window without reloading. The dropdown's change handler resets
            // the multiselect placeholder and then reapplies FilterDataSource.
            WriteLiteral(@""",
                            data: requestUserGroupInUserGroup,
                            dataType: ""json"",
                            success: function(result)
                            {
                                loadNotification(result);
                                windowsAddUserGroupInUserGroups.close();
                                gridChild.dataSource.read();
                            },
                            error: function(result, status, error)
                            {
                                loadNotification(result);
                                windowsAddUserGroupInUserGroups.close();
                            }
                        });
                    });

            $(""#cancelUserGroupInUserGroupsChild"")
                .on(""click"",
                    function()
                    {
                        windowsAddUserGroupInUserGroups.close();
                    });
            selectFilter
                .on('change',
                    function()
                    {
                        var placeholder = """";
                        var selectChoose = selectFilter.val();
                        if (selectChoose === ""groups"")
                        {
                             placeholder = """);
#nullable restore
#line 128 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
                                       // Placeholder used when the dropdown value is "groups".
                                       // Html.Raw inserts the translation unencoded inside the
                                       // double-quoted script string.
                                       Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectGroup")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""";
                        }
                        else if (selectChoose === ""all"")
                        {
                             placeholder = """);
#nullable restore
#line 131 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
                                       // Placeholder used when the dropdown value is "all", the
                                       // same key as the multiselect's initial placeholder.
                                       Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectAll")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""";
                        }
                        else
                        {
                             placeholder = """);
#nullable restore
#line 134 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
                                       // The fallback branch, reached for any other value; with
                                       // the three dropdown values, that is "users".
                                       Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectUser")));

#line default
#line hidden
#nullable disable
            // Closes the change handler and the script, then opens the layout column that holds
            // the type selector.
            WriteLiteral("\";\r\n                        }\r\n                        multiSelectData.setOptions({ placeholder: placeholder });\r\n                        FilterDataSource();\r\n                    });\r\n        });\r\n</script>\r\n<div class=\"col-12 h-100 d-flex flex-column align-items-start\">\r\n    <!-- #region selected all/userGroup/user -->\r\n    <div class=\"row mx-0 w-100 mb-3\">\r\n        <div class=\"col-12 px-0\">\r\n            ");
#nullable restore
#line 144 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
       // The id override makes the rendered element "selectTypeAddUserGroupInUserGroups", which is
       // the id both selectFilter and FilterDataSource query, rather than the widget name.
       Write(Html.Kendo().DropDownList()
                .Name("addUserGroupInUserGroups")
                .HtmlAttributes(new {id = "selectTypeAddUserGroupInUserGroups"})
                .BindTo(new List<SelectListItem>
                {
                    new SelectListItem
                    {
                        // The values "all", "groups" and "users" are exactly the strings the
                        // script compares against. Any other value falls into the script's "show
                        // both" and "user placeholder" branches.
                        Text = @Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddAll"),
                        Value = "all",
                    },
                    new SelectListItem
                    {
                        Text = @Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddGroup"),
                        Value = "groups",
                    },
                    new SelectListItem
                    {
                        Text = @Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddUser"),
                        Value = "users",
                    },
                }
                ));

#line default
#line hidden
#nullable disable
            // Closes the type row and opens the container that sizes the multiselect.
            WriteLiteral(@"
        </div>
    </div>
    <!-- #endregion -->
    <!-- #region multiSelected-->
    <div class=""row mx-0 w-100 mb-auto popinMultiselectContainer"">
        <div class=""col-12 px-0 h-100"">

            ");
#nullable restore
#line 170 "D:\Users\draledor\Desktop\CalreVik\06-Développement\Code\Server\Areas\Administration\Views\UserGroupInUserGroups\_ActionChildUserGroupInUserGroups.cshtml"
       // Posted children are the ItemId values of the selected entries. Each item is drawn by the
       // global script function userAndUserGroupsTemplate, and FilterDataSource only works if
       // those items carry the userItem or userGroupItem class. DataBound runs FilterDataSource
       // after every data load, so the chosen type filter is reapplied to freshly read items.
       // Change keeps the save button state in sync with the selection.
       Write(Html.Kendo().MultiSelect()
                .Name("selectUserGroupInUserGroupsChild")
                .DataTextField("ItemName")
                .DataValueField("ItemId")
                .Placeholder(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectAll"))
                .AutoWidth(true)
                .HtmlAttributes(new {style = "max-height: 100%; overflow: auto;"})
                .ItemTemplate("#=userAndUserGroupsTemplate(data)#")
                .Filter(FilterType.Contains)
                .Events(c => c.Change("Change").DataBound("FilterDataSource"))
                .DataSource(source =>
                {
                    // Each read calls GetAllUserGroupsAndUsers and first invokes GetParamsChild to
                    // add the group id and the current filter text to the request.
                    source.Read(read => read
                        .Action("GetAllUserGroupsAndUsers", "UserGroupInUserGroups", new {area = "Administration"})
                        .Data("GetParamsChild"));
                })

            );

#line default
#line hidden
#nullable disable
            // The save button starts disabled and is only enabled by the Change function once
            // something is selected.
            WriteLiteral("\r\n\r\n\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n    <!-- #region button action -->\r\n    <div class=\"row mx-0 w-100 d-flex justify-content-end\">\r\n        <button class=\"bt\" id=\"addUserGroupInUserGroupsChild\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>\r\n            <span>\r\n                ");
            // Opens a scope for the save button's Translation element. The long string is passed
            // as the element's unique id, and the empty lambda means the element has no child
            // content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7b61a8dce0cdb256d2ccd9ca432f9da6a138693cee7d6a4d50163928f657336b15791", async() => {
            }
            );
            // A new helper instance for this element; it is registered on the context on the next
            // line.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Captures the literal attribute value into the buffer instead of writing it to the
            // response.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // GroupKey takes the captured "Generic.Labels".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // Also recorded on the context, so the attribute appears in the helper's attribute
            // list.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the static attribute, here "validButton".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the helper, which fills the output for the label.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Only when the helper left the content untouched is the element's own (empty) body
            // rendered as the content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished label element inside the button's span.
            Write(__tagHelperExecutionContext.Output);
            // Pops the scope and restores the previous context. Every Begin needs this matching
            // End.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the save button and opens the cancel button, whose click handler only closes
            // the window.
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button class=\"bt bt-cancel\" id=\"cancelUserGroupInUserGroupsChild\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>\r\n                ");
            // Same steps as the save button, but in a separate scope for the cancel label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7b61a8dce0cdb256d2ccd9ca432f9da6a138693cee7d6a4d50163928f657336b17987", async() => {
            }
            );
            // Replaces the save button's helper in the shared field with a fresh instance.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Same group key as the save button; only ItemKey differs.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey "cancelButton" from the second static attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // Runs the helper for the cancel label.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the cancel label into its span.
            Write(__tagHelperExecutionContext.Output);
            // Ends the cancel scope, leaving no tag helper scope open.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the markup and adds a style that stacks the multiselect's selected tags one
            // per line, aligned left.
            WriteLiteral(@"
            </span>
        </button>
    </div>
    <!-- #endregion -->
</div>

<style>

    .k-multiselect-wrap li {
        float: none;
        display: block;
        text-align: left;
    }

        .k-multiselect-wrap li > span.k-select {
            text-align: left;
        }
</style>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are set when the page is activated, before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used to build the ActionChild url in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the view model. It provides the Kendo builders and the TranslationString
        /// lookups used for labels and placeholders.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
