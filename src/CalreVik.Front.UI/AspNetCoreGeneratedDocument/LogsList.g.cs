#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line 2 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using CalreVik.BLL.Core.Entities.Logs;

    #line default
    #line hidden
    #line 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #line 4 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using CalreVik.Front.BLL.MVC.Models;

    #line default
    #line hidden
    #line 5 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using CalreVik.Front.UI.Models;

    #line default
    #line hidden
    #line 6 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using CalreVik.Front.UI.Models.Shared.Dialogs;

    #line default
    #line hidden
    #line 7 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    using System.Linq;
    using System.Threading.Tasks;
    using System.IO;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.UI.Areas.Administration.Models.Logs;
#nullable restore
#line (1,2)-(1,30) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable enable

#nullable restore
#line (2,2)-(2,24) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable enable

#nullable restore
#line (3,2)-(17,4) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using System;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using CalreVik.Front.BLL.MVC.Helpers;
using CalreVik.Front.BLL.MVC.TagHelpers;
using CalreVik.Front.BLL.MVC.FormsHandling.Taggers;
using CalreVik.Front.BLL.MVC.FormsHandling.Validations;
using CalreVik.Front.UI;
using CalreVik.BLL.Core;
using Newtonsoft.Json;

#line default
#line hidden
#nullable enable

#nullable restore
#line (5,2)-(5,42) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable enable

#nullable restore
#line (6,2)-(6,47) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable enable

#nullable restore
#line (7,2)-(7,68) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Configuration.Application.Providers;

#line default
#line hidden
#nullable enable

#nullable restore
#line (10,2)-(10,14) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#nullable enable

#nullable restore
#line (11,2)-(12,15) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using Kendo.Mvc.UI;
using Kendo.Mvc.ExpressionBuilder;

#line default
#line hidden
#nullable enable

#nullable restore
#line (1,2)-(1,76) ".\\Areas\\Administration\\Views\\LogViewer\\LogsList.cshtml"
using CalreVik.BLL.Core.Utilities.Lists;

#line default
#line hidden
#nullable enable

#nullable restore
#line (8,2)-(8,58) ".\\Areas\\Administration\\Views\\_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#nullable enable

    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/LogViewer/LogsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_LogViewer_LogsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("downloadBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "DownloadAll", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "LogViewer", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,4)-(6,1) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
ViewBag.Title = TranslationProvider.GetLabel("UI.Administration.LogsList", "PageTitle");
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-6 pl-0\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "32c69c564d1a4fa008168b724bf95f771ba04050b1f1a7a1f9f8c785966c2e0f7930", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line (22,59)-(22,104) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
WriteLiteral("Administration_Informations_LogViewer");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line (23,29)-(23,92) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Translation("UI.Administration.LogsList", "PageTitle"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                        \r\n                        <div class=\"mt-3\">\r\n                        ");
#nullable restore
#line (27,25)-(27,93) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Translation("UI.Administration.LogsList", "NumberOfFiles"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : <span id=\"NumberOfFiles\"></span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n\r\n\r\n                            <div id=\"createArchiveBtn\" class=\"wrapperBtnTop\" onclick=\"javascript: archiveSelection();\">\r\n                                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line (35,245)-(35,323) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Translation("UI.Administration.LogsList", "CreateArchiveForSelection"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-file-archive\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "32c69c564d1a4fa008168b724bf95f771ba04050b1f1a7a1f9f8c785966c2e0f11737", async() => {
                WriteLiteral("\r\n                                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line (40,108)-(40,175) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Translation("UI.Administration.LogsList", "DownloadAllLogs"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-download\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
#nullable restore
#line (38,71)-(38,104) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
WriteLiteral("Administration");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            <div id=\"deleteBtn\" class=\"wrapperBtnTop\" onclick=\"javascript: deleteSelection();\">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line (45,99)-(45,171) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Translation("UI.Administration.LogsList", "DeleteSelection"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-trash-alt\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n\r\n\r\n        </div>\r\n");

#nullable restore
#line (54,10)-(54,109) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
            SpinnerDialogViewModel spinnerDialogModel = new SpinnerDialogViewModel("Building archive", "<div id='downloadableArchives'>Archived logs :<ul id='archiveList'></ul></div>");

#line default
#line hidden
#nullable disable
            WriteLiteral("        ");
#nullable restore
#line (55,9)-(55,88) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_SpinnerDialog.cshtml", spinnerDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n        <div class=\"col-12 gridContainer border-distinct-item flex-fill\" id=\"logsListContent\">\r\n            ");
#nullable restore
#line (59,13)-(130,109) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Kendo().Grid<LogFileGridViewModel>().Name("grid").ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message => {
                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                });
            }).Columns(columns =>
            {
                columns.Select().Width(42);
                columns.Bound(p => p.Name).Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderName"));
                columns.Bound(p => p.Directory).Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderDirectory"));
                columns.Bound(p => p.CreationTime).Format("{0:dd/MM/yyyy HH:mm:ss}").Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderCreationTime")).Width(200);
                columns.Bound(p => p.LastWriteTime).Format("{0:dd/MM/yyyy HH:mm:ss}").Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderLastWriteTime")).Width(200);
                columns.Bound(p => p.Length).ClientTemplate("#= LengthFormatted#").Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderFileLength")).Width(120);
                columns.Bound(p => p.FullNameUrl).ClientTemplate("<a class='far fa-search k-icon-32' href='" +
                    Url.Action("PreviewFile","LogViewer",new { area = "Administration", vPath = "#=FullNameUrl#"}) +
                    "'></a>&nbsp;<a class='far fa-download k-icon-32' href='" +
                    Url.Action("DownloadFile","LogViewer",new { area = "Administration", vPath = "#=FullNameUrl#" }) +
                    "'></a>").Title(TranslationProvider.GetLabel("UI.Administration.LogsList", "HeaderFileActions")).Width(100);
            }).Events(c =>
            {
                c.ColumnMenuInit("removeColumnMenuOption")
                .Group("disableGridGrouping")
                .DataBound("enableGridGrouping");
            }).Pageable(pageable => pageable
                .Refresh(true)
                .ButtonCount(10)
                .PageSizes(new int[] { 10, 20, 50, 100, 1000 })
                .Responsive(false))
            .Sortable(sortable => sortable
                .AllowUnsort(true)
                .SortMode(GridSortMode.MultipleColumn)
                .ShowIndexes(true)
            ).Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder")))
            ).Scrollable(s => s
                    .Height("auto")
            ).Filterable(f => f
                .Extra(true)
                .Operators(o => o
            .ForString(s => s.Clear()
                .Contains(TranslationProvider.GetLabel("Generic.Labels","Contains"))
                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))
    )).Mobile().DataSource(dataSource => dataSource
                .Ajax()
                .PageSize(10)
                .Events(events =>
                {
                    events.Error("TelerikGridErrorHandler");
                    events.RequestEnd("RequestEndHandler");
                })
                .Model(model => model.Id(p => p.FullNameUrl))
                .Read(read => read.Action("GetLogsList", "LogViewer", new { area = "Administration" }))
            )
            .Resizable(resize => resize
                    .Columns(true)
            ).Reorderable(reorder => reorder
                .Columns(true)
            ).PersistSelection());

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>
    </div>
