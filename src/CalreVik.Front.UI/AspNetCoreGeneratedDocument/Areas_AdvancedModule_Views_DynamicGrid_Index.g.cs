#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI.Fluent;

    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/DynamicGrid/Index.cshtml")]
    internal sealed class Areas_AdvancedModule_Views_DynamicGrid_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.DynamicGrid.Indicator>
    #nullable disable
    {
        #line hidden

        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            ViewBag.Title = "Dynamic Grid tester";
            Layout = "_LayoutAuthenticated";

            WriteLiteral("\r\n<h1>Dynamic Grid tester</h1>\r\n\r\n\r\n");


            WriteLiteral("\r\n<style>\r\n    html {\r\n        font-family: Arial, Helvetica, sans-serif;\r\n    }\r\n\r\n    .readonly, .editable {\r\n        margin: 30px;\r\n    }\r\n</style>\r\n\r\n\r\n");



            WriteLiteral("\r\n\r\n");


            WriteLiteral("<div class=\"col-12\">\r\n    <h1>\r\n        Editable Kendo UI Grid with Dynamic Data\r\n    </h1>\r\n\r\n    <div class=\"col-12\">\r\n        <div class=\"buttons-action\">\r\n");

            WriteLiteral("\r\n");

#nullable restore
#line 82 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
            
    CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel deleteDialogModel =
        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                                        TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteMetadataInstance"),
                                                                        new System.Collections.Generic.List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>()
    {
        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteMetadataInstances", true)
    },
                                                                        "confirmDeleteDialog", true);

#line default
#line hidden
#nullable disable

#nullable restore
#line 92 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
               Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable

#nullable restore
#line 93 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
               Write((Html.Kendo().Button()
                      .Name("DeleteMetadataInstance")
                      .HtmlAttributes(new { type = "button" })
                      .Enable(true)
                      .Content("<i class=\"fas fa-trash-alt\"></i><span>" + TranslationProvider.GetLabel("Generic.Labels", "deleteButton") + "</span>")
                      .Events(ev => ev.Click("function(){showDialog('" + deleteDialogModel.PopInName + "')}"))
                    )
                  );

#line default
#line hidden
#nullable disable

            WriteLiteral("        </div>\r\n    </div>\r\n\r\n");

            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n");


            WriteLiteral("function ConfirmDeleteMetadataInstances()\r\n{\r\n    var inputSelect = $(\"#StandardTable_\").find(\"input\");\r\n    var inputSelectedId = [];\r\n    inputSelect.map(function(e)\r\n    {\r\n        if ($(this).prop(\"checked\"))\r\n        {\r\n            inputSelectedId.push($(this).data(\"id\"));\r\n        }\r\n    });\r\n\r\n    var url = \"");

#nullable restore
#line 121 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
         Write(Url.Action("MetadataInstancesDelete", "Metadata", new { area = "AdvancedModule" }));

