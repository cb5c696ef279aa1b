/*
 * Renders a popup for adding one user, taken from the model, to one or more user groups.
 * ExecuteAsync writes, in order: inline CSS and helper scripts, a heading with the user's name, a
 * Kendo MultiSelect of groups fetched from the GetUserGroups action, and two translated buttons.
 * It ends with a ready script that wires the buttons. Save posts the user id and the selected
 * group ids to SaveUserInUserGroups, then resets the selection, closes the kendoWindow with id
 * UserInUserGroupsWindow and reloads the kendoGrid with id UserInUserGroupsGrid. Both widgets must
 * exist on the same page when this popup is shown.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework;
    using Microsoft.AspNetCore.Http.Features;
    using Kendo.Mvc.UI;
#nullable restore
#line 1 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Page typed on AddUserInUserGroupsViewModel. Only Model.UserId and Model.FullName are read,
    /// and both go into the markup and the scripts.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserInUserGroups__AddUserIntoUserGroupsPopup : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<AddUserInUserGroupsViewModel>
    {
        /// <summary>
        /// Static itemKey values for the two Translation tags: validButton labels the save button
        /// and cancelButton the cancel button. They are shared by every render because they never
        /// change.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the Translation tag being rendered. It is replaced by each Begin
        /// and restored by each End, so it is only meaningful between that pair.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the groupKey text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is handed to the tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Created on first use rather than in a field initializer, because an initializer
                // cannot refer to instance methods such as StartTagHelperWritingScope.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Overwritten for each Translation tag with a fresh instance from CreateTagHelper, so no
        /// state carries over from the save label to the cancel label.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Output is built by strictly interleaving literal and dynamic writes, so moving any
        /// statement moves its text in the HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Change disables the save button when the MultiSelect holds zero ids and enables it
            // otherwise. GetParams builds the extra read parameters: type comes from #elementType
            // inside the container, and text is the first filter's value, or an empty string when
            // the filter, its first entry or that entry's value is undefined. For example, typing
            // "adm" sends type plus text "adm".
            WriteLiteral("<style>\r\n\r\n    .k-multiselect-wrap li {\r\n        float: none;\r\n        display: block;\r\n        text-align: left;\r\n    }\r\n\r\n        .k-multiselect-wrap li > span.k-select {\r\n            text-align: left;\r\n        }\r\n</style>\r\n\r\n<script>\r\n\r\n    function Change(e)\r\n    {\r\n        //verifiy multiselect value and activate or not a button\'s save\r\n        var multiSelectItems = $(\'#selectedUserGroups\').data(\'kendoMultiSelect\');\r\n        var count = multiSelectItems.value().length;\r\n        if (count <= 0)\r\n        {\r\n            $(\'#addUserInUserGroups\').prop(\"disabled\", true);\r\n        }\r\n        else\r\n        {\r\n            $(\'#addUserInUserGroups\').prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    function ShowSelection()\r\n    {\r\n        var selection = $(\"#selectItemsContainer #selectedUserGroups\").data(\"kendoMultiSelect\").value();\r\n        console.log(selection);\r\n\r\n        $(\'#selectItemsContainer span#selectionSummary\').html(\"Selected groups : \" + selection);\r\n    }\r\n\r\n    function ScrollBottom(multiselect)\r\n    {\r\n        // Scroll to bottom of div containing the multiselect\r\n        var objDiv = $(multiselect.sender.wrapper);\r\n        objDiv.scrollTop(objDiv.prop(\'scrollHeight\'));\r\n    }\r\n\r\n    function GetParams(val)\r\n    {\r\n        //console.log(\"Text : \" + val.filter.filters[0]);\r\n        //console.log(\"Type : \" + $(\'#elementType\').val());\r\n\r\n        var type = $(\'#selectItemsContainer #elementType\').val();\r\n\r\n        var filter = \"\";\r\n        //if (typeof val.filter.filters[0] !== \"undefined\")\r\n        if (typeof val.filter !== \"undefined\" && typeof val.filter.filters[0] !== \"undefined\" && typeof val.filter.filters[0].value !== \"undefined\")\r\n        {\r\n            filter = val.filter.filters[0].value;\r\n        }\r\n\r\n        return {\r\n            \"type\": type,\r\n            \"text\": filter\r\n        };\r\n    }\r\n</script>\r\n\r\n<div id=\"selectItemsContainer\" class=\"col-12 h-100 d-flex flex-column align-items-start\">\r\n    <div class=\"row mx-0 w-100 mb-5\">\r\n        <div class=\"col-12 px-0\">\r\n            <h3 class=\"font-weight-normal\">\r\n                ");
#nullable restore
#line 80 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
           // The heading text is looked up by group key and item key, with the user's full name
           // passed as the format argument.
           Write(TranslationProvider.GetLabelFormat("UI.Administration.UsersAction", "labelAddUserInUserGroups", Model.FullName));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </h3>
        </div>
    </div>
    <div class=""row mx-0 w-100 my-1"">
        <div class=""col-12 px-0"">
            <label>");
#nullable restore
#line 86 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
              // Label text above the group picker, read from the shared generic labels group.
              Write(Html.TranslationString("Generic.Labels", "userGroups"));

#line default
#line hidden
#nullable disable
            // mb-auto on this row, inside the flex-column container, pushes the following summary
            // span and button row to the bottom of the popup.
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row mx-0 w-100 mb-auto mt-1 popinMultiselectContainer\">\r\n        <div class=\"col-12 px-0 h-100\">\r\n            ");
#nullable restore
#line 90 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
       // The name becomes the element id that Change, the click handlers and the reset code all
       // query. Items show UserGroupLabel, and value() returns the UserGroupId values.
       // AutoBind(false) with MinLength(2) and EnforceMinLength means nothing is read until two
       // characters are typed: "a" sends no request, "ad" does. ServerFiltering sends the typed
       // text to GetUserGroups along with area, the model's userId and the GetParams values.
       Write(Html.Kendo().MultiSelect()
                .Name("selectedUserGroups")
                .DataTextField("UserGroupLabel")
                .HtmlAttributes(new { style = "max-height: 100%; overflow: auto;" })
                .DataValueField("UserGroupId")
                .Placeholder(Html.TranslationString(@"UI.Administration.UsersAction", "labelSelectUserGroup"))
                .AutoBind(false)
                .Events(c => c.Change("Change"))
                .MinLength(2).EnforceMinLength(true)
                .DataSource(source => source.Read(read => read.Action("GetUserGroups", "UserInUserGroups", new
                {
                    area = "Administration",
                    userId = Model.UserId
                }).Data("GetParams")).ServerFiltering(true))
        );

#line default
#line hidden
#nullable disable
            // The save button starts disabled and stays so until Change sees at least one selected
            // group. Its id is what the click handler binds to.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <span id=\"selectionSummary\"></span>\r\n    <div class=\"row mx-0 w-100 d-flex justify-content-end\">\r\n        <button type=\"submit\" id=\"addUserInUserGroups\" class=\"bt\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>\r\n            <span>\r\n                ");
            // Opens the scope for the save button's Translation tag. The child content is empty,
            // so the label comes entirely from the tag helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d1f31450252221f0b4628ea281e83b1d1ccf5a521fb37acbe6ff849b84cd579e10987", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // groupKey is captured through the attribute buffer, set on the helper, and also
            // recorded on the context so it appears among the tag's attributes.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // itemKey is taken from the shared static attribute instead of being written through
            // the buffer.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // If the helper leaves the content unmodified, SetOutputContentAsync renders the tag's
            // own empty child content in its place.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this tag's scope and restores the previous context before the next literal
            // is written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button type=\"submit\" id=\"cancelUserInUserGroups\" class=\"bt bt-cancel\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>\r\n                ");
            // Same sequence as the save label, but with the cancelButton item key for the cancel
            // button.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d1f31450252221f0b4628ea281e83b1d1ccf5a521fb37acbe6ff849b84cd579e13178", async() => {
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
            // The window, MultiSelect and grid widgets are looked up once when the document is
            // ready, and both click handlers reuse them. The user id is written directly after
            // "var currentUser =".
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document)\r\n        .ready(function ()\r\n        {\r\n            var windowsAddUserIntoUserGroups = $(\'#UserInUserGroupsWindow\').data(\"kendoWindow\");\r\n            var multiSelectUserGroups = $(\"#selectedUserGroups\").data(\"kendoMultiSelect\");\r\n            var userInUserGroupsGrid = $(\"#UserInUserGroupsGrid\").data(\"kendoGrid\");\r\n\r\n            $(\"#addUserInUserGroups\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        var currentUser = ");
#nullable restore
#line 170 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
                                   // Written without quotes, so whatever text the id renders to
                                   // becomes the JavaScript expression assigned to currentUser.
                                   Write(Model.UserId.GetValueOrThrow());

#line default
#line hidden
#nullable disable
            // The payload pairs currentUser with the selected group id array. The POST only
            // happens when value() is defined and non-empty. Otherwise an info notification is
            // shown and nothing is sent.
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
#line 182 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
                                // The POST target is resolved on the server with the
                                // Administration area, so the script carries a ready URL.
                                Write(Url.Action("SaveUserInUserGroups", "UserInUserGroups", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // The success and error handlers are identical: notify with the response, clear the
            // selection, close the window, then clear the grid selection and re-read its data.
            // Setting value from code does not raise change on its own, so the trigger is what
            // runs Change and disables the save button again for the next opening.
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
                                multiSelectUserGroups.value(""""); // remove selected values from multielect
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
#line 211 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
                                                  // Inserted between single quotes in the script, so
                                                  // the name becomes the NameEntity string of the info
                                                  // notification.
                                                  Write(Model.FullName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n                                        Message: \'");
#nullable restore
#line 212 "D:\Projets\SMA\source\UI\Areas\Administration\Views\UserInUserGroups\_AddUserIntoUserGroupsPopup.cshtml"
                                             // The message shown when save is clicked with no
                                             // group selected.
                                             Write(Html.TranslationString("Generic.Notifications", "noSelectedElements"));

#line default
#line hidden
#nullable disable
            // Cancel looks up the MultiSelect again, clears it, triggers change to disable the
            // save button, and closes the window. Unlike save, it leaves the grid untouched.
            WriteLiteral(@"',
                                        Type: ""info""
                                    }
                                ]);
                        }
                    });

            $(""#cancelUserInUserGroups"")
                .on(""click"",
                    function()
                    {
                        // Reinitialize the multiselect after closing the window
                        var multiSelect = $(""#selectedUserGroups"").data(""kendoMultiSelect"");

                        multiSelect.value("""");
                        multiSelect.trigger(""change"");
                        windowsAddUserIntoUserGroups.close();
                    });
        });
</script>


");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected when the page is activated. It supplies the formatted heading text that
        /// includes the user's name.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Used only to build the SaveUserInUserGroups URL inside the save script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed helper that provides TranslationString for the labels and messages and Kendo() for
        /// the MultiSelect builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<AddUserInUserGroupsViewModel> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
