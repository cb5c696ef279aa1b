/*
 * Renders the report visualization page. It writes a header whose title comes from a translation
 * lookup, then a Kendo grid of reports, then a script that sizes the page container. The grid has
 * no rows when first written. After the page loads it reads them by AJAX from the GetReportsList
 * action of the Visualization controller, and the server does the paging, sorting and filtering.
 * The injected TranslationProvider supplies every grid label, and Url builds the link to each
 * report's detail page.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Documentation_Views_Visualization_Index), "mvc.1.0.view", "/Areas/Documentation/Views/Visualization/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
#line 1 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using System.Security.Claims;

#line default
#line hidden
#line 2 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#line 3 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 4 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http.Features;

#line default
#line hidden
#line 5 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ModelBinding;

#line default
#line hidden
#line 6 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 7 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Razor.TagHelpers;

#line default
#line hidden
#line 8 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 9 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.Contracts.DTO;

#line default
#line hidden
#line 10 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 11 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 12 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 13 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 14 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 15 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 16 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#line 17 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 18 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 19 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 20 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 21 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 22 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 23 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#line 24 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 25 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#line 26 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
#line 27 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 28 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 29 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 30 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Services.Security;

#line default
#line hidden
#line 31 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#line 32 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 33 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 34 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 35 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 36 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 37 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 38 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Documentation.Models;

#line default
#line hidden
#line 39 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 40 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#line 42 "G:\Fuentes\CalreVik\Front\CalreVik.Front.Dashboard\Areas\Documentation\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
    /// <summary>
    /// These attributes record SHA1 checksums of the view and of its imports file. The Razor
    /// hosting layer can compare them to tell whether those sources have changed since this class
    /// was built.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ec9a0bf5d6755c0bc1e9a7a3f84c906a94e3cc07", @"/Areas/Documentation/Views/Visualization/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Documentation/Views/_ViewImports.cshtml")]
    public class Areas_Documentation_Views_Visualization_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom as alternating literal markup and expression output, so
        /// the order of these calls is the order of the HTML. The async-without-await warning is
        /// disabled around it because the body never awaits.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext takes a position and a length in the source view and a flag for
            // literal text. Here 207 + 275 = 482, and the next block starts at 483, so the blocks
            // follow each other through the source.
            BeginContext(207, 275, true);
            // The ids visualizationContainer and visualizationContent written here are the same
            // ids the closing script passes to DefineHeightContent.
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"visualizationContainer\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <h1><i class=\"fab fa-dochub\"></i>");
            EndContext();
            BeginContext(483, 106, false);
            // Write HTML-encodes the result of the translation helper unless that result is
            // already HTML content. The h1 opened in the literal above is closed in the literal
            // below.
            Write(Html.Translation("UI.Documentation.Visualization", "visualizationVueTitle"));
            EndContext();
            BeginContext(589, 182, true);
            // This closes the title and opens the grid's wrapper divs, which stay open until the
            // final literal. 589 + 182 = 771, and the grid block starts at 773.
            WriteLiteral("</h1>\r\n            </div>\r\n        </div>\r\n        <div id=\"visualizationContent\" class=\"gridContainer fullHeightTabstrip\">\r\n            <div class=\"col-12 px-0\">\r\n\r\n                ");
            EndContext();
            BeginContext(773, 3258, false);
            // Builds the grid on the server with Html.Kendo and writes its markup and start-up
            // script in one call. The data source reads pages of 20 rows, and the pager also
            // offers 10, 50 and 100. With ServerOperation(true), every page, sort and filter
            // change sends a new read request to GetReportsList. Failed reads call the client
            // function TelerikGridErrorHandler. Sorting can span several columns, with their order
            // shown, and a column can be set back to unsorted. Extra(true) allows two conditions
            // per filter, and the string operators are cleared and replaced by the eight
            // translated labels below.
            Write(
                Html.Kendo()
                    .Grid<ReportsGridViewModel>()
                    .Name("ReportsGrid")
                    .Scrollable(s => { s.Height("auto"); })
                    .ColumnMenu(columnMenu => { columnMenu.Messages(message => { message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")); }); })
                    .Columns(columns =>
                    {
                        // Adds a checkbox column, 30 pixels wide, for selecting rows.
                        columns.Select().Width(30);
                        // WorkspaceId is bound so each row's data item carries it, but the column
                        // starts hidden.
                        columns.Bound(p => p.WorkspaceId).Hidden(true);

                        // Builds the eye-icon link to the ReportDetail action of the Visualization
                        // controller. The Id and WorkspaceId route values are the literal template
                        // markers #=Id# and #=WorkspaceId#, not server values. Url.Action
                        // therefore runs once for the whole column, not once per row. The title is
                        // a single space, so the header cell has no visible caption.
                        columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("ReportDetail", "Visualization", new { Id = "#=Id#", WorkspaceId = "#=WorkspaceId#" }) + "'></a>")
                            .Title(" ").Width(42);
                        // This is the only visible data column; its header text comes from the
                        // same translation group as the page title.
                        columns.Bound(p => p.ReportName).Title(TranslationProvider.GetLabel("UI.Documentation.Visualization", "reportName"));

                    }
                    )
                    .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                    .Groupable()
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                    .Mobile()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(20)
                        .ServerOperation(true)
                        .Events(events => events.Error("TelerikGridErrorHandler"))
                        .Read(read => { read.Action("GetReportsList", "Visualization"); })
                    )
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
            );

            #line default
            #line hidden
            // Closes the grid block: 773 + 3258 = 4031, and the final literal starts at 4032.
            EndContext();
            BeginContext(4032, 462, true);
            // Closes the wrapper divs and sets the container and grid heights once the document is
            // ready. The same two calls are bound to the window's resize event, so the heights
            // follow the window. The selectors must match the ids in the first literal; renaming
            // one without the other leaves these calls with no element to size.
            WriteLiteral(@"

            </div>
        </div>
    </div>
</div>

<script>
    $(document).ready(function () {
        DefineHeightContent('#visualizationContainer', '#visualizationContent');
        DefineTabstripWithGridHeight();
        $(window)
            .resize(function () {
                DefineHeightContent('#visualizationContainer', '#visualizationContent');
                DefineTabstripWithGridHeight();
            });

    });
</script>");
            // Closes the last context, so every BeginContext in this method has its matching
            // EndContext.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// This property and the others marked RazorInject are set by the view activator before
        /// ExecuteAsync runs, and their private setters keep the page from replacing them.
        /// TranslationProvider supplies the column menu, column title and filter operator labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the ReportDetail link in the template column. The grid's read action is named
        /// by controller and action only.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to CalreVikViewModelBase, the page's model type. Translation and Kendo are
        /// called on it as helper extensions.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; }
    }
}
#pragma warning restore 1591