</div>

<script type=""text/javascript"">
    // Function to return number of records in the grid and display it in the span tag
    function RequestEndHandler(arg) {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total')) {
            $('#NumberOfFiles').html(arg.response.Total);
        }
    }


    // Fonction to POST request to build archive
    function archiveSelection() {
        var grid = $(""#grid"").data(""kendoGrid"");
        var selectedElements = grid.select();

        if (selectedElements.length > 0) {
            var message = """);
#nullable restore
#line (133,27)-(133,122) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "ConfirmArchive")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""
                .replace(""{0}"", selectedElements.length);

            if (confirm(message)) {
                showDialog('");
#nullable restore
#line (136,28)-(136,52) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n                showSpinnerElement(\'");
#nullable restore
#line (137,37)-(137,61) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');

                var items = [];
                for (var i = 0; i < selectedElements.length; i++) {
                    var item = grid.dataItem(selectedElements[i]);

                    items.push(item.id);
                }

                var request = { selectedItems: items };

                $.ajax({
                    type: ""POST"",
                    data: request,
                    url: '");
#nullable restore
#line (151,26)-(151,96) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Url.Action("BuildArchiveForSelection","LogViewer",new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                    success: function (result) {
                        var archivePath = result.archivePath;
                        var url = """);
#nullable restore
#line (154,36)-(154,106) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Url.Action("DownloadArchive","LogViewer",new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"?logArchive="" + archivePath;

                        $('div#downloadableArchives').show();
                        $('div#downloadableArchives ul#archiveList')
                            .append('<li><a href=""' + url + '""><span>' + archivePath + '</span></a></li>');

                        hideSpinnerElement('");
#nullable restore
#line (159,45)-(159,69) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(spinnerDialogModel.PopInName);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
                    },
                    error: function (result) {
                        console.log(""An error occurred while calling controller."");
                    }
                });
            }
        }
        else {
            var noSelection = """);
#nullable restore
#line (166,31)-(166,125) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "WarnNoSelection")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n            alert(noSelection);\r\n        }\r\n    }\r\n\r\n    // Fonction to POST request to delete selected files\r\n    function deleteSelection() {\r\n        var grid = $(\"#grid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n\r\n        if (selectedElements.length > 0) {\r\n            var message = \"");
#nullable restore
#line (175,27)-(175,123) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "ConfirmDelete")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""
                .replace(""{0}"", selectedElements.length);

            if (confirm(message)) {
                var items = [];
                for (var i = 0; i < selectedElements.length; i++) {
                    var item = grid.dataItem(selectedElements[i]);
                    items.push(item.id);
                }

                var request = { selectedItems: items };

                $.ajax({
                    type: ""POST"",
                    data: request,
                    url: '");
#nullable restore
#line (189,26)-(189,94) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Url.Action("DeleteSelection","LogViewer",new { area = "Administration"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                    error: function (result) {
                        console.log(""An error occurred while calling controller."");
                    },
                    success: function (result) {
                        console.log(result);
                        grid.dataSource.read(); // call read to refresh the grid
                    }
                });
            }
        }
        else {
            alert(""");
#nullable restore
#line (201,19)-(201,115) 3 "D:\Projects\CalreVik\CalreVik.Standard\CalreVik.Front.UI\Areas\Administration\Views\LogViewer\LogsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.LogsList", "WarnNoSelection")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n        }\r\n    }\r\n    //WARNING : let script after body\r\n    $(document).ready(function () {\r\n\r\n        $(window)\r\n            .resize(function () {\r\n                defineHeightForGridScrollable();\r\n            });\r\n        defineHeightForGridScrollable();\r\n    });\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
