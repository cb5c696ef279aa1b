/*
 * Renders the export pop-in for a metadata grid: an inline script first, then a form that carries
 * the model's hidden ids, a format radio, export-type radios, a page-range pair of Kendo numeric
 * boxes, three option checkboxes and valid/cancel buttons, with every label fetched through
 * TranslationProvider. The script finds its grid by the id "metadataInstances" followed by
 * Model.MetadataTypeId, so the grid must already be on the page. Its handlers bind by element id
 * when the script runs, so the form elements must be in the DOM by then. On validation the script
 * builds a request object from the visible inputs, the grid's field ids, the selected rows, and a
 * skip/take derived from the chosen export type. It posts this to the ExportFile action and saves
 * the response as a downloaded file.
 */
#pragma checksum "b06b3e687f7c271bf34e0b8092a300b85fc469b4" "CalreVik.Front.UI/Areas/Common/Views/Export/_PopIn.cshtml"
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#line 1 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
#line 3 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.BLL.Services.Meta.Export;

#line default
#line hidden
#line 2 "/Areas/Common/Views/Export/_PopIn.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Export;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    /// <summary>
    /// Both attributes store SHA1 hashes of the view file and its imports file, tying this class to
    /// those exact sources.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b06b3e687f7c271bf34e0b8092a300b85fc469b4", @"/Areas/Common/Views/Export/_PopIn.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Export__PopIn : Microsoft.AspNetCore.Mvc.Razor.RazorPage<ExportParameterViewModel>
    {
        /// <summary>
        /// Static attribute added to the form element; the id "exportForm" is the selector the
        /// submit handler serializes, so renaming it breaks the export request.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("exportForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Static class attribute added to the same form element as the id above.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("col"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the form element currently being rendered; Begin sets it and End restores the
        /// outer one.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the tag helpers attached to the form once the execution context is fully set up.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily created scope manager below; null until first use.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is bound to StartTagHelperWritingScope/EndTagHelperWritingScope, so
        /// content written inside the form's body delegate is buffered rather than sent straight to
        /// the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Created on first access only, so a single manager serves every Begin/End pair on
                // this page.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Form tag helper instance for the form element; it is created and attached after the body
        /// delegate is registered.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Companion helper on the same form element, added right after the form tag helper.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole pop-in in document order: literal script text interleaved with server
        /// values, then the form through the tag helper pipeline. The only awaits are the tag
        /// helper run and content steps at the end.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write, giving its offset and length
            // in the view source and whether the text is literal.
            BeginContext(164, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(250, 665, true);
            // exportMinPageChange keeps the range ordered: the max box's lower bound follows the
            // min box, and the max value is pushed up when it falls below. Example: min set to 3
            // while max is 2 gives the max box a minimum of 3 and a value of 3.
            WriteLiteral(@"
<script>

    function exportMinPageChange() {
        var numericboxMaxPage = $(""#exportMaxPage"").data(""kendoNumericTextBox"");
        var exportMinPageValue = this.value();
        var exportMaxPageValue = numericboxMaxPage.value();
        numericboxMaxPage.min(exportMinPageValue);
        if (exportMinPageValue > exportMaxPageValue) {
            numericboxMaxPage.value(exportMinPageValue);
        }
    }

    $(""#cancelButtonExport"").on(""click"", function () {
        $(""#popInExport"").data(""kendoWindow"").close();
    });

    $(""input[name='ExportType']"").on('change',
        function()
        {
            if ($(this).val() == '");
            EndContext();
            BeginContext(916, 55, false);
#line 29 "/Areas/Common/Views/Export/_PopIn.cshtml"
                              // The enum is written as its text; the same member is rendered as
                              // the matching radio button's value below, so both sides of this
                              // comparison use the same string.
                              Write(MetadataInstanceListExportTypeEnum.ExtractSpecifiedPage);

#line default
#line hidden
            EndContext();
            BeginContext(971, 117, true);
            // The grid's element id is "metadataInstances" followed by the model's metadata type
            // id, inserted by the next write.
            WriteLiteral("\')\r\n            {\r\n                $(\"#specifiedPage\").show();\r\n                var grid = $(\"#metadataInstances\" + \'");
            EndContext();
            BeginContext(1089, 20, false);
#line 32 "/Areas/Common/Views/Export/_PopIn.cshtml"
                                                       Write(Model.MetadataTypeId);

#line default
#line hidden
            EndContext();
            BeginContext(1109, 894, true);
            // The highest page equals ceil(total / pageSize); for 45 rows at 20 per page that is
            // ceil(2.25) = 3, which caps both page boxes. The checkbox handler copies the checked
            // state into the value so a checked box posts "true".
            WriteLiteral("\').data(\"kendoGrid\");\r\n                var elementsCount = grid.dataSource.total();\r\n                var pagesize = grid.dataSource.pageSize();\r\n                var maxPageInGrid = Math.ceil(elementsCount / pagesize);\r\n                $(\"#exportMinPage\").data(\"kendoNumericTextBox\").max(maxPageInGrid);\r\n                $(\"#exportMaxPage\").data(\"kendoNumericTextBox\").max(maxPageInGrid);\r\n                $(\"#specifiedPage\").next().addClass(\"pt-3\");\r\n            } else\r\n            {\r\n                $(\"#specifiedPage\").hide();\r\n                $(\"#specifiedPage\").next().removeClass(\"pt-3\");\r\n            }\r\n        });\r\n\r\n    $(\".checkoxExport\").on(\"change\", function () {\r\n        if (this.checked) {\r\n            $(this).val(true);\r\n        }\r\n        else {\r\n            $(this).val(false);\r\n        }\r\n    });\r\n\r\n    $(\"#validExportForm\").on(\"click\", function () {\r\n        var url = \'");
            EndContext();
            BeginContext(2004, 58, false);
#line 55 "/Areas/Common/Views/Export/_PopIn.cshtml"
              // Server-built URL of the ExportFile action in the Common area, embedded as a
              // JavaScript string literal.
              Write(Url.Action("ExportFile", "Export", new { area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(2062, 342, true);
            // The ":input:not(:hidden)" filter drops hidden inputs, including the HiddenFor fields
            // and the hidden companions of the checkboxes, so MetadataTypeId is read and added
            // separately later. serializeArray also omits unchecked checkboxes, so an unchecked
            // option is absent from formObject.
            WriteLiteral(@"';
        //Serialize input form
        var data = $(""#exportForm"").find("":input:not(:hidden)"").serializeArray();
        var formObject = {};
        $.each(data,
            function (i, v) {
                formObject[v.name] = v.value;
            });

        //Retrieve field id
        var grid = $(""#metadataInstances"" + '");
            EndContext();
            BeginContext(2405, 20, false);
#line 65 "/Areas/Common/Views/Export/_PopIn.cshtml"
                                                     // Same grid id construction as in the export-type
                                                     // handler, resolving the grid the export reads from.
                                                     Write(Model.MetadataTypeId);

#line default
#line hidden
            EndContext();
            BeginContext(2425, 1348, true);
            // A column's fieldId is sent only when both its attributes.fieldId and its hidden flag
            // are defined, and the column is visible or ExtractAllFields was posted as "true". The
            // Id of each selected grid row goes into MetadataIds, which is empty when nothing is
            // selected.
            WriteLiteral(@"').data(""kendoGrid"");
        var fields = grid.dataSource.options.fields;
        var fieldsId = [];
        for (var i = 0; i < fields.length; i++) {
            var attributes = fields[i].attributes;
            var fieldHidden = fields[i].hidden;
            if (typeof attributes !== ""undefined"" &&
                typeof attributes.fieldId !== ""undefined"" &&
                typeof fieldHidden !== ""undefined"" &&
                (!fieldHidden || formObject.ExtractAllFields))
            {
                fieldsId.push(attributes.fieldId);
            }
        }
        formObject.FieldsId = fieldsId;

        // Retrieve metadata id
        var selectedElements = grid.select();
        var metadataIds = [];
      
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            metadataIds.push(item.Id);
        }
        formObject.MetadataIds = metadataIds;

        //Retrieve filter, order by of grid
  ");
            // skip and take start from the grid's current page, so the current-page and
            // selected-items export types keep the grid's own paging, filter and sort.
            WriteLiteral("      var gridTake = grid.dataSource.take();\r\n        var gridSkip = grid.dataSource.skip();\r\n        var gridFilters = grid.dataSource.filter();\r\n        var gridSort = grid.dataSource.sort();\r\n\r\n        //Calculate take and skip in function of select page export\r\n        //All page\r\n        if (formObject.ExportType == \'");
            EndContext();
            BeginContext(3774, 49, false);
#line 86 "/Areas/Common/Views/Export/_PopIn.cshtml"
                                  // All pages: skip 0 and take the data source total, so every
                                  // filtered row is requested.
                                  Write(MetadataInstanceListExportTypeEnum.ExtractAllPage);

#line default
#line hidden
            EndContext();
            BeginContext(3823, 171, true);
            WriteLiteral(@"')
        {
            gridSkip = 0;
            gridTake = grid.dataSource.total();
        }
        //specified page
        else if (formObject.ExportType == '");
            EndContext();
            BeginContext(3995, 55, false);
#line 91 "/Areas/Common/Views/Export/_PopIn.cshtml"
                                         // Specified pages use skip = (min × pageSize) − pageSize
                                         // and take = (max − min + 1) × pageSize. Example: page
                                         // size 20, pages 2 to 4 give skip 20 and take 60, which
                                         // covers rows 21 to 80.
                                         Write(MetadataInstanceListExportTypeEnum.ExtractSpecifiedPage);

#line default
#line hidden
            EndContext();
            BeginContext(4050, 2560, true);
            // The paging, filter and sort are converted by gridParameters into FilterDTO before
            // the POST. The file name is cut from Content-Disposition: "attachment;
            // filename=a.csv; x" yields "a.csv". The Blob is prefixed with a UTF-8 byte order
            // mark. On success the pop-in closes, and the spinner is hidden on completion whatever
            // the outcome.
            WriteLiteral(@"')
        {
            var pagesize = grid.dataSource.pageSize();
            var exportMinPageValue = $(""#exportMinPage"").data(""kendoNumericTextBox"").value();
            var exportMaxPageValue = $(""#exportMaxPage"").data(""kendoNumericTextBox"").value();
            gridSkip = (exportMinPageValue * pagesize) - pagesize;
            gridTake = ((exportMaxPageValue - exportMinPageValue) + 1) * pagesize;
        }


        var gridOptions = {
            take: gridTake,
            skip: gridSkip,
            filter: gridFilters,
            sort: gridSort
        }
        var filterDTO = gridParameters(gridOptions);
        formObject.FilterDTO = filterDTO;

        var metadataTypeId = $(""#MetadataTypeId"").val();
        formObject.MetadataTypeId = metadataTypeId;
        $.ajax({
            url: url,
            method : ""POST"",
            data: formObject,
            beforeSend: function () {
                showSpinner();
            },
            success: function (result");
            WriteLiteral(@",status,xhr) {
                if (status === ""success"") {
                    var typeFile = """";
                    switch (formObject.typeFile) {
                    case 1:
                            typeFile = ""text/pdf"";
                            break;
                        case 0:
                        default:
                            typeFile = ""text/csv;charset=utf-8"";
                    };
                    var fileName = xhr.getResponseHeader('content-disposition').split('filename=')[1].split(';')[0];
                    var blob = new Blob([""\ufeff"", result], { type: typeFile });
                    //IE11
                    if (window.navigator.msSaveOrOpenBlob) {
                        window.navigator.msSaveOrOpenBlob(blob, fileName);
                    }
                    //OTHER
                    else {
                        var downloadUrl = URL.createObjectURL(blob);
                        var a = document.createElement(""a"");
                   ");
            WriteLiteral(@"     a.href = downloadUrl;
                        a.download = fileName;
                        document.body.appendChild(a);
                        a.click();
                    }
                } else
                {
                    alert('Unable to download excel.');
                }
                $(""#popInExport"").data(""kendoWindow"").close();
            },
            complete: function () {
                hideSpinner();
            }
        })

    })
</script>



");
            EndContext();
            BeginContext(6610, 7361, false);
            // Opens the form element scope; its body delegate holds all the form markup and runs
            // only when the tag helper output asks for its content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b06b3e687f7c271bf34e0b8092a300b85fc469b414244", async() => {
                BeginContext(6644, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(6651, 37, false);
#line 187 "/Areas/Common/Views/Export/_PopIn.cshtml"
// HiddenFor gives this input the id MetadataTypeId, which the submit handler reads through
// $("#MetadataTypeId") because serialization skips hidden inputs.
Write(Html.HiddenFor(m => m.MetadataTypeId));

#line default
#line hidden
                EndContext();
                BeginContext(6688, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(6695, 35, false);
#line 188 "/Areas/Common/Views/Export/_PopIn.cshtml"
// Hidden field with the same name as the format radio; serialization skips it, so only the visible
// radio's value reaches the server.
Write(Html.HiddenFor(m => m.ExportMethod));

#line default
#line hidden
                EndContext();
                BeginContext(6730, 103, true);
                WriteLiteral("\r\n    <div class=\"row\">\r\n        <div class=\"col text-left row\">\r\n            <label>\r\n                ");
                EndContext();
                BeginContext(6834, 112, false);
#line 191 "/Areas/Common/Views/Export/_PopIn.cshtml"
           // Labels come from TranslationProvider using a group name ("PopInParameterExport" here)
           // and a key.
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelSelectTypeExport"));

#line default
#line hidden
                EndContext();
                BeginContext(6946, 231, true);
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row\">\r\n        <div class=\"col text-left\">\r\n            <ul class=\"list-nostyle row  p-0 mb-0\">\r\n                <li class=\"list-item col-6\">\r\n                    ");
                EndContext();
                BeginContext(7178, 87, false);
#line 198 "/Areas/Common/Views/Export/_PopIn.cshtml"
               // CSV format radio with value "0", checked by default, so a format is always
               // posted.
               Write(Html.RadioButtonFor(m=>m.ExportMethod,"0", new{@checked="checked", id="csv"}));

#line default
#line hidden
                EndContext();
                BeginContext(7265, 65, true);
                WriteLiteral("\r\n                    <label>csv</label>\r\n                </li>\r\n");
                EndContext();
#line 201 "/Areas/Common/Views/Export/_PopIn.cshtml"
                
#line default
#line hidden
                BeginContext(7544, 47, true);
                WriteLiteral("            </ul>\r\n        </div>\r\n    </div>\r\n");
                EndContext();
#line 206 "/Areas/Common/Views/Export/_PopIn.cshtml"
     
#line default
#line hidden
                BeginContext(7641, 101, true);
                WriteLiteral("    <div class=\"row\">\r\n        <div class=\"col text-left row\">\r\n            <label>\r\n                ");
                EndContext();
                BeginContext(7743, 112, false);
#line 209 "/Areas/Common/Views/Export/_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelSelectExportPage"));

#line default
#line hidden
                EndContext();
                BeginContext(7855, 230, true);
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row\">\r\n        <div class=\"col text-left\">\r\n            <ul class=\"list-nostyle row p-0 mb-0\">\r\n                <li class=\"list-item col-6\">\r\n                    ");
                EndContext();
                BeginContext(8086, 150, false);
#line 216 "/Areas/Common/Views/Export/_PopIn.cshtml"
               // Current page is checked by default; each radio's value is the enum member's text,
               // matching the comparisons made in the script.
               Write(Html.RadioButtonFor(m=>m.ExportType, MetadataInstanceListExportTypeEnum.ExtractCurrentPage, new{@checked="checked", id="ExtractCurrentPage"}));

#line default
#line hidden
                EndContext();
                BeginContext(8236, 55, true);
                WriteLiteral("\r\n                    <label>\r\n                        ");
                EndContext();
                BeginContext(8292, 113, false);
#line 218 "/Areas/Common/Views/Export/_PopIn.cshtml"
                   Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportCurrentPage"));

#line default
#line hidden
                EndContext();
                BeginContext(8405, 121, true);
                WriteLiteral("\r\n                    </label>\r\n                </li>\r\n                <li class=\"list-item col-6\">\r\n                    ");
                EndContext();
                BeginContext(8527, 121, false);
#line 221 "/Areas/Common/Views/Export/_PopIn.cshtml"
               // All-pages radio; choosing it makes the submit handler reset skip to 0 and take to
               // the total.
               Write(Html.RadioButtonFor(m=>m.ExportType, MetadataInstanceListExportTypeEnum.ExtractAllPage, new{id="ExtractAllPage"}));

#line default
#line hidden
                EndContext();
                BeginContext(8648, 55, true);
                WriteLiteral("\r\n                    <label>\r\n                        ");
                EndContext();
                BeginContext(8704, 109, false);
#line 223 "/Areas/Common/Views/Export/_PopIn.cshtml"
                   Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportAllPage"));

#line default
#line hidden
                EndContext();
                BeginContext(8813, 214, true);
                WriteLiteral("\r\n                    </label>\r\n                </li>\r\n                <li class=\"list-item col-6\">\r\n                    <div class=\"row\">\r\n                        <div class=\"col-12\">\r\n                            ");
                EndContext();
                BeginContext(9028, 132, false);
#line 229 "/Areas/Common/Views/Export/_PopIn.cshtml"
                       // Choosing this radio shows the specifiedPage block and caps both page
                       // boxes at the grid's page count.
                       Write(Html.RadioButtonFor(m=>m.ExportType, MetadataInstanceListExportTypeEnum.ExtractSpecifiedPage, new{id="ExtractSpecifiedPage"}));

#line default
#line hidden
                EndContext();
                BeginContext(9160, 71, true);
                WriteLiteral("\r\n                            <label>\r\n                                ");
                EndContext();
                BeginContext(9232, 115, false);
#line 231 "/Areas/Common/Views/Export/_PopIn.cshtml"
                           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportSpecifiedPage"));

#line default
#line hidden
                EndContext();
                BeginContext(9347, 300, true);
                WriteLiteral(@"
                            </label>
                        </div>
                    </div>
                </li>
                
                <li class=""list-item col-6"">
                    <div class=""row"">
                        <div class=""col-12"">
                            ");
                EndContext();
                BeginContext(9648, 135, false);
#line 239 "/Areas/Common/Views/Export/_PopIn.cshtml"
                       // Selected-items radio; the rows come from grid.select(), and MetadataIds
                       // is sent whatever type is chosen.
                       Write(Html.RadioButtonFor(m=>m.ExportType, MetadataInstanceListExportTypeEnum.ExtractSelectedMetadata, new{id="ExtractSelectedMetadata"}));

#line default
#line hidden
                EndContext();
                BeginContext(9783, 71, true);
                WriteLiteral("\r\n                            <label>\r\n                                ");
                EndContext();
                BeginContext(9855, 115, false);
#line 241 "/Areas/Common/Views/Export/_PopIn.cshtml"
                           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportSelectedItems"));

#line default
#line hidden
                EndContext();
                BeginContext(9970, 172, true);
                WriteLiteral("\r\n                            </label>\r\n                        </div>\r\n                    </div>\r\n                </li>\r\n            </ul>\r\n\r\n        </div>\r\n    </div>\r\n");
                EndContext();
#line 249 "/Areas/Common/Views/Export/_PopIn.cshtml"
     
#line default
#line hidden
                BeginContext(10202, 114, true);
                // The page-range block starts hidden; the ExportType change handler shows it only
                // for the specified-page type.
                WriteLiteral("<div class=\"row\" id=\"specifiedPage\" style=\"display: none\">\r\n    <div class=\"col-6\">\r\n        <label>\r\n            ");
                EndContext();
                BeginContext(10317, 112, false);
#line 252 "/Areas/Common/Views/Export/_PopIn.cshtml"
       Write(TranslationProvider.GetLabel("PopInParameterExport", "labelMinSpecifiedPage"));

#line default
#line hidden
                EndContext();
                BeginContext(10429, 86, true);
                WriteLiteral("\r\n        </label>\r\n    </div>\r\n    <div class=\"col-6\">\r\n        <label>\r\n            ");
                EndContext();
                BeginContext(10516, 112, false);
#line 256 "/Areas/Common/Views/Export/_PopIn.cshtml"
       Write(TranslationProvider.GetLabel("PopInParameterExport", "labelMaxSpecifiedPage"));

#line default
#line hidden
                EndContext();
                BeginContext(10628, 67, true);
                WriteLiteral("\r\n        </label>\r\n    </div>\r\n    <div class=\"col-6\">\r\n\r\n        ");
                EndContext();
                BeginContext(10697, 428, false);
#line 260 "/Areas/Common/Views/Export/_PopIn.cshtml"
   // Minimum page box: whole numbers from 1, starting at 1. Its change event calls
   // exportMinPageChange to keep the maximum at or above it.
   Write(Html.Kendo().NumericTextBox().Name("exportMinPage").Format("#").Min(1).Decimals(0).Step(1).Value(1).Events(e =>
            {
                e.Change("exportMinPageChange");
            }).HtmlAttributes(
            new{style="width: 80px"}));

#line default
#line hidden
                EndContext();
                BeginContext(11126, 47, true);
                WriteLiteral("\r\n    </div>\r\n    <div class=\"col-6\">\r\n        ");
                EndContext();
                BeginContext(11175, 355, false);
#line 267 "/Areas/Common/Views/Export/_PopIn.cshtml"
   // Maximum page box with no change handler; its lower bound and value are raised by the minimum
   // box's handler.
   Write(Html.Kendo().NumericTextBox().Name("exportMaxPage").Format("#").Min(1).Decimals(0).Step(1).Value(1).HtmlAttributes(
            new{style="width: 80px"}));

#line default
#line hidden
                EndContext();
                BeginContext(11531, 24, true);
                WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");
                EndContext();
                BeginContext(12016, 72, true);
                WriteLiteral("    <div class=\"row\">\r\n        <div class=\"col text-left\">\r\n            ");
                EndContext();
                BeginContext(12089, 96, false);
#line 277 "/Areas/Common/Views/Export/_PopIn.cshtml"
       // The checkoxExport class hooks the script's change handler. The initial value "false"
       // becomes "true" when the box is checked, and that value is what gets serialized.
       Write(Html.CheckBoxFor(m => m.ExtractWorkflowState, new { @class = "checkoxExport",value="false" }));

#line default
#line hidden
                EndContext();
                BeginContext(12185, 39, true);
                WriteLiteral("\r\n            <label>\r\n                ");
                EndContext();
                BeginContext(12225, 115, false);
#line 279 "/Areas/Common/Views/Export/_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportWorkflowState"));

#line default
#line hidden
                EndContext();
                BeginContext(12340, 52, true);
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
                EndContext();
#line 283 "/Areas/Common/Views/Export/_PopIn.cshtml"
     
#line default
#line hidden
                BeginContext(12423, 72, true);
                WriteLiteral("    <div class=\"row\">\r\n        <div class=\"col text-left\">\r\n            ");
                EndContext();
                BeginContext(12496, 97, false);
#line 285 "/Areas/Common/Views/Export/_PopIn.cshtml"
       // Tracking-fields option, posted as ExtractTrackingFields only when checked.
       Write(Html.CheckBoxFor(m => m.ExtractTrackingFields, new { @class = "checkoxExport",value="false" }));

#line default
#line hidden
                EndContext();
                BeginContext(12593, 39, true);
                WriteLiteral("\r\n            <label>\r\n                ");
                EndContext();
                BeginContext(12633, 115, false);
#line 287 "/Areas/Common/Views/Export/_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportTrackingField"));

#line default
#line hidden
                EndContext();
                BeginContext(12748, 52, true);
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
                EndContext();
#line 291 "/Areas/Common/Views/Export/_PopIn.cshtml"
     
#line default
#line hidden
                BeginContext(12826, 72, true);
                WriteLiteral("    <div class=\"row\">\r\n        <div class=\"col text-left\">\r\n            ");
                EndContext();
                BeginContext(12899, 92, false);
#line 293 "/Areas/Common/Views/Export/_PopIn.cshtml"
       // When checked, ExtractAllFields is also read by the script to include hidden grid columns
       // in FieldsId.
       Write(Html.CheckBoxFor(m => m.ExtractAllFields, new { @class = "checkoxExport",value="false" }));

#line default
#line hidden
                EndContext();
                BeginContext(12991, 39, true);
                WriteLiteral("\r\n            <label>\r\n                ");
                EndContext();
                BeginContext(13031, 110, false);
#line 295 "/Areas/Common/Views/Export/_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportAllField"));

#line default
#line hidden
                EndContext();
                BeginContext(13141, 52, true);
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
                EndContext();
                BeginContext(13216, 257, true);
                // The ids validExportForm and cancelButtonExport are what the script's click
                // handlers bind to.
                WriteLiteral("    <div class=\"row\">\r\n        <div class=\"buttons-action col-12 justify-content-between\">\r\n            <button type=\"button\" class=\"fixed\" id=\"validExportForm\">\r\n                <i class=\"fas fas fa-check\"></i>\r\n                <span>\r\n                    ");
                EndContext();
                BeginContext(13474, 95, false);
#line 302 "/Areas/Common/Views/Export/_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("Generic.Labels", "validButton"));

#line default
#line hidden
                EndContext();
                BeginContext(13569, 218, true);
                WriteLiteral("\r\n                </span>\r\n            </button>\r\n            <button type=\"button\" class=\"fixed\" id=\"cancelButtonExport\">\r\n                <i class=\"fas fas fa-times\"></i>\r\n                <span>\r\n                    ");
                EndContext();
                BeginContext(13788, 96, false);
#line 307 "/Areas/Common/Views/Export/_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("Generic.Labels", "cancelButton"));

#line default
#line hidden
                EndContext();
                BeginContext(13884, 80, true);
                WriteLiteral("\r\n                </span>\r\n            </button>\r\n        </div>\r\n\r\n    </div>\r\n");
                EndContext();
            }
            );
            // Tag helpers are created and attached only after the body delegate is registered; the
            // runner then processes them together.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Adds the static id and class attributes to the rendered form element.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Runs the attached helpers; if none replaced the content, the body delegate is
            // executed to fill it.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form; End pops this element's context so outer writing resumes.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(13971, 8, true);
            WriteLiteral("\r\n\r\n\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies every translated label on this page.
        /// </summary>
        [RazorInject]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the ExportFile URL embedded in the script.
        /// </summary>
        [RazorInject]
        public IUrlHelper Url { get; private set; }
        [RazorInject]
        public IViewComponentHelper Component { get; private set; }
        [RazorInject]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed HTML helper for the model; it renders the hidden fields, radios and checkboxes
        /// bound to ExportParameterViewModel and hosts the Kendo numeric boxes.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<ExportParameterViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
