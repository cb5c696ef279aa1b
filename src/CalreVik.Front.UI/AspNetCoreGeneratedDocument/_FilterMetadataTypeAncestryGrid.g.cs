#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_Association__FilterMetadataTypeAncestryGrid), "mvc.1.0.view", "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line 1 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI;

    #line 2 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

    #line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

#line 3 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Meta;

    #line 4 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 5 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 6 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 7 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 8 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Account;

    #line 9 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 10 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 11 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 12 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 13 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 14 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 15 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.AdvancedModule.Models;

    #line 16 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Association;

    #line 17 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 18 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Search;


    #line 19 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Meta;

    #line 20 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 21 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 22 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 23 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 24 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 25 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 26 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 27 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 28 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 29 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 30 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 31 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 32 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 33 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 34 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line 35 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

#line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Microsoft.AspNetCore.Mvc;

#line 2 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Kendo.Mvc.UI;

#line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Kendo.Mvc.UI.Fluent;

#line 42 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

#line 43 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using Contracts = CalreVik.Contracts;

#line 44 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"

#line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Association;

#line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"

#line 54 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line 55 "/app/Areas/AdvancedModule/Views/_ViewImports.cshtml"
using TranslationProvider = CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider;

#line 1 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using System;

#line 2 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"

#line 3 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using System.Linq;
using System.Text.Encodings.Web;

#line 4 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Microsoft.AspNetCore.Html;

#line 5 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line 6 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_Association__FilterMetadataTypeAncestryGrid : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataTypesAncestryFiltersModel>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
  
    if (Model.FromCreationOfMetadata)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("<script>\r\n        var lastGridName = \'");
