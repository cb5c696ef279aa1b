/*
 * Renders one filter row of an advanced search form as HTML; the long model is the row's number.
 * Most element ids and control names take that number as a suffix (Filter_3, Operator_3, Field_3
 * and so on), so several rows can sit on one page and script can find each row's controls. The row
 * holds an Or/And operator dropdown, a metadata type dropdown loaded from the server, a field
 * dropdown that cascades from it, a search mode dropdown, a case-sensitive checkbox, a text input
 * with an error tooltip and a delete link. All visible labels come from the injected
 * TranslationProvider. ExecuteAsync writes literal markup and computed values strictly in document
 * order, each chunk bracketed by BeginContext/EndContext.
 */
#pragma checksum "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml" "{6ed1ef2a-95bc-487c-9a9b-0cf87e117102}" "6dab7484e00c08a9ecbac68a7550bf60c2dc3ec6"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Views_AdvancedSearch__AdvancedSearchFieldFilter), "mvc.1.0.view", "/Views/AdvancedSearch/_AdvancedSearchFieldFilter.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Threading.Tasks;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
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
    /// Records SHA1 hashes of the view and of _ViewImports, so the runtime can tell whether the
    /// sources behind this class have changed since it was built.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6dab7484e00c08a9ecbac68a7550bf60c2dc3ec6", @"/Views/AdvancedSearch/_AdvancedSearchFieldFilter.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_AdvancedSearch__AdvancedSearchFieldFilter : Microsoft.AspNetCore.Mvc.Razor.RazorPage<long>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Creates the scope manager lazily on first access and binds it to the page's own
        /// start/end writing-scope methods; later reads reuse the same instance.
        /// </summary>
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
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, which is why warning 1998 is suppressed around the method; it
        /// runs synchronously and writes the row from top to bottom.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The arguments are the chunk's start position and length in the view source plus
            // whether it is literal text; here 54 characters starting at 262.
            BeginContext(262, 54, true);
            WriteLiteral("\r\n<div class=\"mt-2 row d-flex justify-content-between\"");
            EndContext();
            // Opens an id attribute made of two value parts, the literal "Filter_" and the model,
            // so a Model of 3 yields id="Filter_3".
            BeginWriteAttribute("id", " id=\"", 316, "\"", 336, 2);
            WriteAttributeValue("", 321, "Filter_", 321, 7, true);
#line 4 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
// Passed as non-literal, so the value is HTML-encoded; a long only ever produces digits and
// possibly a minus sign.
WriteAttributeValue("", 328, Model, 328, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(337, 71, true);
            WriteLiteral(">\r\n    <div class=\"col-1 d-flex align-items-center pl-0\">\r\n        <div");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 408, "\"", 433, 2);
            WriteAttributeValue("", 413, "OperatorDiv_", 413, 12, true);
