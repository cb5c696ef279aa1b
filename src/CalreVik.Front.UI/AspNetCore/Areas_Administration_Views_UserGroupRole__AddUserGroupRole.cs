/*
 * Renders a partial page that lets a user pick role and domain pairs, collect them in a
 * client-side grid, and post them as new role associations for the group given by the model's
 * CurrentGroup. ExecuteAsync writes the output strictly in order: first a script block that builds
 * the pending grid and wires the add, delete, save and cancel buttons, then the markup with two
 * Kendo drop-down lists, the button divs, the grid container and two footer buttons. Server values
 * (translated labels, the group id, the save URL) are spliced into the script text as it is
 * written. The two footer labels come from a translation tag helper that shares one scope manager,
 * one runner and one reusable field.
 */
namespace AspNetCore
{
    #pragma warning disable 1591
    using global::Microsoft.AspNetCore.Mvc;
    using global::Kendo.Mvc.UI;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;

    /// <summary>
    /// These SHA1 checksums, one for the view and one for the area's imports file, let the Razor
    /// hosting layer check that this class still matches the files it was built from.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"35508a19f8f018b80bdfc929ee97e6695df48c5f", @"/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_UserGroupRole__AddUserGroupRole : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole.UserGroupRoleActionViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper that is running; Begin replaces it and End restores
        /// the one that was active before.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so a literal attribute value can be handed to the tag helper
        /// as a string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and then reused; it is given the page's start and end
        /// writing-scope methods so each tag helper's child content is buffered apart from the main
        /// output.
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
        /// One field serves both translation tag helpers; each CreateTagHelper call overwrites it
        /// with a new instance before that helper's attributes are set.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Each BeginContext(position, length, isLiteral) is paired with an EndContext and only
        /// marks the span being written, so output order is exactly the order of the Write and
        /// WriteLiteral calls below.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // With autoSync set, the pending grid's data source syncs after each add or remove;
            // RoleId and DomainId are typed as numbers, while RoleName and DomainName are display
            // text.
            BeginContext(342, 773, true);
            WriteLiteral(@"
<script>
    /* Create dataSource for grid */
    var dataSourceGridUserGroupRole = new kendo.data.DataSource({
        autoSync: true,
        schema: {
            model: {
                fields: {
                    RoleName: { type: ""string""},
                    RoleId: { type: ""number""},
                    DomainName: { type: ""string""},
                    DomainId: { type: ""number""}
                }
            }
        }
    });
    /* Create grid kendo  */
    $(""#gridAddUserGroupRole"").kendoGrid({
        dataSource: dataSourceGridUserGroupRole,
        scrollable: { Height : ""Auto""},
        columns: [
            { selectable: true, width: ""50px"" },
            {
                field: ""RoleName"",
                title: '");
            EndContext();
            BeginContext(1116, 100, false);
            // The translated column title lands inside the single-quoted script string that the
            // preceding literal opens and the next literal closes.
            Write(
#nullable restore
#line 30 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                   Html.Translation("UI.Administration.RoleSummary", "headerRoleName")

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(1216, 192, true);
            // RoleId is kept as a hidden column so each row still carries the id needed for
            // duplicate checks and for the save request.
            WriteLiteral(@"'
            },
            {
                field: ""RoleId"",
                hidden : true
            },
            {
                field: ""DomainName"",
                title: '");
            EndContext();
            BeginContext(1409, 108, false);
            Write(
#nullable restore
#line 38 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                   Html.Translation("UI.Administration.DomainAction", "placeHolderDomainName")

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(1517, 297, true);
            // Each selection change calls DisabledWrappedButtonGrid with the grid and the delete
            // button, which ties the delete button's enabled look to the current selection.
            WriteLiteral(@"'
            },
            {
                field: ""DomainId"",
                hidden : true
            }],
        change: function (e)
        {
            DisabledWrappedButtonGrid($(""#gridAddUserGroupRole""), $(""#deleteUserGroupRole""));
        }
    });
    var currentGroup = ");
            EndContext();
            BeginContext(1816, 18, false);
            // The group id is written as a bare script expression, not inside quotes; for a
            // CurrentGroup of 12 the script reads "var currentGroup = 12;", and that value becomes
            // GroupId on every row sent on save.
            Write(
#nullable restore
#line 48 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                    Model.CurrentGroup

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(1835, 2028, true);
            // The add handler reads both drop-downs and rejects a pair already present in either
            // the pending grid or the #gridRoleDom grid that lists existing associations. The
            // match uses loose equality, so a drop-down value of "3" matches a stored RoleId of 3.
            // For role 3 and domain 5 already in #gridRoleDom, an info notification is shown and
            // nothing is added.
            WriteLiteral(@";
    var gridAddUserGroupRole = $('#gridAddUserGroupRole').data(""kendoGrid"");
    var windowGroupRole = $('#windowAddUserGroupRole').data(""kendoWindow"");
    $(document)
        .ready(function()
        {
            var roleDrop = $(""#RoleDropDown"").data(""kendoDropDownList"");
            var domainDrop = $(""#DomainDropDown"").data(""kendoDropDownList"");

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
            EndContext();
            BeginContext(3864, 98, false);
            // The translated message sits inside a single-quoted script string; NameEntity carries
            // the role text so the notification names the role that was already linked.
            Write(
#nullable restore
#line 91 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                                   Html.Translation("Generic.Notifications", "existingAssociation")

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(3962, 2227, true);
            // A new row enables the save button; it starts disabled in the markup, so saving is
            // only possible once at least one row is pending.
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
            EndContext();
            BeginContext(6190, 82, false);
            // The save URL is resolved on the server for the SaveUserGroupRoles action of
            // UserGroupRole in the Administration area and written between the double quotes of
            // the script's url property.
            Write(
#nullable restore
#line 147 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                              Url.Action("SaveUserGroupRoles", "UserGroupRole", new { area = "Administration" })

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(6272, 1283, true);
            // On success, the result goes to loadNotification, #gridRoleDom is re-read so the new
            // associations show, and the window closes; on error, the response object is passed to
            // loadNotification and the window still closes.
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
        ");
            // This literal continues the same script text as the write before it, closing the
            // cancel handler, the ready callback and the script block before the markup begins.
            WriteLiteral(@"        });
        });

</script>
<!-- #region add line in grid -->

<div class=""col-12"">
    <div class=""col-12 d-flex flex-row px-0"">
        <div class=""col px-0 text-center buttons-action"">
            <!-- Dropdownlist for role-->
            ");
            EndContext();
            BeginContext(7557, 875, false);
            // The role drop-down named RoleDropDown is the control the add handler reads; it shows
            // the Text field, holds the Value field, and with server filtering on each Contains
            // filter is sent to the GetRoles action rather than applied in the browser.
            Write(
#nullable restore
#line 183 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
            Html.Kendo().DropDownList().Name("RoleDropDown").HtmlAttributes(new { @class = "mr-2" }).DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source =>
            {
                source.Read(read => read.Action("GetRoles", "UserGroupRole")).ServerFiltering(true);
            })

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(8433, 59, true);
            // The comment markup and indentation are written as plain text between the two
            // drop-downs.
            WriteLiteral("\r\n            <!-- Dropdownlist for domain-->\r\n            ");
            EndContext();
            BeginContext(8494, 794, false);
            // The domain drop-down works like the role one but reads from GetDomains; its Value
            // becomes DomainId and its Text becomes DomainName for each added row.
            Write(
#nullable restore
#line 189 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
            Html.Kendo().DropDownList().Name("DomainDropDown").DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).DataSource(source =>
            {
                source.Read(read => read.Action("GetDomains", "UserGroupRole")).ServerFiltering(true);
            })

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(9289, 187, true);
            // The id btnAddLine is what the script's add handler binds to, so renaming it here
            // breaks adding rows.
            WriteLiteral("\r\n            <!-- button add grid-->\r\n            <div class=\"wrapperBtn\" id=\"btnAddLine\">\r\n                <div class=\"iconBtn-blue mr-0\">\r\n                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(9477, 81, false);
            Write(
#nullable restore
#line 196 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                       Html.Translation("Generic.Labels", "addButton")

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(9558, 289, true);
            // The delete button is rendered with disableBtn already set, because nothing is
            // selected while the grid is empty.
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-plus-circle""></i></span>
                </div>
            </div>
            <div class=""wrapperBtn disableBtn"" id=""deleteUserGroupRole"">
                <div class=""iconBtn-dark mr-0"">
                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(9848, 84, false);
            Write(
#nullable restore
#line 202 "/Areas/Administration/Views/UserGroupRole/_AddUserGroupRole.cshtml"
                                       Html.Translation("Generic.Labels", "deleteButton")

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(9932, 587, true);
            // The save button is rendered disabled and is only enabled by the add handler;
            // #gridAddUserGroupRole is the element the script turns into the pending grid.
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-trash-alt""></i></span>
                </div>
            </div>
        </div>
    </div>
    <!-- #region grid -->
    <div class=""col-12 d-flex flex-row px-0"">
        <div class=""col px-0"">
            <div id=""gridAddUserGroupRole""></div>
        </div>
    </div>
    <!-- #endregion  -->
    <!-- #region action(save/cancel) -->
    <div class=""modal-footer pr-0"">
        <button class=""bt"" id=""saveUserGroupRole"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            <span>
                ");
            EndContext();
            BeginContext(10519, 112, false);
            // Opens a scope for the first Translation tag with an empty child-content callback;
            // the string argument only identifies this tag instance to the scope manager.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "35508a19f8f018b80bdfc929ee97e6695df48c5f19141", async() => {
            }
            );
            // CreateTagHelper builds a new translation tag helper for this tag, so no property
            // values carry over from the other label.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The literal "Generic.Labels" is captured through the attribute buffer and then
            // assigned as GroupKey, and is also recorded on the context under the name groupKey.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the shared static attribute that holds validButton, so the save
            // button's label is looked up under that key.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // After the runner processes the tag helper, the child content is filled in only if
            // the helper left the content untouched; with an empty child callback that content is
            // empty.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this tag's scope and returns the previously active context, which resets
            // the shared field before the next tag helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(10631, 189, true);
            // Closes the save button and opens the cancel button, whose id the script's cancel
            // handler binds to just close the window.
            WriteLiteral(@"
            </span>
        </button>
        <button class=""bt bt-cancel"" id=""cancelUserGroupRole"">
            <i class=""fas fa-arrow-left""></i>
            <span>
                ");
            EndContext();
            BeginContext(10820, 113, false);
            // The second Translation tag follows the same steps as the first, differing only in
            // its scope id and in reading ItemKey from the cancelButton attribute.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "35508a19f8f018b80bdfc929ee97e6695df48c5f21367", async() => {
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
            // As before, the runner processes the helper and empty child content is applied when
            // the helper did not set its own.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(10933, 110, true);
            // Closes the footer region and the outer column div that wraps the whole partial.
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n    </div>\r\n    <!-- #endregion -->\r\n</div>\r\n    <!-- #endregion -->");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are filled by the view activator before ExecuteAsync
        /// runs, which is why they only have private setters.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url is the helper used to build the save endpoint address in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html carries both the Translation extension used for the script labels and the Kendo()
        /// entry point for the two drop-downs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole.UserGroupRoleActionViewModel> Html { get; private set; }
        /// <summary>
        /// One runner instance handles both translation tag helper runs on this page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// These attribute objects are static because their names and values never change; each run
        /// reads ItemKey from one of them and adds the same object to the context.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
