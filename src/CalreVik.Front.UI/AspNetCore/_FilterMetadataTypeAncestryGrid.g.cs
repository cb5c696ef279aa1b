#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#line 1 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
    using Kendo.Mvc.UI

#line default
#line hidden
;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4d733f926968ccaea1151a5163f9cca85f48969e", @"/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/AdvancedModule/Views/_ViewImports.cshtml")]
    public class Areas_AdvancedModule_Views_Association__FilterMetadataTypeAncestryGrid : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataTypesAncestryFiltersModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(294, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 3 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
  
    if (Model.FromCreationOfMetadata)
    {
    

#line default
#line hidden
            BeginContext(335, 38, true);
            WriteLiteral("<script>\r\n        var lastGridName = \'");
            EndContext();
            BeginContext(374, 80, false);
#line 8 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))));

#line default
#line hidden
            EndContext();
            BeginContext(454, 42, true);
            WriteLiteral("\';\r\n        var lastGridMetadataTypeId = \'");
            EndContext();
            BeginContext(497, 42, false);
#line 9 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                 Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
            EndContext();
            BeginContext(539, 40, true);
            WriteLiteral("\';\r\n        var HaveMandatoryParents = \'");
            EndContext();
            BeginContext(580, 36, false);
#line 10 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                               Write(Model.MetadataTypesForDrowDown.Any());

#line default
#line hidden
            EndContext();
            BeginContext(616, 63, true);
            WriteLiteral("\';\r\n        $(document).ready(function () {\r\n\r\n            if (");
            EndContext();
            BeginContext(680, 36, false);
#line 13 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForDrowDown.Count);

#line default
#line hidden
            EndContext();
            BeginContext(716, 46, true);
            WriteLiteral(" > 0) {\r\n                lastDropDownLabel = \'");
            EndContext();
            BeginContext(763, 60, false);
#line 15 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                              Write(Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName);

#line default
#line hidden
            EndContext();
            BeginContext(823, 1051, true);
            WriteLiteral(@"';
            }
            else {
                lastDropDownLabel = undefined;
            }

            if (typeof lastDropDownLabel === ""undefined"") {
                $(""#"" + lastGridName).data(""kendoGrid"").dataSource.read();
            }
        });


        function filterLastGrid() {
            var metadataInstanceselected = [];
            if (typeof lastDropDownLabel !== ""undefined"") {
                var lastDropDown = $(""#"" + lastDropDownLabel).data(""kendoDropDownList"");
                metadataInstanceselected.push(lastDropDown.value());
            }
            return {
                metadataTypeId: lastGridMetadataTypeId,
                metadataInstanceSelected: metadataInstanceselected,
                HaveMandatoryParents: HaveMandatoryParents,
                associationDefinitionId : associationDefinition,
                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied ,
                metadataTypeLinkId: metadataTypeLinkId,
        ");
            WriteLiteral("        creationMetadata: \'");
            EndContext();
            BeginContext(1875, 28, false);
#line 41 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                        Write(Model.FromCreationOfMetadata);

#line default
#line hidden
            EndContext();
            BeginContext(1903, 58, true);
            WriteLiteral("\',\r\n                associatedMetadataLinkTerminaisonId: \'");
            EndContext();
            BeginContext(1962, 41, false);
#line 42 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                                 Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
            EndContext();
            BeginContext(2003, 148, true);
            WriteLiteral("\',\r\n                lastGrid: true\r\n            };\r\n        }\r\n</script>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h3>");
            EndContext();
            BeginContext(2152, 50, false);
#line 50 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
            EndContext();
            BeginContext(2202, 53, true);
            WriteLiteral("</h3>\r\n        </div>\r\n        <div class=\"col-12\">\r\n");
            EndContext();
#line 53 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
            
                string metadataTypeLinkName = string.Empty;
                if (Model.MetadataTypesForDrowDown.Any())
                {
                    metadataTypeLinkName = Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName;
                }
            

#line default
#line hidden
            BeginContext(2484, 16, true);
            WriteLiteral("\r\n\r\n            ");
            EndContext();
            BeginContext(2502, 3067, false);
#line 60 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ","_"))
                .Columns(columns =>
                {
                    columns.Bound(o => o.MetadataInstanceId).ClientTemplate("<input type=\'radio\' name=\'selectRadio\' value=\'#= MetadataInstanceId #\' onChange=\'lastGridChange(this)\' />")
                        .Title(TranslationProvider.GetLabel("Generic.Labels", "selection"))
                        .HtmlAttributes(new { style = "text-align:center" }).Filterable(false).Width(90);
                    columns.Bound(p => p.MetadataInstanceId)
                           .Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel)
                        .Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel)
                        .Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));

                })
                .Pageable(pageable => pageable.PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable()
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
                .PersistSelection(true)
                .HtmlAttributes(new
                {
                    data_metadatatype_id = Model.MetadataTypesForGrid.ElementAt(0).Id,
                    data_metadatatype_linkname = metadataTypeLinkName,

                })
                .PersistSelection(true)
                .Events(events =>
                {
                    events.DataBound("lastGridDataBound");
                })
                .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(20)
                        .Read(read => read.Action("GetGridData", "Association", new { area = "AdvancedModule" })
                        .Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                )
                .AutoBind(false)
            );