#line 6 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
WriteAttributeValue("", 425, Model, 425, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(434, 15, true);
            WriteLiteral(">\r\n            ");
            EndContext();
            BeginContext(451, 871, false);
#line 7 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
            // Operator_{Model} binds to a fixed two-item list using Label as text and Value as
            // value; with no OptionLabel or Value set, the widget starts on the first item, Or.
            Write(Html.Kendo().DropDownList()
                .Name(string.Format("Operator_{0}", Model))
                .DataTextField("Label")
                .DataValueField("Value")
                .HtmlAttributes(new { style = "width:auto;" })
                .BindTo(new List<LogicalOperatorSelectListItem>() {
                    new LogicalOperatorSelectListItem() {
                                // Labels are looked up by resource group and key, so renaming a
                                // key in the translation resources changes or breaks the text
                                // shown here.
                                Label = TranslationProvider.GetLabel("MetadataAdvancedSearch", "orOperator"),
                                Value = LogicOperatorEnum.Or
                    },
                    new LogicalOperatorSelectListItem() {
                                Label = TranslationProvider.GetLabel("MetadataAdvancedSearch", "andOperator"),
                                Value = LogicOperatorEnum.And
                    }
                })
            );

#line default
#line hidden
            EndContext();
            BeginContext(1323, 341, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"col-xl-10 col-lg-9 col-md-9 text-center pr-0 advancedSearchFilter\" style=\" border: solid 1px black; border-radius: 5px; \">\r\n            <div class=\"col-12 \">\r\n                <div class=\"row\">\r\n                    <div id=\"advancedSearchTypeFilter\" class=\"mr-2 py-1\">\r\n                        ");
            EndContext();
            BeginContext(1666, 1217, false);
#line 22 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                   // The metadata type list is loaded remotely; ServerFiltering(true) sends the
                   // typed Contains filter to the server rather than filtering already loaded
                   // items in the browser.
                   Write(Html.Kendo().DropDownList()
                        .Name(string.Format("MetadataType_{0}", Model))
                        .DataTextField("MetadataTypeLabel")
                        .DataValueField("MetadataTypeId")
                        .OptionLabel(TranslationProvider.GetLabel("MetadataAdvancedSearch", "selectMetadataTypeLabel"))
                        .Height(300)
                        .HtmlAttributes(new { style = "width:100%" })
                        .Filter(FilterType.Contains)
                        .Messages(m =>
                        {
                            // Text the dropdown shows when the read returns no items.
                            m.NoData(TranslationProvider.GetLabel("MetadataAdvancedSearch", "noRightsOnMetadataTypes"));
                        })
                        .DataSource(source =>
                        {
                            source.Custom()
                            .Transport(transport =>
                            {
                                transport.Read(read =>
                                {
                                    // Reads from GetMetadataTypeListForRead on MetadataTypeList in
                                    // the Common area; the client-side function
                                    // GetParamsForMetadataType supplies extra request data, so it
                                    // must exist on the host page.
                                    read.Action("GetMetadataTypeListForRead", "MetadataTypeList", new { area = "Common" })
                                            .Data("GetParamsForMetadataType");
                                });
                            })
                            .ServerFiltering(true)
                            .Group(g =>
                            {
                                // Groups items under MetadataCategoryLabel, so each item the
                                // server returns needs that property for grouping to work.
                                g.Add("MetadataCategoryLabel", typeof(string));
                            });
                        })
                );

#line default
#line hidden
            EndContext();
            BeginContext(2884, 130, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"mr-2 py-1\" id=\"advancedSearchFieldFilter\">\r\n                        ");
            EndContext();
            BeginContext(3016, 1101, false);
#line 51 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                   // Field_{Model} stays tied to this row's type dropdown through CascadeFrom
                   // below; it is disabled until a type is picked and re-reads its data when the
                   // type changes.
                   Write(Html.Kendo().DropDownList()
                        .Name(string.Format("Field_{0}", Model))
                        .DataTextField("FieldLabel")
                        .DataValueField("FieldId")
                        .OptionLabel(TranslationProvider.GetLabel("MetadataAdvancedSearch", "selectFieldLabel"))
                        .Height(300)
                        .HtmlAttributes(new { style = "width:100%" })
                        .Filter(FilterType.Contains)
                        .Messages(m =>
                        {
                            m.NoData(TranslationProvider.GetLabel("MetadataAdvancedSearch", "noRightsOnFields"));
                        })
                        .CascadeFrom(string.Format("MetadataType_{0}", Model))
                        .DataSource(source =>
                        {
                            source.Custom()
                            .Transport(transport =>
                            {
                                transport.Read(read =>
                                {
                                    // No area route value is given, so the GetFields action on
                                    // AdvancedSearch is resolved in the current area;
                                    // GetParamsForField supplies the extra request data.
                                    read.Action("GetFields", "AdvancedSearch")
                                            .Data("GetParamsForField");
                                });
                            })
                            .ServerFiltering(true);
                        })
                );

#line default
#line hidden
            EndContext();
            BeginContext(4118, 128, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"mr-2 py-1\" id=\"advancedSearchModFilter\">\r\n                        ");
            EndContext();
            BeginContext(4248, 1264, false);
#line 76 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                   // SearchMode_{Model} offers WholeWord, Startswith and Substring in that order;
                   // with no OptionLabel the first, WholeWord, is the initial choice.
                   Write(Html.Kendo().DropDownList()
                        .Name(string.Format("SearchMode_{0}", Model))
                        .DataTextField("Label")
                        .DataValueField("Value")
                        .HtmlAttributes(new { style = "width:100%;" })
                        .BindTo(new List<SearchModeSelectListItem>() {
                            new SearchModeSelectListItem() {
                                Label = TranslationProvider.GetLabel("MetadataAdvancedSearch", "wholeWordSearchMode"),
                                Value = SearchModeEnum.WholeWord
                            },
                            new SearchModeSelectListItem() {
                                Label = TranslationProvider.GetLabel("MetadataAdvancedSearch", "startWithSearchMode"),
                                Value = SearchModeEnum.Startswith
                            },
                            new SearchModeSelectListItem() {
                                Label = TranslationProvider.GetLabel("MetadataAdvancedSearch", "substringSearchMode"),
                                Value = SearchModeEnum.Substring
                            }
                        })
                );

#line default
#line hidden
            EndContext();
            BeginContext(5513, 143, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"mr-2 mt-1 py-1\" id=\"advancedSearchCaseSensitiveFilter\">\r\n                        ");
            EndContext();
            BeginContext(5658, 113, false);
#line 97 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                   // Case_{Model} starts unchecked and carries the guidedSearchFilter class, which
                   // script can use to select it.
                   Write(Html.Kendo().CheckBox()
                        .Name(string.Format("Case_{0}",Model))
                        .Checked(false)
                        .HtmlAttributes(new { @class = "guidedSearchFilter"}));

#line default
#line hidden
            EndContext();
            BeginContext(5772, 32, true);
            WriteLiteral("\r\n                        <span>");
            EndContext();
            BeginContext(5805, 112, false);
#line 102 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                    Write(TranslationProvider.GetLabel("MetadataAdvancedSearch", "caseSensitiveOption"));

#line default
#line hidden
            EndContext();
            BeginContext(5917, 39, true);
            WriteLiteral("</span>\r\n                    </div>\r\n\r\n");
            EndContext();
                    // Fetched once and reused for both the tooltip's title and
                    // data-original-title, so the two always show the same text.
                    var errorMessage = TranslationProvider.GetLabel("MetadataAdvancedSearch", "noValidSearchText");
            BeginContext(6160, 156, true);
            // The input is rendered already carrying the invalidSearchText class, so it starts
            // marked as invalid before any text is entered.
            WriteLiteral("\r\n                    <div class=\"mr-2 pr-0 py-1\" id=\"advancedSearchTextInput\">\r\n                        <input class=\"invalidSearchText col-11\" type=\"text\"");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 6316, "\"", 6335, 2);
            WriteAttributeValue("", 6321, "Value_", 6321, 6, true);
