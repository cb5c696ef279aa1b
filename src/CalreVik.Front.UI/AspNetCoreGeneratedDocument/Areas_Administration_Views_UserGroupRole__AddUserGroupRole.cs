/*
 * Renders a dialog partial in which an administrator builds a list of role-and-domain pairs for
 * the model's current group and saves them in one JSON request. ExecuteAsync writes its output in
 * page order. First comes an inline script that sets up a Kendo data source and grid. Then come
 * the markup for two server-backed Kendo drop-down lists, add and delete icon buttons, and save
 * and cancel buttons whose captions come from a translation tag helper. In the browser, add copies
 * the selected pair into the grid, delete removes the selected rows, and save posts every row to
 * SaveUserGroupRoles. The script expects the hosting page to supply a window with id
 * windowAddUserGroupRole, a grid with id gridRoleDom, and the helper functions it calls. The
 * tag-helper fields below are shared by both translation tags, so each Begin must be matched by an
 * End before the next tag starts.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #nullable restore
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserGroupRole__AddUserGroupRole : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole.UserGroupRoleActionViewModel>
    {
        /// <summary>
        /// Fixed itemKey attribute for the save button's caption; it is created once and shared by
        /// every render of this page.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Fixed itemKey attribute for the cancel button's caption, used the same way as the save
        /// button's.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Current tag-helper context; Begin replaces it and End restores the outer one, null here
        /// because the tags are not nested.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the rendered groupKey text between EndWriteTagHelperAttribute and its assignment
        /// to the tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use, so a render that reaches no tag helper never allocates a scope
        /// manager.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Bound to the page's own writing-scope methods so each tag helper's content
                    // is buffered apart from the main output.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field serves both Translation tags; CreateTagHelper overwrites it with a new
        /// instance for each tag.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Every step writes straight to the page output; the only awaited work is running the two
        /// tag helpers.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // autoSync makes each add or remove call sync on its own. RoleId and DomainId are
            // typed as numbers, and the duplicate check compares them with ==, so a drop-down
            // string value such as "5" still matches a stored 5.
            WriteLiteral("\r\n<script>\r\n    /* Create dataSource for grid */\r\n    var dataSourceGridUserGroupRole = new kendo.data.DataSource({\r\n        autoSync: true,\r\n        schema: {\r\n            model: {\r\n                fields: {\r\n                    RoleName: { type: \"string\"},\r\n                    RoleId: { type: \"number\"},\r\n                    DomainName: { type: \"string\"},\r\n                    DomainId: { type: \"number\"}\r\n                }\r\n            }\r\n        }\r\n    });\r\n    /* Create grid kendo  */\r\n    $(\"#gridAddUserGroupRole\").kendoGrid({\r\n        dataSource: dataSourceGridUserGroupRole,\r\n        scrollable: { Height: \"Auto\" },\r\n        columns: [\r\n            { selectable: true, width: \"50px\" },\r\n            {\r\n                field: \"RoleName\",\r\n                title: \'");
            // The translated header lands inside a single-quoted JavaScript string, so the
            // translation text must not contain an unescaped quote.
            Write(
#nullable restore
#line 22 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                                                                           Html.Translation("UI.Administration.RoleSummary", "headerRoleName")

#line default
#line hidden
#nullable disable
            );
            // The Id columns stay hidden but keep the values needed for duplicate checks and the
            // save request. The change handler hands the grid and the delete button to
            // DisabledWrappedButtonGrid each time the checkbox selection changes.
            WriteLiteral(@"'
            },
            {
                field: ""RoleId"",
                hidden: true
            },
            {
                field: ""DomainName"",
                title: '");
            Write(
#nullable restore
#line 29 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                                                                              Html.Translation("UI.Administration.DomainAction", "placeHolderDomainName")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"'
            },
            {
                field: ""DomainId"",
                hidden: true
            }],
        change: function (e) {
            DisabledWrappedButtonGrid($(""#gridAddUserGroupRole""), $(""#deleteUserGroupRole""));
        }
    });
    var currentGroup = ");
            // CurrentGroup is written as a bare JavaScript expression, not a quoted string, so it
            // must render as a valid literal: a value of 12 yields "var currentGroup = 12;".
            Write(
#nullable restore
#line 37 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                   Model.CurrentGroup

#line default
#line hidden
#nullable disable
            );
            // Add builds an item from both drop-downs' text and value, then looks for the same
            // RoleId and DomainId pair in this grid and in the gridRoleDom grid. For example, role
            // 3 with domain 7 added twice finds a match on the second click and shows an info
            // notice naming the role instead of adding a row. A new pair is added and the save
            // button is enabled.
            WriteLiteral(@";
    var gridAddUserGroupRole = $('#gridAddUserGroupRole').data(""kendoGrid"");
    var windowGroupRole = $('#windowAddUserGroupRole').data(""kendoWindow"");
    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var domainDrop = $(""#DomainDropDown"").data(""kendoDropDownList"");


            resizeGridContentForPopin(""#gridAddUserGroupRole"");

            windowGroupRole.bind(""resize"", function () {
                resizeGridContentForPopin(""#gridAddUserGroupRole"")
            })
            /* action add line in grid */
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
                        var foundDataItems = dataSourceGridUserGroupRole.data().find(
                            function (dataItem)
                            {
                                return (dataItem.RoleId == item.RoleId && dataItem.DomainId == item.DomainId);
                            });
                        var foundDataItemsInserted = $(""#gridRoleDom"").data(""kendoGrid"").dataSource.data().find(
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
            // Translated notice text for an existing pair, placed in a single-quoted string like
            // the headers.
            Write(
#nullable restore
#line 81 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                                   Html.Translation("Generic.Notifications", "existingAssociation")

#line default
#line hidden
#nullable disable
            );
            // Delete reads the selection before removing anything, so removals cannot shift the
            // rows still to be processed. An empty grid disables save again, and the delete button
            // is greyed because no selection is left. Save sends one entry per grid row, each
            // tagged with currentGroup: two rows and group 12 give
            // {listUserGroupRoles:[{DomainId,RoleId,GroupId:12},{...,GroupId:12}]}.
            WriteLiteral(@"',
                                        Type: ""info""
                                    }
                                ]);
                        }
                        else
                        {
                            gridAddUserGroupRole.dataSource.add(item);
                            $(""#saveUserGroupRole"").prop(""disabled"", false);
                        }
                    });

            /* action delete line in grid */
            $(""#deleteUserGroupRole"")
                .on(""click"",
                    function()
                    {
                        var selectedElements = gridAddUserGroupRole.select();
                        for (var i = 0; i < selectedElements.length; i++)
                        {
                            var item = gridAddUserGroupRole.dataItem(selectedElements[i]);
                            gridAddUserGroupRole.dataSource.remove(item);
                        }
                        gridAddUserGroupRole.dataSource.sync();
                        if (gridAddUserGroupRole.dataSource.data().length == 0)
                        {
                            $(""#saveUserGroupRole"").prop(""disabled"", true);
                        }
                        $(""#deleteUserGroupRole"").addClass(""disableBtn"");
                    });

            /* action save element */
            $(""#saveUserGroupRole"").on(""click"",
                function()
                {
                    var listUserGroupRoles = [];
                    var userGroupRole = gridAddUserGroupRole.dataSource.data();
                        for (var i = 0; i < userGroupRole.length; i++)
                        {
                            listUserGroupRoles.push({
                                DomainId: userGroupRole[i].DomainId,
                                RoleId: userGroupRole[i].RoleId,
                                GroupId: currentGroup
                            });
                        }
                        var request = JSON.stringify({ listUserGroupRoles: listUserGroupRoles });
                        $.ajax({
                            type: ""POST"",
                            url: """);
            // Resolves the Administration-area URL of SaveUserGroupRoles on the server, so routing
            // changes need no script edit.
            Write(
#nullable restore
#line 144 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                               Url.Action("SaveUserGroupRoles", "UserGroupRole", new { area = "Administration" })

#line default
#line hidden
#nullable disable
            );
            // On success the server result is shown, gridRoleDom is re-read to show the new pairs,
            // and the window closes. On error the window also closes after the notice, so the rows
            // built in the dialog are not kept. Cancel only closes the window and posts nothing.
            WriteLiteral(@""",
                            data: request,
                            contentType: 'application/json; charset=utf-8',
                            dataType: ""json"",
                            cache: false,
                            success: function(result)
                            {
                                loadNotification(result);
                                $(""#gridRoleDom"").data(""kendoGrid"").dataSource.read();
                                windowGroupRole.close();
                            },
                            error: function(result, status, error)
                            {
                                loadNotification(result);
                                windowGroupRole.close();
                            }
                        });

                });

            /* action cancel */
            $(""#cancelUserGroupRole"").on(""click"",
                function()
                {
                    windowGroupRole.close();
                });
        });

</script>
<!-- #region add line in grid -->

<div class=""col-12 h-100 d-flex flex-column align-items-start"">
    <div class=""row w-100 mx-0"">
        <div class=""col-5 px-0"">
            <!-- Dropdownlist for role-->
            ");
            // The name RoleDropDown becomes the element id that the script uses to read the chosen
            // role, with Text and Value as the item fields.
            Write(
#nullable restore
#line 173 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
             Html.Kendo().DropDownList()
                .Name("RoleDropDown")
                .HtmlAttributes(new { @class = "mr-2" })
                .DataTextField("Text")
                .DataValueField("Value")
                .Filter(FilterType.Contains)
                .DataSource(source =>
                {
                    // With ServerFiltering on, each "contains" filter typed by the user goes to
                    // GetRoles as part of the read request instead of being applied in the
                    // browser.
                    source.Read(read =>
                    {
                        read.Action("GetRoles", "UserGroupRole", new { area = "Administration" });
                    })
                    .ServerFiltering(true);
                })

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"
        </div>
        <div class=""col-5 pr-0"">
            <!-- Dropdownlist for domain-->
            ");
            // Same setup as the role list, named DomainDropDown for the script and loaded and
            // filtered through GetDomains.
            Write(
#nullable restore
#line 186 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
             Html.Kendo().DropDownList()
                .Name("DomainDropDown")
                .DataTextField("Text")
                .DataValueField("Value")
                .Filter(FilterType.Contains)
                .DataSource(source =>
                {
                    source.Read(read =>
                    {
                        read.Action("GetDomains", "UserGroupRole", new { area = "Administration" });
                    })
                    .ServerFiltering(true);
                })

#line default
#line hidden
#nullable disable
            );
            // The add control is a div, not a button, and the script handles its clicks by the id
            // btnAddLine.
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-2 px-0 d-flex justify-content-end\">\r\n            <!-- button add grid-->\r\n            <div class=\"wrapperBtn\" id=\"btnAddLine\">\r\n                <div class=\"iconBtn-blue mr-0\">\r\n                    <div class=\"tooltipText\">");
            Write(
#nullable restore
#line 201 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                       Html.Translation("Generic.Labels", "addButton")

#line default
#line hidden
#nullable disable
            );
            // The delete wrapper starts with disableBtn, because nothing is selected until the
            // grid's change handler runs.
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                </div>\r\n            </div>\r\n            <div class=\"wrapperBtn disableBtn\" id=\"deleteUserGroupRole\">\r\n                <div class=\"iconBtn-dark mr-0\">\r\n                    <div class=\"tooltipText\">");
            Write(
#nullable restore
#line 206 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                       Html.Translation("Generic.Labels", "deleteButton")

#line default
#line hidden
#nullable disable
            );
            // Save starts disabled and is first enabled by a successful add, so an empty list
            // cannot be posted from a fresh dialog.
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"row w-100 h-100 mx-0 mb-auto\">\r\n        <div class=\"col-12 px-0\">\r\n            <div id=\"gridAddUserGroupRole\" class=\"h-90\"></div>\r\n        </div>\r\n    </div>\r\n    <div class=\"row w-100 mx-0 d-flex justify-content-end\">\r\n        <button class=\"bt\" id=\"saveUserGroupRole\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>\r\n            <span>\r\n                ");
            // Opens a Translation tag scope with an empty body; the helper produces the caption
            // from its keys.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9e0b099d907c0066cdf869e437969ee5d205461e426784cf24b1d3eff907d28618464", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Output written between BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute
            // is captured as text instead of going to the page.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 213 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                         WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The captured text "Generic.Labels" becomes GroupKey and is also recorded as the
            // groupKey attribute on the context.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the shared static attribute, so the save caption uses the key
            // validButton.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper set no content, the empty body is rendered as the output content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops the scope and restores the earlier context, so the next tag starts from a
            // clean state.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button class=\"bt bt-cancel\" id=\"cancelUserGroupRole\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>\r\n                ");
            // Repeats the save caption's steps for the cancel button with a fresh tag-helper
            // instance.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9e0b099d907c0066cdf869e437969ee5d205461e426784cf24b1d3eff907d28620623", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 217 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                           WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The cancel caption differs only in its item key, cancelButton, taken from the second
            // static attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the button row and the outer column opened before the drop-down lists.
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are filled in before ExecuteAsync runs; their initial value only
        /// covers the time before injection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url here is the helper that resolves the SaveUserGroupRoles address in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to the view model and serves both Html.Translation and Html.Kendo in the
        /// page body.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole.UserGroupRoleActionViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
