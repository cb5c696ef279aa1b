#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Result__ListViewElementResultView), "mvc.1.0.view", "/Views/Result/_ListViewElementResultView.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using Kendo.Mvc.UI;
    #line default

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Result/_ListViewElementResultView.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Result__ListViewElementResultView : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Result.ElementResultTabItemViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 1 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
 
#nullable disable
            WriteLiteral(@"

<style>
    .k-loading-mask {
        overflow: hidden;
    }

    .k-loading-color {
        background-color: transparent;
    }

    .k-loading-image {
        top: 25%;
    }

    .listViewResults {
        border: none;
        background-color: transparent;
    }

    .k-tabstrip-content {
        overflow: hidden !important;
    }
</style>

<script type=""text/x-kendo-template"" id=""template"">

    #if(!IsListingResult && IsFirstExactMatch){#
        <div class=""col-12 mt-2"">
            <h2>#:headerExactMatch#</h2>
        </div>
    #}#
    #if(!IsListingResult && IsFirstNotExactMatch){#
        <div class=""col-12 mt-2"">
            #if(aiSearchEnabled){#
                <h2>#:headerAISuggestions#</h2>
            #}else{#
                <h2>#:headerSuggestions#</h2>
            #}#
        </div>
    #}#
    # var resultHeight = ""search-results-height""; #
    # var colClass = ""searchResultsCol""; #
    # var marketplaceIcon = """"; #
    # var marketplaceState = """"; #
    # var tagPictoSize = ""search-result-tag-picto""; #
    #if(isMarketplace){#
        # resultHeight = ""marketplace-search-results-height""; #
        # colClass = ""marketplace-results-col""; #
        # marketplaceIcon = ""marketplace-result-icon""; #
        # marketplaceState = ""marketplace-result-state""; #
        # tagPictoSize = ""marketplace-search-result-tag-picto""; #
    #}#
    <div class=""list-view-item my-2 backgroundWhite border-distinct-item #:colClass # marginResultCenter #:resultHeight #"" id= #:MetadataInstance.Id# onclick=""showMetadataPreviewGuidedSearch(#:MetadataInstance.Id#);"">
        <div class=""row mb-2"">
            <div class=""col-#:ColSizeForMetadataLabel# d-flex justify-content-start align-items-center"">
                <div class=""d-flex"">
                    #if( !(!ToolTechnologyIcon || ToolTechnologyIcon == undefined || ToolTechnologyIcon == """")){#
                        <img src='#: ToolTechnologyIcon #' title='#: ToolTechnologyLabel #' style='height:auto;' data-tooltip=""#=MetadataTypeTooltip#"" class='kendo-picture-tooltip liveTechnologyIcon #:marketplaceIcon #'/>
                    #} else {#
                        <img src='#: MetadataTypePicture #' style='height:auto;' data-tooltip=""#=MetadataTypeTooltip#"" class='kendo-picture-tooltip metadataTypePicture liveMetadataIcon #:marketplaceIcon #'/>
                    #}#
                    #if(MetadataInstance.State != null){#
                        <span class='liveMetadataState liveMetadataStateColorPositionSmall #:marketplaceState #' style='background-color:#: MetadataInstance.State.DisplayColor #;'></span>
                    #}#
                </div>
                <span class=""body pt-1  ml-2 mr-1 cut-text fw-900 kendo-label-tooltip"" data-tooltip=""#:kendo.htmlEncode(MainLabel)#"">#:MainLabel#</span>
                    #if(IsAiSearchResult){#
                    <i class=""ai-search-result fas fa-microchip-ai pt-1""></i>
                    #}#
            </div>
            #if (NumberOfPicture > 0){#
                <div class=""col-#=ColSizeForPictures# pl-0 d-flex align-items-center justify-content-end"""">
                    #if (IsKpiData){#
                        <span class=""ml-2""><img class=""#:tagPictoSize #"" style=""width:20px;"" src=""/media/FieldValues/kpiData.png"" /></span>
                    #}#
                    #if (IsPersonalData){#
                        <span class=""ml-2""><img class=""#:tagPictoSize #"" src=""/media/FieldValues/personalData.png"" /></span>
                    #}#
                    #if (IsReferenceData){#
                        <span class=""ml-2""><img class=""#:tagPictoSize #"" src=""/media/FieldValues/refDataMetadata.png"" /></span>
                    #}#
                    #if (IsRanked){#
                        <span class=""ml-2""><img class=""#:tagPictoSize #"" src=""#=RankingIcon#"" /></span>
                    #}#
                </div>
            #}#
        </div>
        <div class=""row cut-multiline-text-2 description-container"" style=""flex: 1 1 auto;"" >
            <div class=""description"">
                <div class=""col-12 "">
                    #if(Description != null){#
                    <span>#=Description#</span>
                    #}#
                </div>
            </div>
        </div>
        #if(isMarketplace && !(!ToolUrl || ToolUrl == undefined || ToolUrl == """")){#
            <div class=""row mt-2 search-result-pager"" >
                <div class=""col-12 d-flex justify-content-end"">
                    <a class=""icon-btn-light icon-blue kendo-button-tooltip btn-external-link h-auto"" href=""#:ToolUrl#"" target=""_blank"" data-tooltip=""#=openExternalTool#"">
                        <i class=""fas fa-arrow-up-right-from-square""></i>
                    </a>
                </div>
            </div>
        #}#
    </div>

</script>



<script>

    $(document).ready(function () {

        $(window)
        defineEndlessScrollHeight();

        $(""#see-more_"" + '");
#nullable restore
#line 77 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                        Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"').on(""click"", function () {
            var idListView = ""#listView_"" + ");
#nullable restore
#line 78 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral(@";
            let listview = $(idListView).data(""kendoListView"");
            var originalPageSize = listview.dataSource.options.pageSize;

            listview._skipRerenderItemsCount = listview._endlessPageSize;
            listview._endlessPageSize = listview._skipRerenderItemsCount + originalPageSize;
            listview.dataSource.options.endless = true;
            listview._endlessFetchInProgress = true;
            listview.dataSource.pageSize(listview._endlessPageSize);
        });
    });


    var headerExactMatch = ");
