/*
 * Renders the administration page that lists user accounts. It sets the menu, title and layout,
 * then writes a header with a menu picture, a user count, a create link, and delete and activate
 * buttons, each paired with a confirmation popin. A server-paged Kendo grid of users follows, and
 * then a script block. The script enables or disables the buttons as rows are selected, shows the
 * total count from each read response, and posts the selected ids to the delete or activate action
 * before reloading the grid. Each dialog model is built before the popin partial and the onclick
 * attribute that both read it.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Users_UsersList), "mvc.1.0.view", "/Areas/Administration/Views/Users/UsersList.cshtml")]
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
#nullable restore
#line 1 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
using System.Net.WebSockets;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
using Microsoft.Extensions.Options;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Page bound to ConnectedUserViewModel; its Id is written into the script so the connected
    /// user can be kept out of deletion.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Users/UsersList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Users_UsersList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel>
    {
        /// <summary>
        /// Shared attribute instances reused on every render. The id and class values are
        /// HtmlString, so they are written as they are, while the asp-action and asp-controller
        /// values are plain strings that are later cast back from Value.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Read back through a string cast to set AnchorTagHelper.Action, and also recorded in the
        /// execution context under its own name.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Users", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Injected before ExecuteAsync runs; the dialog texts and every grid label, column title
        /// and filter operator text come from this provider.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model, so Html.Translation, Html.PartialAsync and Html.Kendo all work
        /// against ConnectedUserViewModel.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Users.ConnectedUserViewModel> Html { get; private set; }
        /// <summary>
        /// Context of the tag helper element now being rendered. Begin replaces it and End restores
        /// the enclosing one, so each Begin must be matched by an End before the next element
        /// starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to the current context, in the order they were added.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so a literal can be assigned to a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager; it stays null until the first tag
        /// helper element needs it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first use with the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope, so element bodies are written into a separate buffer.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Creates the manager only once; later reads reuse the same instance for the rest
                // of the render.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Each field holds the instance for the element being rendered; CreateTagHelper gives a
        /// new one for each element.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order; the grid, the dialogs and the script all come
        /// out of this single pass.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 7 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
  
    // The same text is passed as MenuInternalName to the MenuPicture tag helper below, so the
    // active menu and the header picture point to one menu entry.
    ViewBag.ActiveMenuPath = "Administration_Security_Users";
    // The title is resolved from the key SecurityUsersList by PageTitleHtmlHelper, not written as
    // fixed text.
    ViewBag.Title = CalreVik.Front.BLL.MVC.HtmlHelpers.PageTitleHtmlHelper.PageTitle(Html, "SecurityUsersList");
    // Page content is placed inside the _LayoutAuthenticated layout.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            // Opens the page container and the header row; the h1 is left open so the menu picture
            // and translated title can be written inside it.
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"userList\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            // The MenuPicture element has an empty body, so any output comes only from what the
            // tag helper itself produces.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a144a76f8c1ffece452b2b67356db3a8a462ac46d08bf89af057eb6c3a9e28387940", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The attribute value is captured as text by writing the literal into a temporary
            // scope and reading it back into the buffer.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Security_Users");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Administration_Security_Users becomes MenuInternalName, the same value as
            // ViewBag.ActiveMenuPath.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Recorded under the markup name Menu so the context's attribute list matches the
            // element as written.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs the tag helper; if it did not set content itself, the (empty) body is rendered
            // as content before output is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the MenuPicture scope and restores the outer context before the next element
            // begins.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line 23 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                       // Heading text translated from the Generic.Labels group.
                       Write(Html.Translation("Generic.Labels", "users"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                        <div class=\"mt-3\">\r\n                            ");
#nullable restore
#line 26 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                       Write(Html.Translation("UI.Administration.UserList", "NumberOfExistingUsers"));

#line default
#line hidden
#nullable disable
            // The NumberOfUsers span is left empty here; RequestEndHandler fills it after each
            // grid read.
            WriteLiteral(" : <span id=\"NumberOfUsers\"></span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            // Create link whose body is a tooltip div holding a plus icon; the tooltip text is
            // translated while the body is rendered.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a144a76f8c1ffece452b2b67356db3a8a462ac46d08bf89af057eb6c3a9e283810766", async() => {
                WriteLiteral("\r\n                                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 30 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                                                                                                Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-plus-circle\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            ");
            }
            );
            // Configures the anchor to route to UserCreate on Users in the Administration area; id
            // createBtn and class wrapperBtnTop pass through as plain HTML attributes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            BeginWriteTagHelperAttribute();
            // Area value captured from a literal, like the menu name above, then assigned to
            // AnchorTagHelper.Area.
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // All route properties are set before RunAsync, because the anchor computes its href
            // while it runs.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            <!-- #region Button Delete user and it\'s dialog-->\r\n");
#nullable restore
#line 35 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                            // Delete confirmation model: translated header and message, one
                            // confirm action named ConfirmDeleteUsers (the same name as the script
                            // function at the end of the page), the popin name confirmDeleteUSers,
                            // and a true flag.
                            CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel deleteUserDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmDelete"), new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>()
                {
                    new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUsers")
                }, "confirmDeleteUSers", true);

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 42 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                       // Renders the shared confirm popin with the delete model so the dialog
                       // markup sits right before the button that opens it.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteUserDialogModel));

#line default
#line hidden
#nullable disable
            // The button starts with disableBtn; ChangeGrid removes or adds that class as the
            // selection changes.
            WriteLiteral("\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // The onclick value is assembled from pieces: showDialog(, an opening quote, the
            // model's PopInName (HTML-encoded) and a closing quote and bracket. With a PopInName
            // of x it reads showDialog('x').
            BeginWriteAttribute("onclick", " onclick=\"", 3522, "\"", 3579, 4);
            WriteAttributeValue("", 3532, "showDialog(", 3532, 11, true);
            WriteAttributeValue(" ", 3543, "\'", 3544, 2, true);
#nullable restore
#line 43 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
WriteAttributeValue("", 3545, deleteUserDialogModel.PopInName, 3545, 32, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3577, "\')", 3577, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 44 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                                                                                      Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-trash-alt\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n                            <!-- #region Button validate user\'s account and it\'s dialog-->\r\n");
#nullable restore
#line 52 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                            // Activate confirmation model built the same way, with the action name
                            // ConfirmActivateUsers and the popin name confirmActivateUsers.
                            CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel validateUserDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("UI.Administration.UserList", "userListHeaderConfirmValid"), TranslationProvider.GetLabel("UI.Administration.UserList", "userListConfirmValid"), new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>()
                                                       {
                                                           new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmActivateUsers")
                                                       }, "confirmActivateUsers", true);

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 58 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                       // Second instance of the same popin partial; the two dialogs differ only in
                       // the model passed.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", validateUserDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // Same assembly as the delete button, now taking validateUserDialogModel.PopInName, so
            // this button opens the activate dialog.
            BeginWriteAttribute("onclick", " onclick=\"", 5387, "\"", 5446, 4);
            WriteAttributeValue("", 5397, "showDialog(", 5397, 11, true);
            WriteAttributeValue(" ", 5408, "\'", 5409, 2, true);
#nullable restore
#line 59 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
WriteAttributeValue("", 5410, validateUserDialogModel.PopInName, 5410, 34, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5444, "\')", 5444, 2, true);
            EndWriteAttribute();
            // The Validate id is what ChangeGrid looks up to toggle this button.
            WriteLiteral(" id=\"Validate\">\r\n                                <div class=\"icon-btn-light icon-green kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 60 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                                                                                                                          Write(Html.Translation("Generic.Labels", "activateButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                     <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-check-circle\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- #endregion -->\r\n");
            // Closes the header and opens the grid container.
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n        <div id=\"userListContent\" class=\"col-12 gridContainer border-distinct-item flex-fill\">\r\n            <div class=\"col-12 px-0\">\r\n                \r\n                    ");
#nullable restore
#line 99 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
               // Client template for user pictures, written before the grid whose picture column
               // calls getUserPicture.
               Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_UserPictureTemplate.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                ");
#nullable restore
#line 101 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
           // UsersGrid reads through Ajax with server operation enabled, so GetAllUsers handles
           // paging, sorting and filtering. It starts with a filter that hides accounts whose
           // state is Deleted, and 20 rows per page.
           Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Administration.Models.Users.UserGridViewModel>()
                   .Name("UsersGrid")
                   .ColumnMenu(columnMenu =>
                   {
                       // Only the column menu's Filter label is overridden, with a translated
                       // text.
                       columnMenu.Messages(message =>
                       {
                           message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                       });
                   })
                   .Columns(columns =>
                   {
                       // Checkbox selection column; selecting rows raises the grid's Change event,
                       // which calls ChangeGrid.
                       columns.Select().Width(42);
                       // Link column to UserDetails in the Administration area, with the Id route
                       // value set to the Kendo template text #=Id#.
                       columns.Template("<a " +
                                        "+ class='fa fa-eye' " +
                                        "+  href='" + Url.Action("UserDetails", "Users", new { area = "Administration", Id = "#=Id#" }) + "'>" + "</a>"
                           ).Title(" ").Width(42);

                       // Picture column rendered on the client by getUserPicture from the row's
                       // UserPictureItem; it can be sorted but not filtered or grouped.
                       columns.Bound(p => p.UserPictureItem)
                           .Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserPhoto"))
                           .ClientTemplate("#= getUserPicture(data.UserPictureItem) #")
                           .HtmlAttributes(new { @class = "grid-cell-user-picture" }, true)
                           .Width(90)
                           .Sortable(true)
                           .Filterable(false)
                           .Groupable(false);


                       columns.Bound(p => p.Login).Title(TranslationProvider.GetLabel("Generic.Labels", "loginPlaceHolder"));
                       columns.Bound(p => p.LastName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastName"));
                       columns.Bound(p => p.FirstName).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserFirstName"));
                       columns.Bound(p => p.Email).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserMailAdress"));
                       // {0:d} shows only the short date of the last connection.
                       columns.Bound(p => p.LastConnection).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserLastConnection")).Format("{0:d}");
                       // Bound to AccountStateEnum so sorting and filtering act on the enum, while
                       // the cell shows the AccountState text; ChangeGrid compares that text.
                       columns.Bound(p => p.AccountStateEnum).Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserState")).ClientTemplate("#=AccountState#");
                   })
                   .Pageable(pageable =>
                   {
                       // Pager with a refresh button, 10 numeric buttons and page sizes of 10 to
                       // 100; the starting size of 20 comes from the data source.
                       pageable.Refresh(true)
                       .ButtonCount(10)
                       .PageSizes(new[] { 10, 20, 50, 100 })
                       .Responsive(false);
                   })
                   .Sortable(sortable =>
                   {
                       // Several columns can be sorted at once, with their order numbers shown,
                       // and a column can return to unsorted.
                       sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
                   })
                   .Groupable(g =>
                   {
                       g.Messages(m =>
                       {
                           // Placeholder text shown in the empty group panel.
                           m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"));
                       });
                   })
                   .Scrollable(s => s.Height("auto"))
                   .Filterable(f => f
                        .Extra(true)
                       .Operators(o => o
                            .ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                            )
                       )
                   )
                   .Mobile()
                   .Events(c => c
                       .Change("ChangeGrid")
                       .ColumnMenuInit("removeColumnMenuOption")
                       .Group("disableGridGrouping")
                       .DataBound("enableGridGrouping")
           
                   )
                   .DataSource(dataSource => dataSource
                       .Ajax()
                       .PageSize(20)
                       .ServerOperation(true)
                       .Filter(f => f.Add(x => x.AccountStateEnum).IsNotEqualTo(CalreVik.Front.BLL.Security.UserManagement.AccountStatesEnum.Deleted))
                       .Events(events =>
                       {
                           // The read-end handler is how the header count gets its value; read
                           // errors go to TelerikGridErrorHandler.
                           events.Error("TelerikGridErrorHandler");
                           events.RequestEnd("RequestEndHandler");
                       })
                       .Read(read => read.Action("GetAllUsers", "Users", new { area = "Administration" }))
                   )
                   .Resizable(resize => resize.Columns(true))
                   .Reorderable(reorder => reorder.Columns(true))); 

#line default
#line hidden
#nullable disable
            // On load and on each window resize the grid's scroll height is recalculated.
            // ChangeGrid then scans the selected rows: a row whose Login is Admin, or whose Id
            // equals the connected user's Id, blocks deletion. Example: one active ordinary user
            // selected gives Delete enabled and Validate disabled, because its state is Activé;
            // adding the connected user disables Delete. With no rows selected, Delete stays
            // disabled by the length check and Validate by the flag.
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
                    defineHeightForGridScrollable();
            });

            defineHeightForGridScrollable();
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
            var item = grid.dataItem(selectedElements[i]);
            // If the Admin user or the connected user, we block the
            if (item.Login === ""Admin"" || item.Id === ");
#nullable restore
#line 217 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
                                     // The connected user's Id is written unquoted into the
                                     // script, so the test is a strict equality against each row's
                                     // Id.
                                     Write(Model.Id);

#line default
#line hidden
#nullable disable
            // The state tests compare the displayed AccountState text with the words Supprimé and
            // Activé, so they depend on those exact display strings.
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
    function RequestEndHandler(");
            // Updates the count only when the response carries Total. Total is the server's count
            // after filtering, so a Total of 57 shows 57 whatever the page size.
            WriteLiteral(@"arg)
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
#line 272 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
              // URL built on the server at render time, so the script posts to the area route of
              // UsersListDelete.
              Write(Url.Action("UsersListDelete", "Users", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // On success a notification is shown, the selection is cleared and the grid reloaded,
            // which also refreshes the count through RequestEndHandler; on error only the
            // notification runs and the selection stays.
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
            // Same body shape as the delete request, { selectedUsersIds: [...] }, so both actions
            // receive the ids under one field name.
            WriteLiteral(@"rsIds: usersIds };
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line 317 "C:\Peltavio\calreVik-cynomex-back\Areas\Administration\Views\Users\UsersList.cshtml"
              // Activation posts to UsersListActivate in the Administration area, resolved the
              // same way as the delete URL.
              Write(Url.Action("UsersListActivate", "Users", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // Same success and error handling as deletion; the reload brings back the activated
            // rows with their new state text.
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
    }
}
#pragma warning restore 1591
