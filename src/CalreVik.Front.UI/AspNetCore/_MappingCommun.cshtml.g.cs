#pragma checksum "/Areas/Import/Views/Import/_MappingCommun.cshtml" "{8829d00f-11b8-4213-878b-770e8597ac16}" "86dbd365cf324fa52688ddd58b12e039e4698fd9"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_Import__MappingCommun), "mvc.1.0.view", "/Areas/Import/Views/Import/_MappingCommun.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "/Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.Export;
    using CalreVik.Front.BLL.ImportCsvModelService;
    #line hidden
    #line 1 "/Areas/Import/Views/Import/_MappingCommun.cshtml"

#line default
#line hidden
    #line 2 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using System.Linq;

#line default
#line hidden
    #line 3 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using Kendo.Mvc.UI;

#line default
#line hidden
    #line 4 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
    #line 5 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;

#line default
#line hidden
    #line 6 "/Areas/Import/Views/Import/_MappingCommun.cshtml"

#line default
#line hidden
    #line 7 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using CalreVik.Front.BLL.ImportCsvModelService;

#line default
#line hidden
    #line 8 "/Areas/Import/Views/Import/_MappingCommun.cshtml"

#line default
#line hidden
    #line 9 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using CalreVik.Framework.Helpers;

#line default
#line hidden
    #line 10 "/Areas/Import/Views/Import/_MappingCommun.cshtml"

#line default
#line hidden
#line 1 "/Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
    #line 11 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
    using Microsoft.AspNetCore;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"86dbd365cf324fa52688ddd58b12e039e4698fd9", @"/Areas/Import/Views/Import/_MappingCommun.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_Import__MappingCommun : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(188, 190, true);
            WriteLiteral("\r\n\r\n<script type=\"text/javascript\">\r\n    // DropDownList list for field mapping\r\n    var dropDownLists;\r\n    // All possibility field to map\r\n    var fieldChoices;\r\n\r\n    var dataQuality = \'");
            EndContext();
            BeginContext(379, 19, false);
#line 21 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                  Write(Model.CsvImportType);

#line default
#line hidden
            EndContext();
            BeginContext(398, 7, true);
            WriteLiteral("\' === \'");
            EndContext();
            BeginContext(406, 29, false);
#line 21 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                                                       Write(CsvImportTypeEnum.DataQuality);

#line default
#line hidden
            EndContext();
            BeginContext(435, 30, true);
            WriteLiteral("\';\r\n    var metadataTypeId = \'");
            EndContext();
            BeginContext(466, 20, false);
#line 22 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                        Write(Model.MetadataTypeId);

#line default
#line hidden
            EndContext();
            BeginContext(486, 39, true);
            WriteLiteral("\';\r\n    var associationDefinitionId = \'");
            EndContext();
            BeginContext(526, 29, false);
#line 23 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                                Write(Model.AssociationDefinitionId);

#line default
#line hidden
            EndContext();
            BeginContext(555, 36, true);
            WriteLiteral("\';\r\n    var metadataTypeAncestry = \'");
            EndContext();
            BeginContext(592, 34, false);
#line 24 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                           Write(Model.MetadataTypeAncestrySelected);

#line default
#line hidden
            EndContext();
            BeginContext(626, 34, true);
            WriteLiteral("\';\r\n    var createParentOption = \'");
            EndContext();
            BeginContext(661, 32, false);
#line 25 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                             Write(Model.CreateParentMetadataOption);

#line default
#line hidden
            EndContext();
            BeginContext(693, 130, true);
            WriteLiteral("\';\r\n    var associationAncestries = getAssociationDefinitionAncestries(associationDefinitionId);\r\n    var isTranslationsImport = \'");
            EndContext();
            BeginContext(824, 19, false);
#line 27 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                           Write(Model.CsvImportType);

#line default
#line hidden
            EndContext();
            BeginContext(843, 7, true);
            WriteLiteral("\' === \'");
            EndContext();
            BeginContext(851, 29, false);
#line 27 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                                                     Write(CsvImportTypeEnum.Translation);

