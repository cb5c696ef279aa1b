#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Organization_Views_RecycleBin_Index), "mvc.1.0.view", "/Areas/Organization/Views/RecycleBin/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Routing;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #nullable restore
    #line 2 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using IGridRowPropertyBuilder = Kendo.Mvc.UI.Fluent.IGridRowPropertyBuilder<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.MetadataForRecycleBinViewModel>;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 3 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using IGridRowTemplateBuilder = Kendo.Mvc.UI.Fluent.IGridRowTemplateBuilder<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.MetadataForRecycleBinViewModel>;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 5 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
    #line 6 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 7 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using CalreVik.BLL.Services.Meta.MetadataInstances;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 8 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 9 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using CalreVik.Front.UI.Areas.Organization.Models.RecycleBin;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 10 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using Kendo.Mvc.Extensions; 

#line default
#line hidden
#nullable disable
#nullable restore
    #line 11 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
    #line 12 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
using CalreVik.BLL.Core.Entities.Globalization; 

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/RecycleBin/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_RecycleBin_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.RecycleBinViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 15 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
 ViewBag.Title = Html.PageTitle("OrganizationRecycleBin");

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
 ViewBag.ActiveMenuPath = "Organization_RecycleBin";

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");
#nullable restore
#line 18 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral(@"<script type=""x-kendo-template"" id=""recycle-bin-grid-metadata-type-label-cell"">
    <div class='row d-flex justify-content-center'>
        <div class='d-flex' title='#=data.MetadataTypeTooltip#' style='max-width:26px; position:relative;'>
            <img src='#= MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>
            #if(MetadataStateColor != null){#
                <span class='liveMetadataState' style='background-color:#= MetadataStateColor #; left:15px; top:15px;'></span>
            #}#
        </div>
    </div>
</script>

<script type=""x-kendo-template"" id=""recycle-bin-grid-delete-type-label-cell"">
    #if(data.DeleteType !== null ){#
        <div class='row d-flex justify-content-center align-items-center'>
            <div data-placement='right' title='#=data.DeleteTypeLabel#' class='d-flex justify-content-center align-items-center'>
                <i class='#=getFontAwesomeOfOperation(data.DeleteType)# delete-type-icon'></i>
            </div>
        </div>
    #}#
</script>

<div class=""row d-flex justify-content-center h-100"">
    <div id=""recycle-bin-container"" class=""col-11 px-0 page-content-container"">
        <div id=""page-header"" class=""page-detail page-content-row"">
            <div id=""page-header-content"" class=""my-auto w-100"">

                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 pl-0 d-flex align-items-center"">
                        <h1 class=""d-flex align-items-center"">
                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "987db398283f9af3370dc7c8e7c62a7689a77e0d191ad587dec41fe3c306f86d7958", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 47 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
WriteLiteral("Organization_RecycleBin");

#line default
#line hidden
#nullable disable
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
            WriteLiteral("\r\n                            ");
#nullable restore
#line 48 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                       Write(Html.Translation("UI.Organization.RecycleBin", "headerPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">
");
#nullable restore
#line 51 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                             if (Model.UserHasRestoreMetadataRight)
                            {
                                var model = new RestoreMetadataModel()
                                {
                                    RestorationMode = MetadataRestorationMode.RecycleBinPage
                                };

#line default
#line hidden
#nullable disable
#nullable restore
#line 57 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                 Write(await Html.PartialAsync("~/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml", model));

#line default
#line hidden
#nullable disable
#nullable restore
#line 57 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                                                                                   
                            }

