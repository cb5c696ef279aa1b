/*
 * Renders the user-group administration page. It sets the title and layout, then writes a header
 * with a menu picture, a link to the create action, a delete confirmation popin and a delete
 * button. Below that it renders a Kendo grid whose rows are loaded by Ajax from the
 * GetAllUserGroups action. An inline script runs last and connects the grid's selection to the
 * delete dialog. It posts the selected Ids to UserGroupsDelete and reloads the grid after each
 * successful delete.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserGroups_UserGroupsList), "mvc.1.0.view", "/Areas/Administration/Views/UserGroups/UserGroupsList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    
    using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    
    #line default
    #line hidden
    // The page has a dynamic model and never reads it. All of its data comes from the injected
    // translation and URL helpers and from the grid's Ajax read. CreateNewOnMetadataUpdate makes
    // hot reload build a new type instead of patching this one in place.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroups/UserGroupsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_UserGroups_UserGroupsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        /// <summary>
        /// This holds the context of the tag helper being rendered right now. Each Begin call on
        /// the scope manager replaces it, and the matching End call restores the outer one, so
        /// every Begin must be paired with an End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// This is scratch space for a tag helper attribute value. It is filled between
        /// BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute and is read right after, so
        /// it never has to outlive a single attribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The manager is created on first use and bound to the page's writing-scope callbacks.
        /// Because of that, tag helper child content is captured into its own buffer instead of
        /// going straight to the response.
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
        /// A new instance of each tag helper is created on every render, so no per-request values
        /// leak between requests.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// These attributes are static because their values never change. Attributes 0 and 3 are
        /// plain HTML and are copied to the output unchanged. Attributes 1 and 2 are also set as
        /// properties on the anchor helper, which builds the href from them.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserGroupCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "UserGroups", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Markup is written strictly in source order. Moving a write call moves the matching
        /// fragment in the HTML, and the script block at the end depends on the elements written
        /// before it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
  
    // The title comes from the PageTitle helper under its own key, separately from the translated
    // heading written inside the h1.
    ViewBag.Title = Html.PageTitle("SecurityUsersGroupsList");
    Layout = "_LayoutAuthenticated";

    
            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"userGroup\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center my-auto\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            // The child content delegate returns at once. The menu picture's output therefore
            // comes only from what the helper itself produces.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f229831e676e137392a82eaa2949311547693cd0eefbe3759fe548be708506f57807", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The Menu attribute value is rendered into the buffer first and then assigned to
            // MenuInternalName. The helper therefore receives the plain string, for example
            // Administration_Security_UserGroups.
            BeginWriteTagHelperAttribute();
#pragma warning disable 0149
            WriteLiteral("Administration_Security_UserGroups");
#pragma warning restore 0149
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
#pragma warning disable 0169
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
#pragma warning restore 0169
            // The value is also registered on the context. Code that inspects the context's
            // attribute list then sees the same value that was set on the property.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the content untouched, the child content delegate is run and its
            // result is used. For this element that result is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // This closes the scope opened for MenuPicture. Without it, the anchor helper below
            // would nest inside the wrong context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
                       // The heading text is looked up at render time, so it follows the current
                       // culture.
                       Write(Html.Translation("Generic.Labels","userGroups"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            // The anchor's child content is the plus-icon block. Its tooltip text is translated
            // while that child content is being rendered.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f229831e676e137392a82eaa2949311547693cd0eefbe3759fe548be708506f510138", async() => {
                WriteLiteral("\r\n                                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
                                                                                                                                                                                                         Write(Html.Translation("Generic.Labels","addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-plus-circle\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Action, Area and Controller together let the anchor helper generate the href through
            // routing, so the link follows any route changes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            BeginWriteTagHelperAttribute();
#pragma warning disable 0149
            WriteLiteral("Administration");
#pragma warning restore 0149
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
#pragma warning disable 0169
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
#pragma warning restore 0169
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            // The id and class attributes are not helper properties. They are passed through to
            // the rendered a element as-is.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
                           // The dialog model is built before both the popin partial and the
                           // delete button, because both read it. Its single action is named
                           // ConfirmDeleteUserGroups, which matches the script function defined at
                           // the end of the page.
                           DialogViewModel deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "headerDeleteDialogMultiple"),
                                TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "labelDeleteDialogMultiple"),
                                new List<DialogActionViewModel>
                                {
                                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUserGroups"),
                                }, "confirmDeleteDialog");

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
                       // The shared confirm popin partial renders the dialog markup from this
                       // model. The button's onclick later refers to that dialog by name.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            // The delete wrapper starts with the disableBtn class. The grid's Change event calls
            // ChangeGrid, which re-evaluates this button each time the selection changes.
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            // The onclick value is built from four parts. The fixed parts are written as-is and
            // the PopInName part is HTML-encoded. With a PopInName of confirmDeleteDialog the
            // result is showDialog( 'confirmDeleteDialog'), because the second part carries a
            // leading space.
            BeginWriteAttribute("onclick", " onclick=\"", 3159, "\"", 3212, 4);
            WriteAttributeValue("", 3169, "showDialog(", 3169, 11, true);
            WriteAttributeValue(" ", 3180, "'", 3181, 2, true);
#nullable restore
            WriteAttributeValue("", 3182, deleteDialogModel.PopInName, 3182, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3210, "')", 3210, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
                                                                                                                  Write(Html.Translation("Generic.Labels","deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-trash-alt\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"userGroupContent\" class=\"col-12 gridContainer border-distinct-item flex-fill\">\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
           // The grid is named UserGroupsGrid, and the script finds it by that id. Paging offers
           // sizes of 10, 20, 50 and 100, while the data source starts at 20. Sorting can combine
           // several columns, and the sort order is numbered in each header.
           Write((Html.Kendo().Grid<UserGroupsGridViewModel>()
                      .Name("UserGroupsGrid")
                      .ColumnMenu(columnMenu => columnMenu.Messages(message =>
                      {
                          message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                      }))
                      .Columns(columns =>
                            {
                                // The select column adds row checkboxes. Whatever is ticked there
                                // is what grid.select() returns in ConfirmDeleteUserGroups.
                                columns.Select().Width(42);
                                // This is a client template. Kendo replaces #=Id# with each row's
                                // Id in the browser, so one server-built URL pattern serves every
                                // row.
                                columns.Template("<a + class='fa fa-eye' + href='" + Url.Action("DetailUserGroup", "UserGroups", new { area = "Administration", id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                                columns.Bound(p => p.InternalName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                                columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                                // For each row, the client template shows a green check when
                                // IsActiveDirectoryGroup is true and a red cross in every other
                                // case.
                                columns.Bound(p => p.IsActiveDirectoryGroup).Title("AD").Filterable(true).Width(50).ClientTemplate("#if(IsActiveDirectoryGroup == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                            })
                      .Pageable(pageable => pageable
                          .Refresh(true)
                          .ButtonCount(10)
                          .PageSizes(new[] { 10, 20, 50, 100 })
                          .Responsive(false)
                          )
                      .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                      .Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))))
                      .Scrollable(s => s.Height("auto"))
                      .Filterable(f => f.Extra(true)
                          .Operators(o => o.ForString(s => s.Clear()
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
                      .Events(c => { c.Change("ChangeGrid").ColumnMenuInit("removeColumnMenuOption").Group("disableGridGrouping").DataBound("enableGridGrouping"); })
                      .DataSource(dataSource => dataSource
                          .Ajax()
                          .PageSize(20)
                          .Events(events =>
                          {
                              // Error and RequestEnd hand server responses to script functions by
                              // name. The string filter operators above first clear Kendo's
                              // defaults and then add back eight operators with translated labels.
                              events.Error("TelerikGridErrorHandler");
                              // RequestEndHandler is defined below. It updates the
                              // NumberOfUserGroups element only when the response carries a Total
                              // field.
                              events.RequestEnd("RequestEndHandler");
                          })
                          .Read(read => read.Action("GetAllUserGroups", "UserGroups", new { area = "Administration" }))
                      )
                      .Resizable(resize => resize.Columns(true))
                      .Reorderable(reorder => reorder.Columns(true))
                      ));

#line default
#line hidden
#nullable disable
            // On load and on every window resize, defineHeightForGridScrollable runs again so the
            // grid keeps fitting the window. ConfirmDeleteUserGroups collects the Id of each
            // selected row and posts them as selectedItems, together with the antiforgery token
            // read from the page. On success it clears the selection before re-reading the data
            // source, so no stale rows stay selected. On error it only shows the notification.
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
        DisabledWrappedButtonGrid($(""#UserGroupsGrid""), $(""#Delete""));
    }

    function RequestEndHandler(arg)
    {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))
        {
            $('#NumberOfUserGroups').html(arg.response.Total);
        }
    }
    function ConfirmDeleteUserGroups()
    {
        var grid = $(""#UserGroupsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedItems: items, __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val() };
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
              // The delete URL is resolved on the server and written into the script's url string.
              // Routing changes therefore reach the Ajax call without any script edits.
              Write(Url.Action("UserGroupsDelete", "UserGroups", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                console.log(""success"");
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// TranslationProvider supplies every label used by the dialog and the grid. Like the other
        /// injected properties, it is set by the view engine before ExecuteAsync runs.
        /// </summary>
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
        public IHtmlHelper<dynamic> Html { get; private set; }
        /// <summary>
        /// The runner executes each tag helper added to a context in turn. One runner is reused for
        /// every tag helper scope on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
