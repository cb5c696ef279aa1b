#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::Kendo.Mvc.UI;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::CalreVik.Front.BLL.Enums;
    using global::CalreVik.Front.UI.Models.Result;
    using System;
    using System.Linq;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Result/_FilterResultView.cshtml")]
    internal sealed class Views_Result__FilterResultView : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ElementResultViewModel>
    {
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<ElementResultViewModel> Html { get; private set; } = default!;

    public async override global::System.Threading.Tasks.Task ExecuteAsync()
    {
        WriteLiteral("\r\n");
        WriteLiteral(@"<script>

    $(document).ready(function () {

        filterMenu.filterCollapsed = false;
        var aiSearchEnabled = '");
Write(Model.AISearchEnabled);
        WriteLiteral(@"' == 'True';
        showSplitterAndFilters();
        resizeFilterMenu();
        $(window).resize(function () {
            resizeFilterMenu();
        })
        var filterResultUrl = """";
        var filterResultPostedData = """";


        if ('");
Write(Model.ResultView.ToString());
        WriteLiteral("\' == \'");
Write(ResultViewEnum.GuidedSearch.ToString());
        WriteLiteral("\') {\r\n            filterResultUrl = \"");
Write(Url.Action("GetFilteredSearchResult", "AdvancedSearch", new { analysisType = "" }));
        WriteLiteral(@""";
            filterResultPostedData = {
                MenuKey: '");
Write(Model.MenuKey);
        WriteLiteral("\'\r\n            };\r\n\r\n        }\r\n        if (\'");
Write(Model.ResultView.ToString());
        WriteLiteral("\' == \'");
Write(ResultViewEnum.FullTextSearch.ToString());
        WriteLiteral("\' || \'");
Write(Model.ResultView.ToString());
        WriteLiteral("\' == \'");
Write(ResultViewEnum.DataMarketplaceSearch.ToString());
        WriteLiteral("\') {\r\n            \r\n            filterResultPostedData = {\r\n                Text: \"");
Write(Model?.MetadataSearchTextProtected);
        WriteLiteral("\",\r\n                IsSearchMoreAction: \'");
Write(Model.IsSearchMoreAction);
        WriteLiteral("\',\r\n                MenuKey: \'");
Write(Model.MenuKey);
        WriteLiteral("\',\r\n                AISearchEnabled: \'");
Write(Model.AISearchEnabled);
        WriteLiteral("\'\r\n            };\r\n            var filterResultUrl;\r\n            if (\'");
Write(Model.ResultView.ToString());
        WriteLiteral("\' == \'");
Write(ResultViewEnum.FullTextSearch.ToString());
        WriteLiteral("\') {\r\n                filterResultUrl = \"");
Write(Url.Action("GetFilteredSearchResult", "FullTextSearch", new { analysisType = "" }));
        WriteLiteral("\";\r\n            } else {\r\n                filterResultUrl = \"");
Write(Url.Action("GetFilteredSearchResult", "DataMarketplaceSearch", new { analysisType = "" }));
        WriteLiteral(@""";
                filterResultPostedData.FilterLabel = ");
Write(Json.Serialize(Model.FilterLabel ?? string.Empty));
        WriteLiteral(";\r\n                filterResultPostedData.FilterType = \'");
Write(Model.FilterType);
        WriteLiteral("\';\r\n                filterResultPostedData.FilterId = \'");
Write(Model.FilterId);
        WriteLiteral(@"';
            }
            filterMenu.filterForGuidedSearch = true;
            

            $("".domainCheckBox, .metadataTypeCheckBox, .tagCheckBox, .rankingCheckBox, .technologyCheckBox"").on('click',
                function () {
                    changeExportBtnEnableStatus(false);
                    if (!aiSearchEnabled) {
                        changeDisplaySuggestionBtnEnableStatus(false);
                    }
                });
        }

        if ('");
Write(Model.ResultView.ToString());
        WriteLiteral("\' == \'");
Write(ResultViewEnum.ImpactAnalysisReport.ToString());
        WriteLiteral("\') {\r\n            filterResultUrl = \"");
Write(Url.Action("GetFilteredAnalysisReportResult", "AnalysisReport", new { analysisType = "ImpactAnalysis" }));
        WriteLiteral(@""";
            filterResultPostedData = {
                InitialMetadataInstanceId: ");
Write(Model.InitialMetadataInstanceId);
        WriteLiteral(",\r\n                CreationTimeAnalysisReport: ");
Write(Json.Serialize(Model.CreationTimeAnalysisReport));
        WriteLiteral(@",
                MenuKey: '");
Write(Model.MenuKey);
        WriteLiteral(@"'
            };
        }

        filterMenu.initFilterMenu(filterResultUrl, filterResultPostedData);
    });

    /**
     * On change method for grouping mode dropdown list
     */
    function onChange() {
        filterMenu.filterResults();
    }
</script>

<div id=""filterBody"" class=""filterBody"">
    <div id=""filterHeader"" class=""card pt-5"">
        <div class=""card-header filterCardHeader"">
            <h1>");
Write(TranslationProvider.GetLabel("Generic.Labels", "filterMenuLabel"));
        WriteLiteral(@"</h1>
        </div>
        <hr class=""mx-4 my-1"" />
    </div>

    <div");
        BeginWriteAttribute("class", " class=\"", 3730, "\"", 3738, 0);
        EndWriteAttribute();
        WriteLiteral(@">
        <div id=""filter-grouping"" class=""card overflow-hidden"">
            <div class=""card-header filterCardHeader"">
                <span class=""subtitle-text"">
                    ");
Write(TranslationProvider.GetLabel("MetadataSearch", Model.ResultView == ResultViewEnum.DataMarketplaceSearch ? "sort" : "group"));
        WriteLiteral("\r\n                </span>\r\n            </div>\r\n            <div class=\"card-body pt-0\">\r\n                ");
Write(Html.Kendo().DropDownListFor(m => m.GroupByFilterEnumId).BindTo(Model.GroupByFilterOptions)
                    .Events(events => { events.Change("onChange"); })
                    .HtmlAttributes(new { @class = "limitTextSize w-100" }));
        WriteLiteral("\r\n            </div>\r\n\r\n        </div>\r\n        <div id=\"filterContent\">\r\n");
            if (Model.DomainFilter != null && Model.DomainFilter.Any() && Model.DomainFilter.Count != Model.DomainIds.Count)
            {
        WriteLiteral(@"                <div class=""card overflow-hidden"">
                    <div class=""card-header d-flex flex-row filterCardHeader pb-0 flex-wrap"" id=""checkedDomainFilterContainer"">
                    </div>
                    <div class=""card-header filterCardHeader"">
                        <span class=""subtitle-text"">
                            ");
                            Write(TranslationProvider.GetLabel("MetadataSearch", "domainsFilterTitle"));
        WriteLiteral(@"
                        </span>
                    </div>
                    <div class=""card-body pt-0 "">
");
                        foreach (var domain in Model.DomainFilter)
                        {
        WriteLiteral("                            <div class=\"ml-2 row d-flex align-items-center\">\r\n                                <input type=\"checkbox\"");
        BeginWriteAttribute("id", " id=\"", 5487, "\"", 5516, 2);
        WriteAttributeValue("", 5492, "cb_Domain_", 5492, 10, true);
WriteAttributeValue("", 5502, domain.ItemId, 5502, 14, false);
        EndWriteAttribute();
        BeginWriteAttribute("name", " name=\"", 5517, "\"", 5540, 1);
WriteAttributeValue("", 5523, domain.ItemLabel, 5523, 17, false);
        EndWriteAttribute();
        WriteLiteral(" data-area=\"domainItem\" data-elementId=\"");
Write(domain.ItemId);
        WriteLiteral("\" class=\"k-checkbox domainCheckBox\"");
        BeginWriteAttribute("checked", " checked=", 5629, "", 5653, 1);
WriteAttributeValue("", 5638, domain.Checked, 5638, 15, false);
        EndWriteAttribute();
        WriteLiteral(">\r\n                                <label class=\"col p-1 mb-0 cut-text label-search-filter cut-text\"");
        BeginWriteAttribute("title", " title=\"", 5753, "\"", 5778, 1);
WriteAttributeValue("", 5761, domain.ItemLabel, 5761, 17, false);
        EndWriteAttribute();
        WriteLiteral(">");
                                                                                                                                   Write(domain.ItemLabel);
        WriteLiteral("</label>\r\n                            </div>\r\n");
                        }
        WriteLiteral("                    </div>\r\n                </div>\r\n                <hr class=\"mx-4 my-1\" />\r\n");
            }
        WriteLiteral("\r\n");
            if (Model.MetadataTypesFilter != null && Model.MetadataTypesFilter.Any() && Model.MetadataTypesFilter.Count != Model.MetadataTypeIds.Count)
            {
        WriteLiteral(@"                <div class=""card overflow-hidden"">
                    <div class=""card-header d-flex flex-row filterCardHeader pb-0 flex-wrap"" id=""checkedMetadataTypeFilterContainer"">
                    </div>
                    <div class=""card-header filterCardHeader"">
                        <span class=""subtitle-text"">
                            ");
                            Write(TranslationProvider.GetLabel("MetadataSearch", "metadataTypesFilterTitle"));
        WriteLiteral(@"
                        </span>
                    </div>
                    <div class=""card-body pt-0"">
");
                        foreach (var metadataTypeFilter in Model.MetadataTypesFilter)
                        {
        WriteLiteral("                            <div class=\"ml-2 row d-flex align-items-center\">\r\n                                <input type=\"checkbox\"");
        BeginWriteAttribute("id", " id=\"", 6975, "\"", 7016, 2);
        WriteAttributeValue("", 6980, "cb_MetadataType_", 6980, 16, true);
WriteAttributeValue("", 6996, metadataTypeFilter.ItemId, 6996, 20, false);
        EndWriteAttribute();
        BeginWriteAttribute("name", " name=\"", 7017, "\"", 7046, 1);
WriteAttributeValue("", 7023, metadataTypeFilter.ItemLabel, 7023, 23, false);
        EndWriteAttribute();
        WriteLiteral(" data-area=\"metadataTypeItem\" data-elementId=\"");
Write(metadataTypeFilter.ItemId);
        WriteLiteral("\" class=\"k-checkbox metadataTypeCheckBox\"");
        BeginWriteAttribute("checked", " checked=", 7153, "", 7183, 1);
WriteAttributeValue("", 7162, metadataTypeFilter.Checked, 7162, 21, false);
        EndWriteAttribute();
        WriteLiteral(">\r\n                                <label class=\"col p-1 mb-0 label-search-filter cut-text\"");
        BeginWriteAttribute("title", " title=\"", 7274, "\"", 7305, 1);
WriteAttributeValue("", 7282, metadataTypeFilter.ItemLabel, 7282, 23, false);
        EndWriteAttribute();
        WriteLiteral(">");
                                                                                                                                  Write(metadataTypeFilter.ItemLabel);
        WriteLiteral("</label>\r\n                            </div>\r\n");
                        }
        WriteLiteral("                    </div>\r\n                </div>\r\n                <hr class=\"mx-4 my-1\" />\r\n");
            }
        WriteLiteral("\r\n");
            if (Model.RankingFilter != null && Model.RankingFilter.Any() && Model.RankingIds.Count != Model.RankingFilter.Count)
            {
        WriteLiteral(@"                <div class=""card overflow-hidden"">
                    <div class=""card-header d-flex flex-row filterCardHeader pb-0 flex-wrap"" id=""checkedRankingFilterContainer"">
                    </div>
                    <div class=""card-header filterCardHeader"">
                        <span class=""subtitle-text"">
                            ");
                            Write(TranslationProvider.GetLabel("MetadataSearch", "rankingFilterTitle"));
        WriteLiteral(@"
                        </span>
                    </div>
                    <div class=""card-body pt-0"">
");
                        foreach (var rankingFilter in Model.RankingFilter)
                        {
        WriteLiteral("                            <div class=\"row d-flex align-items-center ml-2\">\r\n                                <input type=\"checkbox\"");
        BeginWriteAttribute("id", " id=\"", 8463, "\"", 8494, 2);
        WriteAttributeValue("", 8468, "cb_Ranking_", 8468, 11, true);
WriteAttributeValue("", 8479, rankingFilter.ItemId, 8479, 15, false);
        EndWriteAttribute();
        BeginWriteAttribute("name", " name=\"", 8495, "\"", 8519, 1);
WriteAttributeValue("", 8501, rankingFilter.ItemLabel, 8501, 18, false);
        EndWriteAttribute();
        WriteLiteral(" data-area=\"rankingItem\" data-elementId=\"");
Write(rankingFilter.ItemId);
        WriteLiteral("\" class=\"k-checkbox rankingCheckBox\"");
        BeginWriteAttribute("checked", " checked=", 8611, "", 8636, 1);
WriteAttributeValue("", 8620, rankingFilter.Checked, 8620, 16, false);
        EndWriteAttribute();
        WriteLiteral(">\r\n");
                                if (!String.IsNullOrEmpty(rankingFilter.ItemIcon))
                                {
        WriteLiteral("                                    <div class=\"p-0\">\r\n                                        <img");
        BeginWriteAttribute("src", " src=\'", 8852, "\'", 8875, 1);
WriteAttributeValue("", 8858, rankingFilter.ItemIcon, 8858, 17, false);
        EndWriteAttribute();
        WriteLiteral(" class=\'filter-icon\' />\r\n                                    </div>\r\n");
                                }
        WriteLiteral("                                <label class=\"col pl-0 mb-0 label-search-filter cut-text\"");
        BeginWriteAttribute("title", " title=\"", 9069, "\"", 9095, 1);
WriteAttributeValue("", 9077, rankingFilter.ItemLabel, 9077, 18, false);
        EndWriteAttribute();
        WriteLiteral(">");
                                                                                                                                  Write(rankingFilter.ItemLabel);
        WriteLiteral("</label>\r\n                            </div>\r\n");
                        }
        WriteLiteral("                    </div>\r\n                </div>\r\n                <hr class=\"mx-4 my-1\" />\r\n");
            }
        WriteLiteral("\r\n");
            if (Model.TechnologyFilter != null && Model.TechnologyFilter.Any() && Model.TechnologyFilter.Count != Model.TechnologyIds.Count)
            {
        WriteLiteral(@"                <div class=""card overflow-hidden"">
                    <div class=""card-header d-flex flex-row filterCardHeader pb-0 flex-wrap"" id=""checkedTechnologyFilterContainer"">
                    </div>
                    <div class=""card-header filterCardHeader"">
                        <span class=""subtitle-text"">
                            ");
                            Write(TranslationProvider.GetLabel("MetadataSearch", "technologyFilterTitle"));
        WriteLiteral(@"
                        </span>
                    </div>
                    <div class=""card-body pt-0"">
");
                        foreach (var technologyFilter in Model.TechnologyFilter)
                        {
        WriteLiteral("                            <div class=\"row d-flex align-items-center ml-2\">\r\n                                <input type=\"checkbox\"");
        BeginWriteAttribute("id", " id=\"", 10272, "\"", 10309, 2);
        WriteAttributeValue("", 10277, "cb_Technology_", 10277, 14, true);
WriteAttributeValue("", 10291, technologyFilter.ItemId, 10291, 18, false);
        EndWriteAttribute();
        BeginWriteAttribute("name", " name=\"", 10310, "\"", 10337, 1);
WriteAttributeValue("", 10316, technologyFilter.ItemLabel, 10316, 21, false);
        EndWriteAttribute();
        WriteLiteral(" data-area=\"technologyItem\" data-elementId=\"");
Write(technologyFilter.ItemId);
        WriteLiteral("\" class=\"k-checkbox technologyCheckBox\"");
        BeginWriteAttribute("checked", " checked=", 10438, "", 10466, 1);
WriteAttributeValue("", 10447, technologyFilter.Checked, 10447, 19, false);
        EndWriteAttribute();
        WriteLiteral(">\r\n");
                                if (!String.IsNullOrEmpty(technologyFilter.ItemIcon))
                                {
        WriteLiteral("                                    <div class=\"p-0\">\r\n                                        <img");
        BeginWriteAttribute("src", " src=\'", 10685, "\'", 10711, 1);
WriteAttributeValue("", 10691, technologyFilter.ItemIcon, 10691, 20, false);
        EndWriteAttribute();
        WriteLiteral(" class=\'filter-icon\' />\r\n                                    </div>\r\n");
                                }
        WriteLiteral("                                <label class=\"col pl-0 mb-0 label-search-filter cut-text\"");
        BeginWriteAttribute("title", " title=\"", 10905, "\"", 10934, 1);
WriteAttributeValue("", 10913, technologyFilter.ItemLabel, 10913, 21, false);
        EndWriteAttribute();
        WriteLiteral(">");
                                                                                                                                  Write(technologyFilter.ItemLabel);
        WriteLiteral("</label>\r\n                            </div>\r\n");
                        }
        WriteLiteral("                    </div>\r\n                </div>\r\n                <hr class=\"mx-4 my-1\" />\r\n");
            }
        WriteLiteral("            \r\n");
            if (Model.TagsFilter != null && Model.TagsFilter.Any() && Model.TagsFilter.Count != Model.TagIds.Count)
            {
        WriteLiteral(@"                <div class=""card overflow-hidden"">
                    <div class=""card-header d-flex flex-row filterCardHeader pb-0 flex-wrap"" id=""checkedTagFilterContainer"">
                    </div>
                    <div class=""card-header filterCardHeader"">
                        <span class=""subtitle-text"">
                            <i class=""fas fa-hashtag""></i>
                            ");
                            Write(TranslationProvider.GetLabel("MetadataSearch", "tagsFilterTitle"));
        WriteLiteral(@"
                        </span>
                    </div>
                    <div class=""card-body pt-0"">
");
                        foreach (var tag in Model.TagsFilter)
                        {
        WriteLiteral("                            <div class=\"ml-2 row d-flex align-items-center\">\r\n                                <input type=\"checkbox\"");
        BeginWriteAttribute("id", " id=\"", 12136, "\"", 12159, 2);
        WriteAttributeValue("", 12141, "cb_Tag_", 12141, 7, true);
WriteAttributeValue("", 12148, tag.ItemId, 12148, 11, false);
        EndWriteAttribute();
        BeginWriteAttribute("name", " name=\"", 12160, "\"", 12180, 1);
WriteAttributeValue("", 12166, tag.ItemLabel, 12166, 14, false);
        EndWriteAttribute();
        WriteLiteral(" data-area=\"tagItem\" data-elementId=\"");
Write(tag.ItemId);
        WriteLiteral("\" class=\"k-checkbox tagCheckBox\"");
        BeginWriteAttribute("checked", " checked=", 12260, "", 12281, 1);
WriteAttributeValue("", 12269, tag.Checked, 12269, 12, false);
        EndWriteAttribute();
        WriteLiteral(">\r\n                                <label class=\"col p-1 mb-0 label-search-filter cut-text\"");
        BeginWriteAttribute("title", " title=\"", 12372, "\"", 12394, 1);
WriteAttributeValue("", 12380, tag.ItemLabel, 12380, 14, false);
        EndWriteAttribute();
        WriteLiteral(">");
                                                                                                                                Write(tag.ItemLabel);
        WriteLiteral("</label>\r\n                            </div>\r\n");
                        }
        WriteLiteral("                    </div>\r\n                </div>\r\n                <hr class=\"mx-4 my-1\" />\r\n");
            }
        WriteLiteral("        </div>\r\n    </div>\r\n</div>");
    }
    }
}
#pragma warning restore 1591