#line default
#line hidden
            EndContext();
            BeginContext(880, 542, true);
            WriteLiteral(@"';

    var parameterFieldsSearch = {
        'dataQuality': dataQuality,
        'metadataTypeId': metadataTypeId,
        'associationDefinitionId': associationDefinitionId,
        'metadataTypeAncestry': metadataTypeAncestry,
        'createParentOption': createParentOption,
        'associationAncestries': associationAncestries,
        'isTranslationsImport': isTranslationsImport
    };
    $(document)
        .ready(function()
        {

            dropDownLists = $(""input.columnMapping"");
            var url = '");
            EndContext();
            BeginContext(1423, 70, false);
#line 43 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                 Write(Url.Action("GetPossibilityColumns", "Import", new {area = "Import" }));

#line default
#line hidden
            EndContext();
            BeginContext(1493, 1462, true);
            WriteLiteral(@"';
            $.ajax({
                url: url,
                method: 'GET',
                dataType: 'json',
                data: parameterFieldsSearch,
                success: function(result)
                {
                    $(document)
                        .ready(function()
                        {
                            fieldChoices = result;
                            for (var i = 0; i < dropDownLists.length; i++)
                            {
                                var dropDownList = $(dropDownLists[i]).data(""kendoDropDownList"");
                                if (typeof dropDownList !== ""undefined"")
                                {
                                    dropDownList.setDataSource(fieldChoices);
                                }
                            }
                        });
                },
                error: function()
                {
                    var message = ""Not possible call ajax for fields"";
                    var type = ""error"";
                    loadNotification([{ ""Message"": message, ""Type"": type }]);
                }

            });
        });

    // Retrieve the association Definition ancestries
    function getAssociationDefinitionAncestries(associationDefinitionId)
    {
        if (associationDefinitionId === '')
        {
            return null;
        }

        var associationAncestries = {};
");
            EndContext();
#line 106 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
         foreach (var association in Model.AssociationElements) {

#line default
#line hidden
            BeginContext(3038, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(3052, 32, true);
            WriteLiteral("associationAncestries[parseInt(\"");
            EndContext();
            BeginContext(3085, 29, false);
#line 108 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                                                   Write(association.Element.Id);

#line default
#line hidden
            EndContext();
            BeginContext(3114, 7, true);
            WriteLiteral("\")] = \"");
            EndContext();
            BeginContext(3122, 27, false);
#line 108 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                                                                                    Write(association.Ancestry);

#line default
#line hidden
            EndContext();
            BeginContext(3149, 4, true);
            WriteLiteral("\";\r\n");
            EndContext();
#line 109 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
        }

#line default
#line hidden
            BeginContext(3164, 2392, true);
            WriteLiteral(@"
        return associationAncestries;
    }

    /**
     * Retrieve all selected field in dropDownLists
     */
    function retrieveSelectedFields()
    {
        var selectedFields = [];
        for (var i = 0; i < dropDownLists.length; i ++)
        {
            var dropDownList = $(dropDownLists[i]).data(""kendoDropDownList"");
            if (typeof dropDownList !== ""undefined"")
            {
                // Retrieve the selected value of the dropDownList
                var currentValue = dropDownList.value();

                //if current value is not string empty (dropdown list have selected value)
                if (currentValue !== """")
                {
                    selectedFields.push(currentValue);
                }
            }
        }
        return selectedFields;
    };

    /**
     * Remove all selected fields from all dropDownList dataSources
     */
    function removeSelectedFieldsOfDropDownListDataSources(selectedFields)
    {
        for (");
            WriteLiteral(@"var i = 0; i < dropDownLists.length; i++) {
            var dropDownList = $(dropDownLists[i]).data(""kendoDropDownList"");

            if (typeof dropDownList !== ""undefined"") {
                // Retrieve the selected value of the dropDownList
                var currentValue = dropDownList.value();

                // Retrieve all fields that are not already selected and the one selected in the current dropdownlist
                var dataSource = fieldChoices.filter(function (e)
                {
                    var valueIsAlreadySelected = selectedFields.indexOf(e.FieldId) !== -1;
                    return (!valueIsAlreadySelected) || (e.FieldId === currentValue) ;
                });

                // Set dataSource of the dropdownlist with the filtered dataSource
                dropDownList.setDataSource(dataSource);
            }
        }
    }

    /**
     * Reload all dropDownList dataSources to filter with the already selected fields
     */
    function reloadDropDo");
            WriteLiteral(@"wnListDataSources(e) {
        // Retrieve all selected fields from all dropDownLists
        var allSelectedFields = retrieveSelectedFields();

        // We remove all selected field on all drop
        removeSelectedFieldsOfDropDownListDataSources(allSelectedFields);
    }

</script>

<div class=""row"">
    <div class=""col-12"">
");
            EndContext();
#line 169 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
          
            for (var iteraColumns = 0; iteraColumns < Model.Columns.Count; iteraColumns ++) {
                ImportFilesColumnsViewModel columnsModel = Model.Columns[iteraColumns];

#line default
#line hidden
            BeginContext(5717, 122, true);
            WriteLiteral("            <div class=\"row my-2\">\r\n                <div class=\"col-12 col-md-5 text-center m-auto\">\r\n                    ");
            EndContext();
            BeginContext(5841, 1437, false);
#line 173 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
               Write(Html.Kendo().DropDownListFor(m => m.Columns[iteraColumns].FieldId).DataTextField("FieldLabel").DataValueField("FieldId").OptionLabel(" ").Filter(Kendo.Mvc.UI.FilterType.Contains).AutoWidth(false).Events(e => e.Change("reloadDropDownListDataSources")).HtmlAttributes(new {id = $"{iteraColumns}", @class = "columnMapping w-75"}).Template("#if(IsAssociationField){#"
                                                    + "<span class='mr-2'><i class='fas fa-link text-center' style='width:25px; height:25px;'></i></span>"
                                                + "#}else{#"
                                                    + "<span class='mr-2' style='background-color:#:TypeColor#;'><img src='#:IconPath#' style='width:25px; height:25px;' /></span>"
                                                + "#}##if(IsMandatory){#"
                                                + "<div class='font-weight-bold'>#:FieldLabel# *</div>"
                                    + "#}else{#"
                                                + "<div >#:FieldLabel#</div>"
                                                + "#}#")
                );

#line default
#line hidden
            EndContext();
            BeginContext(7279, 24, true);
            WriteLiteral("\r\n\r\n                    ");
            EndContext();
            BeginContext(7304, 61, false);
#line 182 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
               Write(Html.HiddenFor(m => m.Columns[iteraColumns].ColumnsIndex));

#line default
#line hidden
            EndContext();
            BeginContext(7365, 26, true);
            WriteLiteral("\r\n                </div>\r\n");
            EndContext();
#line 184 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                if (!string.IsNullOrEmpty(columnsModel.Header)) {

#line default
#line hidden
            BeginContext(7476, 94, true);
            WriteLiteral("                    <div class=\"col-12 col-md-2 text-center m-auto\">\r\n                        ");
            EndContext();
            BeginContext(7571, 19, false);
#line 186 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                   Write(columnsModel.Header);

#line default
#line hidden
            EndContext();
            BeginContext(7590, 30, true);
            WriteLiteral("\r\n                    </div>\r\n");
            EndContext();
#line 188 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
                }

#line default
#line hidden
            BeginContext(7639, 86, true);
            WriteLiteral("                <div class=\"col-12 col-md-5 text-center m-auto\">\r\n                    ");
            EndContext();
            BeginContext(7727, 1163, false);
#line 191 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
               Write(Html.Kendo().Grid(IEnumerableTools.SingleItemAsEnumerable(Model.Columns[iteraColumns])).Columns(columns => {
                for (int i = 0; i < columnsModel.ColumnsData.Count; i++)
                {
                    columns.Bound(c => Model.Columns[iteraColumns].ColumnsData).ClientTemplate("#:data.ColumnsData[" + i + "]#").Title(" ");
                }
            }).Name("Grid" + ((ImportFilesColumns)columnsModel).ColumnsIndex).DataSource(dataSource => dataSource.Ajax().PageSize(20).ServerOperation(false)).HtmlAttributes(new {@class = "w-75 m-auto"})
                );

#line default
#line hidden
            EndContext();
            BeginContext(8891, 46, true);
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n");
            EndContext();
#line 204 "/Areas/Import/Views/Import/_MappingCommun.cshtml"
            }

#line default
#line hidden
            BeginContext(8948, 20, true);
            WriteLiteral("    </div>\r\n</div>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
