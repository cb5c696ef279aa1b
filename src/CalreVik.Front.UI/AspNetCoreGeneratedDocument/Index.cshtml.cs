#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_PersonalSpace_Views_UserImpactAnalysis_Index), "mvc.1.0.view", "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Http.Features;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_PersonalSpace_Views_UserImpactAnalysis_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis.UserImpactAnalysisViewModel>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "headerPage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line (4,3)-(4,106) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
ViewBag.Title = Html.PageTitle("UserImpactAnalysis");

#line default
#line hidden
#nullable disable
#nullable restore
#line (5,3)-(5,81) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
ViewBag.ActiveMenuPath = "PersonalSpace_ImpactAnalysis";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (6,2)-(7,1) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral(@"<div class=""row d-flex justify-content-center h-100"">

    <div id=""container"" class=""col-11 px-0 page-content-container"">

        <div id=""page-header"" class=""page-detail page-content-row"">
            <div id=""page-header-content"" class=""my-auto w-100"">
                <h1 class=""d-flex align-items-center"">
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "00310266200ac6fa28835caa91f0552c71400b435857798e75a6c54fad5c56eb7231", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("PersonalSpace_ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "00310266200ac6fa28835caa91f0552c71400b435857798e75a6c54fad5c56eb8991", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIPersonalSpaceUserImpactAnalysis");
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
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"impact-analysis-container\" class=\"col-12 gridContainer border-distinct-item flex-fill\">\r\n\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
#line (40,17)-(40,122) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_MetadataTypePictureTemplate.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                ");
#nullable restore
#line (41,17)-(41,114) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_UserPictureTemplate.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (43,17)-(43,919) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
DialogViewModel deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                         TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "contentConfirmDeleteImpactAnalysisInstances"),
                                                         new List<DialogActionViewModel>() {
                                                             new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteImpactAnalysisInstances")
                                                         },
                                                         "confirmDeleteDialog",
                                                         true,
                                                         width: 550,
                                                         height: 300);

#line default
#line hidden
#nullable disable
#nullable restore
#line (54,17)-(54,104) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                ");
#nullable restore
#line (56,17)-(116,34) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
Write(Html.Kendo().Grid<UserImpactAnalysisGridItemViewModel>()
                    .Name("user-grid-impact-analysis")
                    .Scrollable(s =>
                    {
                        s.Height("auto");
                    })
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                    })
                    .Columns(columns =>
                    {
                        columns.Select().Width(42).Resizable(false).HtmlAttributes(@"disableSelectionCheckBoxForNotSelectableRows");
                        columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("ImpactAnalysisForLoad", "ImpactAnalysis", new { area = "ImpactAnalysis", impactAnalysisId = "#=ImpactAnalysisInstanceId#", metadataId = "#=MetadataInstanceId#" }) + "'></a>").Width(42).Title(" ").Resizable(false).IncludeInMenu(false).ColumnMenu(false);
                        columns.Bound(t => t.MetadataTypeLabel)
                            .Title(TranslationProvider.GetLabel("Generic.Labels", "metadataType"))
                            .ClientTemplateId("metadata-type-picture-grid-template")
                            .Width(70)
                            .HtmlAttributes(new { @class = "grid-cell-icon" });


                        columns.Bound(t => t.MetadataMainLabel)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerMetadataNameColumn"))
                            .Width(275)
                            .Groupable();

                        columns.Bound(t => t.DomainLabel)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerDomainLabelColumn"))
                            .Width(200)
                            .Groupable()
                            .Visible(!Model.OnlyOneDomainAccess);

                        columns.Bound(t => t.ImpactAnalysisDecription)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerDescriptionColumn"))
                            .Groupable(false);

                        columns.Bound(t => t.Published)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerPublishedColumn"))
                            .ClientTemplateId("impact-analysis-published-picto-template")
                            .Width(85)
                            .Resizable(false);

                        columns.Bound(t => t.CreateUser.UserFullName)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerAutorColumn"))
                            .ClientTemplate("#= getUserPicture(data.CreateUser) #")
                            .HtmlAttributes(new { @class = "grid-cell-user-picture" })
                            .Width(80);

                        columns.Bound(t => t.LastTime)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerDateColumn"))
                            .ClientTemplate("#= FormattedLastTime #")
                            .Width(175);

                        columns.Bound(t => t.VisualizationCount)
                            .Title(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "headerVisualizationCountColumn"))
                            .ClientTemplate("#if(Published){# #= VisualizationCount # #}#")
                            .Width(125);
                    })
                    .Events(c => c
                        .ColumnMenuInit("removeColumnMenuOption")
                        .Filter("onFiltering")
                        .Change("onChange")
                    )
                    .Pageable(pageable => pageable
                      .Refresh(true)
                      .ButtonCount(10)
                      .PageSizes(new[] { 10, 20, 50, 100 })
                      .Responsive(false)
                    )
                    .Sortable(sortable =>
                    {
                        sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn);
                    })
                    .Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))))
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s
                        .Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                        )))
                    .Mobile()
                    .ToolBar(toolbar => {
                        toolbar.Custom().HtmlAttributes(new { @id = "user-filter-btn", @class = "custom-toolbar-btn" }).ClientTemplate("<div class='custom-btn kendo-button-tooltip' data-tooltip=\"" + TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "labelTooltipApplyUserFilter ") + "\"><span><i class='fa-regular fa-user-magnifying-glass'></i></span></div>");
                        toolbar.Search().Text(TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "searchInImpactAnalysisLabel"));
                        toolbar.Custom().HtmlAttributes(new { @id = "delete-impact-analysis-btn", @class = "custom-toolbar-btn custom-btn-disabled kendo-button-tooltip", @onclick = "showDialog('" + deleteDialogModel.PopInName + "')" }).ClientTemplate("<div class='custom-btn kendo-button-tooltip' data-tooltip=\"" + TranslationProvider.GetLabel("UIPersonalSpaceUserImpactAnalysis", "labelTooltipDelete ") + "\"><span><i class='fa-regular fa-trash-alt'></i></span></div>");
                    })
                    .HtmlAttributes(new { @class = "toolbar-transparent" })
                    .DataSource(dataSource => dataSource.Ajax()
                        .PageSize(20)
                        .ServerOperation(false)
                        .Read(read => read.Action("GetAllImpactAnalysesForUser", "UserImpactAnalysis", new { area = "PersonalSpace" }))
                        .Events(events =>
                        {
                            events.Error("TelerikGridErrorHandler");
                        })
                  )
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    .Search(s => {
                        s.Field(o => o.MetadataTypeLabel, "contains");
                        s.Field(o => o.MetadataMainLabel, "contains");
                        s.Field(o => o.DomainLabel, "contains");
                        s.Field(o => o.ImpactAnalysisDecription, "contains");
                        s.Field(o => o.CreateUser.UserFullName, "contains");
                    })
                );

