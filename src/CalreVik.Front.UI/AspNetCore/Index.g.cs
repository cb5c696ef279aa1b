[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_AdvancedModule_Views_DynamicGrid_Index), "mvc.1.0.view", "/Areas/AdvancedModule/Views/DynamicGrid/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c2c72bb8e86ab018e0bf8453b4817cd0f0ee8be9", @"/Areas/AdvancedModule/Views/DynamicGrid/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/AdvancedModule/Views/_ViewImports.cshtml")]
    public class Areas_AdvancedModule_Views_DynamicGrid_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.DynamicGrid.Indicator>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(278, 2, true);
            WriteLiteral("\r\n");
            EndContext();
  
    ViewBag.Title = "Dynamic Grid tester";
    Layout = "_LayoutAuthenticated";


#line default
#line hidden
            BeginContext(369, 36, true);
            WriteLiteral("\r\n<h1>Dynamic Grid tester</h1>\r\n\r\n\r\n");
            EndContext();
            BeginContext(844, 156, true);
            WriteLiteral(@"
<style>
    html {
        font-family: Arial, Helvetica, sans-serif;
    }

    .readonly, .editable {
        margin: 30px;
    }
</style>


");
            EndContext();
            BeginContext(1275, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(1697, 161, true);
            WriteLiteral("<div class=\"col-12\">\r\n    <h1>\r\n        Editable Kendo UI Grid with Dynamic Data\r\n    </h1>\r\n\r\n    <div class=\"col-12\">\r\n        <div class=\"buttons-action\">\r\n\r\n");
            EndContext();
                  
                var deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(
                    TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                    TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteMetadataInstance"),
                    new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>() {
                        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(
                            TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                            "ConfirmDeleteMetadataInstances",
                            primary: true
                            )
                    },
                    htmlTag: null, overridePopInName: "confirmDeleteDialog"
                    );
            BeginContext(2788, 81, false);
           Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(2891, 516, false);
           Write(Html.Kendo()
                        .Button()
                        .Name("DeleteMetadataInstance")
                        .HtmlAttributes(new { type = "button" })
                        .Enable(true)
                        .Content("<i class=\"fas fa-trash-alt\"></i><span>" + TranslationProvider.GetLabel("Generic.Labels", "deleteButton") + "</span>")
                        .Events(ev => ev.Click("function(){showDialog('" + deleteDialogModel.PopInName + "')}"))
                  );

#line default
#line hidden
            EndContext();
            BeginContext(3425, 30, true);
            WriteLiteral("        </div>\r\n    </div>\r\n\r\n");
            EndContext();
            BeginContext(9642, 22, true);
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n");
            EndContext();
            BeginContext(10606, 317, true);
            WriteLiteral("function ConfirmDeleteMetadataInstances()\r\n{\r\n    var inputSelect = $(\"#StandardTable_\").find(\"input\");\r\n    var inputSelectedId = [];\r\n    inputSelect.map(function(e)\r\n    {\r\n        if ($(this).prop(\"checked\"))\r\n        {\r\n            inputSelectedId.push($(this).data(\"id\"));\r\n        }\r\n    });\r\n\r\n    var url = \"");
            EndContext();
            BeginContext(10924, 82, false);
           Write(Url.Action("MetadataInstancesDelete", "Metadata",new { Area = "AdvancedModule" }));

#line default
#line hidden
            EndContext();
            BeginContext(11006, 555, true);
            WriteLiteral(@""";
    var request = { selectedItems: inputSelectedId };
    $.ajax({
        type: ""POST"",
        url: url, // Redefine url
        data: request,
        dataType: ""json"",
        success: function (result)
        {
            loadNotification(result.notifications);
            var grid = $(""#StandardTable_"").data(""kendoGrid""); // the grid of the instances deleted
            grid.clearSelection(); // call delete selection the grid
            grid.dataSource.read(); // call read to refresh the grid
        },
        error: function (result, status, error)
        {
            loadNotification(result);
        }
    });
}

</script>
");
            EndContext();
            BeginContext(11574, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(11578, 1381, false);
Write(Html.Kendo()
            .Grid<dynamic>()
            .Name("StandardTable_")
            .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
            .Columns(columns => columns.LoadSettings((IEnumerable<GridColumnSettings>)ViewData["Columns"]))
            .Resizable(resize => resize.Columns(true))
            .Pageable(pageable => pageable
              .Input(true)
              .Refresh(true)
              .PageSizes(true)
              .ButtonCount(5)
              .Enabled(true)
              .Numeric(false)
                )

            .Sortable(s => s.SortMode(GridSortMode.SingleColumn).AllowUnsort(true))
            .Filterable(ftb => ftb.Mode(GridFilterMode.Menu))

            .Groupable()
            .Reorderable(reorder => reorder.Columns(true))
                .EnableCustomBinding(true)
                .Pageable()
                .DataSource(d =>
                {
                    d.Ajax().PageSize(20).Read(read =>
                    {
                        read.Action("GetMetadataInstanceListMVC", "DynamicGrid", new { id = 23 });
                    });
                })
            );

#line default
#line hidden
            EndContext();
            BeginContext(12960, 120, true);
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n<div class=\"container-fluid\">\r\n    <div class=\"row\">\r\n        <div class=\"col-xs-18 col-md-6\">\r\n            ");
            EndContext();
            BeginContext(13082, 2603, false);
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Models.Shared.DynamicGrid.OrderViewModel>()
                          .Name("grid1")
                          .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                          .Columns(columns =>
                          {
                              columns.Bound(p => p.OrderID).Filterable(false);
                              columns.Bound(p => p.Freight);
                              columns.Bound(p => p.OrderDate).Format("{0:MM/dd/yyyy}");
                              columns.Bound(p => p.ShipName);
                              columns.Bound(p => p.ShipCity);

                          })
                          .Pageable()
                          .Sortable()
                          .Scrollable()
                          .Filterable(f => f
                                .Extra(true)
                                .Operators(o => o.ForString(s => s
                                      .Clear()
                                      .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                      .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                      .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                      .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                      .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                      .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                      .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                      .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))))
                          )
                          .HtmlAttributes(new { style = "height:250px;" })
                          .DataSource(dataSource => dataSource
                          .Ajax()
                          .PageSize(20)
                          .Read(read => read.Action("Orders_Read", "DynamicGrid"))
                          )
                          .Events(e =>
                                    {
                                        e.DataBound("insertNoRecordsRow");
                                    }
                                )
            );

#line default
#line hidden
            EndContext();
            BeginContext(15686, 72, true);
            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-xs-18 col-md-6\">\r\n            ");
            EndContext();
            BeginContext(15760, 2604, false);
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Models.Shared.DynamicGrid.OrderViewModel>()
                          .Name("grid2")
                          .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                          .Columns(columns =>
                          {
                              columns.Bound(p => p.OrderID).Filterable(false);
                              columns.Bound(p => p.Freight);
                              columns.Bound(p => p.OrderDate).Format("{0:MM/dd/yyyy}");
                              columns.Bound(p => p.ShipName);
                              columns.Bound(p => p.ShipCity);

                          })
                          .Pageable()
                          .Sortable()
                          .Scrollable()
                          .Filterable(f => f
                                .Extra(true)
                                .Operators(o => o.ForString(s => s
                                      .Clear()
                                      .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                      .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                      .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                      .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                      .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                      .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                      .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                      .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))))
                          )
                          .HtmlAttributes(new { style = "height:250px;" })
                          .DataSource(dataSource => dataSource
                          .Ajax()
                          .Read(read => read.Action("Orders_Read2", "DynamicGrid"))
                          .PageSize(20)
                          )
                          .Events(e =>
                                    {
                                        e.DataBound("insertNoRecordsRow");
                                    }
                                )
            );

#line default
#line hidden
            EndContext();
            BeginContext(18365, 38, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");
            EndContext();
            BeginContext(18405, 369, false);
Write(Html.Kendo().Sortable()
    .For(".k-grid table")
    .Filter("table > tbody > tr")
    .Disabled(".no-drag")
    .Cursor("move")
    .HintHandler("$.noop") //https://github.com/telerik/kendo-ui-core/issues/1270
    .PlaceholderHandler("placeholder")
    .Events(events => events
                .Change("onChange")
        ));

#line default
#line hidden
            EndContext();
            BeginContext(18775, 1293, true);
            WriteLiteral(@"
<script>


    var noHint = $.noop;

    var dataItem = null;

    function placeholder(element) {
        return element.clone().addClass(""k-state-hover"").css(""opacity"", 0.65);
    }

    function onChange(e) { //change event handler implementation may differ according to the scenario
        var grid = this.element.closest("".k-grid"").data(""kendoGrid"");
        var skip = grid.dataSource.skip();
        var oldIndex = e.oldIndex + skip;
        var newIndex = e.newIndex + skip;

        if (e.action == ""remove"") {
            dataItem = grid.dataSource.getByUid(e.item.data(""uid""));
            // grid.dataSource.remove(dataItem);
        } else if (e.action == ""receive"" && dataItem != null) {
            grid.dataSource.insert(newIndex, dataItem);
            dataItem = null;
        } else if (e.action == ""sort"") {
            dataItem = grid.dataSource.getByUid(e.item.data(""uid""));

            grid.dataSource.remove(dataItem);
            grid.dataSource.insert(newIndex, dataItem);
        }

        grid.saveChanges();
    }

    function insertNoRecordsRow() {
        if (!this.dataSource.data().length) {
            this.tbody.append($(""<tr class='no-drag' colspan='2'><td>No records</td></tr>""));
        }
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Shared.DynamicGrid.Indicator> Html { get; private set; }
    }
}
#pragma warning restore 1591
