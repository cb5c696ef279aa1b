/*
 * Renders an administration page for one user: an info card showing the model's login, last name,
 * first name and email, then a card holding a Kendo grid of that user's allowed accesses, and
 * finally inline CSS for the grid. Static markup and model values are written in strict document
 * order, each span bracketed by a BeginContext/EndContext pair. The grid reads and saves its rows
 * by Ajax through two Users controller actions, both given the model's Id. Its column layout comes
 * from ViewData["Columns"], and its filter label comes from the injected translation provider.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_Users_UserDetail), "mvc.1.0.view", "/Areas/Administration/Views/Users/UserDetail.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using Kendo.Mvc.UI;
    /// <summary>
    /// These SHA1 checksums identify the view source and its _ViewImports file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"25d77717410c6c686b50e94d0a50f7ac220cbbfa", @"/Areas/Administration/Views/Users/UserDetail.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_Users_UserDetail : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.BLL.Core.Entities.Users.User>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The method is async without awaiting anything, which is why warning 1998 is disabled
        /// around it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 3 "/Areas/Administration/Views/Users/UserDetail.cshtml"
  
    // Sets the page title and picks the authenticated layout, which wraps the output written
    // below.
    ViewBag.Title = "UserDetail";
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            // Arguments are the span's offset and length in the .cshtml source and whether it is
            // literal markup; the spans chain, e.g. Login starts at 568 with length 11, so the
            // next literal starts at 579.
            BeginContext(248, 319, true);
            WriteLiteral(@"
<div class=""card "">
    <div class=""card-header text-white bg-primary"">
        Info
    </div>
    <div class=""card-body"">
        <table class=""table"">
            <tr>
                <td>
                    <h4><span>Login :</span> </h4>
                </td>
                <td>
                    ");
            EndContext();
            BeginContext(568, 11, false);
#line 17 "/Areas/Administration/Views/Users/UserDetail.cshtml"
               // Write HTML-encodes the model value, unlike WriteLiteral, which emits markup
               // unchanged.
               Write(Model.Login);

#line default
#line hidden
            EndContext();
            BeginContext(579, 199, true);
            WriteLiteral(@"
                </td>
            </tr>
            <tr>
                <td>
                    <h4><span>Nom :</span> </h4>
                </td>
                <td>
                    ");
            EndContext();
            BeginContext(779, 15, false);
#line 26 "/Areas/Administration/Views/Users/UserDetail.cshtml"
               Write(Model.LastName);

#line default
#line hidden
            EndContext();
            BeginContext(794, 204, true);
            WriteLiteral(@"

                </td>
            </tr>
            <tr>
                <td>
                    <h4><span>Prénom :</span> </h4>
                </td>
                <td>
                    ");
            EndContext();
            BeginContext(999, 14, false);
#line 35 "/Areas/Administration/Views/Users/UserDetail.cshtml"
               Write(Model.FirstName);

#line default
#line hidden
            EndContext();
            BeginContext(1013, 209, true);
            WriteLiteral(@"
                </td>
            </tr>
            <tr>
                <td>
                    <h4><span>Adresse email :</span> </h4>
                </td>
                <td>
                    ");
            EndContext();
            BeginContext(1223, 11, false);
#line 44 "/Areas/Administration/Views/Users/UserDetail.cshtml"
               Write(Model.Email);

#line default
#line hidden
            EndContext();
            BeginContext(1234, 230, true);
            WriteLiteral(@"
                </td>
            </tr>
        </table>
    </div>
</div>




<div class=""card"">
    <div class=""card-header text-white bg-primary"">
        Droits
    </div>
    <div class=""card-body"">
        ");
            EndContext();
            BeginContext(1466, 1430, false);
#line 64 "/Areas/Administration/Views/Users/UserDetail.cshtml"
   // Both Read and Update send userId = Model.Id as a route value, so server calls are tied to the
   // displayed user. Rows are edited one at a time in InLine mode and paged 20 at a time.
   Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Administration.Models.Users.AllowedUserAccesViewModel>()
    .Name("grid2")
    .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter", null))))
    .Columns(columns => columns.LoadSettings((IEnumerable<Kendo.Mvc.UI.GridColumnSettings>)ViewData["Columns"]))
    .Pageable()
    .Sortable()
    .Editable(editable => editable.Mode(GridEditMode.InLine))
    .DataSource(dataSource => dataSource
    .Ajax()
    .PageSize(20)
    .Read(read => read.Action("GetAllowedUserAccess", "Users", new { userId = Model.Id }))
    .Update(update => update.Action("SetAllowedUserAccess", "Users", new { userId = Model.Id }))
));

#line default
#line hidden
            EndContext();
            BeginContext(2897, 650, true);
            // These selectors target every .k-grid on the page, not only grid2; .userGroupColumn
            // greys any cell or header carrying that class.
            WriteLiteral(@"
    </div>
</div>



<style>
    
    .k-grid td {
        padding: 0 0;
        text-align: center;
    }

    .k-grid th {
        padding: 0 0;
        text-align: center;
        background-color: #007bff;
        color: white;
    }

    .k-grid .k-header, .k-grid .k-header .k-link {
        background-color: #007bff;
        color: white;
    }

    .k-grid-edit:hover {
        background-color: #dc3545;
        color: white;
    }

    .k-grid-delete:hover {
        background-color: #ffc107;
        color: white;
    }

    .k-grid .userGroupColumn {
        background-color: #CCC;
    }
</style>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the framework before the page runs;
        /// TranslationProvider supplies the grid's filter menu label.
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
        /// Html is typed to the User model, and the grid builder above starts from it through
        /// Html.Kendo().
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.BLL.Core.Entities.Users.User> Html { get; private set; }
    }
}
#pragma warning restore 1591
