#pragma checksum "/Areas/Administration/Views/Users/UsersList.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "46f8a8bc03ec78a4c35d3977645aeffb8aed30cf"
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Areas.Administration.Models.Users;
    using CalreVik.Front.BLL.Security.UserManagement;
    #line 7 "/Areas/Administration/Views/Users/UsersList.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #line 1 "/Areas/Administration/Views/_ViewImports.cshtml"
    using System;

    #line default
    #line hidden
    #line 2 "/Areas/Administration/Views/_ViewImports.cshtml"
    using System.Collections.Generic;

    #line default
    #line hidden
    #line 3 "/Areas/Administration/Views/_ViewImports.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #line 4 "/Areas/Administration/Views/_ViewImports.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 5 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 6 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 7 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    #line 8 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    #line 9 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models;

    #line default
    #line hidden
    #line 10 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Authentication;

    #line default
    #line hidden
    #line 11 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Home;

    #line default
    #line hidden
    #line 12 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Shared;

    #line default
    #line hidden
    #line 13 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Shared.Dialogs;

    #line default
    #line hidden
    #line 14 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Admin;

    #line default
    #line hidden
    #line 15 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models.Admin.Users;

    #line default
    #line hidden
    #line 16 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.Common;

    #line default
    #line hidden
    #line 17 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Framework;

    #line default
    #line hidden
    #line 18 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Administration;

    #line default
    #line hidden
    #line 19 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Globalization;

    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"46f8a8bc03ec78a4c35d3977645aeffb8aed30cf", @"/Areas/Administration/Views/Users/UsersList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_Users_UsersList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Users", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.ActiveMenuPath = "Administration_Security_Users";
            ViewBag.Title = @CalreVik.Front.BLL.MVC.HtmlHelpers.PageTitleHtmlHelper.PageTitle(Html, "SecurityUsersList");
            Layout = "_LayoutAuthenticated";
            BeginContext(562, 376, true);
            WriteLiteral(@"

<div class=""row d-flex justify-content-center"">
    <div id=""userList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">

                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0"">
                        <h1><i class=""fas fa-user""></i>");
            EndContext();
            BeginContext(939, 77, false);
#line 26 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                 Write(Html.Translation("Generic.Labels", "users"));

#line default
#line hidden
            EndContext();
            BeginContext(1016, 80, true);
            WriteLiteral("</h1>\r\n                        <div class=\"infos\">\r\n                            ");
            EndContext();
            BeginContext(1097, 104, false);
#line 28 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       Write(Html.Translation("UI.Administration.UserList", "NumberOfExistingUsers"));

#line default
#line hidden
            EndContext();
            BeginContext(1201, 230, true);
            WriteLiteral(" : <span id=\"NumberOfUsers\"></span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            EndContext();
            BeginContext(1431, 457, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "46f8a8bc03ec78a4c35d3977645aeffb8aed30cf8456", async() => {
                BeginContext(1518, 123, true);
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                EndContext();
                BeginContext(1642, 81, false);
#line 34 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
                EndContext();
                BeginContext(1723, 161, true);
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
                EndContext();
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1888, 82, true);
            WriteLiteral("\r\n                            <!-- #region Button Delete user and it\'s dialog-->\r\n");
            EndContext();
#line 39 "/Areas/Administration/Views/Users/UsersList.cshtml"
                              
                                var deleteUserDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                                                TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmDelete"),
                                                                                new List<DialogActionViewModel>
                                                                                {
                                                                                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUsers")
                                                                                }, "confirmDeleteUSers");

#line default
#line hidden
            BeginContext(2933, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(2962, 85, false);
#line 48 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteUserDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(3047, 67, true);
            WriteLiteral("\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 3114, "\"", 3171, 4);
            WriteAttributeValue("", 3124, "showDialog(", 3124, 11, true);
            WriteAttributeValue(" ", 3135, "\'", 3136, 2, true);
#line 49 "/Areas/Administration/Views/Users/UsersList.cshtml"
WriteAttributeValue("", 3137, deleteUserDialogModel.PopInName, 3137, 32, false);

#line default
#line hidden
            WriteAttributeValue("", 3169, "\')", 3169, 2, true);
            EndWriteAttribute();
            BeginContext(3172, 136, true);
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(3309, 84, false);
#line 51 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            BeginContext(3393, 308, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n                            <!-- #region Button validate user\'s account and it\'s dialog-->\r\n");
            EndContext();
#line 57 "/Areas/Administration/Views/Users/UsersList.cshtml"
                              
                                var validateUserDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Administration.UserList", "userListHeaderConfirmValid"),
                                                                                  TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmValid"),
                                                                                  new List<DialogActionViewModel>
                                                                                  {
                                                                                      new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmActivateUsers")
                                                                                  }, "confirmActivateUsers");

#line default
#line hidden
            BeginContext(4687, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(4716, 87, false);
#line 66 "/Areas/Administration/Views/Users/UsersList.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", validateUserDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(4803, 69, true);
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 4872, "\"", 4931, 4);
            WriteAttributeValue("", 4882, "showDialog(", 4882, 11, true);
            WriteAttributeValue(" ", 4893, "\'", 4894, 2, true);
#line 67 "/Areas/Administration/Views/Users/UsersList.cshtml"
WriteAttributeValue("", 4895, validateUserDialogModel.PopInName, 4895, 34, false);

#line default
#line hidden
            WriteAttributeValue("", 4929, "\')", 4929, 2, true);
            EndWriteAttribute();
            BeginContext(4932, 144, true);
            WriteLiteral(" id=\"Validate\">\r\n                                <div class=\"iconBtn-green mr-0\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(5077, 86, false);
#line 69 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "activateButton"));

#line default
#line hidden
            EndContext();
            BeginContext(5163, 219, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-check-circle\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n");
            EndContext();
            BeginContext(5863, 235, true);
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n        <div id=\"userListContent\" class=\"gridContainer\">\r\n            <div class=\"col-12 px-0\">\r\n                ");
            EndContext();
            BeginContext(6100, 4989, false);
#line 98 "/Areas/Administration/Views/Users/UsersList.cshtml"
           Write(Html.Kendo().Grid<UserGridViewModel>().Name("UsersGrid")
    .ColumnMenu(columnMenu =>
    {
    columnMenu.Messages(message => { message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")); });
    })
    .Columns(columns =>
{
         columns.Select().Width(42);
        columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("UserDetails", "Users", new { id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
        columns.Bound(p => p.UserHasImageDefined).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserPhoto")).ClientTemplate("#if(ImagePath != null){#<img src='#=ImagePath#'/>#}#").Sortable(true).Filterable(false).Groupable(false);
        columns.Bound(p => p.Login).Title(TranslationProvider.GetLabel("Generic.Labels", "loginPlaceHolder"));
        columns.Bound(p => p.LastName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastName"));
        columns.Bound(p => p.FirstName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserFirstName"));
        columns.Bound(p => p.Email).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserMailAdress"));
        columns.Bound(p => p.LastConnection).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastConnection")).Format("{0:d}");
        columns.Bound(p => p.AccountStateEnum).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserState")).ClientTemplate("#=AccountState#");
    })
    .Pageable(pageable => pageable
        .Refresh(true)
        .ButtonCount(10)
        .PageSizes(new[] { 10, 20, 50, 100 })
    )
    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
    .Groupable()
    .Scrollable(s => s.Height("auto"))
    .Filterable(f => f.Extra(true)
        .Operators(o => o.ForString(s => s
            .Clear()
            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
        ))
    )
    .Mobile()
    .Events(c => c.Change("ChangeGrid"))
    .DataSource(dataSource => dataSource.Ajax().PageSize(20).ServerOperation(true)
    .Filter(f => f
        .Add(x => x.AccountStateEnum).IsNotEqualTo(AccountStatesEnum.déléguéAnotherAdmin)
    )
    .Events(events => {
        events.Error("TelerikGridErrorHandler");
        events.RequestEnd("RequestEndHandler");
        })
    .Read(read => read.Action("GetAllUsers", "Users")))

    .Resizable(resize => resize.Columns(true))
    .Reorderable(reorder => reorder.Columns(true))
);

            EndContext();
            BeginContext(11090, 97, true);
            WriteLiteral("\r\n\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n");
            EndContext();
            BeginContext(11400, 1187, true);
            WriteLiteral(@"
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
            var item " +
                "= grid.dataItem(selectedElements[i]);\r\n            // If the Admin user or the connected user, we block the\r\n            if (item.Login === \"Admin\" || item.Id === ");
            EndContext();
            BeginContext(12588, 8, false);
#line 211 "/Areas/Administration/Views/Users/UsersList.cshtml"
                                                 Write(Model.Id);

#line default
#line hidden
            EndContext();
            BeginContext(12596, 1963, true);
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
      ");
            WriteLiteral(@"  }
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
            EndContext();
            BeginContext(14560, 71, false);
#line 278 "/Areas/Administration/Views/Users/UsersList.cshtml"
              Write(Url.Action("UsersListDelete", "Users", new { area = "Administration" }));

#line default
#line hidden
            EndContext();
            BeginContext(14631, 1107, true);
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

        var request = { selectedUse");
            WriteLiteral("rsIds: usersIds };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
            EndContext();
            BeginContext(15739, 73, false);
#line 315 "/Areas/Administration/Views/Users/UsersList.cshtml"
              Write(Url.Action("UsersListActivate", "Users", new { area = "Administration" }));

#line default
#line hidden
            EndContext();
            BeginContext(15812, 537, true);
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
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
