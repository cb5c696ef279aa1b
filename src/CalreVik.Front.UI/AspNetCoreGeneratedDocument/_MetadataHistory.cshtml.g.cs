#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_MetadataHistories__MetadataHistory), "mvc.1.0.view", "/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Net.Http;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
    using Microsoft.AspNetCore.Cors;
    using Microsoft.AspNetCore.Mvc;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.Controllers;
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Common_Views_MetadataHistories__MetadataHistory : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos>
    #nullable disable
    {
        #pragma warning disable 1998
        #nullable restore
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"
<script type=""text/javascript"">
    var today = new Date();

    $(document)
        .ready(function()
        {
            callAjaxHistories();
        });

    function addEventListenerHistories()
    {
        $("".datepicker"").kendoDatePicker({ formats: ""dd MMM yyyy"", max: today });
        var datepickerEnd = $(""#filterDateEnd"");
        var datepickerBegin = $(""#filterDateBegin"");

        datepickerBegin.on(""change"",
            function()
            {
                datepickerEnd.data('kendoDatePicker')
                    .setOptions({
                        min: $(this).data('kendoDatePicker').value()
                    });
            });
        datepickerEnd.on(""change"",
            function()
            {
                datepickerBegin.data('kendoDatePicker')
                    .setOptions({
                        max: $(this).data('kendoDatePicker').value()
                    });
            });

        $("".filter-action-reset"")
            .on(""clic");
            WriteLiteral("k\",\r\n                function()\r\n                {\r\n                    callAjaxHistories();\r\n                });\r\n\r\n\r\n        $(\".filter-action-apply\")\r\n            .on(\"click\",\r\n                function()\r\n                {\r\n                    var valueBegin = datepickerBegin.data(\'kendoDatePicker\').value();\r\n                    var valueEnd = datepickerEnd.data(\'kendoDatePicker\').value();\r\n                    var parameter = {}\r\n                    if (valueBegin) { parameter.dateBegin = kendo.toString(valueBegin, \'yyyy-MM-dd\'); }\r\n                    if (valueEnd) { parameter.dateEnd = kendo.toString(valueEnd, \'yyyy-MM-dd\'); }\r\n                    callAjaxHistories(parameter);\r\n                });\r\n    }\r\n\r\n        function callAjaxHistories(parameter)\r\n        {\r\n            var metadataId = \'");
#nullable restore
#line (37,31)-(37,53) 37 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
       Write(Model.Id.Value);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            var url = \'");
#nullable restore
#line (38,24)-(38,62) 38 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
       Write(Url.Action("History", "History", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
        var data = { id: metadataId};
        if (typeof parameter !== ""undefined"")
        {
            if (typeof parameter.dateBegin !== ""undefined"")
            {
                data.dateFilterBegin = parameter.dateBegin;
            }
            if (typeof parameter.dateEnd !== ""undefined"")
            {
                data.dateFilterEnd = parameter.dateEnd;
            }
        }


        $.ajax({
            type: ""POST"",
            url: url,
            data: data,
            dataType: ""json"",
            success: function(result)
            {
                var template = kendo.template($(""#metadataHistories"").html());
                var resultHtml = template(result);
                $(""#metadataHistory"").html(resultHtml);
                addEventListenerHistories();
            },
            error: function(result, status, error)
            {
                console.log(""error"");
            }
        });
    }

</script>

<div id=""metadataHistory""");
            WriteLiteral(@"></div>


<script id=""metadataHistories"" type=""text/x-kendo-template"">

    <div class=""row"">
        <div class=""col-md-12"">
            <div class=""row filter"">
                <div class=""col-12 filter-action"">
                    <div class=""filter-action-input"">
                        <div class=""col-xl-5 col-md-4"">
                            <div class=""filter-action-input-begin"">
                                <label>
                                    ");
#nullable restore
#line (94,37)-(94,159) 94 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                              Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterBeginLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </label>
                                <input class=""datepicker"" id=""filterDateBegin"" title=""datepicker""
                                       #if(data.DateFilterBegin !=null){#
                                            value =""#:data.DateFilterBegin#""
                                       #}#
                                />
                            </div>
                        </div>
                        <div class=""col-xl-5 col-md-4"">
                            <div class=""filter-action-input-end"">
                                <label>
                                    ");
#nullable restore
#line (107,37)-(107,157) 107 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                              Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterEndLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </label>
                                <input class=""datepicker"" id=""filterDateEnd"" title=""datepicker""
                                       #if(data.DateFilterEnd !=null){#
                                       value=""#:data.DateFilterEnd#""
                                       #}#
                                />
                            </div>
                        </div>
                        <div class=""col-xl-2 col-md-auto"">
                            <div class=""buttons-action d-flex justify-content-end"">
                                <div class=""wrapperBtnTop filter-action-apply"">
                                    <div class=""icon-btn-light icon-green kendo-button-tooltip"" data-tooltip=""");
#nullable restore
#line (119,111)-(119,194) 119 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                                                                                                                      Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                        <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-check-circle""></i></span>
                                    </div>
                                </div>
                                <div class=""wrapperBtnTop filter-action-reset"">
                                    <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
#nullable restore
#line (123,102)-(123,185) 123 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
                                                                                                                  Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                        <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-xmark""></i></span>
                                    </div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            # if(data.MetadataHistories.length == 0 ){#

                <label>
                    ");
#nullable restore
#line (136,21)-(136,137) 136 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\MetadataHistories\_MetadataHistory.cshtml"
               Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "noItems")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </label>

            # } else { #
            <div class=""main-timeline4"">
                # for (var iDate = 0; iDate < data.MetadataHistories.length; iDate++) {
                var history = data.MetadataHistories[iDate];
                #
                <div class=""timeline"">
                    <div class=""date-container"">
                        <div class=""date"">
                            <span>
                                #= kendo.toString(kendo.parseDate(history.ModifiedDate), 'yyyy-MM-dd') #
                            </span>
                        </div>
                    </div>
                    <div class=""timeline-content"">
                        <div class=""inner-content"">
                            <ul class=""list-group"">
                                # for (var iAuthor = 0; iAuthor < history.AuthorHistories.length; iAuthor++) {
                                var authorHistory = history.AuthorHistories[iAuthor];
                                #
                                <li class=""list-group-item"">
                            ");
            WriteLiteral(@"        <div class=""title"">
                                        #if(authorHistory.Author != null){#
                                        <h2 class=""title"">
                                            #:authorHistory.Author#
                                        </h2>
                                        #}#
                                    </div>
                                    # for (var iFieldsAndFieldValues = 0; iFieldsAndFieldValues < authorHistory.FieldsAndFieldValuesHistoriesModels.length; iFieldsAndFieldValues++) {
                                    var fieldandFieldValue = authorHistory.FieldsAndFieldValuesHistoriesModels[iFieldsAndFieldValues];
                                    #
                                    <div class=""row"">
                                        <div class=""col-12 col-md-6"">
                                            <span style=""word-break: break-word;"">
                           ");
            WriteLiteral(@"                     #: fieldandFieldValue.FieldLabel #
                                            </span>
                                        </div>
                                        <div class=""col-12 col-md-6"">
                                            <span style=""word-break: break-word"">
                                                #: fieldandFieldValue.FieldValue #
                                            </span>
                                        </div>
                                    </div>
                                    # } #
                                </li>
                                # } #
                            </ul>
                        </div>
                    </div>
                </div>
                # } #
            </div>
            # } #
        </div>
    </div>
</script>
");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos> Html { get; private set; }
    }
}
#pragma warning restore 1591
