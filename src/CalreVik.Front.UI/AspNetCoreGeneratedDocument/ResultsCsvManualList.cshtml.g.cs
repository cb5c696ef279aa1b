#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
#nullable restore
    using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.Import;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Controllers;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.ImportScheduler;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.History;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Entities.History.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.ImportScheduler.Enum;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Core.Entities.Users.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.EnumTranslations;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Entities.Schedule.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Entities.Jobs.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.BrowseMetadata;

#line default
#line hidden
#nullable disable
#nullable restore
    using System.ComponentModel.DataAnnotations;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Objects.IO;

#line default
#line hidden
#nullable disable
#nullable restore
    using System.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Administration.Configuration.Import.Models;

#line default
#line hidden
#nullable disable
#nullable restore
    using System.ComponentModel;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Administration.Import.Models;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.BrowseAssociation;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.BrowseDataQuality;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.BrowseMetadata;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.BrowseDimension;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Models;

#line default
#line hidden
#nullable disable
#nullable restore
    using System.Text.RegularExpressions;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Entities.Metadata.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.BrowseData.Models.BrowseDataRawDataset;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.Api.ListOfValues;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.Api.Metadata;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.Api.System;

#line default
#line hidden
#nullable disable
#nullable restore
    using Newtonsoft.Json;

#line default
#line hidden
#nullable disable
#nullable restore
    using Microsoft.AspNetCore.Http;

#line default
#line hidden
#nullable disable
#nullable restore
    using Microsoft.AspNetCore.Session;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.BLL.MVC.Metatada.SessionData;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.BLL.Dto.Entities.Institutes;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.BLL.MVC.Security;

#line default
#line hidden
#nullable disable
#nullable restore
    using Microsoft.Extensions.DependencyInjection;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Import.Models.BrowseDataQualityCsvImport;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Areas.Export.Models.JobListResult;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Controllers.Security;

