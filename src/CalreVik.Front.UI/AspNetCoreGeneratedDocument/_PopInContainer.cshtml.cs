/*
 * Builds the export controls for one grid context and the pop-in that collects export parameters.
 * When DisplayExportButton is true, the page loads and sends a GET to GetExportElementSuggestions
 * with contextKey and originEntityId. It passes the JSON array of {Value, Text} items to
 * loadTemplateForExport, which renders one of two Kendo templates into #exportElementTypeBtn.
 * Clicking an item calls exportPopinDisplayAction with that Value. This POSTs to PopInExport, puts
 * the returned HTML and a title into the hidden #popInExport window, runs checkSelectedItems, then
 * centers and opens the window. Model values are written straight into the script text, so the
 * client code depends on how each one prints.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Export__PopInContainer), "mvc.1.0.view", "/Areas/Common/Views/Export/_PopInContainer.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Localization;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.Export;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core;
    using CalreVik.Framework;
    using CalreVik.BLL.Core.Entities.Globalization;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Export/_PopInContainer.cshtml")]
    #nullable restore
    internal sealed class Areas_Common_Views_Export__PopInContainer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Export.ExportPopinViewModel>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the markup and scripts top to bottom without awaiting. The final Kendo window
        /// comes after the scripts, which only look it up from click handlers.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
#nullable restore
#line 2 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
 // Only when DisplayExportButton is true does the view emit the placeholder div, both templates
 // and loadTemplateForExport. The ready handler repeats this test on the client, so it never calls
 // loadTemplateForExport when the function is absent.
 if (Model.DisplayExportButton)
{

#line default
#line hidden
#nullable disable
// This is the empty target that loadTemplateForExport fills with the chosen template's output.
WriteLiteral("    <div id=\"exportElementTypeBtn\"></div>\r\n");
// In a Kendo template, code between # signs runs as JavaScript with data set to the suggestion
// array, and #=...# inserts a value as is. An empty array renders nothing. This variant renders a
// submenu entry with one item per suggestion.
WriteLiteral("    <script type=\"text/kendo-template\" id=\"export-submenu-items\">\r\n        # if(data.length > 0){#\r\n            <li id=\"export-submenu\" class=\"dropdown-submenu-item \">\r\n                <i class=\"fa-regular fa-file-export\"></i>\r\n                <span>\r\n                    ");
#nullable restore
#line 11 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
               Write(Html.Translation("Generic.Labels", "export"));

#line default
#line hidden
#nullable disable
WriteLiteral(@"
                </span>
                <i class=""d-flex justify-content-end fas fa-angle-right fas fa-angle-right ""></i>

                <ul class=""dropdown-menu item-shadow submenu-item border-distinct-item"" data-popper-placement=""left-start"" style=""min-width: 200px;"">
                    #for (var i = 0 ; i < data.length ; i++){#
                        <li data-exportelemententitykey=""#=data[i].Value#"" onclick=""exportPopinDisplayAction('#=data[i].Value#')"">
                            <span> #=data[i].Text#</span>
                        </li>
                    #}#
                </ul>
            </li>
        #}#
    </script>
");
// This second template renders a standalone dropdown button instead of a submenu entry. Like the
// first, it outputs nothing when data is empty.
WriteLiteral("    <script type=\"text/kendo-template\" id=\"exportElementType\">\r\n        # if(data.length > 0){#\r\n            <div class=\"d-flex flex-row justify-content-around align-items-center \">\r\n                \r\n                <div id=\"exportElementSuggestion\" class=\"dropdown\">\r\n                    <div class=\"wrapperBtnTop #=('");
#nullable restore
#line 29 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                                            // The bool prints as "True" or "False". The template
                                                            // compares that text with 'True' inside a quoted
                                                            // string, so a DisableButton of true adds the
                                                            // disableBtn class and false adds no class.
                                                            Write(Model.DisableButton);

#line default
#line hidden
#nullable disable
WriteLiteral("' == 'True' ? \"disableBtn\" : \"\")#\" id=\"exportBtn\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                        <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"#=\'");
#nullable restore
#line 30 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                                                                                                      // The tooltip label sits inside a single-quoted
                                                                                                                      // template expression. It is output through the
                                                                                                                      // #=...# that surrounds it.
                                                                                                                      Write(Html.Translation("ButtonExportSuggestion", "buttonExportTooltipLabel"));

#line default
#line hidden
#nullable disable
// Each item keeps its suggestion key in data-exportelemententitykey. On click it passes the same
// key to exportPopinDisplayAction.
WriteLiteral(@"'#"">
                                <span class=""px-2 w-auto"" style=""color:white;"">
                                    <i class=""far fa-file-export iconLg""></i></span>
                            </div>
                        

                    <ul id=""dropDownButtonExport"" 
                        class=""dropdown-contextual-menu item-shadow border-distinct-item dropdown dropdown-menu dropdown-menu-right"" aria-labelledby=""dropdownMenuButton"" x-placement=""bottom-end""
                        style=""position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;"">
                        #for (var i = 0 ; i < data.length ; i++){#
                            <li class=""text-center"" data-exportelemententitykey=""#=data[i].Value#"" onclick=""exportPopinDisplayAction('#=data[i].Value#')"">
                                <span> #=data[i].Text#</span>
                            </li>
                        #}#
                    </ul>
                    </");
WriteLiteral("div>\r\n                </div>\r\n            </div>\r\n        #}#\r\n    </script>\r\n");
// loadTemplateForExport picks which template to render using a server value printed into the
// script. It then replaces the placeholder's content with the result.
WriteLiteral("    <script>\r\n\r\n        function loadTemplateForExport(data) {\r\n            var templateId = (\'");
#nullable restore
#line 49 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
// ToLower turns "True" into "true" to match the JavaScript literal it is compared with. Without it
// the comparison would always fail, and the submenu template would never be chosen.
Write(Model.IsMoreActionContextButton.ToString().ToLower());

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'true\') ? \"#export-submenu-items\" : \"#exportElementType\"\r\n            var template = kendo.template($(templateId).html());\r\n            var result = template(data);\r\n            $(\"#exportElementTypeBtn\").html(result);\r\n        }\r\n    </script>\r\n");
#nullable restore
#line 53 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
}

#line default
#line hidden
#nullable disable
// Everything from here on is emitted whatever DisplayExportButton is. parameterExportClose calls
// refresh on whatever object is bound to this. checkSelectedItems finds the grid for the current
// export context.
WriteLiteral("\r\n<script>\r\n\r\n\r\n    function parameterExportClose() {\r\n        this.refresh();\r\n    }\r\n\r\n    function checkSelectedItems() {\r\n        var gridId = \"\";\r\n\r\n        if (\'");
#nullable restore
#line 64 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
// ExportContextKey is printed as text and compared with a fixed name. For example,
// "AdvancedModuleGrid" with an OriginEntityId of 42 gives the selector "#metadataInstances42".
Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 64 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                   // ToString on a string literal returns the same text, so the
                                   // comparison is against "AdvancedModuleGrid" exactly.
                                   Write("AdvancedModuleGrid".ToString());

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n            gridId = \"#metadataInstances\" + \'");
#nullable restore
#line 65 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                        Write(Model.OriginEntityId);

#line default
#line hidden
#nullable disable
WriteLiteral("\';\r\n        }\r\n        else if (\'");
#nullable restore
#line 67 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
             Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 67 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                   Write("DashboardStatisticsGrid".ToString());

#line default
#line hidden
#nullable disable
// The dashboard statistics context maps to a fixed grid id, not one derived from OriginEntityId.
WriteLiteral("\') {\r\n            gridId = \"#metadata-for-statistics\";\r\n        }\r\n        else if (\'");
#nullable restore
#line 70 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
             Write(Model.ExportContextKey.ToString());

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 70 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                   Write("TagGrid".ToString());

#line default
#line hidden
#nullable disable
// A context key that matches none of the three names leaves gridId as "". The jQuery lookup then
// finds nothing, data returns undefined, and the selection check is skipped. For a matched grid
// with no selected rows, the ExportSelectedMetadata input is disabled.
WriteLiteral(@"') {
            gridId = ""#tagged-metadata-grid"";
        }

        var grid = $(gridId).data(""kendoGrid"");
        if (grid != undefined) {
            // If there is no selected element, disable the button for the export method of selected elements
            var selectedElements = grid.select();
            if (selectedElements.length === 0) {
                $('input[id=ExportSelectedMetadata]').attr(""disabled"", true);
            }
        }
    }

    function exportPopinDisplayAction(entityToExport) {
        var parameter = {
            originEntityId: '");
#nullable restore
#line 87 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                        // These Model values are placed inside single-quoted JavaScript strings in
                        // the parameter object posted to PopInExport.
                        Write(Model.OriginEntityId);

#line default
#line hidden
#nullable disable
WriteLiteral("\',\r\n            searchContent: escapeSingleQuotes(");
#nullable restore
#line 88 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                          // Json.Serialize produces a JSON string literal. A null
                                          // SearchContent is replaced by "" first, so
                                          // escapeSingleQuotes gets an empty string, never null.
                                          Write(Json.Serialize(Model.SearchContent ?? ""));

#line default
#line hidden
#nullable disable
WriteLiteral("),\r\n            exportContextKey: \'");
#nullable restore
#line 89 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                          Write(Model.ExportContextKey);

#line default
#line hidden
#nullable disable
WriteLiteral("\',\r\n            exportEntityKey: entityToExport,\r\n            metadataInstanceId: \'");
#nullable restore
#line 91 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                            Write(Model.MetadataInstanceId);

#line default
#line hidden
#nullable disable
WriteLiteral("\',\r\n            filterType: \'");
#nullable restore
#line 92 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                   Write(Model.FilterType);

#line default
#line hidden
#nullable disable
WriteLiteral("\'\r\n        }\r\n        var url = \'");
#nullable restore
#line 94 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
             // This is the route URL for the PopInExport action of the Export controller in the
             // Common area.
             Write(Url.Action("PopInExport", "Export", new { area = "Common" }));

#line default
#line hidden
#nullable disable
WriteLiteral(@"';
        $.ajax({
            type: ""POST"",
            url: url,
            data: parameter,
            success: function (data) {
                var suffixTitle = """"
                if (entityToExport == '");
#nullable restore
#line 99 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                  // The clicked key is compared with three entity names. The match
                                  // sets the title suffix to that ExportEntityEnum value's
                                  // description, written raw into a double-quoted string. Any
                                  // other key leaves the suffix empty.
                                  Write("AssociationList");

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n                    suffixTitle = \"");
#nullable restore
#line 100 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                              Write(Html.Raw(CalreVik.Framework.Helpers.EnumTools.GetDescription(CalreVik.Front.BLL.Export.ExportEntityEnum.AssociationList)));

#line default
#line hidden
#nullable disable
WriteLiteral("\";\r\n                }\r\n                else if (entityToExport == \'");
#nullable restore
#line 102 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                       Write("MetadataList");

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n                    suffixTitle = \"");
#nullable restore
#line 103 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                              Write(Html.Raw(CalreVik.Framework.Helpers.EnumTools.GetDescription(CalreVik.Front.BLL.Export.ExportEntityEnum.MetadataList)));

#line default
#line hidden
#nullable disable
WriteLiteral("\";\r\n                }\r\n                else if (entityToExport == \'");
#nullable restore
#line 105 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                       Write("OssieModel");

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n                    suffixTitle = \"");
#nullable restore
#line 106 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                              Write(Html.Raw(CalreVik.Framework.Helpers.EnumTools.GetDescription(CalreVik.Front.BLL.Export.ExportEntityEnum.OssieModel)));

#line default
#line hidden
#nullable disable
WriteLiteral("\";\r\n                }\r\n                var popInTitle = \"");
#nullable restore
#line 108 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                              // The pop-in title label is expected to contain {0}. Since replace
                              // uses a string pattern, only the first {0} changes: "Export {0}"
                              // with the suffix "Metadata" becomes "Export Metadata".
                              Write(Html.Raw(TranslationProvider.GetLabel("PopInParameterExport", "titlePopin", null)));

#line default
#line hidden
#nullable disable
// The title and content are set before checkSelectedItems runs, so an ExportSelectedMetadata input
// in the returned HTML already exists when it may be disabled. Only then is the window centered
// and opened. On failure, the error handler only logs "error" and the window stays closed.
WriteLiteral("\";\r\n                var formatedTitle = popInTitle.replace(\'{0}\', suffixTitle)\r\n\r\n                $(\"#popInExport\").data(\"kendoWindow\").title(formatedTitle);\r\n\r\n                $(\"#popInExport\").data(\"kendoWindow\").content(data);\r\n\r\n                checkSelectedItems();\r\n\r\n                $(\"#popInExport\").data(\"kendoWindow\").center().open();\r\n            },\r\n            error: function (result, status, error) {\r\n                console.log(\"error\");\r\n            }\r\n        });\r\n    }\r\n\r\n\r\n    $(document).ready(function () {\r\n        prepareButtonTooltips(\"#exportElementSuggestion\");\r\n        if (\'");
#nullable restore
#line 123 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
        // The bool prints as "True" or "False" and is compared with 'True'. This mirrors the
        // server-side test that decides whether loadTemplateForExport is emitted.
        Write(Model.DisplayExportButton.ToString());

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'True\') {\r\n            var parameter = { contextKey: \'");
#nullable restore
#line 124 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                      // Both values go into quoted strings as GET query parameters
                                      // for the suggestion request.
                                      Write(Model.ExportContextKey);

#line default
#line hidden
#nullable disable
WriteLiteral("\', originEntityId: \'");
#nullable restore
#line 124 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                                                                          Write(Model.OriginEntityId);

#line default
#line hidden
#nullable disable
WriteLiteral("\' }\r\n            var url = \'");
#nullable restore
#line 125 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
                 // This is the route URL for the GetExportElementSuggestions action, which returns
                 // the items the templates iterate over.
                 Write(Url.Action("GetExportElementSuggestions", "Export", new { area = "Common" }));

#line default
#line hidden
#nullable disable
// dataType "json" makes jQuery parse the response, so loadTemplateForExport receives an array that
// the templates can index and read .length from.
WriteLiteral(@"';
            $.ajax({
                type: ""GET"",
                url: url,
                data: parameter,
                dataType: ""json"",
                success: function (result) {
                    loadTemplateForExport(result);
                },
                error: function (result, status, error) {
                    console.log(""error"");
                }
            });
        }
    });

</script>

");
#nullable restore
#line 146 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Export\_PopInContainer.cshtml"
// This is the hidden modal window that exportPopinDisplayAction fills, titles and opens. The
// script looks it up by the id "popInExport", so the name and id must stay in step with that
// script. It is 600 wide and cannot be dragged.
Write(Html.Kendo().Window().Name("popInExport").HtmlAttributes(new { id = "popInExport" }).Modal(true).Title(TranslationProvider.GetLabel("PopInParameterExport", "titlePopin", null)).Draggable(false).Pinned(false).Visible(false).Width("600"));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Of these injected services, the body uses TranslationProvider, Url, Json and Html.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Export.ExportPopinViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
