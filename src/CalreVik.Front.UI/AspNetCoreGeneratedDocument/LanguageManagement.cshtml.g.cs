#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Language_LanguageManagement), "mvc.1.0.view", "/Areas/Administration/Views/Language/LanguageManagement.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Authorization;
    using CalreVik.Front.UI;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using System.Text.Json;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Identity;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Areas.Administration.Models.UserRoles;
    using CalreVik.Front.UI.Areas.Administration.Models.Languages;
    using CalreVik.Front.UI.Areas.Administration.Models.License;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Language/LanguageManagement.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Language_LanguageManagement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Languages.LanguageManagementViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelLanguage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = Html.PageTitle("AdministrationLanguageManagement");
            Layout = "_LayoutAuthenticated";
            ViewBag.ActiveMenuPath = "Administration_Custom_Language";
            WriteLiteral("\r\n");
            WriteLiteral(@"<!-- #region Header -->

<div class=""row d-flex justify-content-center"">
    <div id=""language"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""w-100 my-auto"">
                <div class=""breadcrumbs""></div>
                <h1>
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5f966807f7466efad3902cdacb0c6c7aaff21b42c73335c398ae405a0bb1766a7274", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_Language");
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
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5f966807f7466efad3902cdacb0c6c7aaff21b42c73335c398ae405a0bb1766a9026", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIAdministrationLanguage");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                </h1>
            </div>
        </div>
        <div id=""languageContent"">
            ");
            Write(Html.Kendo().TabStrip()
            .Name("tabstrip")
            .Animation(animation =>
                {
                    animation.Open(effect => { effect.Fade(FadeDirection.In); });
                })
            .Items(tabstrip =>
            {
                tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelAvailable"))
                        .Selected(true)
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                        {
                            PushWriter(__razor_template_writer);
                            WriteLiteral(@"
            <section id=""a1"" class=""px-0"">
                <div class=""col-12 d-flex flex-row"">
                    <div class=""col-6 d-flex align-items-center"">
                    </div>
                    <div class=""col-6"">
                        <div class=""row buttons-action pr-0"">
                            <a");
                            BeginWriteAttribute("href", " href=\"", 2235, "\"", 2324, 1);
                            WriteAttributeValue("", 2242, Url.Action("LanguageCreate", "Languages", new { area = "Administration" }), 2242, 82, false);
                            EndWriteAttribute();
                            WriteLiteral(@" class=""wrapperBtnTop"">
                                <div class=""iconBtn-blue"">
                                    <div class=""tooltipText"">");
                            Write(Html.Translation("Generic.Labels", "addButton"));
                            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </a>\r\n");
                            var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UIAdministrationLanguage", "headerDeleteDialogMultiple"), TranslationProvider.GetLabel("UIAdministrationLanguage", "labelDeleteDialogMultiple"), new List<DialogActionViewModel>()
                            {
                                new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteLanguage", false)
                            },
                            "confirmDeleteDialog", true, 550, 300, null);
                            WriteLiteral("                            ");
                            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                            WriteLiteral(@"

                            <div class=""wrapperBtnTop disableBtn""");
                            BeginWriteAttribute("onclick", " onclick=\"", 3884, "\"", 3937, 4);
                            WriteAttributeValue("", 3894, "showDialog(", 3894, 11, true);
                            WriteAttributeValue(" ", 3905, "'", 3906, 2, true);
                            WriteAttributeValue("", 3907, deleteDialogModel.PopInName, 3907, 28, false);
                            WriteAttributeValue("", 3935, "')", 3935, 2, true);
                            EndWriteAttribute();
                            WriteLiteral(@" id=""DeleteLanguages"">
                                <div class=""iconBtn-dark mr-0"">
                                    <div class=""tooltipText"">");
                            Write(Html.Translation("Generic.Labels", "deleteButton"));
                            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-trash-alt""></i></span>
                                </div>
                            </div>

                        </div>
                    </div>
                </div>

                <div class=""col-12"">
                    ");
                            Write(Html.Kendo().Grid<LanguageGridViewModel>()
                            .Name("LanguagesGrid")
                            .ColumnMenu(columnMenu =>
                            {
                                columnMenu.Messages(message =>
                                {
                                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                                });
                            })
                            .Columns(columns =>
                            {
                                columns.Select().Width(42);
                                columns.Template("<a class='decoration-none fa fa-eye' href='" + Url.Action("LanguageAction", "Languages", new { area = "Administration", id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                                columns.Bound(l => l.Label).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelLanguage"));
                                columns.Bound(l => l.Icon).Title(TranslationProvider.GetLabel("UIAdministrationLicense", "licenseModuleLabel")).ClientTemplate("<span class='flag-icon flag-icon-#=data.Icon#'></span>");
                                columns.Bound(l => l.DefaultLanguage).Title(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelDefaultlanguage")).ClientTemplate("#if(data.DefaultLanguage){# <i class='fas fa-check text-success'></i>#}#");
                            })
                            .Pageable(pageable =>
                            {
                                pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 });
                            })
                            .Sortable(sortable =>
                            {
                                sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
                            })
                            .Filterable(f =>
                            {
                                f.Extra(true);
                                f.Operators(o =>
                                {
                                    o.ForString(s =>
                                    {
                                        s.Clear();
                                        s.Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"));
                                        s.DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"));
                                        s.IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"));
                                        s.IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"));
                                        s.StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"));
                                        s.EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"));
                                        s.IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"));
                                        s.IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"));
                                    });
                                });
                            })
                            .Mobile()
                            .Events(c => { c.Change("ChangeGridLanguages"); })
                            .DataSource(dataSource => dataSource
                                .Ajax()
                                .PageSize(20)
                                .ServerOperation(true)
                                .Events(events => { events.Error("TelerikGridErrorHandler"); })
                                .Read(read => { read.Action("GetAllLanguagesForGrid", "Languages", new { area = "Administration" }); })
                            )
                            .Resizable(resize => resize.Columns(true))
                            .Reorderable(reorder => reorder.Columns(true)));
                            WriteLiteral("\r\n                </div>\r\n            </section>\r\n                  ");
                            PopWriter();
                        }));
                tabstrip.Add()
                            .Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelExport"))
                            .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                            .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                            {
                                PushWriter(__razor_template_writer);
                                WriteLiteral(@"
            <section id=""a2"" class=""px-0"">
                <div class=""row section-header mb-3"">
                    <div class=""col-6"">
                    </div>
                </div>
                <div class=""row"">
                    <div class='col-12 px-0'>
                        ");
                                Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Export.cshtml", Model.ExportModel));
                                WriteLiteral(@"
                    </div>
                </div>
            </section>
                  ");
                                PopWriter();
                            }));

                tabstrip.Add()
                            .Text(TranslationProvider.GetLabel("UIAdministrationLanguage", "labelImport"))
                            .ContentHtmlAttributes(new { @class = "fullHeightTabstrip gridContainer" })
                            .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                            {
                                PushWriter(__razor_template_writer);
                                WriteLiteral(@"
            <section id=""a3"" class=""px-0"">
                <div class=""row section-header mb-3"">
                    <div class=""col-6"">
                    </div>
                </div>
                <div class=""row"">
                    <div class='col-12 px-0'>
                        ");
                                Write(await Html.PartialAsync("~/Areas/Administration/Views/Language/_Import.cshtml", Model.ImportModel));
                                WriteLiteral(@"
                    </div>
                </div>
            </section>
                  ");
                                PopWriter();
                            }));
            })
    );
            WriteLiteral(@"
            <script type=""text/javascript"">
            $(document)
                .ready(function () {

                    $(window)
                        .resize(function () {
                            DefineHeightContent(""#language"", ""#languageContent"");
                            DefineTabstripHeight();
                        });
                    DefineHeightContent(""#language"", ""#languageContent"");
                    DefineTabstripHeight();

                    $('#languageContent').scroll(scrollEventAction);
                });
    //masked button delete if no items selected
    function ChangeGridLanguages()
    {
        DisabledWrappedButtonGrid($(""#LanguagesGrid""), $(""#DeleteLanguages""));
    }
    function ConfirmDeleteLanguage()
    {
        var grid = $(""#LanguagesGrid"").data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { languagesId: items };
        $.ajax({
            type: ""POST"",
            url: """);
            Write(Url.Action("LanguagesDelete", "Languages", new { area = "Administration" }));
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
                // Reload page to refresh CSVImportMenu
                window.location.reload();
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

            </script>
            <!-- #endregion -->
        </div>
    </div>
</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Languages.LanguageManagementViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
