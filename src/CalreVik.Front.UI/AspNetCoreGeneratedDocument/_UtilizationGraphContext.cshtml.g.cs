#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Utilization__UtilizationGraphContext), "mvc.1.0.view", "/Areas/Administration/Views/Utilization/_UtilizationGraphContext.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Html;
using Kendo.Mvc.UI;
using CalreVik.Front.UI.Areas.Administration.Models.Utilization;
using CalreVik.Front.BLL.Enums;

#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Utilization/_UtilizationGraphContext.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Utilization__UtilizationGraphContext : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Utilization.UtilizationGraphViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            
 
    string chartId = "";
    string tooltipIntern = "";
    string tooltipApi = "";
    string tooltipExtension = "";

switch(Model.Context)
    {
        case UsageStatisticContextEnum.Users:
            chartId = "userChart";
            tooltipIntern = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphUser")).ToString();
            tooltipApi = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphUserApi")).ToString();
            tooltipExtension = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphUserExtension")).ToString();
        break;
        case UsageStatisticContextEnum.Duration:
            chartId = "durationChart";
            tooltipIntern = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphDuration")).ToString();
            tooltipApi = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphDurationApi")).ToString();
            tooltipExtension = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphDurationExtension")).ToString();
        break;
        default:
            chartId = "sessionChart";
            tooltipIntern = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphSession")).ToString();
            tooltipApi = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphSessionApi")).ToString();
            tooltipExtension = Html.Raw(TranslationProvider.GetLabel("UI.Administration.UsageStatistics", "tooltipGraphSessionExtension")).ToString();
        break;
    }

#nullable disable
            WriteLiteral("\r\n<script>\r\n\r\n    $(document).ready(\r\n        function () {\r\n            const ctx = document.getElementById(\'");
#nullable restore
                                             Write(chartId);

#nullable disable
            WriteLiteral("\');\r\n\r\n            const labels = ");
#nullable restore
                      Write(Html.Raw(Json.Serialize(Model.AxeX.Select(x => x.ToString("dd/MM")))));

#nullable disable
            WriteLiteral(";\r\n            const dataNbAppItems = [];\r\n            const dataNbApiItems = [];\r\n            const dataNbExtensionItems = [];\r\n\r\n            var dataAppItems = ");
#nullable restore
                          Write(Html.Raw(Json.Serialize(Model.NumbersForDate)));

#nullable disable
            WriteLiteral(";\r\n            var dataApiItems = ");
#nullable restore
                         Write(Html.Raw(Json.Serialize(Model.ApiNumbersForDate)));

#nullable disable
            WriteLiteral(";\r\n            var dataExtensionItems = ");
#nullable restore
                               Write(Html.Raw(Json.Serialize(Model.ExtensionNumbersForDate)));

#nullable disable
            WriteLiteral(@";

            var array = [];

            for (var c in dataAppItems) {
                dataNbAppItems.push(dataAppItems[c]);
            }

            for (var i in dataApiItems) {
                dataNbApiItems.push(dataApiItems[i]);
            }

            for (var e in dataExtensionItems) {
                dataNbExtensionItems.push(dataExtensionItems[e]);
            }


            const data = {
                labels: labels,
                datasets: [
                    {
                        label: """);
#nullable restore
                          Write(Html.Raw(tooltipIntern));

#nullable disable
            WriteLiteral(@""",
                        data: dataNbAppItems,
                        pointRadius: 0,
                        pointHoverRadius: 0,
                        borderColor: '#66b4f0',
                        cubicInterpolationMode: 'monotone',
                        fill: true,
                        backgroundColor: '#66b4f020',
                        tension: 0.4
                    },
                    {
                        label: """);
#nullable restore
                          Write(Html.Raw(tooltipApi));

#nullable disable
            WriteLiteral(@""",
                        data: dataNbApiItems,
                        borderColor: '#8cc63d',
                        cubicInterpolationMode: 'monotone',
                        fill: true,
                        backgroundColor: '#8cc63d60',
                        pointRadius: 0,
                        pointHoverRadius: 0,
                        tension: 0.4
                    },
                    {
                        label: """);
#nullable restore
                          Write(Html.Raw(tooltipExtension));

#nullable disable
            WriteLiteral(@""",
                        data: dataNbExtensionItems,
                        borderColor: '#ffa500',
                        cubicInterpolationMode: 'monotone',
                        fill: true,
                        backgroundColor: '#ffa50060',
                        pointRadius: 0,
                        pointHoverRadius: 0,
                        tension: 0.4
                    }
                ]
            };

            const config = {
                type: 'line',
                data: data,
                options: {
                    responsive: true,
                    maintainAspectRatio: true,
                    //devicePixelRatio: 1,
                    plugins: {
                        legend: { display: false },
                    },
                    interaction: {
                        intersect: false,
                        mode: 'index'
                    },
                    scales: {
                        x: {
                            display: true,
                        },
                        y: {
                            display: true,
                            suggestedMin: 0,
                            suggestedMax: ");
#nullable restore
                                     Write(Model.YMax);

#nullable disable
            WriteLiteral(@"
                    }
                    }
                },
            };
            var chart = new Chart(ctx, config);

            var showApiValues = $('#cbToggleApiValueVisibility').is("":checked"");
            toogleApiValuesVisibilityForChart(chart, showApiValues);


            var showExtensionValues = $('#cbToggleExtensionValueVisibility').is("":checked"");
            toogleExtensionValuesVisibilityForChart(chart, showExtensionValues);

        });

</script>


<div id=""statisticsGraph"" class=""w-100 h-100"">
    <div class=""d-flex justify-content-center"" style=""position:relative; width: 100%;  height: 100% "">
        <canvas");
            BeginWriteAttribute("id", " id=\"", 6518, "\"", 6533, 1);
#nullable restore
WriteAttributeValue("", 6523, chartId, 6523, 10, false);

#nullable disable
            EndWriteAttribute();
            WriteLiteral(" width=\"211\" height=\"100\" style=\"min-height: 80px; max-height:100%;\"></canvas>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Utilization.UtilizationGraphViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
