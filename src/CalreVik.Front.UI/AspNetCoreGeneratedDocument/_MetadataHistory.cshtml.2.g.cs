#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.ApplicationBuilderExtensions;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_MetadataHistories__MetadataHistory : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var today = new Date();\r\n\r\n    $(document)\r\n        .ready(function()\r\n        {\r\n            callAjaxHistories();\r\n        });\r\n\r\n    function addEventListenerHistories()\r\n    {\r\n        $(\".datepicker\").kendoDatePicker({ formats: \"dd MMM yyyy\", max: today });\r\n        var datepickerEnd = $(\"#filterDateEnd\");\r\n        var datepickerBegin = $(\"#filterDateBegin\");\r\n\r\n        datepickerBegin.on(\"change\",\r\n            function()\r\n            {\r\n                datepickerEnd.data(\'kendoDatePicker\')\r\n                    .setOptions({\r\n                        min: $(this).data(\'kendoDatePicker\').value()\r\n                    });\r\n            });\r\n        datepickerEnd.on(\"change\",\r\n            function()\r\n            {\r\n                datepickerBegin.data(\'kendoDatePicker\')\r\n                    .setOptions({\r\n                        max: $(this).data(\'kendoDatePicker\').value()\r\n                    });\r\n            });\r\n\r\n        $(\".filter-action-reset\")\r\n            .on(\"click\",\r\n        " +
                "        function()\r\n                {\r\n                    callAjaxHistories();\r\n                });\r\n\r\n\r\n        $(\".filter-action-apply\")\r\n            .on(\"click\",\r\n                function()\r\n                {\r\n                    var valueBegin = new Date(datepickerBegin.data(\'kendoDatePicker\').value());\r\n                    var valueEnd = new Date(datepickerEnd.data(\'kendoDatePicker\').value());\r\n                    var parameter = {}\r\n                    parameter.dateBegin = datepickerBegin.data(\'kendoDatePicker\').value() ? valueBegin.toLocaleDateString() : undefined;\r\n                    parameter.dateEnd = datepickerEnd.data(\'kendoDatePicker\').value() ? valueEnd.toLocaleDateString() : undefined;\r\n                    callAjaxHistories(parameter);\r\n                });\r\n    }\r\n\r\n        function callAjaxHistories(parameter)\r\n        {\r\n            var metadataId = \'");
#nullable restore
#line 28 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                        Write(Model.Id.Value);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            var url = \'");
#nullable restore
#line 29 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                  Write(Url.Action("History", "History", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var data = { id: metadataId};\r\n        if (typeof parameter !== \"undefined\")\r\n        {\r\n            if (typeof parameter.dateBegin !== \"undefined\")\r\n            {\r\n                data.dateFilterBegin = parameter.dateBegin;\r\n            }\r\n            if (typeof parameter.dateEnd !== \"undefined\")\r\n            {\r\n                data.dateFilterEnd = parameter.dateEnd;\r\n            }\r\n        }\r\n\r\n\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: url,\r\n            data: data,\r\n            dataType: \"json\",\r\n            success: function(result)\r\n            {\r\n                var template = kendo.template($(\"#metadataHistories\").html());\r\n                var resultHtml = template(result);\r\n                $(\"#metadataHistory\").html(resultHtml);\r\n                addEventListenerHistories();\r\n            },\r\n            error: function(result, status, error)\r\n            {\r\n                console.log(\"error\");\r\n            }\r\n        });\r\n    }\r\n\r\n</script>\r\n\r\n<div id=\"metadataHis" +
                "tory\"></div>\r\n\r\n\r\n<script id=\"metadataHistories\" type=\"text/x-kendo-template\">\r\n\r\n    <div class=\"row\">\r\n        <div class=\"col-md-12\">\r\n            <div class=\"row filter\">\r\n                <div class=\"col-12 filter-action\">\r\n                    <div class=\"filter-action-input\">\r\n                        <div class=\"col-xl-5 col-md-4\">\r\n                            <div class=\"filter-action-input-begin\">\r\n                                <label>\r\n                                    ");