#line default
#line hidden
#nullable disable
            WriteLiteral(@"

                                
            </div>
        </div>
    </div>
</div>


<script id=""impact-analysis-published-picto-template"" type=""text/kendo-tmpl"">
    #if(Published){#
        <i class='fas fa-check text-success'></i>
    #}#
</script>

<script>

    $(document).ready(function () {
        actingUser = '");
#nullable restore
#line (186,22)-(186,46) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
                 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Model.ActingUserFullName ?? string.Empty)));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
        userFullNameCreatorField = ""CreateUser.UserFullName"";
        userFilterAppliedClass = 'user-filter-applied';

        $(window)
            .resize(function () {
                defineHeightForGridScrollable();
            });
        defineHeightForGridScrollable();

        $('.k-spacer').remove();

        preparePictureTooltips(""#impact-analysis-container"");
        prepareButtonTooltips(""#impact-analysis-container"");

        $('#user-filter-btn').on('click',function(){
            manageUserFilterBtn(!$(this).hasClass(userFilterAppliedClass), true);
        })

        $("".k-grid-search input"").on(""keydown"", function(e) {
          manageUserFilterBtn(false, true);
        });

    });

    function onFiltering(e) {
        if(e.field == userFullNameCreatorField){
            if (e.filter == null) {
                $('#user-filter-btn').toggleClass(userFilterAppliedClass, false);
            }  
            else if(e.filter.filters.length > 1 || e.filter.filters[0].value != actingUser){
                manageUserFilterBtn(false);
            }
        }
    }

    function onChange(e){
        manageSelectAllWithUnselectableItems(""user-grid-impact-analysis"");
        var grid = $(""#user-grid-impact-analysis"").data(""kendoGrid"");
        $('#delete-impact-analysis-btn').toggleClass(""custom-btn-disabled"", grid.select().length == 0);
    }

    function manageUserFilterBtn(applyFilter, forceCleanIfNotApplied){
        $('#user-filter-btn').toggleClass(userFilterAppliedClass, applyFilter);

        if(applyFilter){
            applyFilterForUser();
        }
        else if(forceCleanIfNotApplied){
            cleanFilterForUser();
        }
    }

    function applyFilterForUser(){
        var grid = $('#user-grid-impact-analysis').data(""kendoGrid"");
        var filter = grid.dataSource.filter();
        if(filter == undefined){
            filter = { logic: 'and', filters: [] };
        }
        else if (filter.filters.some((f) => f.field ==  userFullNameCreatorField))
        {
            filter.filters = removeFiltersOnUserColumn(filter.filters);
        }
        filter.filters.push({
            field: userFullNameCreatorField,
            operator: ""eq"",
            value: actingUser
        });
        grid.dataSource.filter(filter);
    }

    function cleanFilterForUser(){

        var grid = $('#user-grid-impact-analysis').data(""kendoGrid"");
        var filter = grid.dataSource.filter();
        if(filter != undefined){
            filter.filters = removeFiltersOnUserColumn(filter.filters);
            grid.dataSource.filter(filter);
        }
    }

    function removeFiltersOnUserColumn(filters){
        var filterColFind = filters.find(isFilterOnUserColumn);
        var interation = 0;

        while(filterColFind != undefined && interation < 15){
            var index = filters.indexOf(filterColFind);
            filters.splice(index, 1);
            filterColFind = filters.find(isFilterOnUserColumn)
            interation ++;
        }
        return filters;
    }

    function isFilterOnUserColumn(filter){
        return filter.field == userFullNameCreatorField
    }

    function confirmDeleteImpactAnalysisInstances() {
        var grid = $(""#user-grid-impact-analysis"").data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.ImpactAnalysisInstanceId);
        }

        var request = { ids: items };

        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line (278,18)-(278,115) 1 "/Areas/PersonalSpace/Views/UserImpactAnalysis/Index.cshtml"
             Write(Url.Action("ImpactAnalysisInstancesDelete", "UserImpactAnalysis", new { area = "PersonalSpace" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function (result) {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
                grid.clearSelection();
                grid.dataSource.read();
                $('#delete-impact-analysis-btn').addClass(""custom-btn-disabled"");
            },
            error: function (result, status, error) {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
            }
        });
    }


</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis.UserImpactAnalysisViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
