#pragma checksum "/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "6bb8dc5ac8aa52a4e33de5cbfa58fbb849d7bd1d"
namespace AspNetCore {
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bb8dc5ac8aa52a4e33de5cbfa58fbb849d7bd1d", @"/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_MetadataHistories__MetadataHistory : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(349, 1798, true);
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
            WriteLiteral(@"k"",
                function()
                {
                    callAjaxHistories();
                });


        $("".filter-action-apply"")
            .on(""click"",
                function()
                {
                    var valueBegin = datepickerBegin.data('kendoDatePicker').value();
                    var valueEnd = datepickerEnd.data('kendoDatePicker').value();
                    var parameter = {}
                    if (valueBegin) { parameter.dateBegin = kendo.toString(valueBegin, 'yyyy-MM-dd'); }
                    if (valueEnd) { parameter.dateEnd = kendo.toString(valueEnd, 'yyyy-MM-dd'); }
                    callAjaxHistories(parameter);
                });
    }

        function callAjaxHistories(parameter)
        {
            var metadataId = '");
            EndContext();
            BeginContext(2148, 14, false);
            Write(Model.Id.Value);
            EndContext();
            BeginContext(2162, 27, true);
            WriteLiteral("\';\r\n            var url = \'");
            EndContext();
            BeginContext(2190, 57, false);
            Write(Url.Action("History", "History", new { area = "Common" }));
            EndContext();
            BeginContext(2247, 1505, true);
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
            WriteLiteral("></div>\r\n\r\n\r\n<script id=\"metadataHistories\" type=\"text/x-kendo-template\">\r\n\r\n    <div class=\"row\">\r\n        <div class=\"col-md-12\">\r\n            <div class=\"row filter\">\r\n                <div class=\"col-12 filter-action\">\r\n                    <div class=\"filter-action-input\">\r\n                        <div class=\"col-xl-5 col-md-4\">\r\n                            <div class=\"filter-action-input-begin\">\r\n                                <label>\r\n                                    ");
            EndContext();
            BeginContext(3753, 130, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterBeginLabel")));
            EndContext();
            BeginContext(3883, 645, true);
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
            EndContext();
            BeginContext(4529, 128, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "dateFilterEndLabel")));
            EndContext();
            BeginContext(4657, 788, true);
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
                                    <div class=""iconBtn-green"">
                                        <div class=""tooltipText"">");
            EndContext();
            BeginContext(5446, 83, false);
            Write(CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "validButton"));
            EndContext();
            BeginContext(5529, 391, true);
            WriteLiteral(@"</div>
                                        <span><i class=""fas fa-check-circle""></i></span>
                                    </div>
                                </div>
                                <div class=""wrapperBtnTop filter-action-reset"">
                                    <div class=""iconBtn-red"">
                                        <div class=""tooltipText"">");
            EndContext();
            BeginContext(5921, 84, false);
            Write(CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "cancelButton"));
            EndContext();
            BeginContext(6005, 426, true);
            WriteLiteral(@"</div>
                                        <span><i class=""fas fa-window-close""></i></span>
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
            EndContext();
            BeginContext(6432, 117, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Historical.MetadataInstance", "noItems")));
            EndContext();
            BeginContext(6549, 2972, true);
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
                          ");
            WriteLiteral(@"      #
                                <li class=""list-group-item"">
                                    <div class=""title"">
                                        #if(authorHistory.Author != null){#
                                        <h3 class=""title"">
                                            #:authorHistory.Author#
                                        </h3>
                                        #}#
                                    </div>
                                    # for (var iFieldsAndFieldValues = 0; iFieldsAndFieldValues < authorHistory.FieldsAndFieldValuesHistoriesModels.length; iFieldsAndFieldValues++) {
                                    var fieldandFieldValue = authorHistory.FieldsAndFieldValuesHistoriesModels[iFieldsAndFieldValues];
                                    #
                                    <div class=""row"">
                                        <div class=""col-12 col-md-6"">
                                            <span style=""word-break: ");
            WriteLiteral(@"break-word;"">
                                                #: fieldandFieldValue.FieldLabel #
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
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.IMetadataInstanceBaseInfos> Html { get; private set; }
    }
}
#pragma warning restore 1591