#line default
#line hidden
#nullable disable
                WriteLiteral(@"                        </div>
                    </div>
                </div>

            </div>
        </div>
        <div class=""col-12 gridContainer border-distinct-item flex-fill"">
            <div class=""col-12 px-0 k-content k-state-active mt-0"" id=""recycle-bin-content"">
                <div class=""col-12 px-0"">
                    ");
#nullable restore
#line 68 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
               Write(Html.Kendo().Grid<MetadataForRecycleBinViewModel>()
                    .Name("recycle-bin-grid")
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                            {
                                message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                            }
                        );
                    })
                    .Columns(columns =>
                    {
                        columns.Select()
                            .IncludeInMenu(false)
                            .Width(42)
                            .HtmlAttributes("disableSelectionCheckBoxForNotSelectableRows");

                        columns.Bound(m => m.MetadataCategoryLabel)
                            .HideOnGroup(true)
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "metadataCategoryGridHeader"))
                            .Filterable(filterable =>
                            {
                                filterable.UI("metadataCategoryLabelFilter").Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" })
                            .Width("15%");

                        columns.Bound(t => t.MetadataTypeLabel)
                            .HideOnGroup(true)
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "metadataTypeGridHeader"))
                            .ClientTemplateId("recycle-bin-grid-metadata-type-label-cell")
                            .Filterable(filterable =>
                            {
                                filterable.UI("metadataTypeLabelFilter").Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" })
                            .Width("15%");

                        columns.Bound(t => t.MetadataMainLabel)
                            .HideOnGroup(true)
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "metadataLabelGridHeader"))
                            .ClientTemplate("<div>#:MetadataMainLabel #</div>")
                            .Filterable(filterable =>
                            {
                                filterable.Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                                     .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                     .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")));
                                });
                            })
                            .Groupable(false)
                            .HtmlAttributes(new { @class = "clickable-element" });

                        columns.Bound(m => m.DomainLabel)
                            .Hidden(true)
                            .HideOnGroup(true)
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "domainGridHeader"))
                            .Filterable(filterable =>
                            {
                                filterable.UI("domainLabelFilter").Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" });

                        columns.Bound(m => m.DeleteUserFullName)
                            .Hidden(true)
                            .HideOnGroup(true)
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "deleteUserGridHeader"))
                            .Filterable(filterable =>
                            {
                                filterable.UI("deleteUserFullNameFilter").Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" });

                        columns.Bound(m => m.DeleteTime)
                            .HideOnGroup(true)
                            .Width("15%")
                            .ClientTemplate("#var date = kendo.toString(DeleteTime,'g')# #= date #")
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "deleteDateGridHeader"))
                            .Filterable(filterable =>
                            {
                                filterable.Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                                     .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                     .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" });

                        columns.Bound(m => m.DeleteTypeLabel)
                            .HideOnGroup(true)
                            .Width("15%")
                            .ClientTemplateId("recycle-bin-grid-delete-type-label-cell")
                            .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "deleteOriginGridHeader"))
                            .Filterable(filterable =>
                            {
                                filterable.UI("deleteTypeLabelFilter").Operators(o =>
                                {
                                    o.ForString(s => s.Clear()
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")));
                                });
                            })
                            .HtmlAttributes(new { @class = "clickable-element" });
                    })
                    .Navigatable()
                    .Pageable(pageable =>
                    {
                        pageable.Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new[] { 10, 20, 50, 100 })
                        .Responsive(false);
                    })
                    .Events(e => e
                    .ColumnMenuInit("removeColumnMenuOption")
                    .Change("onChangeRecycleBinGrid")
                    .DataBound("onRecycleBinGridDataBound")
                    .ColumnMenuOpen("onColumnMenuOpen")
                    .Group("disableGridGrouping")
                    )
                    .Sortable(sortable =>
                    {
                        sortable.AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true);
                    })
                    .Groupable(g =>
                    {
                        g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder")));
                    })
                    .Scrollable(s =>
                    {
                        s.Height("auto");
                    })
                    .Filterable(f =>
                    {
                        f.Extra(true);
                    })
                    .DataSource(dataSource =>
                    {
                        dataSource.Ajax()
                        .Sort(s => s.Add(m => m.DeleteTime).Descending())
                        .Read(read => read.Action("GetMetadata", "RecycleBin", new { Area = "Organization" }))
                        .PageSize(20);
                    })
                    .Resizable(resize =>
                    {
                        resize.Columns(true);
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </div>
            </div>
        </div>

    </div>
</div>

<script>
    var restoreAction = false;
    var previewMetadataId = null;

    function metadataTypeLabelFilter(element) {
        var dataSourceUrl = '");
#nullable restore
#line 196 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                        Write(Url.Action("GetMetadataTypeLabelFilterChoice", "RecycleBin", new { Area = "Organization"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        initializeDropDownListFilter(element, dataSourceUrl, \'");
#nullable restore
#line 197 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                           Write("Text");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 197 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                             Write("Value");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    } 
    
    function metadataCategoryLabelFilter(element) {
        var dataSourceUrl = '");
#nullable restore
#line 201 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                        Write(Url.Action("GetMetadataCategoryLabelFilterChoice", "RecycleBin", new { Area = "Organization"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        initializeDropDownListFilter(element, dataSourceUrl, \'");
#nullable restore
#line 202 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                           Write("Text");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 202 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                             Write("Value");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    }

    function deleteTypeLabelFilter(element) {
        var dataSourceUrl = '");
#nullable restore
#line 205 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                        Write(Url.Action("GetDeleteTypeLabelFilterChoice", "RecycleBin", new { Area = "Organization"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        initializeDropDownListFilter(element, dataSourceUrl, \'");
#nullable restore
#line 206 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                           Write("Text");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 206 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                             Write("Value");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    }

    function domainLabelFilter(element) {
        var dataSourceUrl = '");
#nullable restore
#line 209 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                        Write(Url.Action("GetDomainLabelFilterChoice", "RecycleBin", new { Area = "Organization"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        initializeDropDownListFilter(element, dataSourceUrl, \'");
#nullable restore
#line 210 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                           Write("Text");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 210 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                             Write("Value");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    }

    function deleteUserFullNameFilter(element) {
        var dataSourceUrl = '");
#nullable restore
#line 213 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                        Write(Url.Action("GetDeleteUserFullNameFilterChoice", "RecycleBin", new { Area = "Organization"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        initializeDropDownListFilter(element, dataSourceUrl, \'");
#nullable restore
#line 214 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                           Write("Text");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 214 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                                                             Write("Value");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    }
    
    function onChangeRecycleBinGrid() {
        disableButtonIfNotSelectableRowsSelected(""recycle-bin-grid"", ""restore-metadata-btn"");
    }

    function showMetadataPreviewForRecycleBin(metadataId) {
        showMetadataPreview(metadataId, '");
#nullable restore
#line 221 "C:\Users\_brasaria\source\repos\CalreVik.Front.UI\Areas\Organization\Views\RecycleBin\Index.cshtml"
                                    Write("Organization_RecycleBin");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"');
    }

    function onRecycleBinGridDataBound(e){
        enableGridGrouping();
        $(""#recycle-bin-grid .clickable-element"").on(""click"", onClickMetadataRow);

        hideSelectionCheckBoxForNotSelectableRows(""recycle-bin-grid"");

        // Filter value deselection if the value is no longer present after refreshing the grid
        if (restoreAction && !e.sender.items().length) {
            restoreAction = false;
            this.dataSource.filter(null);
        }
    }

    function onColumnMenuOpen(e) {
        var filter1 = $(e.container.find('.k-dropdownlist input')[0]).data('kendoDropDownList');
        if (filter1 != undefined) {
            filter1.dataSource.read();
        }

        var filter2 = $(e.container.find('.k-dropdownlist input')[1]).data('kendoDropDownList');
        if (filter2 != undefined) {
            filter2.dataSource.read();
        }
    }

    function onClickMetadataRow(e) {
        var grid = $('#recycle-bin-grid').data(""kendoGrid"");
        var selectedItem = grid.dataItem($(e.target).closest(""tr""));
        var metadataId = selectedItem.MetadataId;
        previewMetadataId = metadataId;
        showMetadataPreviewForRecycleBin(metadataId);
    }

    $(document).ready(function () {
        // Override select all rows to uncheck disable rows
        uncheckNotSelectableRows('recycle-bin-grid');

        $(window)
            .resize(function () {
                defineHeightForGridScrollable();
            });
        defineHeightForGridScrollable();
        $('#metadataPreviewCol, #metadataPreviewSpinner').hide();
    });

</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.RecycleBinViewModel> Html { get; private set; } = default!;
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
    }
}
#pragma warning restore 1591