#line default
#line hidden
#nullable disable

            WriteLiteral(@""";
    var request = { selectedItems: inputSelectedId };
    $.ajax({
        type: ""POST"",
        url: url, // Redefine url
        data: request,
        dataType: ""json"",
        success: function (result)
        {
            loadNotification(result);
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


            WriteLiteral("\r\n");

#nullable restore
#line 146 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
Write(Html.Kendo()
    .Grid<object>()
    .Name("StandardTable_")
    .ColumnMenu(columnMenu =>
    {
        columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
    })
    .Columns(columns =>
    {
        columns.LoadSettings(((IEnumerable<GridColumnSettings>)ViewData["Columns"]));
    })
    .Resizable(resize => resize.Columns(true))
    .Pageable(pageable => pageable
        .Input(true)
        .Refresh(true)
        .PageSizes(true)
        .ButtonCount(5)
        .Enabled(true)
        .Numeric(false)
    )
    .Sortable(s => s
        .SortMode(GridSortMode.MultipleColumn)
        .AllowUnsort(true)
    )
    .Filterable(ftb => ftb.Mode(GridFilterMode.Menu))
    .Groupable()
    .Reorderable(reorder => reorder.Columns(true))
    .EnableCustomBinding(true)
    .Pageable()
    .DataSource(d => d
            .Ajax().PageSize(20)
                   .Read(read => read
                       .Action("GetMetadataInstanceListMVC", "DynamicGrid", new { metadataTemplateId = 23 }))
    ));

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n<div class=\"container-fluid\">\r\n    <div class=\"row\">\r\n        <div class=\"col-xs-18 col-md-6\">\r\n            ");

#nullable restore
#line 189 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Models.Shared.DynamicGrid.OrderViewModel>()
            .Name("grid1")
            .ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
            })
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

                                      )))
            .HtmlAttributes(new { style = "height:250px;" })
            .DataSource(dataSource => dataSource
                .Ajax().PageSize(20)
                .Read(read => read.Action("Orders_Read", "DynamicGrid", new { area = "AdvancedModule" }))
            )
            .Events(e => e.DataBound("insertNoRecordsRow"))
        );

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n        </div>\r\n        <div class=\"col-xs-18 col-md-6\">\r\n            ");

#nullable restore
#line 225 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Models.Shared.DynamicGrid.OrderViewModel>()

            .Name("grid2")
            .ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
            })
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


                                      )))
            .HtmlAttributes(new { style = "height:250px;" })
            .DataSource(dataSource => dataSource
                .Ajax()
                .Read(read => read.Action("Orders_Read2", "DynamicGrid", new { area = "AdvancedModule" })).PageSize(20)
            )
            .Events(e => e.DataBound("insertNoRecordsRow"))
        );

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");

#nullable restore
#line 262 "C:\projects\source\repos\CalreVik_Core\CalreVik.Front.UI\Areas\AdvancedModule\Views\DynamicGrid\Index.cshtml"
Write(Html.Kendo()
                              .Sortable()
                              .For(".k-grid table")
                              .Filter("table > tbody > tr")
                              .Disabled(".no-drag")
                              .Cursor("move")
                              .HintHandler("$.noop")
                              .PlaceholderHandler("placeholder")
                              .Events(events => events.Change("onChange"))
            );

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n<script>\r\n\r\n\r\n    var noHint = $.noop;\r\n\r\n    var dataItem = null;\r\n\r\n    function placeholder(element) {\r\n        return element.clone().addClass(\"k-state-hover\").css(\"opacity\", 0.65);\r\n    }\r\n\r\n    function onChange(e) { //change event handler implementation may differ according to the scenario\r\n        var grid = this.element.closest(\".k-grid\").data(\"kendoGrid\");\r\n        var skip = grid.dataSource.skip();\r\n        var oldIndex = e.oldIndex + skip;\r\n        var newIndex = e.newIndex + skip;\r\n\r\n        if (e.action == \"remove\") {\r\n            dataItem = grid.dataSource.getByUid(e.item.data(\"uid\"));\r\n            // grid.dataSource.remove(dataItem);\r\n        } else if (e.action == \"receive\" && dataItem != null) {\r\n            grid.dataSource.insert(newIndex, dataItem);\r\n            dataItem = null;\r\n        } else if (e.action == \"sort\") {\r\n            dataItem = grid.dataSource.getByUid(e.item.data(\"uid\"));\r\n\r\n            grid.dataSource.remove(dataItem);\r\n            grid.dataSource.insert(newIndex, dataItem);\r\n        }\r\n\r\n        grid.saveChanges();\r\n    }\r\n\r\n    function insertNoRecordsRow() {\r\n        if (!this.dataSource.data().length) {\r\n            this.tbody.append($(\"<tr class='no-drag' colspan='2'><td>No records</td></tr>\"));\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Shared.DynamicGrid.Indicator> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
