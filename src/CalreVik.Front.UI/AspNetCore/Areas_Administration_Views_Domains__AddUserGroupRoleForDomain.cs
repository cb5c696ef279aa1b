/*
 * Renders a popup for adding role and user-group pairs to one domain. Two dropdowns load their
 * options from the GetRoles and GetUserGroups actions. An add button copies the chosen pair into a
 * grid that lives only in the browser, unless that pair is already in this grid or in the domain's
 * existing grid (#UserGroupRolesGridForDomain on the host page). Save posts every row to
 * SaveUserGroupRolesForDomain, then closes the window and reloads the host grid. The script needs
 * the host page to supply the kendoWindow #windowAddUserGroupRoleForDomain,
 * window.loadNotification and DisabledWrappedButtonGrid.
 */
#pragma checksum "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "db9eba51df61340eaa0b9a964120e5cf5304ebcd"
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Administration_Views_Domains__AddUserGroupRoleForDomain), @"default", @"/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Controllers;
    using CalreVik.Front.UI.Models;
    using CalreVik.Front.Contracts;
    using CalreVik.Front.BLL;
    using CalreVik.Framework.Contracts;
    using CalreVik.Front.BLL.I18n;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Domain.Contracts.Models;
    using CalreVik.Domain.Contracts.Services;
    using CalreVik.Framework.Contracts.Repositories;
    using CalreVik.BLL.Services;
    using CalreVik.Front.UI.Areas.Administration;
    using CalreVik.Front.UI.Areas.Administration.Controllers;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.UserLicenses;
    using CalreVik.Administration.Contracts.Models.WebUserLicence;
    using CalreVik.BLL.Core.Services.Deduplication;
    using Microsoft.PowerBI.Api.V2.Models;
    using System.Threading.Tasks;
    using CalreVik.Front.UI.Areas.Administration.Models.Domains;
    using CalreVik.BLL.Core.Services.Deduplication.Model;
    using Microsoft.AspNetCore.Antiforgery;
    using CalreVik.GetPubmedData.Job;
    using CalreVik.Common;
    #line 1 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Administration.Contracts.Models.WebUsers;

    #line default
    #line hidden
