#pragma checksum "/Views/Search/_FilterMetadataSearchResult.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "9e286bf4a933cde2c08725a7572a8d38fc398d2e"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Views_Search__FilterMetadataSearchResult), "mvc.1.0.view", "/Views/Search/_FilterMetadataSearchResult.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9e286bf4a933cde2c08725a7572a8d38fc398d2e", @"/Views/Search/_FilterMetadataSearchResult.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_Search__FilterMetadataSearchResult : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Search.MetadataSearchResultsViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(193, 417, true);
            WriteLiteral(@"
<style>
    .button-apply {
        display: flex;
        justify-content: flex-end;
        padding-right: 25px;
    }

    .filterBody {
        overflow-y: overlay;
        height: 100%;
        width: 100%;
        position: absolute;
    }
</style>
<div class=""filterBody"">
    <div>
        <div class=""card"">
            <div class=""card-header"">
                <h6>
                    ");
            EndContext();
            BeginContext(611, 89, false);
#line 25 "/Views/Search/_FilterMetadataSearchResult.cshtml"
               Write(TranslationProvider.GetLabel("MetadataSearch", "sort", null));

#line default
#line hidden
            EndContext();
            BeginContext(700, 57, true);
            WriteLiteral("\r\n                </h6>\r\n            </div>\r\n            ");
            EndContext();
            BeginContext(759, 262, false);
#line 28 "/Views/Search/_FilterMetadataSearchResult.cshtml"
        Write(Html.Kendo().DropDownListFor(m => m.GroupByFilterEnumId).BindTo(Model.GroupByFilterOptions).Events(events =>
        {
            events.Change("onChange");
        }).HtmlAttributes(new { @class = "limitTextSize w-100" }));

#line default
#line hidden
            EndContext();
            BeginContext(1022, 107, true);
            WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"card\">\r\n            <div class=\"card-header\">\r\n                <h6>");
            EndContext();
            BeginContext(1130, 98, false);
#line 34 "/Views/Search/_FilterMetadataSearchResult.cshtml"
               Write(TranslationProvider.GetLabel("MetadataSearch", "searchOptions", null));

#line default
#line hidden
            EndContext();
            BeginContext(1228, 87, true);
            WriteLiteral("</h6>\r\n            </div>\r\n            <ul>\r\n                <li>\r\n                    ");
            EndContext();
            BeginContext(1317, 171, false);
#line 37 "/Views/Search/_FilterMetadataSearchResult.cshtml"
               Write(Html.Kendo().CheckBox().Name("fullTextCb").Checked(false).Label(TranslationProvider.GetLabel("MetadataSearch", "fullTextSearchOption", null)));

#line default
#line hidden
            EndContext();
            BeginContext(1489, 67, true);
            WriteLiteral("\r\n                </li>\r\n                <li>\r\n                    ");
            EndContext();
            BeginContext(1558, 175, false);
#line 39 "/Views/Search/_FilterMetadataSearchResult.cshtml"
               Write(Html.Kendo().CheckBox().Name("caseSensitiveCb").Checked(false).Label(TranslationProvider.GetLabel("MetadataSearch", "caseSensitiveOption", null)));

#line default
#line hidden
            EndContext();
            BeginContext(1734, 67, true);
            WriteLiteral("\r\n                </li>\r\n                <li>\r\n                    ");
            EndContext();
            BeginContext(1803, 169, false);
#line 41 "/Views/Search/_FilterMetadataSearchResult.cshtml"
               Write(Html.Kendo().CheckBox().Name("startsWithCb").Checked(false).Label(TranslationProvider.GetLabel("MetadataSearch", "startsWithOption", null)));

#line default
#line hidden
            EndContext();
            BeginContext(1973, 62, true);
            WriteLiteral("\r\n                </li>\r\n            </ul>\r\n        </div>\r\n\r\n");
            EndContext();
#line 46 "/Views/Search/_FilterMetadataSearchResult.cshtml"
         if (Model.DomainRolesFilter.Any())
        {

#line default
#line hidden
            BeginContext(2091, 142, true);
            WriteLiteral("            <div class=\"card  overflow-hidden\">\r\n                <div class=\"card-header\">\r\n                    <h6>\r\n                        ");
            EndContext();
            BeginContext(2234, 107, false);
#line 50 "/Views/Search/_FilterMetadataSearchResult.cshtml"
                   Write(TranslationProvider.GetLabel("MetadataSearch", "rolesDomainFilterTitle", null));

#line default
#line hidden
            EndContext();
            BeginContext(2341, 69, true);
            WriteLiteral("\r\n                    </h6>\r\n                </div>\r\n                ");
            EndContext();
            BeginContext(2412, 459, false);
#line 53 "/Views/Search/_FilterMetadataSearchResult.cshtml"
            Write(Html.Kendo().TreeView()
                    .Name("treeviewDomainRole")
                    .LoadOnDemand(false)
                    .Events(events => events.Check("onCheckDomainRole"))
                    .Checkboxes(checkboxes => checkboxes
                        .Name("checkedDomainRoleIds")
                        .CheckChildren(true)
                    )
                    .BindTo(Model.DomainRolesFilter)
                    .HtmlAttributes(new { @class = "limitTextSize" }));

#line default
#line hidden
            EndContext();
            BeginContext(2872, 26, true);
            WriteLiteral("\r\n\r\n\r\n            </div>\r\n");
            EndContext();
#line 63 "/Views/Search/_FilterMetadataSearchResult.cshtml"
        }