#nullable restore
#line 90 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                       Write(Json.Serialize(TranslationProvider.GetLabel("MetadataSearch", "exactResultText")));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    var headerSuggestions = ");
#nullable restore
#line 91 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                        Write(Json.Serialize(TranslationProvider.GetLabel("MetadataSearch", "suggestionResultText")));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    var headerAISuggestions = ");
#nullable restore
#line 92 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                          Write(Json.Serialize(TranslationProvider.GetLabel("MetadataSearch", "aiSuggestionResultText")));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n    var allTabHeader = ");
#nullable restore
#line 94 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                    Write(Json.Serialize(TranslationProvider.GetLabel("MetadataSearch", "searchAllResults")));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    var isMarketplace = \'");
#nullable restore
#line 95 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                    Write(Model.EndLessScrollingControllerEnum.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 95 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                                                          Write("DataMarketplaceSearch");

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var isFilteredMarketplace = isMarketplace && \'");
#nullable restore
#line 96 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                              Write(string.IsNullOrWhiteSpace(Model.MetadataSearchText));

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'True\';\r\n    var aiSearchEnabled = \'");
#nullable restore
#line 97 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                      Write(Model.AISearchEnabled);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'True\';\r\n    var openExternalTool = \"");
#nullable restore
#line 98 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                       Write(TranslationProvider.GetLabel("Generic.Labels", "openExternalTool"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n    function getParameters() {\r\n        var isForAll = (");
#nullable restore
#line 101 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                     Write(Json.Serialize(Model.Header));

#line default
#line hidden
#nullable disable
            WriteLiteral(" == allTabHeader) || isMarketplace;\r\n\r\n        var postedData = {\r\n            EndLessScrollingControllerEnum: ");
