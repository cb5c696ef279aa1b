#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_ImpactAnalysis_Views_AnalysisReport_AnalysisReport), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml")]
namespace AspNetCore
{
    #line 1 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using System;

    #line default
    #line hidden

    #line 1 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 2 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"

    #line default
    #line hidden
    #line 3 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 4 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 5 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    #line 6 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"

    #line default
    #line hidden
    #line 7 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    #line 8 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;

    #line default
    #line hidden
    #line 9 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using CalreVik.Front.BLL.MVC;

    #line default
    #line hidden
    #line 10 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #line 11 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #line 1 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #line 2 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #line 3 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"

    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"47f68a7cb80a9caf3fd46e1fcf4a3b3a4016e4e2", @"/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    public class Areas_ImpactAnalysis_Views_AnalysisReport_AnalysisReport : Microsoft.AspNetCore.Mvc.Razor.RazorPage<AnalysisReportViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(200, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 12 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
  
    if (!string.IsNullOrEmpty(Model.Breadcrumb))
    {
        ViewBag.ActiveMenuBreadcrumb = Model.Breadcrumb;
    }
    else
    {
        ViewBag.ActiveMenuPath = Model.MenuKey;
    }

    ViewBag.Title = Html.PageTitle("AdvancedModuleMetadataInstanceActionEdit", Model.MainLabel);
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            BeginContext(568, 1259, true);
            WriteLiteral(@"
<div id=""searchResultsContainer"" class=""row d-flex justify-content-center"">
    <div id=""containerContent"" class=""col-11 px-0"">
        <div id=""content-pane"" class=""p-0 col-12"">

            <div id=""div-result"" class=""p-0"">
            </div>

        </div>
    </div>
</div>

<script type=""text/javascript"">
    filterMenu.addMetadataTypeCheckedFilterElementfilterCollapsed = true;
    var selectedGroupByFilterEnumId;
    var metadataTypesFilter;
    $(document)
        .ready(function()
        {
            $('#rightContainer').show();
            $('#filter-pane').css({
                'position': 'absolute',
                'top': 0
            });

            filterMenu.expandFilterMenu();

            $('#metadataPreviewCol, #subscription, #task-col, #metadataPreviewSpinner').hide();

            getAnalysisReport(false);

            $(window)
                .resize(function () {
                    DefineHeightContentResultView();
                });

          ");
            WriteLiteral("  DefineHeightContentResultView();\r\n            \r\n        });\r\n\r\n\r\n    function getAnalysisReport(forceRefresh)\r\n    {\r\n        // GEt the analysis report result in a partial view\r\n        $.ajax(\r\n            {\r\n                url: \"");
            EndContext();
            BeginContext(1828, 83, false);
#line 68 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
                 Write(Url.Action("GetAnalysisReportResult", "AnalysisReport", new { area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(1911, 53, true);
            WriteLiteral("\",\r\n                data: {\r\n                    id: ");
            EndContext();
            BeginContext(1965, 8, false);
#line 70 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
                   Write(Model.Id);

#line default
#line hidden
            EndContext();
            BeginContext(1973, 34, true);
            WriteLiteral(",\r\n                    menuKey : \'");
            EndContext();
            BeginContext(2008, 13, false);
#line 71 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
                          Write(Model.MenuKey);

#line default
#line hidden
            EndContext();
            BeginContext(2021, 88, true);
            WriteLiteral("\',\r\n                    forceRefresh: forceRefresh,\r\n                    redirectUrl : \'");
            EndContext();
            BeginContext(2110, 17, false);
#line 73 "/Users/developer/Desktop/CalreVik/CalreVik.Front.UI/Areas/ImpactAnalysis/Views/AnalysisReport/AnalysisReport.cshtml"
                             Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Model.RedirectUrl ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(2127, 416, true);
            WriteLiteral(@"'
                },
                beforeSend: function() {
                    $('#containerContent').show();
                    showSpinner();
                },
                complete: function () {
                    hideSpinner();
                },
                success: function (data) {
                    $('#div-result').html(data);
                }
            });
    }
</script>");
            EndContext();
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
        public IHtmlHelper<AnalysisReportViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
