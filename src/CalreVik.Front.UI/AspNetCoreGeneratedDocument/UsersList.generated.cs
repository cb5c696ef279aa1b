/*
 * Renders the users administration page. The page has a header that shows the total user count, a
 * link to create a user, and Delete and Activate buttons that each open a confirmation dialog.
 * Below the header sits a Kendo grid whose rows are loaded by Ajax from GetAllUsers, with paging,
 * sorting and filtering done on the server. The attribute at the top registers the class under the
 * .cshtml path so MVC can find it by that path. ExecuteAsync writes the markup strictly in
 * document order, and the inline script ties the parts together. ChangeGrid enables or disables
 * the buttons from the grid selection, and the confirm functions post the selected Ids.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Users_UsersList), "mvc.1.0.view", "/Areas/Administration/Views/Users/UsersList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Razor;
    using global::Kendo.Mvc.UI;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    using global::CalreVik.Front.BLL.Security.UserManagement;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Users;
    using global::CalreVik.Front.UI.Models.Shared.Dialogs;
#pragma warning disable 1591

    /// <summary>
    /// The page model is ConnectedUserViewModel, and only its Id is used. It is written into the
    /// script so that ChangeGrid can keep the connected user's own row from being deleted.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Users/UsersList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Users_UsersList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel>
    {
        /// <summary>
        /// The id and class attributes are copied to the output unchanged. The asp-action and
        /// asp-controller values are fed into AnchorTagHelper, which uses them to build the href of
        /// the create link.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Users", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper element being rendered. Begin sets it and End
        /// restores the enclosing context. There is only one such element and it is not nested, so
        /// End leaves no active context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered text of the asp-area attribute before it is assigned to the anchor
        /// tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the scope manager, which is created on first use only.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check means one manager is built per page instance and then reused for
                // every Begin and End call.
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager gets the page's start and end writing-scope callbacks. Content
                    // written inside a tag helper body therefore goes into that element's own
                    // buffer instead of straight into the page output.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// A new anchor tag helper instance is created for each render, then configured and run
        /// against the current execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #line hidden
        /// <summary>
        /// Runs every tag helper attached to an execution context before that element's output is
        /// written.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Each Write or WriteLiteral call appends to the response in order, so moving a statement
        /// moves its HTML. The dialog models must be built before the partial call and the onclick
        /// attribute that use them.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // ViewBag values are set before any body markup is written. The layout renders after
            // the body, so it can read them.
            ViewBag.ActiveMenuPath = "Administration_Security_Users";
#nullable restore
#line 2 "/Areas/Administration/Views/Users/UsersList.cshtml"
  
    // The title text comes from a custom helper keyed by "SecurityUsersList", not from a literal
    // string.
    ViewBag.Title = @Html.PageTitle("SecurityUsersList");
    // Wraps this body in the authenticated layout.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center\"");
            WriteLiteral(@">
    <div id=""userList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">

                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0"">
                        <h1><i class=""fas fa-user""></i>");
#nullable restore
#line 14 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                 // Translation takes a group and a key and writes the
                                                 // result into the heading.
                                                 Write(Html.Translation("Generic.Labels", "users"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</h1>\r\n                        <div class=\"infos\">\r\n                            ");
#nullable restore
#line 16 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       // Label for the user counter that follows.
                       Write(Html.Translation("UI.Administration.UserList", "NumberOfExistingUsers"));

#line default
#line hidden
#nullable disable
            // The NumberOfUsers span is empty when the page is served. RequestEndHandler fills it
            // with the server's Total after each grid read.
            WriteLiteral(" : <span id=\"NumberOfUsers\"></span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            // Opens the create link element. The async lambda is its child content, and it runs
            // only if the tag helpers did not set the content themselves.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "60e4efa82465d9ed2476a1abb3ef8021c80f19e0c6ff3bd5e84c6002c2e857fe8756", async() => {
                // Child content: a blue icon button with a translated tooltip.
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 21 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
            }
            );
            // Creates the anchor tag helper and attaches it to the current context.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // Plain HTML attribute, so AnchorTagHelper never reads it.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // The value is set on the tag helper and also recorded on the context, so the
            // element's attribute list still shows what the markup declared.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The area value is written through an attribute writing scope and read back as a
            // string, which gives "Administration".
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Area, Controller and Action together decide the generated href for the create link.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // Runs the anchor tag helper, which produces the href.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Unless a tag helper changed the content, the child lambda is executed here so that
            // the tooltip and icon markup appear inside the link.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished anchor, then End pops the scope so later writes go to the page
            // again.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Starts the delete button block.
            WriteLiteral("\r\n                            <!-- #region Button Delete user and it\'s dialog-->\r\n");
#nullable restore
#line 28 "/Areas/Administration/Views/Users/UsersList.cshtml"
                             // Builds the delete dialog model from a translated title and message,
                             // plus one action. That action's label is the translated confirm text
                             // and its function name, "ConfirmDeleteUsers", matches the script
                             // function defined below. The popin name and the remaining arguments
                             // are passed exactly as written.
                             DialogViewModel deleteUserDialogModel = new DialogViewModel(
                                TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmDelete"),
                                new List<DialogActionViewModel>()
                                {
                                    new DialogActionViewModel(
                                        TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                                        "ConfirmDeleteUsers", false)
                                },
                                "confirmDeleteUSers",
                                true,
                                550,
                                300
                            );

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 42 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       // The shared _ConfirmPopin partial renders the dialog markup for this
                       // model. The call is awaited so the markup lands here, before the button
                       // that opens it.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteUserDialogModel));

#line default
#line hidden
#nullable disable
            // The button starts with disableBtn, and ChangeGrid removes that class once the
            // selection allows deletion.
            WriteLiteral("\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // The onclick attribute is assembled from pieces. With the space prefix of the second
            // piece the result is onclick="showDialog( 'X')", where X is the model's PopInName.
            BeginWriteAttribute("onclick", " onclick=\"", 3202, "\"", 3259, 4);
            WriteAttributeValue("", 3212, "showDialog(", 3212, 11, true);
            WriteAttributeValue(" ", 3223, "\'", 3224, 2, true);
#nullable restore
#line 43 "/Areas/Administration/Views/Users/UsersList.cshtml"
// The only non-literal piece. It is HTML-encoded because its literal flag is false.
WriteAttributeValue("", 3225, deleteUserDialogModel.PopInName, 3225, 32, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3257, "\')", 3257, 2, true);
            EndWriteAttribute();
            // The id "Delete" is what ChangeGrid uses to find and toggle this button.
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 45 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        // Tooltip text for the delete button.
                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            // Closes the delete block and starts the activate block.
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n                            <!-- #region Button validate user\'s account and it\'s dialog-->\r\n");
#nullable restore
#line 53 "/Areas/Administration/Views/Users/UsersList.cshtml"
                             // Same structure as the delete dialog, but its confirm action calls
                             // ConfirmActivateUsers and it uses its own popin name and translated
                             // texts.
                             DialogViewModel validateUserDialogModel = new DialogViewModel(
                                TranslationProvider.GetLabel("UI.Administration.UserList", "userListHeaderConfirmValid"),
                                TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmValid"),
                                new List<DialogActionViewModel>()
                                {
                                    new DialogActionViewModel(
                                        TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                                        "ConfirmActivateUsers", false)
                                },
                                "confirmActivateUsers",
                                true,
                                550,
                                300
                            );

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 68 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       // Dialog markup for activation, written before the button that opens it.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", validateUserDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // Gives onclick="showDialog( 'Y')", where Y is validateUserDialogModel.PopInName.
            BeginWriteAttribute("onclick", " onclick=\"", 4960, "\"", 5019, 4);
            WriteAttributeValue("", 4970, "showDialog(", 4970, 11, true);
            WriteAttributeValue(" ", 4981, "\'", 4982, 2, true);
#nullable restore
#line 70 "/Areas/Administration/Views/Users/UsersList.cshtml"
// Encoded dynamic popin name for the activate dialog.
WriteAttributeValue("", 4983, validateUserDialogModel.PopInName, 4983, 34, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5017, "\')", 5017, 2, true);
            EndWriteAttribute();
            // The id "Validate" is what ChangeGrid uses to toggle this button.
            WriteLiteral(" id=\"Validate\">\r\n                                <div class=\"iconBtn-green mr-0\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 72 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        // Tooltip text for the activate button.
                                                        Write(Html.Translation("Generic.Labels", "activateButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-check-circle\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n");
            // Closes the header and opens the grid container. DefineHeightContent later sizes that
            // container using the "#userListContent" id.
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n        <div id=\"userListContent\" class=\"gridContainer\">\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
#line 89 "/Areas/Administration/Views/Users/UsersList.cshtml"
           // The grid is named "UsersGrid", and the script finds it by that name through
           // data("kendoGrid"). The data source uses Ajax with ServerOperation(true), so the page,
           // sort and filter state is sent to GetAllUsers on each read. The default page size is
           // 20. The grid starts with a filter that hides rows whose AccountStateEnum is Deleted.
           // Read errors go to TelerikGridErrorHandler and finished reads go to RequestEndHandler.
           // Selection changes call ChangeGrid. The string filter operator list is cleared and
           // rebuilt with translated labels, and Extra(true) allows a second condition per column.
           Write(Html.Kendo().Grid<UserGridViewModel>()

                    .Name("UsersGrid")
                    .ColumnMenu(columnMenu =>
                    {
                        // Sets the translated label of the column menu's filter entry.
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                    })
                    .Columns(columns =>
                    {
                        // The checkbox selection column. The rows ticked here are what
                        // grid.select() returns in the script.
                        columns.Select().Width(42);

                        // The eye link's URL is built on the server with id "#=Id#". That is Kendo
                        // template syntax, which the grid evaluates for each row.
                        columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("UserDetails", "Users", new { Area = "Administration", id = "#=Id#" }) + "'></a>").Title(" ").Width(42);

                        // Sorting uses the boolean UserHasImageDefined, but the cell shows
                        // ImagePath, and an img tag is written only when ImagePath is not null.
                        // Filtering and grouping are turned off for this column.
                        columns.Bound(p => p.UserHasImageDefined).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserPhoto")).ClientTemplate("#if(ImagePath != null){#<img src='#=ImagePath#'/>#}#").Sortable(true).Filterable(false).Groupable(false);

                        // The remaining bound columns get translated header titles.
                        columns.Bound(p => p.Login).Title(TranslationProvider.GetLabel("Generic.Labels", "loginPlaceHolder"));
                        columns.Bound(p => p.LastName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastName"));
                        columns.Bound(p => p.FirstName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserFirstName"));
                        columns.Bound(p => p.Email).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserMailAdress"));
                        // "{0:d}" shows only the short date part of the last connection.
                        columns.Bound(p => p.LastConnection).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastConnection")).Format("{0:d}");
                        // Sorting and filtering use the enum, while the cell shows the
                        // AccountState text. ChangeGrid compares that same text.
                        columns.Bound(p => p.AccountStateEnum).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserState")).ClientTemplate("#=AccountState#");
                    })
                    .Pageable(pageable => pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new[] { 10, 20, 50, 100 })
                    )
                    .Sortable(sortable =>
                    {
                        // Several columns can be sorted at once, each can be unsorted, and each
                        // sorted header shows its position in the sort order.
                        sortable.AllowUnsort(true)
                                .SortMode(GridSortMode.MultipleColumn)
                                .ShowIndexes(true);
                    })
                    .Groupable()
                    .Scrollable(s => s.Height("auto"))
                    .Filterable(f => f.Extra(true).Operators(o => o
                    .ForString(s => s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                    )))
                    .Mobile()
                    .Events(c => c.Change("ChangeGrid"))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(20) // Grid pager default option
                        .ServerOperation(true) // Server operation
                                               // Filter
                        .Filter(f => { f.Add(x => x.AccountStateEnum).IsNotEqualTo(AccountStatesEnum.Deleted); })
                        .Events(events => { events.Error("TelerikGridErrorHandler"); events.RequestEnd("RequestEndHandler"); })
                        .Read(read => read.Action("GetAllUsers", "Users", new { Area = "Administration" }))
                     )
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    );

#line default
#line hidden
#nullable disable
            // When the document is ready, the heights are set once and then again on every window
            // resize. ChangeGrid first applies DisabledWrappedButtonGrid to both buttons, then
            // sets their final state from the selection flags.
            WriteLiteral(@"

            </div>
        </div>
    </div>
</div>

<script type=""text/javascript"">


    //WARNING : let script after body 
    $(document).ready(function () {

        $(window)
            .resize(function () {
                DefineHeightContent(""#userList"", ""#userListContent"");
                DefineTabstripWithGridHeight();
            });

        DefineHeightContent(""#userList"", ""#userListContent"");
        DefineTabstripWithGridHeight();
    });

    //masked button delete if no items selected
    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#UsersGrid""), $(""#Delete""));
        DisabledWrappedButtonGrid($(""#UsersGrid""), $(""#Validate""));

        // Disable the delete button on the admin user retrieved by it's login
        var grid = $(""#UsersGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var nonDeleteableUserSelected = false;
        var nonActivateUserSelected = false;
        var nonDeletedUserSelected = false;

        for (var i = 0; i < selectedElements.length; i++)
        {
            var item ");
            // For each selected row, the loop sets three flags: one that blocks deletion, one for
            // "not deleted" and one for "not activated".
            WriteLiteral("= grid.dataItem(selectedElements[i]);\r\n            // If the Admin user or the connected user, we block the\r\n            if (item.Login === \"Admin\" || item.Id === ");
#nullable restore
#line 201 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                      // Model.Id is written without quotes, so it becomes
                                                      // part of the strict comparison. If it renders as 7,
                                                      // the test reads item.Id === 7. The row whose Login
                                                      // is "Admin" is blocked the same way.
                                                      Write(Model.Id);

#line default
#line hidden
#nullable disable
            // Delete is enabled only when the selection is not empty, contains neither the blocked
            // rows, and has at least one row whose AccountState is not "Supprimé". Validate is
            // enabled when any selected row's state is not "Activé". With nothing selected the
            // loop never runs, so both buttons end up disabled. For example, selecting only
            // "Activé" rows leaves Validate disabled. RequestEndHandler shows the filtered Total
            // from the server rather than the page size, so 45 matches at 20 per page shows 45.
            // ConfirmDeleteUsers posts the selected Ids as selectedUsersIds.
            WriteLiteral(@")
            {
                nonDeleteableUserSelected = true;
            }
            // We check if non deleted user is selected
            if (item.AccountState !== ""Supprimé"")
            {
                nonDeletedUserSelected = true;
            }
            // We check if not activate user is selected
            if (item.AccountState !== ""Activé"")
            {
                nonActivateUserSelected = true;
            }
        }

        // We set the status of delete button
        if (!nonDeleteableUserSelected && selectedElements.length > 0 && nonDeletedUserSelected)
        {
            $(""#Delete"").removeClass(""disableBtn"");
        }
        else
        {
            $(""#Delete"").addClass(""disableBtn"");
        }

        // We set the status of activate button
        if (nonActivateUserSelected)
        {
            $(""#Validate"").removeClass(""disableBtn"");
        }
        else
        {
            $(""#Validate"").addClass(""disableBtn"");
        }
    }


    // Get's the nombre of elements in grid and display it
    function RequestEndHandler(arg)
    {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))
        {
            $('#NumberOfUsers').html(arg.response.Total);
        }
    }

    // Button delete user's account
    function ConfirmDeleteUsers()
    {
        var grid = $(""#UsersGrid"").data(""kendoGrid""); // read the data in the grid
        var selectedUsersInGrid = grid.select(); // read selected elements in the grid
        var usersIds = [];

        // Get the list of selected elements in array
        for (var i = 0; i < selectedUsersInGrid.length; i++)
        {
            var userId = grid.dataItem(selectedUsersInGrid[i]);
            usersIds.push(userId.Id);
        }

        var request = { selectedUsersIds: usersIds };
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line 269 "/Areas/Administration/Views/Users/UsersList.cshtml"
             // The delete URL is resolved on the server and encoded into the script's string
             // literal.
             Write(Url.Action("UsersListDelete", "Users", new { Area = "Administration" }));

#line default
#line hidden
#nullable disable
            // On success the result is shown as a notification, the selection is cleared and the
            // grid is read again. That read also refreshes the counter through RequestEndHandler.
            // On error only the notification is shown. ConfirmActivateUsers repeats the same
            // collect-and-post steps.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                console.log(""success"");
                window.loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                window.loadNotification(result);
            }
        });
    }

    // Button activate user's account
    function ConfirmActivateUsers()
    {
        var grid = $(""#UsersGrid"").data(""kendoGrid"");
        var selectedUsersInGrid = grid.select();
        var usersIds = [];

        // Get the list of selected elements in array
        for (var i = 0; i < selectedUsersInGrid.length; i++)
        {
            var userId = grid.dataItem(selectedUsersInGrid[i]);
            usersIds.push(userId.Id);
        }

        var request = { selectedUsersIds: usersIds };
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line 312 "/Areas/Administration/Views/Users/UsersList.cshtml"
             // The activate URL is resolved on the server the same way.
             Write(Url.Action("UsersListActivate", "Users", new { Area = "Administration" }));

#line default
#line hidden
#nullable disable
            // Same success and error handling as the delete request.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                console.log(""success"");
                window.loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                window.loadNotification(result);
            }
        });
    }

</script>
");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The injected properties are set before ExecuteAsync runs. TranslationProvider.GetLabel
        /// supplies the dialog and grid labels, while Html.Translation writes the inline texts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Resolves model expressions for tag helpers. This page's markup does not use it directly.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the eye-link, delete and activate URLs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// Helper for rendering view components.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Helper for writing values as JSON.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The HTML helper is typed to ConnectedUserViewModel. It serves Kendo(), PartialAsync,
        /// PageTitle and Translation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