#line 119 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
WriteAttributeValue("", 6327, Model, 6327, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6336, 55, true);
            // data-filterid holds the bare row number, letting script map the input back to its
            // row without parsing the Value_ prefix from the id.
            WriteLiteral(" autocomplete=\"on\" style=\"width: 100%;\" data-filterid=\"");
            EndContext();
            BeginContext(6392, 5, false);
#line 119 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                                                                                                                                           Write(Model);

#line default
#line hidden
            EndContext();
            BeginContext(6397, 57, true);
            WriteLiteral("\">\r\n                        <i class=\"fas fa-info-circle\"");
            EndContext();
            // This id attribute's prefix includes a newline and indentation before id=", which
            // keeps the markup layout but does not change the value ErrorToolTip_{Model}.
            BeginWriteAttribute("id", "\r\n                           id=\"", 6454, "\"", 6508, 2);
            WriteAttributeValue("", 6487, "ErrorToolTip_", 6487, 13, true);
#line 121 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
WriteAttributeValue("", 6500, Model, 6500, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6509, 93, true);
            // data-toggle="tooltip" marks the icon for a Bootstrap tooltip, and data-html=true
            // makes that tooltip render its title as HTML.
            WriteLiteral("\r\n                           data-toggle=\"tooltip\"\r\n                           data-html=true");
            EndContext();
            // The title uses single quotes as delimiters and is built from a single encoded value
            // part, so quote characters inside the label are escaped rather than ending the
            // attribute.
            BeginWriteAttribute("title", "\r\n                           title='", 6602, "'", 6651, 1);
#line 123 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
WriteAttributeValue("", 6638, errorMessage, 6638, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6652, 150, true);
            // data-original-title is opened literally with a single quote and filled by the
            // encoded Write just below, then closed by the next literal.
            WriteLiteral("\r\n                           style=\"color:#FF0000;\"\r\n                           data-placement=\"top\"\r\n                           data-original-title='");
            EndContext();
            BeginContext(6803, 12, false);
#line 126 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                                                                Write(errorMessage);

#line default
#line hidden
            EndContext();
            BeginContext(6815, 179, true);
            WriteLiteral("'></i>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n    </div>\r\n    <div class=\"col-1 pr-0 d-flex align-items-center justify-content-end\" >\r\n        <a");
            EndContext();
            // Delete_{Model} identifies this row's delete anchor; it has no href, and the
            // deleteFilterButton class gives script a hook for it.
            BeginWriteAttribute("id", " id=\"", 6994, "\"", 7014, 2);
            WriteAttributeValue("", 6999, "Delete_", 6999, 7, true);
#line 132 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
WriteAttributeValue("", 7006, Model, 7006, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(7015, 121, true);
            WriteLiteral(" class=\"wrapperBtn deleteFilterButton\">\r\n            <div class=\"iconBtn-red\">\r\n                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(7137, 83, false);
#line 134 "E:\Depot\Projets\Metaanalyse\SRC\OBREREX_CalreVik_Backup\Solution\CalreVik.Front.UI\Views\AdvancedSearch\_AdvancedSearchFieldFilter.cshtml"
                                       // Unlike the other labels, this one goes through the
                                       // Html.Translation helper and reads from the Generic.Labels
                                       // group.
                                       Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
            EndContext();
            BeginContext(7220, 113, true);
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-times\"></i></span>\r\n            </div>\r\n        </a>\r\n    </div>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are set by the view engine from the service container
        /// before ExecuteAsync runs; the private setters mean nothing in this class reassigns them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to long to match the page model; Html.Kendo() used above is an extension on this
        /// helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<long> Html { get; private set; }
    }
}
#pragma warning restore 1591