#line default
#line hidden
#nullable disable
#nullable restore
    using CalreVik.Front.UI.Security.Role;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_ResultsCsvManual_ResultsCsvManualList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual.ResultsCsvManualViewModel>
    {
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
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral(@"


<style>
    .fa-exclamation-triangle {
        text-shadow: 0 0 3px #ffffff;
    }
    .fa-times{
        text-shadow: 0 0 3px #ffffff;
    }
</style>

<div class=""row d-flex justify-content-center"">
    <div id=""resultCsvContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0"">
                        <h1>
                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "435f69b0a0bcdbaa7c9d98fb9b9ffc499e7f65c0652a0615b52bf9695d7686105863", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line (17,28)-(17,54) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
WriteLiteral(Model.ActiveMenu);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            Write(
#nullable restore
#line (18,29)-(18,40) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
       Model.Title

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div id=""btnActionContainer"" class="" col-6 buttons-action flex-wrap pr-0 "" style=""height: 40px !important;"">
                        <div id=""create-csv-import-btn"" class=""d-flex flex-row justify-content-around align-content-center"">
                            <div id=""metadataSubscribe"">
                                <button class=""btn bt-blue dropdown-toggle fixed  mt-1 dropdown-btn-action"" data-toggle=""dropdown"">
                                    <i class=""fas fa-plus-circle""></i>
                                    <span>
                                        ");
            Write(
#nullable restore
#line (27,41)-(27,88) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
   Html.Translation("Generic.Labels", "addButton")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                                    </span>\r\n                                </button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n");
#nullable restore
#line (31,42)-(31,78) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
                                      if (Model.HaveRightForMetadataImport)
                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        <li class=\"dropdown-item text-center\">\r\n                                            <a");
            BeginWriteAttribute("href", " href=\"", 2310, "\"", 2395, 1);
#nullable restore
#line (33,49)-(33,124) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
WriteAttributeValue("", 2317, Url.Action("Import", "MetadataCsvImport", new { area = "Import"}), 2317, 78, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                ");
            Write(
#nullable restore
#line (34,49)-(34,101) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
           Html.Translation("Generic.Labels", "metadata")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line (36,42)-(36,51) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
}

#line default
#line hidden
#nullable disable
#nullable restore
#line (38,42)-(38,84) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
                                      if (Model.HaveRightForAssociationImport)
                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        <li class=\"dropdown-item text-center\">\r\n                                            <a");
            BeginWriteAttribute("href", " href=\"", 2910, "\"", 3009, 1);
#nullable restore
#line (40,49)-(40,148) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
WriteAttributeValue("", 2917, Url.Action("AssociationImport", "AssociationCsvImport", new { area = "Import"}), 2917, 92, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                ");
            Write(
#nullable restore
#line (41,49)-(41,106) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
           Html.Translation("Generic.Labels", "Associations")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line (43,42)-(43,51) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
}

#line default
#line hidden
#nullable disable
#nullable restore
#line (45,42)-(45,87) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
                                      if (Model.HaveRightForDataQualityImport)
                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        <li class=\"dropdown-item text-center\">\r\n                                            <a");
            BeginWriteAttribute("href", " href=\"", 3528, "\"", 3627, 1);
#nullable restore
#line (47,49)-(47,148) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
WriteAttributeValue("", 3535, Url.Action("DataQualityImport", "DataQualityCsvImport", new { area = "Import"}), 3535, 92, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                ");
            Write(
#nullable restore
#line (48,49)-(48,104) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
           Html.Translation("Generic.Labels", "DataQuality")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line (50,42)-(50,51) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
}

#line default
#line hidden
#nullable disable
#nullable restore
#line (52,42)-(52,87) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
                                      if (Model.HaveRightForMetadataTranslation)
                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        <li class=\"dropdown-item text-center\">\r\n                                            <a");
            BeginWriteAttribute("href", " href=\"", 4147, "\"", 4244, 1);
#nullable restore
#line (54,49)-(54,144) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
WriteAttributeValue("", 4154, Url.Action("Import", "MetadataTranslationsCsvImport", new { area = "Import"}), 4154, 90, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                ");
            Write(
#nullable restore
#line (55,49)-(55,104) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
           Html.Translation("Generic.Labels", "translations")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line (57,42)-(57,51) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("                                </ul>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    \r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-12 gridContainer px-0\" id=\"resultCsvContent\">\r\n\r\n\r\n            ");
            Write(
#nullable restore
#line (70,14)-(170,21) "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml"
       Html.Kendo().Grid<ResultsCsvManualGridViewModel>()
            .Name("ResultsGrid")
            .Columns(column =>
            {
                column
                    .Bound(c => c.Id)
                    .Width(50)
                    .ClientTemplate("<a class='decoration-none fa fa-eye' href='" + Url.Action("HistoryDetail", "ScheduleHistoryDetail", new { area = "Import", ticketId = "#=Id#", fromResultPage = "true" }) + "'></a>")
                    .Title(" ")
                    .Sortable(false)
                    .Filterable(false)
                    .Groupable(false);
                column.Bound(c => c.Technology).Title(TranslationProvider.GetLabel("Generic.Labels", "technology")).Sortable(true).Filterable(true).Groupable(true);
                column.Bound(c => c.Alias).Title(TranslationProvider.GetLabel("SchedulerCommon", "aliasLabel")).Sortable(true).Filterable(true).Groupable(true);
                column.Bound(c => c.UserName).Title(TranslationProvider.GetLabel("ScheduleHistory", "userLabel"));
                column.Bound(c => c.StartTime).Title(TranslationProvider.GetLabel("SchedulerCommon", "dateLabel")).Sortable(true).Format("{0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern + " }").Filterable(true).Groupable(true);
                column.Bound(c => c.Duration).Title(TranslationProvider.GetLabel("SchedulerCommon", "durationLabel"));
                column.Group(group =>
                    {
                        group.Title(TranslationProvider.GetLabel("ScheduleHistory", "generalLabel"))
                            .Columns(general =>
                            {
                                general.Bound(x => x.GeneralInWarning).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Width(50).Filterable(false);
                                general.Bound(x => x.GeneralInError).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Width(50).Filterable(false);
                            });
                    });
                column.Group(group =>
                    {
                        group.Title(TranslationProvider.GetLabel("ScheduleHistory", "metadataLabel"))
                            .Columns(meta =>
                            {
                                meta.Bound(x => x.MetadataInAdd).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Width(50).Filterable(false);
                                meta.Bound(x => x.MetadataInUpdate).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Width(50).Filterable(false);
                                meta.Bound(x => x.MetadataInWarning).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Width(50).Filterable(false);
                                meta.Bound(x => x.MetadataInError).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Width(50).Filterable(false);
                                meta.Bound(x => x.MetadataInTotal).Width(50).ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>").Filterable(false);
                            });
                    });
                column.Group(group =>
                    {
                        group.Title(TranslationProvider.GetLabel("ScheduleHistory", "associationsLabel"))
                            .Columns(asso =>
                            {
                                asso.Bound(x => x.AssociationInAdd).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Width(50).Filterable(false);
                                asso.Bound(x => x.AssociationInUpdate).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Width(50).Filterable(false);
                                asso.Bound(x => x.AssociationInWarning).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Width(50).Filterable(false);
                                asso.Bound(x => x.AssociationInError).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Width(50).Filterable(false);
                                asso.Bound(x => x.AssociationInTotal).ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>").Width(50).Filterable(false);

                            });
                    });
            })
            .Pageable(pageable =>
            {
                pageable
                   .Refresh(true)
                   .ButtonCount(10)
                   .PageSizes(new int[] { 10, 20, 50, 100 });
            })
            .Scrollable(s => s.Height("auto"))
            .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
            .Groupable()
            .Filterable(f =>
            {
                f.Extra(true).Operators(o => o.ForString(s => s
                .Clear()
                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                ));
            })
            .Mobile()
            .PersistSelection(true)
            .DataSource(dataSource => dataSource
                .Ajax()
                .PageSize(20)
                .Sort(s => s.Add("StartTime").Descending())
                .Events(events => events.Error("TelerikGridErrorHandler"))
                .Read(read => read.Action("GetResults", "ResultsCsvImport", new { area = "Import"}))
                .ServerOperation(false)
            )
            .Resizable(resize => resize.Columns(true))
            .Reorderable(reorder => reorder.Columns(true))

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"

        </div>
    </div>
</div>
<script>

    //WARNING : let script after body
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent(""#resultCsvContainer"", ""#resultCsvContent"");
                DefineTabstripWithGridAndActionBtnHeight();
            });

        DefineHeightContent(""#resultCsvContainer"", ""#resultCsvContent"");
        DefineTabstripWithGridAndActionBtnHeight();
    });
</script>
");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual.ResultsCsvManualViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
