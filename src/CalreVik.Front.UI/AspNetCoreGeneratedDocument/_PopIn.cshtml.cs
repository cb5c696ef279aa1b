/*
 * Renders the export options pop-in: a script block that wires the buttons of a Kendo window with
 * id popInExport, followed by a form with id exportForm whose hidden fields, radio buttons and
 * checkboxes depend on the ExportParameterViewModel. When the validate button is clicked, the
 * script collects the visible form inputs. It then adds selection or filter data picked by the
 * export context: the impact analysis diagram, one of three grids, a sheet, or a filter menu. It
 * copies the hidden model values back in and posts everything to the ExportFile action of the
 * Export controller in the Common area. Each context test in the script compares two literals
 * written at render time, so the model fixes which branch can run before the page reaches the
 * browser.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Export__PopIn), "mvc.1.0.view", "/Areas/Common/Views/Export/_PopIn.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
#line 1 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Abstractions;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Registered under the same identifier as the view path given in the assembly-level attribute,
    /// which is how MVC maps a request for that partial view to this class.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Export/_PopIn.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_Export__PopIn : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Export.ExportParameterViewModel>
    {
        /// <summary>
        /// Static and shared by every render; the id exportForm is the element the script
        /// serializes, and col is added to the form as a plain class attribute.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("exportForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("col"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Points at the tag being rendered; Begin replaces it and End restores the enclosing one,
        /// so it is only valid between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Created lazily on first use, so a render that never reaches a tag helper never allocates
        /// a scope manager.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Passing the page's own writing-scope methods lets the manager buffer a tag's
                    // body separately from the main output until the helpers have run.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Fresh instances are made on every render by CreateTagHelper, so no helper state carries
        /// over between requests.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the script first and the form second, all inside one pass; the form body is a
        /// deferred lambda that only runs when the form helper's content is requested.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
            // The change handler copies the checked state into the checkbox value, so a ticked box
            // serializes as true; ExportSelectedMetadata is rendered with value false, so without
            // this handler ticking it would still post false. Unticked boxes are left out by
            // serializeArray whatever their value.
            WriteLiteral("\r\n<script>\r\n\r\n    $(\"#cancelButtonExport\").on(\"click\", function () {\r\n        $(\"#popInExport\").data(\"kendoWindow\").close();\r\n    });\r\n\r\n    $(\".checkoxExport\").on(\"change\", function () {\r\n        if (this.checked) {\r\n            $(this).val(true);\r\n        }\r\n        else {\r\n            $(this).val(false);\r\n        }\r\n    });\r\n\r\n    $(\"#validExportForm\").on(\"click\", function () {\r\n        var url = \'");
#nullable restore
#line 45 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
              // The action URL is resolved on the server and written into a JavaScript string
              // literal, so the browser never computes the route.
              Write(Url.Action("ExportFile", "Export", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            // The selector :input:not(:hidden) skips every hidden input, including the HiddenFor
            // fields and the hidden companions CheckBoxFor emits, which is why those values are
            // read back by id further down. Unchecked boxes and unselected radios are absent from
            // the array, and a repeated name keeps only its last value in formObject.
            WriteLiteral(@"';
        //Serialize input form
        var data = $(""#exportForm"").find("":input:not(:hidden)"").serializeArray();
        var formObject = {};
        $.each(data,
            function (i, v) {
                formObject[v.name] = v.value;
            });

        if ('");
#nullable restore
#line 55 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
         // Impact analysis branch: node ids come from the page-level myDiagram through
         // getAllNodeIds, both defined outside this view, and go into MetadataIds.
         Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 55 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                                                              Write("ImpactAnalysis".ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
            if (myDiagram != undefined) {
                var metadataIds = getAllNodeIds();
                formObject.MetadataIds = metadataIds;
            }

        }
        else if ('");
#nullable restore
#line 61 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
             // ToLower turns the boolean text True or False into true or false, so it can match
             // the literal "true" the script compares against; without it the grid branch would
             // never run.
             Write(Model.IsGridExportContext().ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\") {\r\n\r\n            //Retrieve grid\r\n            var gridId = \"\";\r\n\r\n            if (\'");
#nullable restore
#line 66 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
             Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 66 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                                                           // AdvancedModuleGrid builds the grid selector from
                                                                           // OriginEntityId, so an id of 42 gives
                                                                           // #metadataInstances42; the other two keys use fixed
                                                                           // selectors.
                                                                           Write("AdvancedModuleGrid".ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                gridId = \"#metadataInstances\" + \'");
#nullable restore
#line 67 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                          Write(Model.OriginEntityId);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
            }
            else if ('");
#nullable restore
#line 68 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                 Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 68 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                                                               Write("DashboardStatisticsGrid".ToString());

#line default
#line hidden
#nullable disable
            // If the context key matches none of the three grid keys, gridId stays empty, $("") is
            // an empty set, grid is undefined and the whole grid block is skipped.
            WriteLiteral(@"') {
                gridId = ""#metadata-for-statistics"";
            }
            else if ('");
#nullable restore
#line 70 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                 Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 70 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                                                               Write("TagGrid".ToString());

#line default
#line hidden
#nullable disable
            // A field's fieldId is kept only when attributes, attributes.fieldId and hidden are
            // all defined and hidden is false; a field whose hidden flag is undefined is left out
            // even though it is shown.
            WriteLiteral(@"') {
                gridId = ""#tagged-metadata-grid"";
            }


            var grid = $(gridId).data(""kendoGrid"");

            if (grid != undefined) {
                if (formObject.ExtractAllFields != true) {
                    var fields = grid.dataSource.options.fields;
                    var fieldsId = [];
                    for (var i = 0; i < fields.length; i++) {
                        var attributes = fields[i].attributes;
                        var fieldHidden = fields[i].hidden;
                        if (typeof attributes !== ""undefined"" &&
                            typeof attributes.fieldId !== ""undefined"" &&
                            typeof fieldHidden !== ""undefined"" &&
                            !fieldHidden) {
                            fieldsId.push(attributes.fieldId);
                        }
                    }
                    formObject.FieldsId = fieldsId;
                }

                // Retrieve metadata id
                var ");
            // Only rows currently selected in the grid are sent; with no selection MetadataIds is
            // an empty array, not absent.
            WriteLiteral(@"selectedElements = grid.select();
                var metadataIds = [];

                for (var i = 0; i < selectedElements.length; i++) {
                    var item = grid.dataItem(selectedElements[i]);
                    metadataIds.push(item.Id);
                }
                formObject.MetadataIds = metadataIds;

                //Retrieve filter, order by of grid
                var gridTake = grid.dataSource.take();
                var gridSkip = grid.dataSource.skip();
                var gridFilters = grid.dataSource.filter();
                var gridSort = grid.dataSource.sort();

                gridSkip = 0;
                gridTake = grid.dataSource.total();

                var gridOptions = {
                    filter: gridFilters,
                    sort: gridSort
                }
                var filterDTO = gridParameters(gridOptions);
                formObject.FilterDTO = filterDTO;
            }

        }
        else if ('");
#nullable restore
#line 125 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
             // Sheet context: MetadataIds is set to the single MetadataInstanceId as a string, not
             // an array as in the other branches.
             Write(Model.IsSheetContext().ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\") {\r\n\r\n            formObject.MetadataIds = \'");
#nullable restore
#line 127 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                // The id is written inside quotes, so an empty value yields an
                                // empty string rather than a script error.
                                Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n\r\n        }\r\n        else if (\'");
#nullable restore
#line 130 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
             // Filterable context: domain, metadata type and tag selections come from the
             // page-level filterMenu when it exists; this branch and the others are exclusive, so
             // only the first true test contributes.
             Write(Model.IsFiltrableContext().ToString().ToLower());

#line default
#line hidden
#nullable disable
            // OriginEntityId, SearchContent, ExportContextKey and ExportEntityKey are read by id
            // from the hidden fields because the serializer skipped them; they are set after the
            // context branches and overwrite any same-named value.
            WriteLiteral("\' == \"true\") {\r\n            if (filterMenu != undefined) {\r\n                formObject.DomainIdsFilter = filterMenu.getSelectedDomains();\r\n                formObject.MetadataTypeIdsFilter = filterMenu.getSelectedMetadataTypes();\r\n                formObject.TagIdsFilter = filterMenu.getSelectedTags();\r\n            }\r\n        }\r\n        var originEntityId = $(\"#OriginEntityId\").val();\r\n        formObject.OriginEntityId = originEntityId;\r\n        \r\n        var searchContent = $(\"#SearchContent\").val();\r\n        formObject.SearchContent = searchContent;\r\n\r\n        formObject.ExportContextKey = $(\"#ExportContextKey\").val();\r\n\r\n        formObject.ExportEntityKey = $(\"#ExportEntityKey\").val();\r\n\r\n        $.ajax({\r\n            url: url,\r\n            method: \"POST\",\r\n            data: formObject,\r\n            beforeSend: function () {\r\n                showSpinner();\r\n            },\r\n            success: function (result) {\r\n                if ((result.Result == \'");
#nullable restore
#line 152 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                   // The browser navigates to the file URL only when the result is
                                   // success or warn and the export is not asynchronous; an
                                   // asynchronous export relies on the notification alone.
                                   Write("success");

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || result.Result == \'");
#nullable restore
#line 152 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                                                    Write("warn");

#line default
#line hidden
#nullable disable
            // The notification is shown and the window closed for every successful response,
            // including ones whose Result is neither success nor warn.
            WriteLiteral(@"') && !result.IsAsync) {
                    document.location.href = result.UrlExportFile
                }
                loadNotification(
                    [
                        {
                            NameEntity: result.Notification.NameEntity,
                            Message: result.Notification.Message,
                            Type: result.Notification.Type
                        }
                    ]
                );

                $(""#popInExport"").data(""kendoWindow"").close();

            },
            error: function () {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: """);
#nullable restore
#line 175 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                   // The error text is a translated string looked up on the server
                                   // and placed inside a double-quoted script literal at render
                                   // time.
                                   Write(Html.Raw(Html.TranslationString("PopInParameterExport", "errorRequestNotificationExportMessage")));

#line default
#line hidden
#nullable disable
            // complete runs after both success and error, so the spinner started in beforeSend is
            // always hidden.
            WriteLiteral("\",\r\n                            Type: \"error\"\r\n                        }\r\n                    ]\r\n                );\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            }\r\n        })\r\n\r\n    })\r\n    </script>\r\n\r\n\r\n\r\n");
            // Opens the form's scope; the long string is the scope's unique id and the lambda is
            // the body, run later by SetOutputContentAsync.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a971cfa6dfe0d1102ad8d3a279e2568ad89558be96a84b98107dc7beb6dfba0117156", async() => {
                WriteLiteral("\r\n    ");
#nullable restore
#line 191 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
// Each HiddenFor renders an input whose id equals the property name, which is the id the script
// looks up when building the request.
Write(Html.HiddenFor(m => m.OriginEntityId));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n    ");
#nullable restore
#line 192 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
Write(Html.HiddenFor(m => m.SearchContent));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n    ");
#nullable restore
#line 193 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
Write(Html.HiddenFor(m => m.ExportType));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n    ");
#nullable restore
#line 194 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
Write(Html.HiddenFor(m => m.ExportContextKey));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n    ");
#nullable restore
#line 195 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
Write(Html.HiddenFor(m => m.ExportEntityKey));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 196 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        // Server-side test on the raw string: the export type choice is omitted entirely for
        // impact analysis, so no ExportType radio exists there.
        if (Model.ExportContextKey != "ImpactAnalysis")
        {

#line default
#line hidden
#nullable disable
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col text-left row\">\r\n                <label>\r\n                    ");
#nullable restore
#line 199 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("PopInParameterExport", "labelSelectTypeExport"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                </label>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 202 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
            WriteLiteral("        <div class=\"row mb-2\">\r\n            <div class=\"col text-left\">\r\n                <ul class=\"list-nostyle row  p-0 mb-0 d-flex align-items-center\">\r\n                    <li class=\"list-item col-6\">\r\n                        ");
#nullable restore
#line 206 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                   // Excel is always the first option and is rendered already checked, so it is
                   // the default whenever the choice is shown.
                   Write(Html.RadioButtonFor(m => m.ExportType, CalreVik.Framework.Export.ExportTypeEnum.Excel,
                                            new { @checked = "checked", CalreVik.Framework.Export.ExportTypeEnum.Excel }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                        <label class=\"mb-0 ml-1\"> ");
#nullable restore
#line 207 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                              Write(TranslationProvider.GetLabel("PopInParameterExport", "excelExportLabel"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</label>\r\n                    </li>\r\n");
#nullable restore
#line 209 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                    // CSV is offered only when both keys match, AdvancedModuleGrid for the context
                    // and MetadataList for the entity; any other pair offers Excel alone.
                    if (Model.ExportContextKey == "AdvancedModuleGrid" && Model.ExportEntityKey == "MetadataList")
                    {

#line default
#line hidden
#nullable disable
                WriteLiteral("                        <li class=\"list-item col-6\">\r\n                            ");
#nullable restore
#line 211 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                       Write(Html.RadioButtonFor(m => m.ExportType, CalreVik.Framework.Export.ExportTypeEnum.Csv,
                                                new { CalreVik.Framework.Export.ExportTypeEnum.Csv }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                        <label class=\"mb-0 ml-1\"> ");
#nullable restore
#line 212 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                                              Write(TranslationProvider.GetLabel("PopInParameterExport", "csvExportLabel"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</label>\r\n                    </li>\r\n");
#nullable restore
#line 214 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
                    }

#line default
#line hidden
#nullable disable
                WriteLiteral("            </ul>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 217 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        }

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 219 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        // The selected-items checkbox appears only in grid contexts, the same test the script uses
        // to read the grid selection.
        if (Model.IsGridExportContext())
        {

#line default
#line hidden
#nullable disable
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col text-left\">\r\n                ");
#nullable restore
#line 222 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
           Write(Html.CheckBoxFor(m => m.ExportSelectedMetadata, new { @class = "checkoxExport", value="false" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                <label>\r\n                    ");
#nullable restore
#line 224 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportSelectedItems"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                </label>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 227 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 228 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        // Workflow state and all-fields options appear only for the MetadataList entity, while the
        // tracking-fields option between them is rendered for every model.
        if (Model.ExportEntityKey == "MetadataList")
        {

#line default
#line hidden
#nullable disable
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col text-left\">\r\n            ");
#nullable restore
#line 231 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
       Write(Html.CheckBoxFor(m => m.ExtractWorkflowState, new { @class = "checkoxExport", value="true" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            <label>\r\n                ");
#nullable restore
#line 233 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportWorkflowState"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 236 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        }

#line default
#line hidden
#nullable disable
                WriteLiteral(@"    <div class=""row"">
        <div class=""col text-left"">
            ");
#nullable restore
#line 238 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
       // Rendered with value true, so if it starts ticked from the model it posts true even before
       // the change handler runs.
       Write(Html.CheckBoxFor(m => m.ExtractTrackingFields, new { @class = "checkoxExport", value="true" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            <label>\r\n                ");
#nullable restore
#line 240 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportTrackingField"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 243 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        if (Model.ExportEntityKey == "MetadataList")
        {

#line default
#line hidden
#nullable disable
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col text-left\">\r\n            ");
#nullable restore
#line 246 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
       Write(Html.CheckBoxFor(m => m.ExtractAllFields, new { @class = "checkoxExport", value="true" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            <label>\r\n                ");
#nullable restore
#line 248 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
           Write(TranslationProvider.GetLabel("PopInParameterExport", "labelExportAllField"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n            </label>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 251 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
        }

#line default
#line hidden
#nullable disable
                // Both buttons are type button, so clicking them never submits the form natively;
                // the script's click handlers are the only actions.
                WriteLiteral(@"    <div class=""row"">
        <div class=""buttons-action col-12 justify-content-between"">
            <button type=""button"" class=""fixed"" id=""validExportForm"">
                <i class=""fas fas fa-check""></i>
                <span>
                    ");
#nullable restore
#line 257 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </span>
            </button>
            <button type=""button"" class=""fixed"" id=""cancelButtonExport"">
                <i class=""fas fas fa-times""></i>
                <span>
                    ");
#nullable restore
#line 262 "C:\Projets\Obmerio Embedded\Dev\CalreVik-v4 - Sprint 4\Front\Area\Common\Views\Export\_PopIn.cshtml"
               Write(TranslationProvider.GetLabel("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </span>
            </button>
        </div>

    </div>
");
            }
            );
            // Helpers must be added to the context before RunAsync, which runs them in order
            // against this form tag.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The two static attributes go on as plain HTML attributes, not as helper properties.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the deferred body lambda runs now, writing the
            // hidden fields, options and buttons.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form, then End restores the outer context; End must follow Write
            // or later tags would run in this form's scope.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are set by the page activator before ExecuteAsync runs;
        /// TranslationProvider supplies every label in the form.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Export.ExportParameterViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