#line 1 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
    using CalreVik.BLL.Core.Enums;

    #line default
    #line hidden
    /// <summary>
    /// Each attribute pairs a source path with its SHA1 hash. The second hash matches the one on
    /// the imports class in the other file, tying this page to those imports.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"db9eba51df61340eaa0b9a964120e5cf5304ebcd", @"/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_Domains__AddUserGroupRoleForDomain : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Domains.UserGroupRoleWindowViewModel>
    {
        /// <summary>
        /// The itemKey of the save button's Translation tag helper; it is static, so one instance
        /// serves every render.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The itemKey of the cancel button's Translation tag helper, paired with the same
        /// "Generic.Labels" group key as the save label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The context of the tag helper being rendered right now; Begin replaces it for each
        /// Translation tag and End hands back the outer one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the rendered text of the groupKey attribute between EndWriteTagHelperAttribute and
        /// its assignment to GroupKey.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Starts as null; the property below builds the scope manager only on first use, so
        /// renders that reach no tag helper never create one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager is bound to this page's start and end writing-scope methods, so
                    // tag helper content is buffered and not written straight to the response.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reused for both Translation tags; a fresh instance is assigned before each one, so no
        /// state carries over from the save label to the cancel label.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Writes the output in document order: a script block with translated titles, the domain
        /// id and the save URL spliced between literal chunks, then the markup with the two
        /// dropdowns, the add and delete buttons, the grid container and a footer with two
        /// translated button labels.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair marks the source offset and length of the text
            // written between them; the last argument tells whether that text is literal markup or
            // an evaluated expression.
            BeginContext(203, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(257, 751, true);
            // The in-browser DataSource has no transport, so sync and autoSync send nothing to the
            // server; rows reach the server only through the save handler's ajax post.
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
            EndContext();
            BeginContext(1009, 100, false);
#line 27 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                  // The translated column title lands inside a single-quoted JavaScript string, so
                  // the translation text must not contain an unescaped single quote or the script
                  // stops parsing.
                  Write(Html.Translation("UI.Administration.RoleSummary", "headerRoleName"));

#line default
#line hidden
            EndContext();
            BeginContext(1109, 194, true);
            WriteLiteral(@"'
            },
            {
                field: ""RoleId"",
                hidden: true
            },
            {
                field: ""UserGroupName"",
                title: '");
            EndContext();
            BeginContext(1304, 110, false);
#line 37 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                  Write(Html.Translation("UI.Administration.UserGroupSummary", "headerUserGroupName"));

#line default
#line hidden
            EndContext();
            BeginContext(1414, 437, true);
            // The grid's change handler passes the grid and the delete button to
            // DisabledWrappedButtonGrid whenever the row selection changes.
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
            EndContext();
            BeginContext(1853, 21, false);
#line 55 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                     // The domain id is written unquoted, so the browser reads it as a JavaScript
                     // literal; a CurrentDomainId of 12 yields "var currentDomainId = 12;", and
                     // that value is copied into every row the save handler posts.
                     Write(Model.CurrentDomainId);

#line default
#line hidden
            EndContext();
            BeginContext(1875, 2312, true);
            // The add handler reads the dropdowns' value() and text() at click time, so each row
            // keeps the display names shown then alongside the ids.
            WriteLiteral(@"; // Get the user's id for action association (usergroup, role)
    var windowAddUserGroupRoleForDomain = $('#windowAddUserGroupRoleForDomain').data(""kendoWindow""); // Window popup pour les associations

    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var userGroupDrop = $(""#UserGroupDropDown"").data(""kendoDropDownList"");
            var gridAddUserGroupRoleForDomain = $(""#gridAddUserGroupRoleForDomain"").data(""kendoGrid"");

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

");
            // Both lookups compare with loose ==, so a dropdown value held as the string "5" still
            // matches a numeric id 5 in either grid. If the host page has no kendoGrid on
            // #UserGroupRolesGridForDomain, the second lookup throws and no row is added.
            WriteLiteral("                        // Check if element Already exists in the grid to prevent duplicate\r\n                        var foundDataItems = $(\"#gridAddUserGroupRoleForDomain\").data(\"kendoGrid\").dataSource.data().find(\r\n                            function (dataItem)\r\n                            {\r\n                                return (dataItem.RoleId == item.RoleId && dataItem.UserGroupId == item.UserGroupId);\r\n                            });\r\n                        var foundDataItemsInserted = $(\"#UserGroupRolesGridForDomain\").data(\"kendoGrid\").dataSource.data().find(\r\n                            function (dataItem)\r\n                            {\r\n                                return (dataItem.RoleId == item.RoleId && dataItem.UserGroupId == item.UserGroupId);\r\n                            });\r\n                        // If exists display info notification\r\n                        if (foundDataItems || foundDataItemsInserted)\r\n                        {\r\n                            window.loadNotification(\r\n                                [\r\n                                    {\r\n                                        NameEntity: roleText,\r\n                                        Message: '");
            EndContext();
            BeginContext(4188, 98, false);
#line 83 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                                            // The notification message is also placed inside
                                            // single quotes in the script, so it has the same
                                            // quoting limit as the column titles.
                                            Write(Html.Translation("Generic.Notifications", "existingAssociation"));

#line default
#line hidden
            EndContext();
            BeginContext(4286, 2750, true);
            // Adding a row is the only step that enables the save button; the button starts out
            // disabled in the markup.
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
            EndContext();
            BeginContext(7037, 52, false);
#line 142 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                                 // Url.Action resolves the route of the
                                 // SaveUserGroupRolesForDomain action on the Domains controller.
                                 // If no route matches it returns null, and the ajax url is then
                                 // written as an empty string.
                                 Write(Url.Action("SaveUserGroupRolesForDomain", "Domains"));

#line default
#line hidden
            EndContext();
            BeginContext(7089, 1663, true);
            // The delete loop reads all selected rows before it removes any, so each one is
            // removed once. With no selection the loop does nothing, yet the handler still greys
            // out the delete button. Save is disabled again only when the grid becomes empty. Two
            // rows, role 3 with group 7 and role 3 with group 9, in domain 12 are posted as a
            // listUserGroupRoles array of two objects, each with domainId 12, RoleId 3 and GroupId
            // 7 or 9. On success the host grid is re-read; on error the window only closes.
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
            // Cancel closes the window and refreshes the grid without removing its rows, so pairs
            // added earlier are still there if the same window is opened again.
            WriteLiteral(@"});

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

<div class=""col-12"">
    <!-- #region DropDownLists with Groups and Roles -->
    <div class=""col-12 d-flex flex-row px-0"">
        <div class=""col text-center buttons-action px-0"">
            ");
            EndContext();
            BeginContext(8754, 874, false);
#line 183 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
       // Name sets the element id that the script reads through $("#RoleDropDown"), so renaming it
       // breaks the add handler. With ServerFiltering on, text typed into the Contains filter is
       // sent to GetRoles on the UserGroupRole controller instead of being matched in the browser.
       Write(Html.Kendo().DropDownList()
            .Name("RoleDropDown")
            .HtmlAttributes(new { @class = "mr-2" })
            .DataTextField("Text")
            .DataValueField("Value")
            .Filter(FilterType.Contains)
            .DataSource(source =>
            {
                source.Read(read => { read.Action("GetRoles", "UserGroupRole"); })
                    .ServerFiltering(true);
            })
        );

#line default
#line hidden
            EndContext();
            BeginContext(9629, 14, true);
            WriteLiteral("\r\n            ");
            EndContext();
            BeginContext(9645, 800, false);
#line 195 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
       // Uses the same server-side Contains filtering as the role list, but against GetUserGroups;
       // its id UserGroupDropDown is the one the add handler reads.
       Write(Html.Kendo().DropDownList()
            .Name("UserGroupDropDown")            
            .DataTextField("Text")
            .DataValueField("Value")
            .Filter(FilterType.Contains)
            .DataSource(source =>
            {
                source.Read(read => { read.Action("GetUserGroups", "UserGroupRole"); })
                    .ServerFiltering(true);
            })
        );

#line default
#line hidden
            EndContext();
            BeginContext(10446, 152, true);
            // The add button is a div with the id btnAddLine rather than a button element; the
            // script binds its click handler by that id.
            WriteLiteral("\r\n\r\n            <div class=\"wrapperBtn\" id=\"btnAddLine\">\r\n                <div class=\"iconBtn-blue mr-0\">\r\n                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(10599, 81, false);
#line 205 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                                         Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
            EndContext();
            BeginContext(10680, 284, true);
            // deleteUserRole starts with the disableBtn class. The grid's change handler and the
            // delete handler, which adds disableBtn back after each removal, are the only script
            // that touches it.
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-plus-circle""></i></span>
                </div>
            </div>
            <div class=""wrapperBtn disableBtn"" id=""deleteUserRole"">
                <div class=""iconBtn-dark mr-0"">
                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(10965, 84, false);
#line 210 "/Areas/Administration/Views/Domains/_AddUserGroupRoleForDomain.cshtml"
                                         Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            // The empty div gridAddUserGroupRoleForDomain is the element the script turns into the
            // kendoGrid and reads back with data("kendoGrid").
            BeginContext(11049, 508, true);
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-trash-alt""></i></span>
                </div>
            </div>

        </div>
    </div>
    <!-- #endregion -->
    <!-- #region Grid virtuel de l'ajout des associations -->
    <div class=""col-12 d-flex flex-row px-0"">
        <div class=""col text-right buttons-action px-0"">
        </div>
    </div>
    <div class=""col-12 d-flex flex-row px-0"">
        <div class=""col px-0"">
            <div id=""gridAddUserGroupRoleForDomain""></div> ");
            EndContext();
            BeginContext(11593, 312, true);
            // The save button is rendered with disabled="disabled"; the script enables it only
            // once a row has been added.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <!-- #region Button Sauvegarder et Annuler dans la Poupup des associations -->\r\n    <div class=\"modal-footer pr-0\">\r\n        <button class=\"bt\" id=\"saveUserGroupRoleForDomain\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>\r\n            <span>\r\n                ");
            EndContext();
            BeginContext(11905, 112, false);
            // Starts a scope for the Translation tag with both a start and an end tag and an empty
            // body; the id string keys this tag's execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "db9eba51df61340eaa0b9a964120e5cf5304ebcd21081", async() => {
            }
            );
            // The tag helper's GroupKey comes from the buffered literal "Generic.Labels", while
            // its ItemKey comes from the shared static attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // The attribute is also recorded on the context, so the tag helper output keeps
            // groupKey along with the property value.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the tag helper set no content, SetOutputContentAsync runs the tag's own body,
            // which is empty here.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End closes this tag's scope, so the next Translation tag starts from the outer
            // context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(12017, 198, true);
            WriteLiteral(@"
            </span>
        </button>
        <button class=""bt bt-cancel"" id=""cancelUserGroupRoleForDomain"">
            <i class=""fas fa-arrow-left""></i>
            <span>
                ");
            EndContext();
            BeginContext(12215, 113, false);
            // Builds the cancel label the same way as the save label, differing only in the scope
            // id and in using itemKey "cancelButton".
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "db9eba51df61340eaa0b9a964120e5cf5304ebcd23319", async() => {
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
            EndContext();
            BeginContext(12328, 110, true);
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n    <!-- #endregion -->\r\n    <!-- #endregion -->\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these injected properties before ExecuteAsync runs; Url builds
        /// the save URL and Html serves the translations and the Kendo dropdowns.
        /// </summary>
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
