/*
 * Renders the field weighting administration page: a header with a menu icon, a translated title,
 * a weight drop-down and an apply button, then a Kendo grid of weightable fields, then client
 * templates and scripts. ExecuteAsync writes everything in document order. Server-side values
 * (weight labels, translated texts, action URLs, weight enum values) are written straight into the
 * HTML and JavaScript it emits. In the browser, the grid loads its rows over Ajax. Each row's
 * weight cell offers four icons that post a single-field update, while the apply button posts the
 * drop-down's weight for every selected row. Both paths reload the grid afterwards so it shows the
 * server's stored state.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_FieldWeighting_FieldWeightingManagement), "mvc.1.0.view", "/Areas/Administration/Views/FieldWeighting/FieldWeightingManagement.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Linq;
    using System.Threading.Tasks;
    using __Microsoft_AspNetCore_Mvc_Rendering = global::Microsoft.AspNetCore.Mvc.Rendering;
    using __Microsoft_AspNetCore_Mvc_ViewFeatures = global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Common;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.UI.Areas.Administration.Models.Weight;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using System.Linq.Expressions;
    using CalreVik.BLL.Core.Entities.Meta;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
    using CalreVik.Contracts.Constants.Weights;
    
    #line default
    #line hidden
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Abstractions.Common;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The attributes register this page under its view path so the MVC view engine can find it,
    /// and mark the class to be recreated rather than patched when metadata is updated at runtime.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/FieldWeighting/FieldWeightingManagement.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_FieldWeighting_FieldWeightingManagement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<FieldWeightingManagementViewModel>
    {
        /// <summary>
        /// Static and shared by all renders of the page, this attribute supplies both the
        /// translation helper's ItemKey value and the attribute passed to the tag helper context,
        /// so the two stay in step.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"fieldWeightingManagementPageTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// A single runner runs every tag helper on this page in turn, each time against whichever
        /// execution context is current.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning restore 0169
        /// <summary>
        /// Backing field for the lazily built scope manager below; it stays null until the first
        /// tag helper is begun.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The manager is created on first use with the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope, so any child content a tag helper renders is buffered through
        /// the page's own writer scopes instead of going straight to the response.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the context of the tag helper being processed; Begin sets it and End replaces it
        /// with the enclosing context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives each attribute value captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, and is reused by both tag helpers on this page.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Each of these two fields holds the tag helper instance created for the current element;
        /// both are assigned again on every render.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the entire page in order: layout and title setup, the four weight lookups, header
        /// markup with its two tag helpers, the drop-down and grid widgets, then the Kendo template
        /// and the script block. Each dynamic value is written at the point where it lands in the
        /// text.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Markup is emitted with WriteLiteral exactly as given, while values go through Write,
            // which HTML-encodes them unless they are already HTML content.
            WriteLiteral("\r\n");
#nullable restore
#line 5 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
  
    // ActiveMenuPath is the same key passed to the MenuPicture tag helper below, so the
    // highlighted menu entry and the header icon refer to one menu item; the page renders inside
    // the authenticated layout.
    ViewBag.ActiveMenuPath = "Administration_Custom_Weighting";
    Layout = "_LayoutAuthenticated";

    // The title is produced by a helper from a fixed key and not from the model, so it does not
    // depend on the data being edited.
    ViewBag.Title = Html.PageTitle("CustomFieldWeighting");

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 11 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
    // The four weights are looked up by name once per render. Only their labels are used, as
    // tooltips in the weight template. GetLabel is called on each result with no null check, so
    // each of these names must resolve.
    var ignoreWeight = WeightService.GetByName("Ignore");
    var lowWeight = WeightService.GetByName("Low");
    var normalWeight = WeightService.GetByName("Normal");
    var importantWeight = WeightService.GetByName("Important");

#line default
#line hidden
#nullable disable
            // Opens the page container and header; the heading element is left open so the two tag
            // helpers that follow write the icon and title inside it.
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"field-weighting-container\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n\r\n            <div id=\"page-header-content\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row align-items-center\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center my-auto\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            // Begins a MenuPicture element with an empty child-content delegate, so its output
            // depends only on the helper and the Menu attribute set below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b1afb56e19e9e5a6670d5a75ae39e0d713cbb0e175359e160de0c23f3bb7cf048171", async() => {
            }
            );
            // The helper is created and added to the context before its attribute is set, and the
            // value is captured through the attribute writer before being assigned to
            // MenuInternalName.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_Weighting");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // The attribute is also recorded on the context, so the tag helper output still
            // carries Menu with the same value.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // If the helper left the content untouched, SetOutputContentAsync runs the (empty)
            // child content, which keeps the element's content defined before it is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End closes this element's scope and restores the enclosing context, so the next
            // Begin starts from a clean state.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            // The translation element follows the same begin, run, write, end sequence; GroupKey
            // and ItemKey together select the heading text.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b1afb56e19e9e5a6670d5a75ae39e0d713cbb0e175359e160de0c23f3bb7cf049943", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.FieldWeightingAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            #nullable restore
#line 16 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
// ItemKey is read from the static attribute instead of a literal, so the value the helper uses and
// the one recorded on the context cannot differ.
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable

            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        </h1>\r\n                    </div>\r\n                    \r\n                    <div class=\"col\" style=\"text-align:end;\">\r\n                        ");
#nullable restore
#line 20 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                   // The weight drop-down named weight-selection loads its Text/Value items from
                   // GetWeights. The apply button handler later reads the selected item's Value
                   // and sends it as weightId, so the Value field must be what the bulk update
                   // action expects.
                   Write(Html.Kendo().DropDownList()
                        .Name("weight-selection")
                        .DataTextField("Text")
                        .DataValueField("Value")
                        .HtmlAttributes(new { @style = "width:150px", @class = "ml-3" })
                        .DataSource(dataSource =>
                            dataSource
                                .Read(read => read.Action("GetWeights", "FieldWeighting", new { area = "Administration" }))
                        ));

#line default
#line hidden
#nullable disable
            // The apply button's wrapper starts with the disableBtn class and the id
            // update-weight; changeGrid passes this wrapper to the shared helper on every
            // selection change, and the click handler is bound to it by id.
            WriteLiteral("\r\n                    </div>\r\n\r\n                    <div class=\"col-auto p-0\">\r\n                        <div class=\"wrapperBtnTop disableBtn\" id=\"update-weight\">\r\n                            <div class=\"icon-btn-light icon-green kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 31 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                     // The tooltip text goes through Write, so the
                                                                                                     // translated label is HTML-encoded inside the
                                                                                                     // data-tooltip attribute.
                                                                                                     Write(Html.Translation("Generic.Labels", "apply"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                <span class=\"d-flex align-items-center justify-content-center\">\r\n                                    <i class=\"far fa-save\"></i>\r\n                                </span>\r\n                            </div>\r\n                        </div>\r\n\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"field-weighting-content\" class=\"col-12 gridContainer border-distinct-item flex-fill\">\r\n\r\n            <div class=\"col-12 p-0\">\r\n                ");
#nullable restore
#line 44 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
           // The grid is named field-weighting-grid, and every script below finds it by that id.
           // It is bound to FieldWeightingGridViewModel and loads its rows over Ajax, so paging,
           // sorting, filtering and grouping requests are all sent to GetAllWeightableFields.
           Write(Html.Kendo().Grid<FieldWeightingGridViewModel>()
                    .Name("field-weighting-grid")
                    .ColumnMenu(columnMenu =>
                        columnMenu.Messages(message =>
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        // The select column adds row checkboxes; weightGrid.select() in the apply
                        // handler returns the rows checked here.
                        columns.Select().Width(42);

                        // The column is bound to the category id, so sorting, filtering and
                        // grouping use ids, while ClientTemplate shows the label. A group header
                        // uses the first row of its group; for example, a group of rows with
                        // category id 3 shows the column title, a colon, and that first row's
                        // MetadataTypeCategoryLabel. The filter UI is named as a string, so
                        // metadataCategoriesFilter must exist as a global function when the filter
                        // menu opens.
                        columns.Bound(m => m.MetadataTypeCategoryId)
                            .ClientTemplate("#=MetadataTypeCategoryLabel#")
                            .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataCategoryColumnLabel"))
                            .Groupable()
                            .ClientGroupHeaderTemplate((TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataCategoryColumnLabel") + ": #=items[0].MetadataTypeCategoryLabel#"))
                            .Filterable(filterable =>
                                filterable.UI("metadataCategoriesFilter"))
                            .Filterable()
                            .Sortable();

                        // Bound directly to the label text, so the string operators configured
                        // below apply to this column as they stand.
                        columns.Bound(m => m.MetadataTypeLabel)
                            .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataTypeColumnLabel"))
                            .Groupable()
                            .Filterable()
                            .Sortable();

                        // Same scheme as the metadata category column: id for data operations,
                        // label for display, first row of each group for its header, and
                        // fieldCategoriesFilter supplies the filter's drop-down.
                        columns.Bound(m => m.FieldCategoryId)
                            .ClientTemplate("#=FieldCategoryLabel#")
                            .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldCategoryColumnLabel"))
                            .Groupable()
                            .ClientGroupHeaderTemplate((TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldCategoryColumnLabel") + ": #=items[0].FieldCategoryLabel#"))
                            .Filterable(filterable =>
                                filterable.UI("fieldCategoriesFilter"))
                            .Filterable()
                            .Sortable();

                        // The field label is a plain text column; its edits are blocked by the
                        // data source model, not here.
                        columns.Bound(m => m.FieldLabel)
                            .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldColumnLabel"))
                            .Groupable()
                            .Filterable()
                            .Sortable();

                        // The weight column cannot be grouped, and each cell is produced by
                        // calling the global WeightTemplate with the row's data. Its filter uses
                        // the weightFilter drop-down, which reads the same GetWeights list as the
                        // header drop-down, so filter values match the weights offered for update.
                        columns.Bound(m => m.WeightEnumId)
                            .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "weightingColumnLabel"))
                            .Groupable(false)
                            .ClientTemplate("#=WeightTemplate(data)#")
                            .Filterable(filterable =>
                                filterable.UI("weightFilter"))
                            .Sortable();
                    })
                    .Pageable(pageable =>
                    {
                        // The pager offers 10, 20, 50 or 100 rows per page, starts at the data
                        // source's page size of 20, shows up to ten page buttons and has a refresh
                        // button.
                        pageable
                            .Refresh(true)
                            .ButtonCount(10)
                            .PageSizes(new int[] { 10, 20, 50, 100 })
                            .Responsive(false);
                    })
                    .Filterable(f =>
                    {
                        // Extra(true) allows two conditions per column filter. Clear() removes the
                        // default string operators, so exactly the eight listed appear, each with
                        // a translated label.
                        f.Extra(true)
                            .Operators(o => o.ForString(s =>
                                s.Clear()
                                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                ));
                    })
                    .Events(e => e
                        .Change("changeGrid")
                        .ColumnMenuInit("removeColumnMenuOption")
                    )
                    .Sortable()
                    .HtmlAttributes(new { @class = "grid" })
                    .Scrollable(s => s.Height("auto"))
                    .Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .Model(model =>
                        {
                            // FieldId is the row identity. Both click handlers read
                            // dataItem(row).FieldId and send it to the server, and the four label
                            // fields are marked read-only.
                            model.Id(p => p.FieldId);
                            model.Field(m => m.MetadataTypeCategoryLabel).Editable(false);
                            model.Field(m => m.MetadataTypeLabel).Editable(false);
                            model.Field(m => m.FieldCategoryLabel).Editable(false);
                            model.Field(m => m.FieldLabel).Editable(false);
                        })
                        .PageSize(20)
                        .Read(read => read.Action("GetAllWeightableFields", "FieldWeighting", new { area = "Administration" }))
                    )
                );

#line default
#line hidden
#nullable disable
            // The weight template below is a Kendo client template. Text between # marks runs as
            // JavaScript for each row, so #if(cond){#disable-weight#}# adds the class
            // disable-weight only when cond is true. The four icons display a level: Ignore alone,
            // or a run of the three others. For example, a row whose WeightName is Normal gets
            // Ignore and Important disabled and Low and Normal active, while Important leaves only
            // Ignore disabled.
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>


<script id=""weight"" type=""text/x-kendo-template"">
    <div class=""field-weight-template"">
        <i class=""far fa-ban weight-icon kendo-button-tooltip #if(data.WeightName != '");
#nullable restore
#line 125 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                 // The Ignore icon is disabled whenever the row's
                                                                                 // weight is anything but Ignore; its data-weight
                                                                                 // carries the same enum value that the click handler
                                                                                 // reads.
                                                                                 Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#disable-weight#}#\" data-weight=\"");
#nullable restore
#line 125 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                           Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-tooltip=\"");
#nullable restore
#line 125 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                              // Html.Raw writes the weight label without HTML
                                                                                                                                              // encoding, so the label text lands inside the
                                                                                                                                              // double-quoted data-tooltip attribute unchanged.
                                                                                                                                              Write(Html.Raw(ignoreWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""></i>
        <i class=""fas fa-weight-hanging weight-icon kendo-button-tooltip #if(data.WeightName == '");
#nullable restore
#line 126 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                   // The Low icon is active for every weight except
                                                                                   // Ignore, so Low, Normal and Important all show it
                                                                                   // lit.
                                                                                   Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#disable-weight#}#\" data-weight=\"");
#nullable restore
#line 126 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                             Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-tooltip=\"");
#nullable restore
#line 126 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                         Write(Html.Raw(lowWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""></i>
        <i class=""fas fa-weight-hanging weight-icon kendo-button-tooltip #if(data.WeightName == '");
#nullable restore
#line 127 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                   // The Normal icon is disabled for Ignore or Low; for
                                                                                   // example, WeightName Low leaves only the Low icon
                                                                                   // active among the three weight-hanging icons.
                                                                                   Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || data.WeightName == \'");
#nullable restore
#line 127 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                           Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#disable-weight#}#\" data-weight=\"");
#nullable restore
#line 127 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                         Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-tooltip=\"");
#nullable restore
#line 127 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                    Write(Html.Raw(normalWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""></i>
        <i class=""fas fa-weight-hanging weight-icon kendo-button-tooltip #if(data.WeightName != '");
#nullable restore
#line 128 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                 // The Important icon is active only when the row's
                                                                                 // weight is Important itself.
                                                                                 Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#disable-weight#}#\" data-weight=\"");
#nullable restore
#line 128 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                               Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-tooltip=\"");
#nullable restore
#line 128 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                      Write(Html.Raw(importantWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            // Each filter function turns the element that the grid passes in into a drop-down
            // whose items are read from a server URL. The grid calls these by name from the column
            // configuration, so renaming one means changing the matching filterable.UI string.
            WriteLiteral(@"""></i>
    </div>
</script>

<script type=""text/javascript"">

    function weightFilter(element) {
        element.kendoDropDownList({
            dataTextField: ""Text"",
            dataValueField: ""Value"",
            dataSource: {
                transport: {
                    read: """);
#nullable restore
#line 139 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // The URL is resolved on the server with the Administration area, so the
                      // script holds a ready path rather than building one.
                      Write(Url.Action("GetWeights", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""
                }
            }
        });
    }

    function metadataCategoriesFilter(element) {
        element.kendoDropDownList({
            dataTextField: ""Text"",
            dataValueField: ""Value"",
            dataSource: {
                transport: {
                    read: """);
#nullable restore
#line 151 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // Supplies the metadata category filter's items; its Value field must match
                      // the MetadataTypeCategoryId values the grid filters on.
                      Write(Url.Action("GetMetadataCategories", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"\r\n                }\r\n            }\r\n        });\r\n    }\r\n\r\n    function fieldCategoriesFilter(element) {\r\n        element.kendoDropDownList({\r\n            dataTextField: \"Text\",\r\n            dataValueField: \"Value\",\r\n            dataSource: {\r\n                transport: {\r\n                    read: \"");
#nullable restore
#line 165 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // Supplies the field category filter's items, which are matched against
                      // FieldCategoryId in the same way.
                      Write(Url.Action("GetFieldCategories", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // WeightTemplate is compiled once from the #weight script element and is called by the
            // weight column's client template. It must be defined before rows are rendered, and
            // the rows arrive asynchronously from the Ajax read. Every dataBound binds the icon
            // click handler to all .weight-icon elements present at that moment, which is how
            // icons in newly loaded rows receive it.
            WriteLiteral(@"""
                }
            }
        });
    }

    //masked apply button if no items selected
    function changeGrid() {
        DisabledWrappedButtonGrid($(""#field-weighting-grid""), $(""#update-weight""));
    }

    var WeightTemplate = kendo.template($('#weight').html());

    $(document).ready(function () {
        $(window)
            .resize(function () {
                defineHeightForGridScrollable();
            });
        defineHeightForGridScrollable();

        var weightGrid = $(""#field-weighting-grid"").data(""kendoGrid"");

        weightGrid.bind(""dataBound"", function () {
            // Add bind click icon for weight (Ignore, Low, Normal and Important)
            $('.weight-icon')
                .on(""click"",
                    function (e) {
                        var currentModel = weightGrid.dataItem($(e.target).closest(""tr""));
                        var weight = $(this).data(""weight"");
                        updateFieldWeighting(currentModel.FieldId, ");
            // After posting the field's new weight, the handler updates the icons of the clicked
            // cell at once. Each case passes the icons to disable and the icons to enable. The
            // server call reloads the grid afterwards whether it succeeds or fails, so this change
            // only lasts until that reload.
            WriteLiteral(@"weight);
                        var parentHtml = $(this).parent("".field-weight-template"");

                        // Switch type icon clicked
                        switch (weight) {
                            case '");
#nullable restore
#line 214 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Ignore disables Low, Normal and Important and enables
                             // Ignore, matching the template's state for an Ignore row.
                             Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 215 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                              Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 215 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                        Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 215 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                 Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 215 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                          Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 217 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Low disables Ignore, Normal and Important and enables Low
                             // alone.
                             Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 218 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                              Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 218 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                           Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 218 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                    Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 218 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                             Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 220 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Normal disables Ignore and Important and enables Low and
                             // Normal, the same pattern the template draws for a Normal row.
                             Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 221 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                              Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 221 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                 Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 221 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 221 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                  Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 223 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Important disables Ignore only and enables Low, Normal and
                             // Important.
                             Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 224 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                              Write(WeightEnum.Ignore);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 224 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                           Write(WeightEnum.Low);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 224 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                  Write(WeightEnum.Normal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 224 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                             Write(WeightEnum.Important);

#line default
#line hidden
#nullable disable
            // The bulk path collects the FieldId of every selected row, reads the Value of the
            // drop-down's selected item, and posts both as weightId and fieldIds. On success it
            // clears the selection and reloads the grid; on error it only shows the notification,
            // so the selection stays for another try.
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                        }\r\n                    });\r\n        });\r\n\r\n        $(\"#update-weight\").on(\"click\", function () {\r\n            var selectedElements = weightGrid.select();\r\n            var items = [];\r\n            for (var i = 0; i < selectedElements.length; i++) {\r\n                var item = weightGrid.dataItem(selectedElements[i]);\r\n                items.push(item.FieldId);\r\n            }\r\n\r\n            var weightDropdownlist = $(\"#weight-selection\").data(\"kendoDropDownList\");\r\n            var selectWeight = weightDropdownlist.select();\r\n            var selectWeightId = weightDropdownlist.dataItem(selectWeight).Value\r\n\r\n            var data = { weightId: selectWeightId, fieldIds: items };\r\n\r\n            $.ajax({\r\n                type: \"POST\",\r\n                url: \"");
#nullable restore
#line 246 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                 // Bulk updates go to UpdateFieldsWeighting, while single-icon clicks use
                 // UpdateFieldWeighting; the two actions take different parameters.
                 Write(Url.Action("UpdateFieldsWeighting", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // The request asks for a JSON response, and loadNotification receives the parsed
            // result on success or the raw request object on error.
            WriteLiteral(@""",
                data: data,
                dataType: ""json"",
                success: function (result) {
                    loadNotification(result);
                    weightGrid.clearSelection(); // unselect item into the grid
                    weightGrid.dataSource.read(); // refresh the grid
                },
                error: function (result, status, error) {
                    loadNotification(result);
                }
            });
        })
    });

    function updateFieldWeighting(fieldId, weightInternalName) {
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line 264 "F:\من\ناشر 2\PubMedLocal-master - Copy\front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
             // The single-field update posts fieldId and weightInternalName, the value taken from
             // the clicked icon's data-weight, not a weight id.
             Write(Url.Action("UpdateFieldWeighting", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // Reloading on both success and error makes the grid show what the server actually
            // stored, and this replaces the optimistic icon change. weightChangeCss looks only at
            // direct icon children of the given template div whose data-weight equals a listed
            // value: it adds disable-weight for the first list and removes it for the second, and
            // values with no matching icon are skipped.
            WriteLiteral(@""",
            data: { fieldId, weightInternalName },
            success: function (result) {
                loadNotification(result);
                $(""#field-weighting-grid"").data(""kendoGrid"").dataSource.read(); // refresh the grid
            },
            error: function (result, status, error) {
                loadNotification(result);
                $(""#field-weighting-grid"").data(""kendoGrid"").dataSource.read(); // refresh the grid
            }
        });
    }

    // Function change class
    // Accept parameter table activate weights and disable weights and html cell
    function weightChangeCss(listActionDisable, listActionEnable, parentHtml) {
        for (var i = 0; i < listActionDisable.length; i++) {
            parentHtml.children(""i[data-weight='"" + listActionDisable[i] + ""']"").addClass(""disable-weight"");
        }
        for (var i = 0; i < listActionEnable.length; i++) {
            parentHtml.children(""i[data-weight='"" + listActionEnable[i] + ""']"").removeClass(""disable-weight"");
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The page receives these services through property injection before it renders.
        /// WeightService and TranslationProvider are used during rendering for labels, and Url
        /// resolves the action paths written into the scripts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IWeightService WeightService { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the page's view model and drives the Kendo widget builders, the title
        /// helper, Translation and Raw.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<FieldWeightingManagementViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