#line default
#line hidden
            BeginContext(2909, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 66 "/Views/Search/_FilterMetadataSearchResult.cshtml"
         if (Model.FieldsByMetadataTypesFilter.Any())
        {

#line default
#line hidden
            BeginContext(2977, 125, true);
            WriteLiteral("            <div class=\"card\">\r\n                <div class=\"card-header\">\r\n                    <h6>\r\n                        ");
            EndContext();
            BeginContext(3103, 114, false);
#line 70 "/Views/Search/_FilterMetadataSearchResult.cshtml"
                   Write(TranslationProvider.GetLabel("MetadataSearch", "fieldsMetadataTypeFilterTitle", null));

#line default
#line hidden
            EndContext();
            BeginContext(3217, 69, true);
            WriteLiteral("\r\n                    </h6>\r\n                </div>\r\n                ");
            EndContext();
            BeginContext(3288, 442, false);
#line 73 "/Views/Search/_FilterMetadataSearchResult.cshtml"
            Write(Html.Kendo().TreeView()
                    .Name("treeviewFields")
                    .LoadOnDemand(false)
                    .Events(events => events.Check("onCheckFields"))
                    .Checkboxes(checkboxes => checkboxes
                        .Name("checkedPubIds")
                        .CheckChildren(true)
                    )
                    .BindTo(Model.FieldsByMetadataTypesFilter)
                    .ExpandAll(false));

#line default
#line hidden
            EndContext();
            BeginContext(3731, 22, true);
            WriteLiteral("\r\n            </div>\r\n");
            EndContext();
#line 83 "/Views/Search/_FilterMetadataSearchResult.cshtml"
        }

#line default
#line hidden
            BeginContext(3766, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 86 "/Views/Search/_FilterMetadataSearchResult.cshtml"
         if (Model.StatesByWorkflowFilter.Any())
        {

#line default
#line hidden
            BeginContext(3829, 127, true);
            WriteLiteral("            <div class=\"card\">\r\n                <div class=\"card-header\">\r\n                    <h6>\r\n\r\n                        ");
            EndContext();
            BeginContext(3957, 104, false);
#line 91 "/Views/Search/_FilterMetadataSearchResult.cshtml"
                   Write(TranslationProvider.GetLabel("MetadataSearch", "statesWorkflowTitle", null));

#line default
#line hidden
            EndContext();
            BeginContext(4061, 69, true);
            WriteLiteral("\r\n                    </h6>\r\n                </div>\r\n                ");
            EndContext();
            BeginContext(4132, 461, false);
#line 94 "/Views/Search/_FilterMetadataSearchResult.cshtml"
            Write(Html.Kendo().TreeView()
                    .Name("treeviewWorkflowState")
                    .LoadOnDemand(false)
                    .Events(events => events.Check("onCheckWorkflowState"))
                    .Checkboxes(checkboxes => checkboxes
                        .Name("checkedWorkflowStateIds")
                        .CheckChildren(true)
                    )
                    .BindTo(Model.StatesByWorkflowFilter)
                    .ExpandAll(false));

#line default
#line hidden
            EndContext();
            BeginContext(4594, 24, true);
            WriteLiteral("\r\n\r\n            </div>\r\n");
            EndContext();
#line 103 "/Views/Search/_FilterMetadataSearchResult.cshtml"
        }

#line default
#line hidden
            BeginContext(4629, 274, true);
            WriteLiteral(@"    </div>
</div>
<script>

    // The variable to storage the groupByFilter selected
    var selectedGroupByFilterEnumId;

    $(document).ready(function ()
    {
        // On page load, we affect the default groupBy filter
        selectedGroupByFilterEnumId = ");
            EndContext();
            BeginContext(4904, 25, false);
#line 114 "/Views/Search/_FilterMetadataSearchResult.cshtml"
                                Write(Model.GroupByFilterEnumId);

#line default
#line hidden
            EndContext();
            BeginContext(4929, 3509, true);
            WriteLiteral(@";
    });

    /**
     * On change method for grouping mode dropdown list
     */
    function onChange()
    {
        selectedGroupByFilterEnumId = this.element[0].value;
    }

    // function that gathers IDs of checked nodes
    function checkedNodeIds(nodes, checkedNodes)
    {
        for (var i = 0; i < nodes.length; i++)
        {
            if (nodes[i].checked)
            {
                checkedNodes.push(nodes[i].id);
            }

            if (nodes[i].hasChildren)
            {
                checkedNodeIds(nodes[i].children.view(), checkedNodes);
            }
        }
    }

    // show checked node IDs on datasource change
    function onCheckFields()
    {
        var checkedNodes = [],
            treeView = $(""#treeviewFields"").data(""kendoTreeView""),
            message;

        checkedNodeIds(treeView.dataSource.view(), checkedNodes);

        if (checkedNodes.length > 0) {
            message = ""IDs of checked nodes: "" + checkedNodes.join");
            WriteLiteral(@"("","");
        } else {
            message = ""No nodes checked."";
        }

        $(""#resultF"").html(message);
    }

    function onCheckDomainRole()
    {
        var checkedNodes = [],
            treeView = $(""#treeviewDomainRole"").data(""kendoTreeView""),
            message;

        checkedNodeIds(treeView.dataSource.view(), checkedNodes);

        if (checkedNodes.length > 0) {
            message = ""IDs of checked nodes: "" + checkedNodes.join("","");
        } else {
            message = ""No nodes checked."";
        }

        $(""#resultRD"").html(message);
    }

    function onCheckWorkflowState()
    {
        var checkedNodes = [],
            treeView = $(""#treeviewWorkflowState"").data(""kendoTreeView""),
            message;

        checkedNodeIds(treeView.dataSource.view(), checkedNodes);

        if (checkedNodes.length > 0) {
            message = ""IDs of checked nodes: "" + checkedNodes.join("","");
        } else {
            message = ""No nodes checked."";
        }

        $(""#resultWS"").html(message);
    }

    $(function () {
        $(""#submitData"").click(function (/*event*/)
        {
            // Get checked workflow states
            var checkedWorkflowSates = new Array(),
                treeViewWorkFlowState = $(""#treeviewWorkflowState"").data(""kendoTreeView"");

            if (typeof treeViewWorkFlowState !== 'undefined' )
            {
                checkedNodeIds(treeViewWorkFlowState.dataSource.view(), checkedWorkflowSates);
            }

            var checkedDomainRoles = new Array(),
                treeViewDomainRoles = $(""#treeviewDomainRole"").data(""kendoTreeView"");

            if (typeof treeViewDomainRoles !== 'undefined' )
            {
                checkedNodeIds(treeViewDomainRoles.dataSource.view(), checkedDomainRoles);
            }


            var checkedFieldsMetadataTypes = new Array(),
                treeViewFields = $(""#treeviewFields"").data(""kendoTreeView"");

            if (typeof tree");
            WriteLiteral("ViewFields !== \'undefined\' )\r\n            {\r\n                checkedNodeIds(treeViewFields.dataSource.view(), checkedFieldsMetadataTypes);\r\n            }\r\n\r\n            var fullTextSearch = $(\"#fullTextCb\").prop(\"checked\");\r\n            var caseSensitive = $(\"#caseSensitiveCb\").prop(\"checked\");\r\n            var startsWith = $(\"#startsWithCb\").prop(\"checked\");\r\n\r\n\r\n            var postedData = JSON.stringify({\r\n                text: \'");
            EndContext();
            BeginContext(8439, 35, false);
#line 179 "/Views/Search/_FilterMetadataSearchResult.cshtml"
                  Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Model?.MetadataSearchText ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(8474, 1188, true);
            WriteLiteral(@"',
                roleDomains: checkedDomainRoles, fieldsMetadataTypes: checkedFieldsMetadataTypes, workflowState: checkedWorkflowSates,
                groupByFilterEnumId: selectedGroupByFilterEnumId,
                fullTextOption: fullTextSearch, caseSensitiveOption: caseSensitive, startsWithOption: startsWith
            });

            $.ajax({
                url: '/Search/GetFilteredSearchResult',
                dataType: 'html',
                data: postedData,
                type: ""POST"",
                contentType: 'application/json; charset=utf-8',
                beforeSend: function ()
                {
                    $('#div-result').show();
                    var img ='<span class=""img-container""><img src=""../../../../media/Spinner/calrevikSpinner.gif"" /></span>' ;
                    $('#div-result').html(img);
                },
                complete: function()
                {
                    hideSpinner();
                },
                su");
            WriteLiteral(@"ccess: function (data)
                {
                    $('#div-result').html(data);
                }
            });
        });
    });
</script>

");
            EndContext();
        }
        #pragma warning restore 1998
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Search.MetadataSearchResultsViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
