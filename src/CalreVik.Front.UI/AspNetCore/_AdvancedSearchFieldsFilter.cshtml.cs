/*
 * Renders the advanced-search panel: an inline style for invalid text, a script, an empty row
 * container and a bar with add and search buttons. On document ready the script asks
 * /AdvancedSearch/GetFieldFilter for row 0, appends the returned markup and binds that row's
 * delete and input handlers. The add button raises the shared fieldFiltersCount and asks for the
 * next row the same way. The search button gathers the rows through FormatFiltersToPost, posts
 * them as JSON to /AdvancedSearch/MetadataSearchResults and writes the returned HTML into
 * #div-result. Because the row markup comes from the server, the script depends on the row ids
 * Filter_, Operator_, Field_, Value_, SearchMode_, Case_ and Delete_.
 */
#pragma checksum "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldsFilter.cshtml" "{6ed1ef2a-95bc-487c-9a9b-0cf87e117102}" "ec813066e35a3fc888a4fd5a7e7b7f930bd9b100"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Views_AdvancedSearch__AdvancedSearchFieldsFilter), "mvc.1.0.view", "/Views/AdvancedSearch/_AdvancedSearchFieldsFilter.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System;
    using System.Dynamic;
    using System.Linq;
    using System.Threading.Tasks;
    using Kendo.Mvc;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.Tools;
    using Autofac;
    using Kendo.Mvc.Extensions;
    using CalreVik.BLL.Services;
    using Newtonsoft.Json;
    using System.Web;
    using CalreVik.Contracts;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Framework.Maths;
    using CalreVik.Framework.UIComponentModel;
    using CalreVik.Framework.FullTextSearch;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#line hidden