#nullable restore
#line 104 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                       Write((int)Model.EndLessScrollingControllerEnum);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            Header: ");
#nullable restore
#line 105 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                 Write(Json.Serialize(Model.Header));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            GroupByFilterEnumId: ");
#nullable restore
#line 106 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                            Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypeMainLabelFields: ");
#nullable restore
#line 107 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                   Write(Json.Serialize(Model.MetadataTypeMainLabelFields));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            IsSearchMoreAction: \'");
#nullable restore
#line 108 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                            Write(Model.IsSearchMoreAction);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            MetadataSearchText: ");
#nullable restore
#line 109 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                             Write(Json.Serialize(Model.MetadataSearchText ?? string.Empty));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            DomainIds: ");
#nullable restore
#line 110 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                  Write(Json.Serialize(Model.DomainIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypeIds: ");
#nullable restore
#line 111 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                       Write(Json.Serialize(Model.MetadataTypeIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagIds: ");
#nullable restore
#line 112 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
               Write(Json.Serialize(Model.TagIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            RankingIds: ");
#nullable restore
#line 113 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                   Write(Json.Serialize(Model.RankingIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TechnologyIds: ");
#nullable restore
#line 114 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                      Write(Json.Serialize(Model.TechnologyIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            IndexHeader: ");
#nullable restore
#line 115 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                    Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            IsForAll: isForAll,\r\n            MenuKey: \'");
#nullable restore
#line 117 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                  Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            ResultView: \'");
#nullable restore
#line 118 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                    Write(Model.ResultView);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
        };
        var parameter = { postedData: postedData };
        return parameter;
    }

    function onDataBound(e) {
        var idListView = ""#listView_"" + ");
#nullable restore
#line 125 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        var idSeeMoreAction = \"#see-more_\" + ");
#nullable restore
#line 126 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                           Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral(@";
        var listView = $(idListView).data(""kendoListView"");
        var totalForListView = listView.dataSource.total();
        var page = listView.dataSource.page();
        var pageSize = listView.dataSource.pageSize();
        if ((page * pageSize) < totalForListView) {
            $(idSeeMoreAction).show();
        }
        else {
            $(idSeeMoreAction).hide();
        }

        //Manage suggestion loading
        tabNumberLoad++;
        $("".cut-text"").tooltip({ html: true });
        var listview = $(idListView);
        listview.css('overflow-y', 'overlay');
        if (isMarketplace || tabNumberLoad == tabNumber) { //When all tabs are loaded, search for suggestions
            if (!isFilteredMarketplace && !aiSearchEnabled) {
                searchSuggestion();
            }
            changeExportBtnEnableStatus(true);
            if (!isFilteredMarketplace && !aiSearchEnabled) {
                changeDisplaySuggestionBtnEnableStatus(true);
            }
        }
    }


    function showMetadataPreviewGuidedSear");
            WriteLiteral("ch(id) {\r\n        showMetadataPreview(id, \'");
#nullable restore
#line 155 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                             Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n    }\r\n</script>\r\n\r\n");
#nullable restore
#line 158 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
    Write(Html.Kendo().ListView<CalreVik.BLL.Services.Common.SearchResults.FilterableMetadataResult>().Name("listView_" + Model.IndexHeader.ToString()).TagName("div").ClientTemplateId("template").Scrollable(Kendo.Mvc.UI.ListViewScrollableMode.Endless)
                .HtmlAttributes(new { style = "min-height:100px;", @class = "row d-flex justify-content-start listViewResults " })
                .DataSource(dataSource =>
                {
                    dataSource.Ajax().Read(read => read.Action("LoadContentForTabEndLessScrolling", Model.EndLessScrollingControllerEnum.ToString()).Data("getParameters"))
                    .PageSize(30).Model(m => m.Id("MetadataId"));
                })
                .Events(e => e.DataBound("onDataBound"))
              );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"col-12 d-flex justify-content-center mt-4\">\r\n    <span id=\"see-more_");
#nullable restore
#line 172 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                         Write(Model.IndexHeader);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" class=\"clickable-element text-decoration-underline\" style=\"display:none;\">");
#nullable restore
#line 172 "C:\CalreVik.Dev\Servers\CalreVik.Front.UI\src\CalreVik.Front.UI.Web.Wasm\Views\Result\_ListViewElementResultView.cshtml"
                                                                                                                                                                           Write(Html.Raw(TranslationProvider.GetLabel("MetadataSearch", "displayMoreLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n</div>");
        }
        #pragma warning restore 1998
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Result.ElementResultTabItemViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
