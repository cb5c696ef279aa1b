/*
 * Renders the popup that gives one user new role-and-domain pairs. The page writes a script block,
 * then two filtered Kendo drop-down lists, add and delete icon buttons, an empty grid host, and
 * translated save and cancel buttons. The script keeps pending pairs in a local Kendo data source
 * shown in #gridAddUserRole and rejects any pair already present there or in the page's
 * #UserRolesGrid. On save it posts every pending pair, with the model's user id, to the
 * SaveUserRoles action as JSON. Server values reach the script by being written straight into its
 * text, and both button labels go through a TranslationTagHelper, each inside its own Begin/End
 * scope on one shared scope manager.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserRoles__AddUserRole), "mvc.1.0.view", "/Areas/Administration/Views/UserRoles/_AddUserRole.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    #nullable restore

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    using global::Kendo.Mvc.UI;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line (7,2)-(7,29) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"
using CalreVik.BLL.Core.Providers;

#line default
#line hidden
#nullable disable

    #nullable restore
#line (8,2)-(8,42) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable

    #nullable restore
#line (9,2)-(9,73) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"

#line default
#line hidden
#nullable disable

    #nullable restore
#line (10,2)-(10,48) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"

#line default
#line hidden
#nullable disable

    #nullable restore
#line (11,2)-(11,46) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"
using CalreVik.Framework.Extensions;

#line default
#line hidden
#nullable disable

    #nullable restore
#line (12,2)-(12,17) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable

    #nullable restore
#line (13,2)-(13,27) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\_Imports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable

    // Page bound to AddUserRoleViewModel; its ExecuteAsync writes the whole output in one pass, in
    // document order, and reads the model only for its Id.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserRoles/_AddUserRole.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserRoles__AddUserRole : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserRoles.AddUserRoleViewModel>
    #nullable disable
    {
        /// <summary>
        /// Shared by every render of the page; its value becomes the ItemKey of the save button's
        /// translation, paired with the group key captured at render time.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Shared by every render; its value becomes the ItemKey of the cancel button's
        /// translation, under the same group key as the save label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so the group key can be handed to the tag helper as a plain
        /// string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Context of the tag helper being rendered; each Begin and End on the scope manager
        /// replaces it, so it is only meaningful between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to a context; one runner serves both buttons.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing store for the lazily built scope manager below; stays null until the first tag
        /// helper is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Bound to this page's writing-scope methods, so tag helper content is captured into the
        /// page's own buffers; both buttons share the one instance.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check makes creation happen once per page instance; every later read
                // returns the same manager.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned for each translated button, so after the second block it refers to the cancel
        /// label's helper; nothing reads it between the blocks.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes strictly top to bottom: script, drop-down row, grid host, then buttons. Each
        /// Write of a C# value is spliced into the surrounding literal text, so the literals on
        /// either side must keep the quotes and punctuation that make the script valid.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Starts the script with a local data source that has no transport, so pending pairs
            // exist only in the browser until save; RoleId and DomainId are declared numbers, the
            // names strings. The grid's first column is a checkbox selector that drives multi-row
            // delete, and the role title's opening quote is closed by the next literal.
            WriteLiteral("<script>\r\n    var dataSource = new kendo.data.DataSource\r\n    ({\r\n        autoSync: true,\r\n        schema: {\r\n            model: {\r\n                fields: {\r\n                    RoleName: { type: \"string\"},\r\n                    RoleId: { type: \"number\"},\r\n                    DomainName: { type: \"string\"},\r\n                    DomainId: { type: \"number\"}\r\n                }\r\n            }\r\n        }\r\n    });\r\n\r\n    // Grid virtuel des associations dans le window popup\r\n    $(\"#gridAddUserRole\").kendoGrid({\r\n        dataSource: dataSource,\r\n        scrollable: { Height : \"Auto\"},\r\n        columns: [\r\n            { selectable: true, width: \"50px\" },\r\n            {\r\n                field: \"RoleName\",\r\n                title: \'");
            // Translated header of the role column, written between the single quotes that open in
            // the literal above and close in the one below.
            Write(
#nullable restore
#line (52,62)-(52,129) 28 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Translation("UI.Administration.RoleSummary", "headerRoleName")

#line default
#line hidden
#nullable disable
            );
            // Closes the role title and hides RoleId; hidden id columns keep the ids on each row
            // for the duplicate check and the save payload while only names are shown.
            WriteLiteral(@"'

            },
            {
                field: ""RoleId"",
                hidden : true
            },
            {
                field: ""DomainName"",
                title: '");
            // Translated header of the domain column, again placed inside single quotes.
            Write(
#nullable restore
#line (61,62)-(61,137) 28 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Translation("UI.Administration.DomainAction", "placeHolderDomainName")

#line default
#line hidden
#nullable disable
            );
            // On selection change the grid passes itself and the delete button to
            // DisabledWrappedButtonGrid. The literal ends with an assignment whose right-hand side
            // is the user id written next.
            WriteLiteral(@"'
            },
            {
                field: ""DomainId"",
                hidden : true
            }],
        change: function (e)
        {
            DisabledWrappedButtonGrid($(""#gridAddUserRole""), $(""#deleteUserRole""));
        }
    });

    var gridAddUserRole = $('#gridAddUserRole').data(""kendoGrid""); // Grid virtuel des associations
    var currentUser = ");
            // User id written as a bare script expression with no quotes, so its text form must
            // itself be valid script; it becomes currentUser and is copied into every saved pair.
            Write(
#nullable restore
#line (75,22)-(75,48) 37 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Model.Id.GetValueOrThrow()

#line default
#line hidden
#nullable disable
            );
            // The ready handler wires the popup. Add builds a row from the two drop-down lists and
            // looks for the same RoleId and DomainId in the pending grid and in #UserRolesGrid;
            // loose == lets a string value from a drop-down match a number. Example: role 3 in
            // domain 7 already listed in #UserRolesGrid gives an info notification and no row,
            // while a new pair is added and enables save.
            WriteLiteral(@"; // Get the user's id for action association (domain, role)
    var windowAddUserRole = $('#windowAddUserRole').data(""kendoWindow""); // Window popup pour les associations

    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var domainDrop = $(""#DomainDropDown"").data(""kendoDropDownList"");
            var gridAddUserRole = $(""#gridAddUserRole"").data(""kendoGrid"");
            
            resizeGridContentForPopin(""#gridAddUserRole"");

            windowAddUserRole.bind(""resize"", function () {
                resizeGridContentForPopin(""#gridAddUserRole"")
            })

            // boutton ajouter Role, Domain dans la popup des associations
            $(""#btnAddLine"")
                .on(""click"",
                    function()
                    {
                        var roleId = roleDrop.value();
                        var roleText = roleDrop.text();
                        var domainText = domainDrop.text();
                        var domainId = domainDrop.value();
                        var item = { RoleName: roleText, RoleId: roleId, DomainName: domainText, DomainId: domainId };

                        // Check if element Already exists in the grid to prevent duplicate
                        var foundDataItems = $(""#gridAddUserRole"").data(""kendoGrid"").dataSource.data().find(
                            function (dataItem)
                            {
                                return (dataItem.RoleId == item.RoleId && dataItem.DomainId == item.DomainId);
                            });
                        var foundDataItemsInserted = $(""#UserRolesGrid"").data(""kendoGrid"").dataSource.data().find(
                            function (dataItem)
                            {
                                return (dataItem.RoleId == item.RoleId && dataItem.DomainId == item.DomainId);
                            });
                        // If exists display info notification
                        if (foundDataItems || foundDataItemsInserted)
                        {
                            window.loadNotification(
                                [
                                    {
                                        NameEntity: roleText,
                                        Message: '");
            // Translated message of the duplicate notification, inside single quotes, shown with
            // the role text as the entity name.
            Write(
#nullable restore
#line (119,52)-(119,116) 38 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Translation("Generic.Notifications", "existingAssociation")

#line default
#line hidden
#nullable disable
            );
            // Delete removes every selected row, disables save when none remain, and greys the
            // delete button since nothing stays selected. Save maps each pending row to UserId,
            // RoleId and DomainId and wraps the array as ListUserRoles; two rows give one object
            // whose ListUserRoles holds two entries sharing the same UserId.
            WriteLiteral(@"',
                                        Type: ""info""
                                    }
                                ]);
                        }
                        else
                        {
                            gridAddUserRole.dataSource.add(item);
                            $(""#saveUserRole"").prop(""disabled"", false);
                        }
                    });

            // button supprimer les associations dans le grid virtuel
            $(""#deleteUserRole"")
                .on(""click"",
                    function()
                    {
                        var selectedElements = gridAddUserRole.select();
                        for (var i = 0; i < selectedElements.length; i++)
                        {
                            var item = gridAddUserRole.dataItem(selectedElements[i]);
                            gridAddUserRole.dataSource.remove(item);
                        }
                        gridAddUserRole.refresh();
                        gridAddUserRole.dataSource.sync();
                        if (gridAddUserRole.dataSource.data().length == 0)
                        {
                            $(""#saveUserRole"").prop(""disabled"", true);
                        }
                        $(""#deleteUserRole"").addClass(""disableBtn"");
                    });

            //Post when the user clicks save on window with roles and domains for a given user
            $(""#saveUserRole"")
                .on(""click"",
                    function()
                    {
                        var userRoles = new Array();
                        var userRole = gridAddUserRole.dataSource.data();

                            // Construction de l'objet JSON pour envoi du Model
                            for (var i = 0; i < userRole.length; i++)
                            {
                                var request = {};
                                request.UserId = currentUser;
                                request.RoleId = userRole[i].RoleId;
                                request.DomainId = userRole[i].DomainId;
                                userRoles.push(request);
                            }

                            // Convert to complex json object before post
                            userRoles = JSON.stringify({ ""ListUserRoles"": userRoles });

                            $.ajax({
                                type: 'POST',
                            url: '");
            // Server-built URL of the SaveUserRoles action in the Administration area, placed
            // inside the ajax url string.
            Write(
#nullable restore
#line (210,34)-(210,107) 36 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Url.Action("SaveUserRoles", "UserRoles", new { area = "Administration" })

#line default
#line hidden
#nullable disable
            );
            // Success shows the returned notifications, closes the popup and rereads
            // #UserRolesGrid, so saved pairs appear there and count in the next duplicate check.
            // Error also notifies and closes but does not reread. Cancel only closes, refreshes
            // and syncs; it removes no pending row.
            WriteLiteral(@"',
                                data: userRoles,
                                cache: false,
                                contentType: 'application/json; charset=utf-8',
                                dataType: 'json',
                                success: function(result)
                                {
                                    window.loadNotification(result);
                                    windowAddUserRole.close();
                                    $(""#UserRolesGrid"").data(""kendoGrid"").dataSource
                                        .read(); // Grid of associations in the user action view
                                },
                                error: function(result, status, error)
                                {
                                    window.loadNotification(result);
                                    windowAddUserRole.close();
                                }
                            });


                    });

            // Cancel button of window Add user role and domain
            $(""#cancelUserRole"").on(""click"",
                function()
                {
                    windowAddUserRole.close();
                    gridAddUserRole.refresh();
                    gridAddUserRole.dataSource.sync();
                });
        });

</script>

<div class=""col-12 h-100 d-flex flex-column align-items-start"">
    <!-- #region DropDownLists with domains and roles -->
    <div class=""row w-100 mx-0"">
        <div class=""col-5 px-0"">
            ");
            // Role picker; its name must stay RoleDropDown because the script finds it by that id.
            // Items are read from GetRoles on UserGroupRole with server-side Contains filtering;
            // the Value field supplies RoleId and the Text field supplies RoleName.
            Write(
#nullable restore
#line (248,13)-(248,324) 23 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Kendo().DropDownList().Name("RoleDropDown").HtmlAttributes(new { @class = "mr-2" }).DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source => { source.Read(read => { read.Action("GetRoles", "UserGroupRole", new { area = "Administration" }); }).ServerFiltering(true); })

#line default
#line hidden
#nullable disable
            );
            // Closes the role column and opens the domain column.
            WriteLiteral(@"
        </div>
        <div class=""col-5 pr-0"">
            ");
            // Domain picker, found by the script as DomainDropDown; it reads GetDomains by POST
            // rather than the default verb, also filters on the server, and supplies DomainId and
            // DomainName.
            Write(
#nullable restore
#line (251,13)-(251,308) 26 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Kendo().DropDownList().Name("DomainDropDown").DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source => { source.Read(read => { read.Action("GetDomains", "UserGroupRole", new { area = "Administration" }).Type(HttpVerbs.Post); }).ServerFiltering(true); })

#line default
#line hidden
#nullable disable
            );
            // Add button host; btnAddLine is the id the click handler binds, and its tooltip text
            // follows.
            WriteLiteral(@"
        </div>
        <div class=""col-2 px-0 d-flex justify-content-end"">
            <div class=""wrapperBtn"" id=""btnAddLine"">
                <div class=""iconBtn-blue"">
                    <div class=""tooltipText"">");
            // Tooltip label of the add button.
            Write(
#nullable restore
#line (255,47)-(255,94) 31 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Translation("Generic.Labels", "addButton")

#line default
#line hidden
#nullable disable
            );
            // The delete button starts with disableBtn, the same class the delete handler adds
            // back after removing rows.
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-plus-circle""></i></span>
                </div>
            </div>
            <div class=""wrapperBtn disableBtn"" id=""deleteUserRole"">
                <div class=""iconBtn-dark mr-0"">
                    <div class=""tooltipText"">");
            // Tooltip label of the delete button.
            Write(
#nullable restore
#line (260,47)-(260,97) 34 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Html.Translation("Generic.Labels", "deleteButton")

#line default
#line hidden
#nullable disable
            );
            // Empty host for the pending grid; the script's kendoGrid call targets this id.
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-trash-alt""></i></span>
                </div>
            </div>
        </div>
    </div>
    <!-- #endregion -->
    <!-- #region Grid virtuel de l'ajout des associations -->
    <div class=""row w-100 h-100 mx-0 mb-auto"">
        <div class=""col-12 px-0"">
            <div id=""gridAddUserRole""></div> ");
            // Save starts disabled and only the add handler enables it, so a fresh popup cannot
            // post an empty list.
            WriteLiteral(@"
        </div>
    </div>
    <!-- #endregion -->
    <!-- #region Button Sauvegarder et Annuler dans la Poupup des associations -->
    <div class=""row w-100 mx-0 d-flex justify-content-end"">
        <button class=""bt"" id=""saveUserRole"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            ");
            // Opens a scope for the save label's Translation element; the empty body delegate
            // means the element has no child content. Begin must come before Add and the attribute
            // calls, since they act on the context it returns.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "fe5ff26ba46d5c070acb0742ea844397fd9d61f5d4681bbca4aaeb53695463c719452", async() => {
            }
            );
            // A new helper per element, created through the page so it receives its dependencies.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Captures the literal group key as text; writes are redirected until
            // EndWriteTagHelperAttribute returns them.
            BeginWriteTagHelperAttribute();
#nullable restore
#line (266,42)-(266,56) 15 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The group key is set on the helper and also recorded on the context as a bound
            // attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (266,68)-(266,79) 13 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
// Item key taken from the shared static attribute, so the save label is looked up under
// Generic.Labels with validButton.
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the helper; when it leaves the content unmodified, the element's own empty body
            // is rendered as content instead.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
#nullable restore
#line (266,13)-(266,95) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
// Writes the finished element into the page output.
Write(__tagHelperExecutionContext.Output);

#line default
#line hidden
#nullable disable
            // Closes the scope; it must pair with the Begin above before the next element opens
            // its own.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
        </button>
        <button class=""bt bt-cancel"" id=""cancelUserRole"">
            <i class=""fas fa-arrow-left""></i>
            <span>");
            // Second scope, with the same steps as the save label, for the cancel label inside the
            // span.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "fe5ff26ba46d5c070acb0742ea844397fd9d61f5d4681bbca4aaeb53695463c721554", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line (269,50)-(269,64) 15 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (269,76)-(269,88) 10 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
// The cancel label's item key comes from the second static attribute, cancelButton, under the same
// group key.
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
#nullable restore
#line (269,19)-(269,104) 1 "C:\CredApplications\CredApplications.Master\Front\CalreVik.Front.UI\Areas\Administration\Views\UserRoles\_AddUserRole.cshtml"
Write(__tagHelperExecutionContext.Output);

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the span, buttons and container; the script's handlers depend on every id
            // written above being present in the page.
            WriteLiteral(@"</span>
        </button>
    </div>
    <!-- #endregion -->
</div>");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected properties are filled in before ExecuteAsync runs; the private setters keep the
        /// page from reassigning them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used above to build the SaveUserRoles URL.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the view model; Html.Translation and Html.Kendo() above are calls on this
        /// helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserRoles.AddUserRoleViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