#nullable restore
#line 8 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                          Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var lastGridMetadataTypeId = \'");
#nullable restore
#line 9 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                    Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var HaveMandatoryParents = \'");
#nullable restore
#line 10 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                   Write(Model.MetadataTypesForDrowDown.Any());

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        $(document).ready(function () {\r\n\r\n            if (");
#nullable restore
#line 13 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
               Write(Model.MetadataTypesForDrowDown.Count);

#line default
#line hidden
#nullable disable
            WriteLiteral(" > 0) {\r\n                lastDropDownLabel = \'");
#nullable restore
#line 14 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                     Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName.Replace(" ", "_") ?? string.Empty)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n           }\r\n            else {\r\n                lastDropDownLabel = undefined;\r\n            }\r\n\r\n            if (typeof lastDropDownLabel === \"undefined\") {\r\n                $(\"#\" + lastGridName).data(\"kendoGrid\").dataSource.read();\r\n            }\r\n        });\r\n\r\n\r\n        function filterLastGrid() {\r\n            var metadataInstanceselected = [];\r\n            if (typeof lastDropDownLabel !== \"undefined\") {\r\n                var lastDropDown = $(\"#\" + lastDropDownLabel).data(\"kendoDropDownList\");\r\n                metadataInstanceselected.push(lastDropDown.value());\r\n            }\r\n            return {\r\n                metadataTypeId: lastGridMetadataTypeId,\r\n                metadataInstanceSelected: metadataInstanceselected,\r\n                HaveMandatoryParents: HaveMandatoryParents,\r\n                associationDefinitionId : associationDefinition,\r\n                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied ,\r\n                metadataTypeLinkId: metadataTypeLinkId,\r\n         ");
            WriteLiteral("       creationMetadata: \'");
#nullable restore
#line 44 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                 Write(Model.FromCreationOfMetadata);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n                associatedMetadataLinkTerminaisonId: \'");
#nullable restore
#line 45 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                                     Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n                lastGrid: true\r\n            };\r\n        }\r\n</script>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h3>");
#nullable restore
#line 51 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
               Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
#nullable disable
            WriteLiteral("</h3>\r\n        </div>\r\n        <div class=\"col-12\">\r\n");
#nullable restore
#line 54 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                   
                    string lastDropDowninternalName = string.Empty;
                    if (Model.MetadataTypesForDrowDown.Any())
                    {
                        lastDropDowninternalName = Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName;
                    }
                

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n            ");
#nullable restore
#line 62 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Html.Kendo().Grid<MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))
                .Columns(columns =>
                {
                    columns.Bound(o => o.MetadataInstanceId).ClientTemplate("<input type='radio' name='selectRadio' value='#= MetadataInstanceId #' onChange='lastGridChange(this)' />").Title(TranslationProvider.GetLabel("Generic.Labels", "selection")).HtmlAttributes(new { style = "text-align:center" }).Width(90).Filterable(false);
                    columns.Bound(p => p.MetadataInstanceId).Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel).Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                })
                .Pageable(pageable => pageable
                    .PageSizes(new int[] { 10, 20, 50, 100 })
                    .Responsive(false)
                )
                .Sortable()
                .Filterable(f => f
                    .Extra(true)
                    .Operators(o =>
                        o.ForString(s => s
                            .Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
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
                .PersistSelection(true)
                .HtmlAttributes(new { id = Model.MetadataTypesForGrid.ElementAt(0).Id, listMetadaDataTypeName = lastDropDowninternalName })
                .PersistSelection(true)
                .Events(e => e.DataBound("lastGridDataBound")
                              .ColumnMenuInit("removeColumnMenuOption"))
                .DataSource(dataSource =>
                {
                    dataSource
                        .Ajax()
                        .Read(read => read.Action("GetGridData", "Association", new { Area = "AdvancedModule" }).Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                        .PageSize(20);
                })
                .AutoBind(false)
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 94 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
    }
    else if (Model.MetadataTypesForGrid.Count() > 1)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("<script>\r\n        var firstGridName = \'");
#nullable restore
#line 97 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var lastGridName = \'");
#nullable restore
#line 98 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                           Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(1).InternalName.Replace(" ", "_"))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var firstGridMetadataTypeId = \'");
#nullable restore
#line 99 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                      Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var lastGridMetadataTypeId = \'");
#nullable restore
#line 100 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                     Write(Model.MetadataTypesForGrid.ElementAt(1).Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var HaveMandatoryParents = \'");
#nullable restore
#line 101 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                   Write(Model.MetadataTypesForDrowDown.Any());

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        $(document).ready(function () {\r\n            if (typeof lastDropDownLabel === \"undefined\") {\r\n                $(\"#\" + firstGridName).data(\"kendoGrid\").dataSource.read();\r\n            }\r\n        });\r\n\r\n\r\n        function filterFirstGrid() {\r\n            var metadataInstanceselected = [];\r\n            if (typeof lastDropDownLabel !== \"undefined\") {\r\n                var lastDropDown = $(\"#\" + lastDropDownLabel).data(\"kendoDropDownList\");\r\n                metadataInstanceselected.push(lastDropDown.value());\r\n            }\r\n            return {\r\n                metadataTypeId: firstGridMetadataTypeId,\r\n                metadataInstanceSelected: metadataInstanceselected,\r\n                HaveMandatoryParents: HaveMandatoryParents,\r\n                associationDefinitionId : associationDefinition,\r\n                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied ,\r\n                metadataTypeLinkId: metadataTypeLinkId,\r\n                associatedMetadataLinkTerminaisonId: ");
#nullable restore
#line 122 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                                 Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                lastGrid: false\r\n            };\r\n        }\r\n        function filterLastGrid() {\r\n            var firstGrid = $(\"#\" + firstGridName).data(\"kendoGrid\");\r\n            var metadataInstanceselected = [];\r\n            for (var i = 0; i < metadataInstanceSelectedFirstGridAllPage.length; i++) {\r\n                var selected = metadataInstanceSelectedFirstGridAllPage[i].selected;\r\n                for (var y = 0; y < selected.length; y++) {\r\n                    metadataInstanceselected.push(firstGrid.dataSource.at(selected[y]).MetadataInstanceId);\r\n                }\r\n            }\r\n            return {\r\n                metadataTypeId: lastGridMetadataTypeId,\r\n                metadataInstanceSelected: metadataInstanceselected,\r\n                HaveMandatoryParents: true,\r\n                associationDefinitionId: associationDefinition,\r\n                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied,\r\n                metadataTypeLinkId: metadataTypeLinkId,\r\n                associ");
            WriteLiteral("atedMetadataLinkTerminaisonId: ");
#nullable restore
#line 145 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                                     Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                lastGrid: true\r\n            };\r\n        }\r\n</script>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h3>");
#nullable restore
#line 151 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
               Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
#nullable disable
            WriteLiteral("</h3>\r\n        </div>\r\n        <div class=\"col-12\">\r\n");
#nullable restore
#line 154 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                   
                    string lastDropDowninternalName = string.Empty;
                    if (Model.MetadataTypesForDrowDown.Any())
                    {
                        lastDropDowninternalName = Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName;
                    }
                

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n            ");
#nullable restore
#line 162 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Html.Kendo().Grid<MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))
                .Columns(columns =>
                {
                    columns.Select().Width(42);
                    columns.Bound(p => p.MetadataInstanceId).Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel).Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                })
                .Pageable(pageable => pageable
                    .PageSizes(new int[] { 10, 20, 50, 100 })
                    .Responsive(false)
                )
                .Sortable()
                .Filterable(f => f
                    .Extra(true)
                    .Operators(o =>
                            o.ForString(s => s
                                .Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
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
                .PersistSelection(true)
                .HtmlAttributes(new { id = Model.MetadataTypesForGrid.ElementAt(0).Id, listMetadaDataTypeName = lastDropDowninternalName })
                .PersistSelection(true)
                .Events(e => e.Change("firstGridChange").DataBound("firstGridDataBound").ColumnMenuInit("removeColumnMenuOption"))
                .DataSource(dataSource =>
                {
                    dataSource
                        .Ajax()
                        .Read(read => read.Action("GetGridData", "Association", new { Area = "AdvancedModule" }).Data("filterFirstGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                        .PageSize(20);
                })
                .AutoBind(false)
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h3>");
#nullable restore
#line 195 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
               Write(Model.MetadataTypesForGrid.ElementAt(1).GetLabel());

#line default
#line hidden
#nullable disable
            WriteLiteral("</h3>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            ");
#nullable restore
#line 198 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Html.Kendo().Grid<MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(1).InternalName.Replace(" ", "_"))
                .Columns(columns =>
                {
                    columns.Select().Width(42);
                    columns.Bound(p => p.MetadataInstanceId).Hidden(true);
                    columns.Bound(p => p.MetadataInstanceParentLabel).Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.MetadataInstanceMainLabel).Title(Model.MetadataTypesForGrid.ElementAt(1).GetLabel());
                    columns.Bound(p => p.DomainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                })
                .Pageable(pageable => pageable
                    .PageSizes(new int[] { 10, 20, 50, 100 })
                    .Responsive(false)
                )
                .Sortable()
                .Filterable(f => f
                    .Extra(true)
                    .Operators(o =>
                            o.ForString(s => s
                                .Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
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
                .Selectable(selectable => selectable
                                    .Mode(GridSelectionMode.Multiple))
                .PersistSelection(true)
                .Events(e => e.Change("lastGridChange").DataBound("lastGridDataBound").ColumnMenuInit("removeColumnMenuOption"))
                .DataSource(dataSource =>
                {
                    dataSource
                        .Ajax()
                        .Read(read => read.Action("GetGridData", "Association", new { Area = "AdvancedModule" }).Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                        .Group(x => x.Add(y => y.MetadataInstanceParentLabel))
                        .PageSize(20);
                })
                .AutoBind(false)
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 223 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
    }
    else
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("<script>\r\n    var lastGridName = \'");
#nullable restore
#line 225 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                  Write(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var lastGridMetadataTypeId = \'");
#nullable restore
#line 226 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                            Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n\r\n    function filterLastGrid() {\r\n        var metadataInstanceselected = [];\r\n        return {\r\n                metadataTypeId: lastGridMetadataTypeId,\r\n                metadataInstanceSelected: metadataInstanceselected,\r\n                associationDefinitionId: associationDefinition,\r\n                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied,\r\n                metadataTypeLinkId: metadataTypeLinkId,\r\n            associatedMetadataLinkTerminaisonId: \'");
#nullable restore
#line 235 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                            Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            lastGrid: true\r\n            };\r\n        }\r\n\r\n</script>\r\n    <div class=\"row\">\r\n        <div class=\"col-12\">\r\n            <h3>");
#nullable restore
#line 242 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
#nullable disable
            WriteLiteral("</h3>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            ");
#nullable restore
#line 245 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
       Write(Html.Kendo().Grid<MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))
                .Columns(columns =>
                {
                    columns.Select().Width(42);
                    columns.Bound(p => p.MetadataInstanceId).Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel).Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                })
                .Pageable(pageable => pageable
                    .PageSizes(new int[] { 10, 20, 50, 100 })
                    .Responsive(false)
                )
                .Sortable()
                .Filterable(f => f
                    .Extra(true)
                    .Operators(o =>
                            o.ForString(s => s
                                .Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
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
                .Selectable(selectable => selectable
                                    .Mode(GridSelectionMode.Multiple))
                .PersistSelection(true)
                .HtmlAttributes(new { id = Model.MetadataTypesForGrid.ElementAt(0).Id })
                .Events(e => e.Change("lastGridChange").DataBound("lastGridDataBound").ColumnMenuInit("removeColumnMenuOption"))
                .DataSource(dataSource =>
                {
                    dataSource
                        .Ajax()
                        .Read(read => read.Action("GetGridData", "Association", new { Area = "AdvancedModule" }).Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                        .PageSize(20);
                })
                .AutoBind(true)
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 272 "/app/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataTypesAncestryFiltersModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
