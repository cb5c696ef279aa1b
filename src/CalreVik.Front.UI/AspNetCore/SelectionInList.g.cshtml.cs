/*
 * Renders a technical demo page with a Kendo grid whose rows can be selected and then exported, as
 * the selected rows, to PDF or Excel. ExecuteAsync writes the layout settings first, then static
 * HTML, then the grid built through the Kendo HTML helper, and finally the inline scripts. The
 * grid reads its rows by Ajax from the GetAllTelerikExport action of TelerikSelection, keyed on
 * Id, and its Change event calls the onChange script, which lists the ids of the selected rows in
 * the consoleUi div. The PDF button copies the header and the selected rows into tablePdfOutput,
 * draws that table and then empties it. The Excel button turns the checked rows into a two-column
 * workbook.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Technical_Views_TelerikSelection_SelectionInList), "mvc.1.0.view", "/Areas/Technical/Views/TelerikSelection/SelectionInList.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "D:\_GitHub\CalreVik.Frontweb\Src\CalreVik.Front.UI.Views\Areas\Technical\Views\TelerikSelection\SelectionInList.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 4 "D:\_GitHub\CalreVik.Frontweb\Src\CalreVik.Front.UI.Views\Areas\Technical\Views\TelerikSelection\SelectionInList.cshtml"
using CalreVik.Front.UI.Areas.Technical.Models;

#line default
#line hidden
#line 3 "D:\_GitHub\CalreVik.Frontweb\Src\CalreVik.Front.UI.Views\Areas\Technical\Views\TelerikSelection\SelectionInList.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#line 5 "D:\_GitHub\CalreVik.Frontweb\Src\CalreVik.Front.UI.Views\Areas\Technical\Views\TelerikSelection\SelectionInList.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b2de820adeecddcafb9d5f8994fc835618fc50b2", @"/Areas/Technical/Views/TelerikSelection/SelectionInList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Technical/Views/_ViewImports.cshtml")]
    public class Areas_Technical_Views_TelerikSelection_SelectionInList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page body in document order. It contains no await and so runs synchronously,
        /// which is why warning 1998 is suppressed around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Both values are set before any output so that the _LayoutTechnical layout wraps this
            // body and can read ViewBag.Title.
            ViewBag.Title = "TelerikSelection";
            Layout = "_LayoutTechnical";
            // Each BeginContext/EndContext pair brackets one output block with its offset and
            // length in the view source. The flag is true for literal HTML and false for the C#
            // expression block that starts at 91.
            BeginContext(221, 1503, true);
            // The instruction panel shows the Change event wiring and a sample handler only as
            // text. That sample is never executed; the handler that actually runs is the onChange
            // defined in the script further down.
            WriteLiteral(@"

<div class=""container-fluid"">
    <div class=""row"">
        <div class=""col-12 text-center"">
            <h1>Selection in grid width columns dedicated</h1>
        </div>
        <div class=""col-6"">
            <div class=""col-12"">
                <h3>File cshtml</h3>
            </div>
            <div class=""col-12"">
                Add kendo Grid :<br />
                .Events(e => e.Change(""onChange""))<br />
            </div>
        </div>
        <div class=""col-6"">
            <div class=""col-12"">
                <h3> Javascript</h3>
            </div>
            <div class=""col-12"">
                function onChange(args)<br />
                {<br />
                grid._data.forEach(function (element)<br />
                {<br />
                if (element.Id in grid._selectedIds)<br />
                {<br />
                console.log(element);<br />
                }<br />
                });<br />
                }><br />
            </div>
        </div>");
            // The warning refers to the PDF export below. The grid's live DOM is not drawn
            // directly; its header and selected rows are first copied into tablePdfOutput.
            WriteLiteral(@"
        <div class=""col-12"">
            <i class=""fa fa-exclamation-circle fa-5x""></i><br />
            Attention for export in pdf. It is necessary to rebuild the dom.
        </div>
    </div>
    <div class=""row"">
        <div class=""col-12"">
            <button class=""btn btn-primary"" id=""exportPdf"">export PDF</button>
            <button class=""btn btn-primary"" id=""exportExcel"">export EXCEL</button>
        </div>
        <div class=""col-12"">
            ");
            EndContext();
            BeginContext(1726, 2271, false);
#line 77 "D:\_GitHub\CalreVik.Frontweb\Src\CalreVik.Front.UI.Views\Areas\Technical\Views\TelerikSelection\SelectionInList.cshtml"
       // The grid is named "grid" so that every script can reach its widget through
       // $("#grid").data("kendoGrid").
       Write(Html.Kendo()
            .Grid<TelerikExportViewModel>()
            .Name("grid")
            .ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message =>
                {
                    // The Filter label in the column menu comes from TranslationProvider under
                    // group "Generic.Labels" and key "Filter", not from fixed text.
                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                });
            })
        .Columns(columns =>
                {
                    // The selection checkbox column is added first. Both exports depend on that
                    // position: the PDF copy removes the first th and the first td, and the Excel
                    // export tests the checkbox in each row.
                    columns.Select().Width(100);
                    // The Id column renders only an info icon through its client template, so the
                    // Id value itself is never shown in the cell.
                    columns.Bound(p => p.Id)
                       .ClientTemplate("<span class='decoration-none fa fa-2x fa-info'></span>").Title("information")
                       .Width(100);
                    columns.Bound(p => p.Name).Title("Name").Width(220);
                    columns.Bound(p => p.Description).Title("Desciption");
                })
                  .Pageable(pageable =>
                {
                    // The pager has a refresh button and at most 10 page-number buttons. With
                    // PageSize(10), a total of 95 rows gives 10 pages.
                    pageable.Refresh(true)
                    .ButtonCount(10);
                })
                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                 .Groupable()
                 .Filterable()
                .PersistSelection(true)
                .Events(e => e.Change("onChange"))
                .DataSource(dataSource => dataSource
                .Ajax()
                .PageSize(10)
                .Model(model =>
                {
                    // Declaring Id as the model key lets PersistSelection track selected rows by
                    // key, so a selection survives paging and re-reading the data.
                    model.Id(p => p.Id);
                })
                .Read(read => read.Action("GetAllTelerikExport", "TelerikSelection")))
                 .Resizable(resize => resize.Columns(true))
                 .Reorderable(reorder => reorder.Columns(true))
                );

#line default
#line hidden
            // Closes the expression block that holds the grid markup.
            EndContext();
            // The remaining markup holds the consoleUi target, the off-grid tablePdfOutput and the
            // scripts. onChange empties consoleUi and then appends each selected item's id with no
            // separator, so selecting ids 3 and 12 displays "312".
            BeginContext(3998, 4655, true);
            WriteLiteral(@"
        </div>
        <div class=""col-12"">
            <div class=""col-12"">
                <h2>Selected</h2>
            </div>
            <div id=""consoleUi""></div>
        </div>

        <div class=""k-grid"">
            <table id=""tablePdfOutput""></table>
        </div>
    </div>
</div>

<script defer async>

    function onChange(args) {
        var consoleUi = $(""#consoleUi"");
        consoleUi.empty();
        var grid = $(""#grid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            consoleUi.append(item.id);
        }
    }
    $(document).ready(function () {
        $('#exportPdf').click(function () {
            var grid = $(""#grid"").data(""kendoGrid"");
            var drawing = kendo.drawing;
            var groupSelected = [];
            var selectorTemplateOut = $('#tablePdfOutput');
            var selectedElements = ");
            // If nothing is selected, an alert is shown but the handler keeps going: groupSelected
            // stays empty, so only the copied header reaches the PDF. Otherwise, for each selected
            // item every tr[data-uid] row on the page is scanned.
            WriteLiteral(@"grid.select();
            // if data not selected
            if (selectedElements.length === 0) {
                alert(""Please select data for export"");
            }
            //if data is selected
            else {
                for (var i = 0; i < selectedElements.length; i++) {
                    var item = grid.dataItem(selectedElements[i]);
                    groupSelected.push(item);
                }
            }

            // Create Dom for export
            //export th
            var headerGrid = $('thead').clone();
            headerGrid.find('th:first-child').remove();
            selectorTemplateOut.append(headerGrid.html());

            //export row selected
            for (var iteration = 0; iteration < groupSelected.length; iteration++) {
                var element = groupSelected[iteration];
                var allRowWithData = $('tr[data-uid]');
                allRowWithData.each(function (iteration) {

                    var elementDom = $(allRow");
            // A row is cloned only when its data-uid equals the selected item's uid, and its first
            // cell (the checkbox) is dropped. The table is drawn to an A4 portrait PDF and emptied
            // after saving. Without that step, the next export would also include these rows.
            WriteLiteral(@"WithData[iteration]).clone();

                    var uidData = elementDom.data(""uid"");
                    if (uidData === element.uid) {
                        elementDom.children().remove('td:first');
                        selectorTemplateOut.append(elementDom[0].outerHTML);
                    }
                });

            }

            // Generat pdf with specific DOM
            drawing.drawDOM(selectorTemplateOut).then(function (root) {
                // Chaining the promise via then
                return drawing.exportPDF(root, {
                    paperSize: ""A4"",
                    landscape: false,

                });

            }).done(function (group) {
                kendo.saveAs({
                    dataURI: group,
                    fileName: ""calendar.pdf""
                });
                // Clean DOM after export
                selectorTemplateOut.empty();
            });
        });
    });
</script>
<script>

    // export XLS
    $(documen");
            // The first row of rows holds the headers Name and Description. After it, each grid
            // row whose checkbox is checked in the DOM adds one row, so only rows rendered on the
            // current page can be included.
            WriteLiteral(@"t).ready(function () {
        $('#exportExcel').click(function () {
            var grid = $(""#grid"").data(""kendoGrid"");
            var gridSelected = new Array();
            var draw = kendo.drawing;
            var rows = [
                {
                    cells: [
                        { value: ""Name"" },
                        { value: ""Description"" }
                    ]
                }
            ];
            var trs = $(""#grid"").find('tr[data-uid]');
            for (var i = 0; i < trs.length; i++) {
                if ($(trs[i]).find("":checkbox"").is("":checked"")) {
                    var dataItem = grid.dataItem(trs[i]);
                    console.log(dataItem);
                    rows.push({
                        cells: [
                            { value: dataItem.Name },
                            { value: dataItem.Description }
                        ]
                    });
                }
            }
            excelExport(rows);
        });

    ");
            // excelExport builds a single sheet titled Orders with two auto-width columns and
            // saves it as Test.xlsx. It is declared inside the ready callback, so only code in
            // that callback can call it.
            WriteLiteral(@"    function excelExport(rows) {
            var workbook = new kendo.ooxml.Workbook({
                sheets: [
                    {
                        columns: [
                            { autoWidth: true },
                            { autoWidth: true }
                        ],
                        title: ""Orders"",
                        rows: rows
                    }
                ]
            });
            kendo.saveAs({ dataURI: workbook.toDataURL(), fileName: ""Test.xlsx"" });
        }
    });
</script>


");
            // Closes the last literal block, ending the page output.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties marked RazorInject are set from the service container before ExecuteAsync
        /// runs. TranslationProvider supplies the grid's Filter label.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the helper that the Kendo() extension call in the grid block is made on.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