#line default
#line hidden
            EndContext();
            BeginContext(5570, 32, true);
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n");
            EndContext();
#line 100 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"

    }
    else if (Model.MetadataTypesForGrid.Count > 1)
    {

#line default
#line hidden
            BeginContext(5656, 39, true);
            WriteLiteral("<script>\r\n        var firstGridName = \'");
            EndContext();
            BeginContext(5696, 81, false);
#line 105 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                        Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"))));

#line default
#line hidden
            EndContext();
            BeginContext(5777, 32, true);
            WriteLiteral("\';\r\n        var lastGridName = \'");
            EndContext();
            BeginContext(5810, 81, false);
#line 106 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(Model.MetadataTypesForGrid.ElementAt(1).InternalName.Replace(" ", "_"))));

#line default
#line hidden
            EndContext();
            BeginContext(5891, 43, true);
            WriteLiteral("\';\r\n        var firstGridMetadataTypeId = \'");
            EndContext();
            BeginContext(5935, 42, false);
#line 107 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                  Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
            EndContext();
            BeginContext(5977, 42, true);
            WriteLiteral("\';\r\n        var lastGridMetadataTypeId = \'");
            EndContext();
            BeginContext(6020, 42, false);
#line 108 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                 Write(Model.MetadataTypesForGrid.ElementAt(1).Id);

#line default
#line hidden
            EndContext();
            BeginContext(6062, 40, true);
            WriteLiteral("\';\r\n        var HaveMandatoryParents = \'");
            EndContext();
            BeginContext(6103, 36, false);
#line 109 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                               Write(Model.MetadataTypesForDrowDown.Any());

#line default
#line hidden
            EndContext();
            BeginContext(6139, 1013, true);
            WriteLiteral(@"';
        $(document).ready(function () {
            if (typeof lastDropDownLabel === ""undefined"") {
                $(""#"" + firstGridName).data(""kendoGrid"").dataSource.read();
            }
        });


        function filterFirstGrid() {
            var metadataInstanceselected = [];
            if (typeof lastDropDownLabel !== ""undefined"") {
                var lastDropDown = $(""#"" + lastDropDownLabel).data(""kendoDropDownList"");
                metadataInstanceselected.push(lastDropDown.value());
            }
            return {
                metadataTypeId: firstGridMetadataTypeId,
                metadataInstanceSelected: metadataInstanceselected,
                HaveMandatoryParents: HaveMandatoryParents,
                associationDefinitionId : associationDefinition,
                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied ,
                metadataTypeLinkId: metadataTypeLinkId,
                associatedMetadataLinkTerminaisonId: ");
            EndContext();
            BeginContext(7153, 41, false);
#line 128 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                                 Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
            EndContext();
            BeginContext(7194, 1055, true);
            WriteLiteral(@",
                lastGrid: false
            };
        }
        function filterLastGrid() {
            var firstGrid = $(""#"" + firstGridName).data(""kendoGrid"");
            var metadataInstanceselected = [];
            for (var i = 0; i < metadataInstanceSelectedFirstGridAllPage.length; i++) {
                var selected = metadataInstanceSelectedFirstGridAllPage[i].selected;
                for (var y = 0; y < selected.length; y++) {
                    metadataInstanceselected.push(firstGrid.dataSource.at(selected[y]).MetadataInstanceId);
                }
            }
            return {
                metadataTypeId: lastGridMetadataTypeId,
                metadataInstanceSelected: metadataInstanceselected,
                HaveMandatoryParents: true,
                associationDefinitionId: associationDefinition,
                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied,
                metadataTypeLinkId: metadataTypeLinkId,
                associ");
            WriteLiteral("atedMetadataLinkTerminaisonId: ");
            EndContext();
            BeginContext(8250, 41, false);
#line 149 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                        Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
            EndContext();
            BeginContext(8291, 147, true);
            WriteLiteral(",\r\n                lastGrid: true\r\n            };\r\n        }\r\n</script>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h4>");
            EndContext();
            BeginContext(8439, 50, false);
#line 157 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
            EndContext();
            BeginContext(8489, 53, true);
            WriteLiteral("</h4>\r\n        </div>\r\n        <div class=\"col-12\">\r\n");
            EndContext();
#line 160 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
            
                string metadataTypeLinkName = string.Empty;
                if (Model.MetadataTypesForDrowDown.Any())
                {
                    metadataTypeLinkName = Model.MetadataTypesForDrowDown.LastOrDefault()?.InternalName;
                }
            

#line default
#line hidden
            BeginContext(8771, 16, true);
            WriteLiteral("\r\n\r\n            ");
            EndContext();
            BeginContext(8789, 2774, false);
#line 167 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ","_"))
                .Columns(columns =>
                {
                    columns.Select().Width(30);
                    columns.Bound(p => p.MetadataInstanceId)
                           .Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel)
                        .Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel)
                        .Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));

                })
                .Pageable(pageable => pageable.PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable()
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

                .PersistSelection(true)
                .HtmlAttributes(new
                {
                    data_metadatatype_id = Model.MetadataTypesForGrid.ElementAt(0).Id,
                    data_metadatatype_linkname = metadataTypeLinkName,

                })
                .PersistSelection(true)
                .Events(events =>
                {
                    events.Change("firstGridChange").DataBound("firstGridDataBound");
                })
                .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(20)
                        .Read(read => read.Action("GetGridData", "Association", new { area = "AdvancedModule" })
                        .Data("filterFirstGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                )
                .AutoBind(false)
            );

#line default
#line hidden
            EndContext();
            BeginContext(11564, 106, true);
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n    <div class=\"row py-3\">\r\n        <div class=\"col-12\">\r\n            <h4>");
            EndContext();
            BeginContext(11671, 50, false);
#line 221 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForGrid.ElementAt(1).GetLabel());

#line default
#line hidden
            EndContext();
            BeginContext(11721, 65, true);
            WriteLiteral("</h4>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            ");
            EndContext();
            BeginContext(11788, 2679, false);
#line 223 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(1).InternalName.Replace(" ", "_"))
                .Columns(columns =>
                {
                    columns.Select().Width(30);
                    columns.Bound(p => p.MetadataInstanceId)
                           .Hidden(true);
                    columns.Bound(p => p.MetadataInstanceParentLabel)
                        .Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.MetadataInstanceMainLabel)
                        .Title(Model.MetadataTypesForGrid.ElementAt(1).GetLabel());
                    columns.Bound(p => p.DomainLabel)
                        .Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));

                })
                .Pageable(pageable => pageable.PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable()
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
                .Selectable(selectable => selectable.Mode(GridSelectionMode.Multiple))
                .PersistSelection(true)
                .Events(events =>
                {
                    events.Change("lastGridChange").DataBound("lastGridDataBound");
                })
                .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(20)
                        .Read(read => read.Action("GetGridData", "Association", new { area = "AdvancedModule" })
                        .Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                        .Group(x => x.Add(y => y.MetadataInstanceParentLabel))
                )
                .AutoBind(false)
            );

#line default
#line hidden
            EndContext();
            BeginContext(14468, 30, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            EndContext();
#line 282 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"

    }
    else
    {

#line default
#line hidden
            BeginContext(14510, 34, true);
            WriteLiteral("<script>\r\n    var lastGridName = \'");
            EndContext();
            BeginContext(14545, 70, false);
#line 286 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                   Write(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ", "_"));

#line default
#line hidden
            EndContext();
            BeginContext(14615, 38, true);
            WriteLiteral("\';\r\n    var lastGridMetadataTypeId = \'");
            EndContext();
            BeginContext(14654, 42, false);
#line 287 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                             Write(Model.MetadataTypesForGrid.ElementAt(0).Id);

#line default
#line hidden
            EndContext();
            BeginContext(14696, 488, true);
            WriteLiteral(@"';

    function filterLastGrid() {
        var metadataInstanceselected = [];
        return {
                metadataTypeId: lastGridMetadataTypeId,
                metadataInstanceSelected: metadataInstanceselected,
                associationDefinitionId: associationDefinition,
                metadataInstanceCurrentAssociatied: metadataInstanceCurrentAssociatied,
                metadataTypeLinkId: metadataTypeLinkId,
            associatedMetadataLinkTerminaisonId: '");
            EndContext();
            BeginContext(15185, 41, false);
#line 298 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
                                             Write(Model.AssociatedMetadataLinkTerminaisonId);

#line default
#line hidden
            EndContext();
            BeginContext(15226, 141, true);
            WriteLiteral("\',\r\n            lastGrid: true\r\n            };\r\n        }\r\n\r\n</script>\r\n    <div class=\"row\">\r\n        <div class=\"col-12\">\r\n            <h4>");
            EndContext();
            BeginContext(15368, 50, false);
#line 306 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
           Write(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());

#line default
#line hidden
            EndContext();
            BeginContext(15418, 65, true);
            WriteLiteral("</h4>\r\n        </div>\r\n        <div class=\"col-12\">\r\n            ");
            EndContext();
            BeginContext(15485, 2934, false);
#line 308 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
       Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.Association.MetadataInstancesHierarchyViewModel>()
                .Name(Model.MetadataTypesForGrid.ElementAt(0).InternalName.Replace(" ","_"))
                .Columns(columns =>
                {
                    columns.Select().Width(30);
                    columns.Bound(p => p.MetadataInstanceId)
                           .Hidden(true);
                    columns.Bound(p => p.MetadataInstanceMainLabel)
                        .Title(Model.MetadataTypesForGrid.ElementAt(0).GetLabel());
                    columns.Bound(p => p.DomainLabel)
                        .Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));

                })
                .Pageable(pageable => pageable.PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable()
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
                .Selectable(selectable => selectable.Mode(GridSelectionMode.Multiple))
                .PersistSelection(true)
                .HtmlAttributes(new
                {
                    data_metadatatype_id = Model.MetadataTypesForGrid.ElementAt(0).Id,
                })
                .Events(events =>
                {
                    events.Change("lastGridChange").DataBound("lastGridDataBound");
                })
                .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(20)
                        .Read(read => read.Action("GetGridData", "Association", new { area = "AdvancedModule" })
                        .Data("filterLastGrid").Type(HttpVerbs.Post))
                        .ServerOperation(false)
                )
                .AutoBind(true)
            );

#line default
#line hidden
            EndContext();
            BeginContext(18420, 32, true);
            WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n");
            EndContext();
#line 364 "/Areas/AdvancedModule/Views/Association/_FilterMetadataTypeAncestryGrid.cshtml"
    }

#line default
#line hidden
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
