#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.UI.Areas.Technical.Models;
    using Kendo.Mvc.UI;

    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Technical/Views/TelerikExport/ExportExcelList.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Technical_Views_TelerikExport_ExportExcelList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = "TelerikExport";
            
            #line 5 "Areas\Technical\Views\TelerikExport\ExportExcelList.cshtml"
  
    Layout = "_LayoutTechnical";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"container-fluid\">\r\n    <div class=\"row\">\r\n        <div class=\"col-12 text-center\">\r\n            <h1>Export excel</h1>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            <h2>Classic</h2>\r\n        </div>\r\n        <div class=\"col-6\">\r\n            <div class=\"col-12\">\r\n                <h3>File cshtml</h3>\r\n            </div>\r\n            <div class=\"col-12\">\r\n                Add kendo Grid :<br />\r\n                .Excel(excel => excel<br />\r\n                .FileName(\"<b>NameFile</b>\")<br />\r\n                .Filterable(true) //add filter in excel file<br />\r\n                .ProxyURL(Url.Action(\"Export_Save\", \"TelerikExport\", new { area = AreaKeys.Technical })) //call action to controller for export<br />\r\n            </div>\r\n        </div>\r\n        <div class=\"col-6\">\r\n            <div class=\"col-12\">\r\n                <h3> Javascript</h3>\r\n            </div>\r\n            <div class=\"col-12\">\r\n                $(\"<b>IDGrid</b>\").on(\"click\", function ()<br />\r\n                {<br />\r\n                var grid = $(\"#gridWithHidden\").data(\"kendoGrid\");<br />\r\n                grid.saveAsExcel();<br />\r\n                });<br />\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"row\">\r\n        <div class=\"col-12\">\r\n            <button class=\"btn btn-primary\" id=\"exportClassic\">Export</button>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            ");
            #nullable restore
#line (219,14)-(275,133) 1 "Areas\Technical\Views\TelerikExport\ExportExcelList.cshtml"
Write((Html.Kendo().Grid<TelerikExportViewModel>()
                .Name("gridClassic")
                .ColumnMenu(columnMenu =>
                {
                     columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                })
                .Columns(columns =>
                {
                    columns.Bound(p => p.Id).ClientTemplate("<span class='decoration-none fa fa-2x fa-info'></span>").Title("information").Width(220);
                    columns.Bound(p => p.Name).Title("Name").Width(220);
                    columns.Bound(p => p.Description).Title("Desciption");
                })
                .Pageable(pageable =>
                {
                    pageable.Refresh(true)
                    .ButtonCount(10);
                })
                .Sortable(sortable =>
                {
                    sortable.AllowUnsort(true)
                    .SortMode(GridSortMode.MultipleColumn)
                    .ShowIndexes(true);
                })
                .Groupable()
                .Filterable()
                .Excel(excel => excel
                .FileName("TelerikExportExcelClassic.xlsx")
                .Filterable(true)
                .ProxyURL(Url.Action("Export_Save", "TelerikExport",new { area = "Technical" }))
                )
                .PersistSelection(true)
                .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(10)
                        .Model(model => model.Id(p => p.Id)
                        )
                        .Read(read => read.Action("GetAllTelerikExport", "TelerikExport", new { area = "Technical" }))
                        )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
            ));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>
    </div>
    <div class=""row"">
        <div class=""col-12"">
            <h2>Export excel with hidden column</h2>
        </div>
        <div class=""col-12"">
            <div class=""col-12"">
                <div class=""col-xs-12"">
                    <h3>Javascript</h3>
                </div>
                <div class=""col-12"">
                    <b>MySelector</b>.columns.map(function (c) {<br />
                    console.log(c);<br />
                    c.hidden = false;<br />
                    });<br />
                </div>
                <div class=""col-xs-12"">
                    exemple:
                </div>
            </div>
        </div>
        <div class=""col-12"">
            <button class=""btn btn-primary"" id=""exportHidden"">Export</button>
        </div>
        <div class=""col-12"">
            ");
            #nullable restore
#line (293,14)-(352,133) 1 "Areas\Technical\Views\TelerikExport\ExportExcelList.cshtml"
Write((Html.Kendo().Grid<TelerikExportViewModel>()
                .Name("gridWithHidden")
                .ColumnMenu(columnMenu =>
                {
                     columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                })
                .Columns(columns =>
                {
                    columns.Bound(p => p.Id).ClientTemplate("<span class='decoration-none fa fa-2x fa-info'></span>").Title("information").Width(220);
                    columns.Bound(p => p.Name).Title("Name").Width(220);
                    columns.Bound(p => p.Description).Title("Desciption").Hidden(true);
                })
                .Pageable(pageable =>
                {
                    pageable.Refresh(true)
                    .ButtonCount(10);
                })
                .Sortable(sortable =>
                {
                    sortable.AllowUnsort(true)
                    .SortMode(GridSortMode.MultipleColumn)
                    .ShowIndexes(true);
                })
                .Groupable()
                .Filterable()
                .Excel(excel => excel
                .FileName("TelerikExportExcelHidden.xlsx")
                .Filterable(true)
                .ProxyURL(Url.Action("Export_Save", "TelerikExport", new { area = "Technical" }))
                )
                .PersistSelection(true)
                .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(10)
                        .Model(model => model.Id(p => p.Id)
                        )
                        .Read(read => read.Action("GetAllTelerikExport", "TelerikExport", new { area = "Technical" }))
                        )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
            ));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>
    </div>
</div>
<script defer async>
    //Classic Exemple
    var mydiv = document.getElementById('');
    $('#exportClassic').on(""click"", function () {
        var grid = $(""#gridClassic"").data(""kendoGrid"");
        grid.saveAsExcel();
    });

    //hidden Exemple
    $(""#exportHidden"").on(""click"", function () {
        var grid = $(""#gridWithHidden"").data(""kendoGrid"");
        //Export columns hidden
        grid.columns.map(function (c) {
            console.log(c);
            c.hidden = false;
        });
        grid.saveAsExcel();
    });

</script>


");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