#nullable restore
#line 103 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                               Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterBeginLabel", null)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </label>\r\n                                <input class=\"datepicker\" id=\"filterDateBegin\" title=\"datepicker\"\r\n                                       #if(data.DateFilterBegin !=null){#\r\n                                            value =\"#:data.DateFilterBegin#\"\r\n                                       #}#\r\n                                />\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"col-xl-5 col-md-4\">\r\n                            <div class=\"filter-action-input-end\">\r\n                                <label>\r\n                                    ");
#nullable restore
#line 113 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                               Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterEndLabel", null)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </label>\r\n                                <input class=\"datepicker\" id=\"filterDateEnd\" title=\"datepicker\"\r\n                                       #if(data.DateFilterEnd !=null){#\r\n                                       value=\"#:data.DateFilterEnd#\"\r\n                                       #}#\r\n                                />\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"col-xl-2 col-md-auto\">\r\n                            <div class=\"buttons-action d-flex justify-content-end\">\r\n                                <div class=\"wrapperBtnTop filter-action-apply\">\r\n                                    <div class=\"iconBtn-green\">\r\n                                        <div class=\"tooltipText\">");
#nullable restore
#line 125 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                                                            Write(Html.Translation("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-check-circle\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n                                <div class=\"wrapperBtnTop filter-action-reset\">\r\n                                    <div class=\"iconBtn-red\">\r\n                                        <div class=\"tooltipText\">");
#nullable restore
#line 130 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                                                            Write(Html.Translation("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-window-close\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            # if(data.MetadataHistories.length == 0 ){#\r\n\r\n                <label>\r\n                    ");
#nullable restore
#line 141 "Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
               Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "noItems", null)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n\r\n            # } else { #\r\n            <div class=\"main-timeline4\">\r\n                # for (var iDate = 0; iDate < data.MetadataHistories.length; iDate++) {\r\n                var history = data.MetadataHistories[iDate];\r\n                #\r\n                <div class=\"timeline\">\r\n                    <div class=\"date-container\">\r\n                        <div class=\"date\">\r\n                            <span>\r\n                                #= kendo.toString(kendo.parseDate(history.ModifiedDate), \'yyyy-MM-dd\') #\r\n                            </span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"timeline-content\">\r\n                        <div class=\"inner-content\">\r\n                            <ul class=\"list-group\">\r\n                                # for (var iAuthor = 0; iAuthor < history.AuthorHistories.length; iAuthor++) {\r\n                                var authorHistory = history.AuthorHistories[iAuthor];\r\n                                #\r\n        " +
                "                        <li class=\"list-group-item\">\r\n                                    <div class=\"title\">\r\n                                        #if(authorHistory.Author != null){#\r\n                                        <h3 class=\"title\">\r\n                                            #:authorHistory.Author#\r\n                                        </h3>\r\n                                        #}#\r\n                                    </div>\r\n                                    # for (var iFieldsAndFieldValues = 0; iFieldsAndFieldValues < authorHistory.FieldsAndFieldValuesHistoriesModels.length; iFieldsAndFieldValues++) {\r\n                                    var fieldandFieldValue = authorHistory.FieldsAndFieldValuesHistoriesModels[iFieldsAndFieldValues];\r\n                                    #\r\n                                    <div class=\"r" +
                "ow\">\r\n                                        <div class=\"col-12 col-md-6\">\r\n                                            <span style=\"word-break: break-word;\">\r\n                                                #: fieldandFieldValue.FieldLabel #\r\n                                            </span>\r\n                                        </div>\r\n                                        <div class=\"col-12 col-md-6\">\r\n                                            <span style=\"word-break: break-word\">\r\n                                                #: fieldandFieldValue.FieldValue #\r\n                                            </span>\r\n                                        </div>\r\n                                    </div>\r\n                                    # } #\r\n                                </li>\r\n            " +
                "                    # } #\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                # } #\r\n            </div>\r\n            # } #\r\n        </div>\r\n    </div>\r\n</script>\r\n");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
