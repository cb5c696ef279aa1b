#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_PersonalSpace_Views_UserExport_Index), "mvc.1.0.view", "/Areas/PersonalSpace/Views/UserExport/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Routing;
    using Kendo.Mvc.UI;
    #nullable restore
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 1 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.TagHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 2 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 1 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 2 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
    using CalreVik.Framework.Export;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 3 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
    using CalreVik.BLL.Core.Services;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 4 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 5 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"

    #line default
    #line hidden
#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/PersonalSpace/Views/UserExport/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_PersonalSpace_Views_UserExport_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<UserExportViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "headerPage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 6 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
            ViewBag.Title = Html.PageTitle("UserExport");

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
            ViewBag.ActiveMenuPath = "PersonalSpace_Export";
            Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            WriteLiteral(@"<div class=""row d-flex justify-content-center"">

    <div id=""container"" class=""col-11 px-0"">

        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <h1>
                    <i class=""fas fa-file-export""></i>
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "264b8e4f67ec28a97f8ae74453756d430e90fdd3e3805e7dffb4642b17c6f11a6585", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIPersonalSpaceUserExport");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"exportContainer\" class=\"col-12 px-0 gridContainer \">\r\n\r\n            <div class=\"col-12\">\r\n                ");
#nullable restore
#line 48 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
           Write(Html.Kendo().Grid<UserExportGridViewModel>()
                        .Name("UserExportGrid")
                        .Scrollable(s => { s.Height("auto"); })
                        .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))

                        .Columns(columns =>
                        {
                            columns.Bound(p => p.EntityExported).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridEntity"));
                            columns.Bound(p => p.Context).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridContext"));
                            columns.Bound(p => p.OriginContext).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridComplementContext"));
                            columns.Bound(p => p.FormattedDomains).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridDomains")).ClientTemplateId("DomainsTemplate");
                            columns.Bound(p => p.Format).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridFormat"))
                             .Filterable(f => { f.Operators(o => o.ForString(s => s.Clear().IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")))); });
                            ;columns.Bound(p => p.CreationTime).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridCreationTime"))
                            .Filterable(filterable => filterable.UI("creationDateFilter"))
                            .ClientTemplate(@"<span>#= CreationTime ? kendo.format('{0:g}', kendo.parseDate(CreationTime)) : '' #</span>");
                            columns.Bound(p => p.State).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "headerTitleGridState")).ClientTemplateId("statesExport")
                        .Filterable(filterable => filterable.UI("stateFilter").Operators(o => o.ForString(s => s.Clear().IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))))).Width(75);
                            columns.Template(@"<div class=""row mx-0""><div class=""col-5 p-0"">#if(CanDownload){#<a class='fas fa-download clickable-element btn-action-export-grid' href=""#=ExportFileDownloadUrl#"" title =""" + Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "downloadExportButtonLabel"))+ @"""></a>#}#</div><div class="" col-2 p-0""></div><div class=""col-5 p-0"">#if(HasLogFile){#<a + "
+
                             @"class='fas fa-clipboard-list clickable-element btn-action-export-grid' href=""#=LogFileDownloadUrl#"" title =""" + Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "downloadLogExportButtonLabel"))+@"""></a>#}#</div></div>").Title(" ").Width(60);
                        })
                        .Pageable(pageable => pageable
                            .Refresh(true)
                            .ButtonCount(10)
                            .PageSizes(new int[] { 10, 20, 50, 100 })
                        )
                       .Sortable(sortable => sortable
                           .AllowUnsort(true)
                           .SortMode(GridSortMode.MultipleColumn)
                       )
                       .Groupable()
                       .Filterable(f => { f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                        )); })
                       .Mobile()
                       .DataSource(dataSource => dataSource
                           .Ajax()
                           .PageSize(20)
                           .ServerOperation(true)
                            .Events(events => events.Error("TelerikGridErrorHandler"))
                            .Read(read => read.Action("GetAllUserExport", "UserExport", new { area = "PersonalSpace" }))
                        )
                          .Resizable(o => o.Columns(true))
                          .Reorderable(o => o.Columns(true))

                        ); 

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>

<script id=""DomainsTemplate"" type=""text/kendo-tmpl"">
    #if(data.Domains !== null && data.Domains.length > 0){#
        <ul class='list-unstyled m-0'>
            #for(var i = 0  ; i < data.Domains.length ; i++){#
            <li>
                #=data.Domains[i]#
            </li>
            #}#
        </ul>
    #}#

</script>
<script>

    $(document).ready(function () {
        DefineHeightContent('#container', '#exportContainer')
        DefineTabstripWithGridHeight();
        $(window)
            .resize(function () {
                DefineHeightContent('#container', '#exportContainer')
                DefineTabstripWithGridHeight();
            });

    });

    function stateFilter(element) {
        element.kendoDropDownList({
            dataTextField: ""Text"",
            dataValueField: ""Value"",
            dataSource: {
                transport: {
                    read: '");
#nullable restore
#line 128 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                      Write(Url.Action("GetStateFilter", "UserExport", new { area = "PersonalSpace" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
                }
            }
        });
    }

    function creationDateFilter(element) {
        element.kendoDateTimePicker({
            parseFormats: [""d""]
        });
    }

</script>
<script id=""template"" type=""text/kendo-tmpl"">
    ");
#nullable restore
#line 139 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
Write(Html.Kendo().Grid<UserExportGridViewModel>()
            .Name("grid_#=ImpactAnalysisId#")
            .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
            .Columns(columns =>
            {
                columns.Bound(o => o.ExportFileId);
                columns.Bound(o => o.EntityExported);
                columns.Bound(o => o.Context);
                columns.Bound(o => o.OriginContext);
                columns.Bound(o => o.Format);
                columns.Bound(o => o.CreationTime);
                columns.Bound(o => o.State);
            })
            .Pageable()
            .Sortable().ToClientTemplate());

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</script> \r\n<script id=\"statesExport\" type=\"text/x-kendo-template\">\r\n    <div class=\"text-center\">\r\n        #switch(data.State){\r\n        case \"");
#nullable restore
#line 155 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.Asked);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"far fa-clock\" rel=\"tooltip\" title=\"");
#nullable restore
#line 156 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                               Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "askedStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        case \"");
#nullable restore
#line 158 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.Error);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"fas fa-times text-danger\" rel=\"tooltip\" title=\"");
#nullable restore
#line 159 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                                             Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "errorStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        case  \"");
#nullable restore
#line 161 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.Warning);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"fas fa-triangle-exclamation text-warning\" rel=\"tooltip\" title=\"");
#nullable restore
#line 162 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                                                               Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "warningStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        case  \"");
#nullable restore
#line 164 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.Success);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"fas fa-check text-success\" rel=\"tooltip\" title=\"");
#nullable restore
#line 165 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                                               Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "successStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        case  \"");
#nullable restore
#line 167 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.InProgress);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"fas fa-spinner\" rel=\"tooltip\" title=\"");
#nullable restore
#line 168 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                                      Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "inprogressStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        case  \"");
#nullable restore
#line 170 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
          Write(ExportStateEnum.Empty);

#line default
#line hidden
#nullable disable
            WriteLiteral("\":#\r\n        <i class=\"fas fa-empty-set\" rel=\"tooltip\" title=\"");
#nullable restore
#line 171 "E:\Projects\CalreVikTool\CalreVik.Front.UI\CalreVik.Front.UI\Areas\PersonalSpace\Views\UserExport\Index.cshtml"
                                                  Write(Html.Raw(TranslationProvider.GetLabel("UIPersonalSpaceUserExport", "emptyStateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        #break;\r\n        }#\r\n\r\n    </div>\r\n\r\n</script>\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<UserExportViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