#pragma warning disable 1591
    /// <summary>
    /// The advanced-search panel. It holds the filter rows, adds and removes them, checks their
    /// text and posts them all as one search. Every direct child of #FieldFilters is treated as a
    /// row.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ec813066e35a3fc888a4fd5a7e7b7f930bd9b100", @"/Views/AdvancedSearch/_AdvancedSearchFieldsFilter.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_AdvancedSearch__AdvancedSearchFieldsFilter : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Search.FullText.MetadataFullTextSearchResultViewModel>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// This stays null because the markup written in ExecuteAsync uses no tag helpers, so no
        /// execution context is ever created during this render.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// This is the backing store for the property below, and it holds the same manager for the
        /// lifetime of this page instance once the property has created it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager receives the page's own StartTagHelperWritingScope and
                    // EndTagHelperWritingScope, so any scope it opens writes into this page's
                    // output buffers and not into a separate writer.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        #pragma warning disable 1998
        /// <summary>
        /// The whole panel is written in one pass with no awaits, so the returned task has already
        /// completed when the method returns. The view model is not read anywhere in this output.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // fieldFiltersCount only ever grows, so a deleted row's number is never handed out
            // again. Row numbers therefore need not be contiguous: after deleting row 1 the rows
            // can be 0, 2, 3.
            BeginContext(209, 8230, true);
            // createFilter copies fieldFiltersCount into filterId before sending the request. A
            // click on the add button while a request is still pending therefore cannot change
            // which row the success callback wires up. validateText runs on input events only and
            // takes the row number from data-filterid. GetParamsForMetadataType forwards only the
            // first filter's value. In FormatFiltersToPost, a row with no field chosen has an
            // empty value: indexOf returns -1, both parseFloat calls give NaN, and JSON.stringify
            // posts them as null. filterId is compared with the string '0' because substring
            // returns text.
            WriteLiteral(@"
<style>
    .invalidSearchText {
        border: 2px solid red;
                       }
</style>

<script type=""text/javascript"">
    // The increment for filter ids
    var fieldFiltersCount = 0;
    var sorting = [];
    //function ApplyGrouping() {
    //    var ddl = $(""#Field"").data(""kendoDropDownList"");
    //    ddl.dataSource.group({ field: ""MetadataTypeLabel"" });
    //    ChangeGroupHeader();
    //}

    //function ChangeGroupHeader() {
    //    var ddl = $(""#Field"").data(""kendoDropDownList"");
    //    var ddlSelection = ddl.select();

    //    if (ddlSelection !== undefined) {
    //        var selectedData = ddl.dataItem(ddlSelection);

    //        var str = $('.k-group-header');
    //        for (var i = 0; i < str.length; i++) {
    //            if (selectedData !== undefined) {
    //                $(str[i]).text(selectedData.MetadataTypeLabel);
    //            }
    //        }
    //    }
    //}

    // Hide the dropdown list operator for the first filter
    function hideFirstOperator() {
        var firstFilterDivId = $(""#F");
            // Whichever row comes first has its operator hidden, including after the former first
            // row is deleted. The search text is valid from 2 to 125 characters inclusive: "a"
            // fails, "ab" passes, and 126 characters fail.
            WriteLiteral(@"ieldFilters"").children().get(0).id;
        var firstFilterId = firstFilterDivId.substring(firstFilterDivId.indexOf('_') + 1);
        var filter = $(""#OperatorDiv_"" + firstFilterId);
        filter.hide();
    }

    // Removing a filter from HTML
    // On click deletion button
    function removeFilter() {
        var filters = $(""#FieldFilters"").children();
        if (filters.length > 1) {
            var deleteButtonId = $(this).get(0).id;
            var filterId = deleteButtonId.substring(deleteButtonId.indexOf('_') + 1);
            $(""#Filter_"" + filterId).remove();

            hideFirstOperator();
        }
        DefineHeightResult();
    }

    function validateText()
    {
        var filterId = $('#' + this.id).attr('data-filterid');
        var value = $(this)[0].value;
        if (value.length < 2 || value.length > 125)
        {
            $(""#"" + this.id).addClass(""invalidSearchText"");
            $(""#ErrorToolTip_"" + filterId).show();

        } else
        {
            $(""#"" + this.id).removeClass(""invalidSearchText"");
            $(""#ErrorToolTip_"" + filterId).hide();
        }
" +
                "    }\r\n\r\n    function createFilter() {\r\n        var filterId = fieldFiltersCount;\r\n        $.ajax({\r\n            url: \'/AdvancedSearch/GetFieldFilter\',\r\n            dataType: \'html\',\r\n            type: \"POST\",\r\n            data: { filterId: filterId },\r\n            //contentType: \'application/json; charset=utf-8\',\r\n            beforeSend: function () {\r\n                showSpinner();\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            },\r\n            success: function (data) {\r\n                $(\'#FieldFilters\').append(data);\r\n\r\n                if (filterId === 0) {\r\n                    hideFirstOperator();\r\n                }\r\n\r\n                // Add event on the delete button\r\n                $(\"#Delete_\" + filterId).on(\"click\",\r\n                    removeFilter);\r\n\r\n                $(\"#Value_\" + filterId).on(\"input\",\r\n                    validateText);\r\n\r\n                DefineHeightResult();\r\n            },\r\n            error: function () {\r\n");
            // On error the failure is only logged. No row is appended and no handler is bound.
            // GetParamsForField goes through every active filter, so the cascade value and the
            // typed text can arrive in either order. Each one falls back to an empty string when
            // it is missing.
            WriteLiteral(@"                console.log(""error"");
            }
        });
    }

    function GetParamsForField(val) {
        var metadataTypeId = """";
        var textFilter = """";

        if (typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"") {
            for (var i = 0; i < val.filter.filters.length; i++) {
                var filter = val.filter.filters[i];
                if (filter.field === ""MetadataTypeId"") {
                    metadataTypeId = filter.value;
                }
                if (filter.field === ""FieldLabel"") {
                    textFilter = filter.value;
                }
            }
        }

        return {
            ""text"": textFilter,
            ""metadataTypeId"": metadataTypeId
        };
    }

    function GetParamsForMetadataType(val) {
        var filter = """";
        if (typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"") {
            filter = val.filter.filters[0].value;
        }

        return {
            ""text"":");
            // Rows are posted in page order. Row 0 always posts "And", since its operator is never
            // offered. Ids are read after the first '_', so "Filter_12" gives row 12. A field
            // value of "4-9" posts MetadataTypeId 4 and FieldId 9.
            WriteLiteral(@" filter
        };
    }

    function OnDataBound(e) {
        if (this.dataSource.sort().every(function (s) {
            var dropdownId = e.sender.element.get(0).id;
            var alreadySort = sorting.indexOf(dropdownId);
            sorting.push(dropdownId);
            return alreadySort < 0;
        })) {
            this.dataSource.sort({ field: ""DisplayOrder"", dir: ""asc"" });
            this.refresh();
        }
    }

    function FormatFiltersToPost() {
        var filtersToPost = new Array();

        var filters = $(""#FieldFilters"").children();
        for (var i = 0; i < filters.length; i++) {
            var filter = filters[i];

            var filterId = filter.id.substring(filter.id.indexOf('_') + 1);

            var operator;
            if (filterId === '0') {
                operator = ""And"";
            } else {
                operator = $(""#Operator_"" + filterId).data(""kendoDropDownList"").value();
            }

            var fieldDropDown = $(""#Field_"" + filterId).data(""kendoDro");
            // Row 0 is requested on load. The counter is raised before each later request, so
            // added rows get 1, 2, 3 and so on.
            WriteLiteral(@"pDownList"");

            var selectedValue = fieldDropDown.value();
            var fieldId = parseFloat(selectedValue.substring(selectedValue.indexOf('-') + 1));
            var metadataTypeId = parseFloat(selectedValue.substring(0, selectedValue.indexOf('-')));
            var value = $(""#Value_"" + filterId).get(0).value;
            var searchMode = $(""#SearchMode_"" + filterId).data(""kendoDropDownList"").value();
            var caseSensitive = $(""#Case_"" + filterId).prop(""checked"");

            var jsonFilter = {
                ""Operator"": operator,
                ""FieldId"": fieldId,
                ""MetadataTypeId"": metadataTypeId,
                ""Value"": value,
                ""SearchMode"": searchMode,
                ""CaseSensitive"": caseSensitive
            }
            filtersToPost.push(jsonFilter);
        }

        return filtersToPost;
    }

    $(document).ready(function () {
        createFilter();

        $(""#addFilter"").on(""click"",
            function () {
                fieldFiltersCount++;
                createFilter();
            });

        $(""#applyFil");
            // The button stays disabled until the request completes, whether it succeeds or fails,
            // so a second click cannot post the same search twice. The body is JSON shaped as {
            // Filters: [...] }. On success the returned HTML replaces whatever is in #div-result.
            WriteLiteral(@"ters"").on(""click"",
            function () {
                $(""#applyFilters"").prop(""disabled"", true);
                activeAdvancedFilters = FormatFiltersToPost();

                var parameter = { Filters: activeAdvancedFilters }
                var postedData = JSON.stringify(parameter);

                $.ajax({
                    url: '/AdvancedSearch/MetadataSearchResults',
                    dataType: 'html',
                    data: postedData,
                    type: ""POST"",
                    contentType: 'application/json; charset=utf-8',
                    beforeSend: function () {
                        $('#div-result').show();
                        var img = '<span class=""img-container""><img src=""../../../../media/Spinner/calrevikSpinner.gif"" /></span>';
                        $('#div-result').html(img);
                    },
                    complete: function () {
                        $(""#applyFilters"").prop(""disabled"", false);
                        hideSpinner();
                    },
                    success: function (data) {
                        $('#div-result').html(data);
                    }

");
            // Rows are appended here. Nothing else may be placed inside, because every child is
            // read as a filter row.
            WriteLiteral(@"                });
            });
    });

</script>

<div id=""FieldFilters"">
</div>

<div class=""ml-5 mt-2"" style=""display: table"">
    <button class=""bt-white"" type=""button"" id=""addFilter"" style=""border-radius: 35px; width: 35px; height: 35px;"">
        <i class=""fas fa-plus-circle""></i>
    </button>
    <div class=""button-apply text-center"" style=""display: table-cell; width: 100%;"">
        <button class=""bt"" ");
            // This closes the button tag that the previous literal began. The document-ready
            // handler finds the button through the applyFilters id, so that id and the one in the
            // script must change together.
            WriteLiteral("id=\"applyFilters\">\r\n            <span>");
            // This ends the span for the button's opening markup so that the translated label can
            // be recorded as a separate span.
            EndContext();
            // The span covers 121 characters of the view, starting at offset 8440. The false flag
            // marks it as an expression rather than literal markup, which lets diagnostics map the
            // written label back to its place in the view.
            BeginContext(8440, 121, false);
#line 428 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldsFilter.cshtml"
                            // Html.Raw writes the label without encoding, so any markup in the
                            // translation is rendered as HTML.
                            Write(Html.Raw(TranslationProvider.GetLabel("MetadataAdvancedSearch", "searchButtonLabel")));

#line default
#line hidden
            // This closes the span of the label expression before the remaining static markup is
            // written.
            EndContext();
            // 8561 equals 8440 plus 121, so this literal span starts exactly where the label
            // expression ends. Consecutive spans keep their offsets in view order.
            BeginContext(8561, 46, true);
            // This closes the label span, the button, the button-apply cell and the table-style
            // bar, so the panel ends with no element left open.
            WriteLiteral("</span>\r\n        </button>\r\n    </div>\r\n</div>");
            // This page writes no #div-result element. The search handler's spinner and results
            // appear only if the surrounding page supplies one.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies the search button label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Injected when the page is activated, as are the other properties marked with
        /// RazorInject. Nothing in this page's output reads it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// The script's request URLs are written as literal root-relative paths, such as
        /// '/AdvancedSearch/GetFieldFilter', and are not built through this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// Available for rendering view components, but this panel renders none and writes all of
        /// its markup directly.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// The script serialises the filters with the browser's JSON.stringify and does not use
        /// this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on the page's view model. In this page it is used only for Raw around the search
        /// button label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Search.FullText.MetadataFullTextSearchResultViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
