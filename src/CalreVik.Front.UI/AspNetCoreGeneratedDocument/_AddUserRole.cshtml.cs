/*
 * Renders the popup used to add role and domain associations to one user. The page first writes a
 * script and then the markup: two Kendo drop-downs that load roles and domains from server
 * actions, an add and a delete button, a grid for associations not yet saved, and save and cancel
 * buttons whose labels come from the translation tag helper. On the client, the add button copies
 * the drop-down choices into the grid's in-memory DataSource, after checking for duplicates in
 * that grid and in #UserRolesGrid. Delete removes the selected rows. Save posts every row as JSON
 * to SaveUserRoles and then reloads #UserRolesGrid. The script also reads #windowAddUserRole and
 * #UserRolesGrid, which this markup does not render, so both must already be on the page when it
 * runs.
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
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.Filters;
    using Kendo.Mvc.Rendering;
    using Kendo.Mvc.Security;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Framework.Extensions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #line hidden
    /// <summary>
    /// Ties this page class to its view path, so the view engine can find it by that identifier;
    /// the model type is AddUserRoleViewModel.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserRoles/_AddUserRole.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserRoles__AddUserRole : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserRoles.AddUserRoleViewModel>
    {
        /// <summary>
        /// Shared attribute that supplies itemKey "validButton" to the save button's Translation
        /// tag helper; it is both assigned to the helper and added to the tag's attribute list.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Same as the save-button attribute, but supplies itemKey "cancelButton" for the cancel
        /// button's label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the tag helper being rendered; Begin on the scope manager replaces it, and
        /// End gives back the outer context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute until it is assigned to the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily, once per page instance, and bound to this page's writing-scope callbacks
        /// so tag helper content is captured and not written straight to the response.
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
        /// One field serves both Translation tags; each use replaces it with a fresh instance from
        /// CreateTagHelper before configuring it.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole output in document order: script, drop-downs, buttons, then the two
        /// translated button labels.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Defines the client DataSource for pending associations with four typed fields; no
            // read or save transport is set, so rows stay in the browser until the save handler
            // posts them. The grid has a checkbox column for multi-select and hides the id
            // columns.
            WriteLiteral("<script>\r\n    var dataSource = new kendo.data.DataSource\r\n    ({\r\n        autoSync: true,\r\n        schema: {\r\n            model: {\r\n                fields: {\r\n                    RoleName: { type: \"string\"},\r\n                    RoleId: { type: \"number\"},\r\n                    DomainName: { type: \"string\"},\r\n                    DomainId: { type: \"number\"}\r\n                }\r\n            }\r\n        }\r\n    });\r\n\r\n    // Grid virtuel des associations dans le window popup\r\n    $(\"#gridAddUserRole\").kendoGrid({\r\n        dataSource: dataSource,\r\n        scrollable: { Height : \"Auto\"},\r\n        columns: [\r\n            { selectable: true, width: \"50px\" },\r\n            {\r\n                field: \"RoleName\",\r\n                title: \'");
// Column header text comes from the translation group and key and is written inside a
// single-quoted JavaScript string.
Write(Html.Translation("UI.Administration.RoleSummary", "headerRoleName"));

            WriteLiteral("\'\r\n\r\n            },\r\n            {\r\n                field: \"RoleId\",\r\n                hidden : true\r\n            },\r\n            {\r\n                field: \"DomainName\",\r\n                title: \'");
Write(Html.Translation("UI.Administration.DomainAction", "placeHolderDomainName"));

            // On every selection change DisabledWrappedButtonGrid is given the grid and
            // #deleteUserRole, so the delete button follows the selection state.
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
// Model.Id passes through GetValueOrThrow and is written without quotes as currentUser; every row
// sent by the save handler copies it into UserId.
Write(Model.Id.GetValueOrThrow());

            // The ready handler looks up the two drop-downs and the grid, sizes the grid for the
            // popup, sizes it again on each window resize and sets up tooltips inside
            // #add-user-role.
            WriteLiteral(@"; // Get the user's id for action association (domain, role)
    var windowAddUserRole = $('#windowAddUserRole').data(""kendoWindow""); // Window popup pour les associations

    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var domainDrop = $(""#DomainDropDown"").data(""kendoDropDownList"");
            var gridAddUserRole = $(""#gridAddUserRole"").data(""kendoGrid"");
            
            resizeGridContentForPopin(""#gridAddUserRole"");
             prepareButtonTooltips('#add-user-role');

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
     ");
            // The duplicate check uses loose == on both ids, so a string value from a drop-down
            // matches a stored number. For example, with role 3 and domain 7 already in
            // #UserRolesGrid, picking them again finds a match, and nothing is added to the
            // pending grid.
            WriteLiteral("                   var item = { RoleName: roleText, RoleId: roleId, DomainName: domainText, DomainId: domainId };\r\n\r\n                        // Check if element Already exists in the grid to prevent duplicate\r\n                        var foundDataItems = $(\"#gridAddUserRole\").data(\"kendoGrid\").dataSource.data().find(\r\n                            function (dataItem)\r\n                            {\r\n                                return (dataItem.RoleId == item.RoleId && dataItem.DomainId == item.DomainId);\r\n                            });\r\n                        var foundDataItemsInserted = $(\"#UserRolesGrid\").data(\"kendoGrid\").dataSource.data().find(\r\n                            function (dataItem)\r\n                            {\r\n                                return (dataItem.RoleId == item.RoleId && dataItem.DomainId == item.DomainId);\r\n                            });\r\n                        // If exists display info notification\r\n                        if (foundDataItems || foundDataItemsInserted)\r\n                        {\r\n  ");
            // When a duplicate is found, an info notification naming the role is shown and the
            // grid is left unchanged.
            WriteLiteral("                          window.loadNotification(\r\n                                [\r\n                                    {\r\n                                        NameEntity: roleText,\r\n                                        Message: \'");
Write(Html.Translation("Generic.Notifications", "existingAssociation"));

            // A new pair is appended to the pending grid and the save button is enabled. Save
            // stays disabled until at least one row has been added.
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
                        
                        gridAddUserR");
            // After the selected rows are removed, sync is awaited and the grid redrawn. Save is
            // disabled again only when no rows remain, and the delete button is greyed out because
            // the selection is gone.
            WriteLiteral(@"ole.dataSource.sync().then(function(){
                            gridAddUserRole.refresh();

                            if (gridAddUserRole.dataSource.data().length == 0) {
                                $(""#saveUserRole"").prop(""disabled"", true);
                            }
                            $(""#deleteUserRole"").addClass(""disableBtn"");
                        });
                       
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
    ");
            // Each grid row becomes {UserId, RoleId, DomainId} under one ListUserRoles property.
            // For example, two rows for user 42 give
            // {"ListUserRoles":[{"UserId":42,"RoleId":3,"DomainId":7},{"UserId":42,"RoleId":5,"DomainId":7}]},
            // sent as a JSON request body.
            WriteLiteral("                            request.UserId = currentUser;\r\n                                request.RoleId = userRole[i].RoleId;\r\n                                request.DomainId = userRole[i].DomainId;\r\n                                userRoles.push(request);\r\n                            }\r\n\r\n                            // Convert to complex json object before post\r\n                            userRoles = JSON.stringify({ \"ListUserRoles\": userRoles });\r\n\r\n                            $.ajax({\r\n                                type: \'POST\',\r\n                            url: \'");
// Resolves the SaveUserRoles action on the UserRoles controller in the Administration area to a
// URL, which is written into the ajax call.
Write(Url.Action("SaveUserRoles", "UserRoles", new { area = "Administration" }));

            // On success the server result is shown as a notification, the window closes,
            // #UserRolesGrid is read again and profileUser reloads roles and domains. On error the
            // response object is passed to the same notification call and the window closes
            // without any reload.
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
                                    
                                    profileUser.reloadRolesAndDomains();
                                },
                                error: function(result, status, error)
                                {
                                    window.loadNotification(result);
                                    windowAddUserRole.");
            // Cancel closes the window, redraws the pending grid and syncs its DataSource; it
            // makes no request to the server.
            WriteLiteral(@"close();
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

<div class=""col-12 h-100 d-flex flex-column align-items-start"" id=""add-user-role"">
    <!-- #region DropDownLists with domains and roles -->
    <div class=""row w-100 mx-0"">
        <div class=""col-5 px-0"">
            ");
// Role list shows Text and stores Value, the value the add handler reads. With server filtering
// on, the text typed for the Contains filter goes to GetRoles and is not applied to items already
// loaded.
Write(Html.Kendo().DropDownList()
                .Name("RoleDropDown")
                .HtmlAttributes(new {@class = "mr-2"})
                .DataTextField("Text")
                .DataValueField("Value")
                .Filter(FilterType.Contains)
                .DataSource(source =>
                {
                    source.Read(read =>
                    {
                        read.Action("GetRoles", "UserGroupRole", new {area = "Administration"});
                    }).ServerFiltering(true);
                }));

            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-5 pr-0\">\r\n            ");
// Domain list works like the role list but loads from GetDomains.
Write(Html.Kendo().DropDownList()
                .Name("DomainDropDown")
                .DataTextField("Text")
                .DataValueField("Value")
                .Filter(FilterType.Contains)
                .DataSource(source =>
                {
                    source.Read(read =>
                    {
                        // Domains are requested with POST, while the role read keeps the default
                        // verb.
                        read.Action("GetDomains", "UserGroupRole", new {area = "Administration"}).Type(HttpVerbs.Post);
                    }).ServerFiltering(true);
                }));

            // The add button is a wrapper div and not a button element; its click is bound by id
            // in the ready handler, and its tooltip text is translated.
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-2 px-0 d-flex justify-content-end\">\r\n            <div class=\"wrapperBtn\" id=\"btnAddLine\">\r\n                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
Write(Html.Translation("Generic.Labels", "addButton"));

            // Delete starts with disableBtn, so it looks inactive until a row is selected in the
            // pending grid.
            WriteLiteral("\">\r\n                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                        <i class=\"far fa-plus-circle\"></i>\r\n                    </span>\r\n                </div>\r\n            </div>\r\n            <div class=\"wrapperBtn disableBtn\" id=\"deleteUserRole\">\r\n                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
Write(Html.Translation("Generic.Labels", "deleteButton"));

            // Empty container that the script turns into the pending-associations grid.
            WriteLiteral("\">\r\n                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                        <i class=\"far fa-trash-alt\"></i>\r\n                    </span>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n    <!-- #region Grid virtuel de l\'ajout des associations -->\r\n    <div class=\"row w-100 h-100 mx-0 mb-auto\">\r\n        <div class=\"col-12 px-0\">\r\n            <div id=\"gridAddUserRole\"></div> ");
            // Save is rendered with the disabled attribute; the add and delete handlers switch it
            // on and off.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n    <!-- #region Button Sauvegarder et Annuler dans la Poupup des associations -->\r\n    <div class=\"row w-100 mx-0\">\r\n        <div class=\"buttons-action-popin col-12 px-0\">\r\n            <button class=\"bt-action-valid-popin mr-2\" id=\"saveUserRole\" disabled=\"disabled\">\r\n                <i class=\"fas fa-check\"></i>\r\n                <span>\r\n                    ");
            // Opens a tag helper scope for the save label; the unique id keys this tag's context,
            // and the child content is empty.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c49df34d09759b8eb1047f84a79f0e0a410f9dc72808e6ea2b0924d513fda4d720030", async() => {
            }
            );
            // A new helper instance is created for this tag, so no key set for another tag carries
            // over.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value is captured as text through the attribute buffer, then assigned
            // to the helper and recorded on the tag.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // itemKey is taken from the shared "validButton" attribute, not rendered text.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs every helper added to the context, which fills the tag's output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper set the content, the tag's own (empty) child content is rendered as its
            // output.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The label output is written, and End gives back the outer context before the next
            // literal.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </span>\r\n            </button>\r\n            <button class=\"bt-action-cancel-popin\" id=\"cancelUserRole\">\r\n                <i class=\"fas fa-arrow-left\"></i>\r\n                <span>\r\n                    ");
            // Same sequence as the save label, with its own unique scope id, for the cancel
            // button's label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c49df34d09759b8eb1047f84a79f0e0a410f9dc72808e6ea2b0924d513fda4d722209", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // itemKey comes from the shared "cancelButton" attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the button row and the #add-user-role container used for tooltip setup.
            WriteLiteral("\r\n                </span>\r\n            </button>\r\n        </div>\r\n    </div>\r\n    <!-- #endregion -->\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Services set on the page when it is created; Html is typed to the view model and is what
        /// the Translation, Kendo and Url calls above go through.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserRoles.AddUserRoleViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
