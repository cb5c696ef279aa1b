/*
 * Renders the administration page where each weightable field gets a weight of Ignore, Low, Normal
 * or Important. ExecuteAsync writes the HTML in document order: a header with a menu icon, a
 * translated title, a weight dropdown and an apply button, then a Kendo grid whose rows load by
 * AJAX from GetAllWeightableFields, then a row template and page script. The four weight records
 * are looked up through WeightService before any row markup is written, and their labels become
 * the icon tooltips. On the client, clicking an icon posts one field's new weight to
 * UpdateFieldWeighting and recolours that row's icons straight away. The apply button posts every
 * selected field with the dropdown's weight to UpdateFieldsWeighting and then reloads the grid.
 * The two tag helpers run through one shared execution context field, which each Begin/End pair
 * sets and restores.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Kendo.Mvc.UI;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc;
    using global::CalreVik.BLL.Core.Services;
    using global::CalreVik.BLL.Core.Services.Abstractions;
    using global::CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::CalreVik.BLL.Core.Entities.Abstractions;
    using global::CalreVik.BLL.Core.Entities.Abstractions.Mvc;
    using global::CalreVik.BLL.Core.Entities.Globalization;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    using global::CalreVik.Front.BLL.MVC.Models;
    using global::CalreVik.Front.BLL.MVC.TagHelpers;
    using global::CalreVik.Front.BLL.MVC.TagHelpers.Forms;
    using global::CalreVik.Front.BLL.MVC.TagHelpers.Forms.Forms.Factories;
    using global::CalreVik.Front.BLL.MVC.TagHelpers.Gantt;
    using global::CalreVik.Framework.Expand;
    using global::CalreVik.Framework.Mvc.Extensions;
    using global::CalreVik.Front.UI.Areas.Administration.Controllers;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Collector;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Configuration;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Meta;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Patent;
    using global::CalreVik.Front.UI.Areas.Administration.Models.Weight;
    

    /// <summary>
    /// Page bound to the view at the identifier path, typed to FieldWeightingManagementViewModel;
    /// all output comes from ExecuteAsync, so where each Write sits decides where its text lands in
    /// the response.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/FieldWeighting/FieldWeightingManagement.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_FieldWeighting_FieldWeightingManagement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::CalreVik.Front.UI.Areas.Administration.Models.Weight.FieldWeightingManagementViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes literals and evaluated expressions into the page buffer strictly in order and
        /// awaits only the two tag helper runs; the inline JavaScript is plain text here, so its
        /// server-side pieces (URLs, weight names, labels) are fixed when the page renders.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
  
    // The layout uses this key to highlight the active menu entry; the same key string is passed
    // to the MenuPicture tag helper's Menu attribute in the header below.
    ViewBag.ActiveMenuPath = "Administration_Custom_Weighting";

    // Places this body inside the authenticated layout, which supplies the surrounding page chrome
    // and scripts.
    Layout = "_LayoutAuthenticated";

    // The PageTitle helper resolves the title from the given key, and the layout reads it from
    // ViewBag.
    ViewBag.Title = Html.PageTitle("CustomFieldWeighting");

WriteLiteral("\r\n");
    // Weights
    var ignoreWeight = WeightService.GetByName("Ignore");
    // Together with the Ignore lookup just above, the four weights are fetched once per render so
    // their labels can be written as tooltips into the client row template; the name strings
    // passed here match the names used in the template and script.
    var lowWeight = WeightService.GetByName("Low");
    var normalWeight = WeightService.GetByName("Normal");
    var importantWeight = WeightService.GetByName("Important");



// The ids field-weighting-container and field-weighting-content are passed to DefineHeightContent
// in the script, so renaming either one breaks the height sizing on load and on resize.
WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"field-weighting-container\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n\r\n            <div id=\"page-header-content\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row align-items-center\">\r\n                    <div class=\"col-6 pl-0 d-flex align-items-center my-auto\">\r\n                        <h1>\r\n                            ");
            // Opens a tag helper scope for the MenuPicture element with an empty child-content
            // delegate; the scope manager keeps the execution context that was current before, so
            // End below can restore it.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7da29abbaddf9e709fa0cda31c5662d343015c3d5cccf8936c4fc117c900c0028081", async() => {
            }
            );
            // A fresh tag helper instance is created for this element and added to the context, so
            // RunAsync will process it.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // Switches output into a buffer so that the literal written next becomes the attribute
            // value rather than page text.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 19 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
WriteLiteral("Administration_Custom_Weighting");

#line default
#line hidden
#nullable disable
            // Closes the buffer and hands its text to the tag helper's MenuInternalName, so the
            // icon shown depends on the menu key given here.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Also records the attribute on the context so that it appears among the element's
            // attributes when the output is built.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs every tag helper attached to the context; each one can rewrite the element's
            // tag, attributes and content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the tag helper left the content unchanged, the (empty) child content is run to
            // fill it, so output is never missing its body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element, then End pops the scope and brings back the previous
            // execution context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            // Same Begin/create/attribute/run/End sequence as the menu icon, this time for the
            // translation element that renders the page heading text.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7da29abbaddf9e709fa0cda31c5662d343015c3d5cccf8936c4fc117c900c0029853", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 22 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
WriteLiteral("UI.Administration.FieldWeightingAction");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // groupKey comes from the buffered literal, while itemKey comes from the static
            // attribute declared on the class; the helper needs both to resolve the heading.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The static attribute's value is a string, so this cast always succeeds; the same
            // attribute object is added to the context unchanged on every render.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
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
#line 27 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                   // Dropdown with id weight-selection, filled from GetWeights as Text/Value
                   // pairs; the apply handler reads the selected item's Value and sends it as
                   // weightId, so this dropdown picks the weight for bulk updates.
                   Write(Html.Kendo().DropDownList()
                            .Name("weight-selection")
                            .DataTextField("Text")
                            .DataValueField("Value")
                            .HtmlAttributes(new { style = "width:150px", @class = "ml-3" })
                            .DataSource(dataSource => dataSource
                                .Read(read => read.Action("GetWeights", "FieldWeighting", new { area = "Administration" })))
                        );

#line default
#line hidden
#nullable disable
            // The button wrapper starts with the disableBtn class; changeGrid passes it to
            // DisabledWrappedButtonGrid on every grid selection change, which manages that state
            // from the current selection.
            WriteLiteral("\r\n                    </div>\r\n\r\n                    <div class=\"col-auto p-0\">\r\n                        <div class=\"wrapperBtnTop disableBtn\" id=\"update-weight\">\r\n                            <div class=\"iconBtn-green mr-0\">\r\n                                <div class=\"tooltipText\">");
#nullable restore
#line 37 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                   // The tooltip text is resolved on the server, from
                                                   // the apply label in the generic label group.
                                                   Write(Html.Translation("Generic.Labels", "apply"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-save\"></i></span>\r\n                            </div>\r\n                        </div>\r\n\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"field-weighting-content\" class=\"gridContainer\">\r\n\r\n            <div class=\"col-12 px-0\">\r\n                ");
#nullable restore
#line 47 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
           // Grid with id field-weighting-grid; the script looks it up by this id to bind
           // dataBound, read selections and reload data, so the name must match the selector
           // there.
           Write(Html.Kendo()
                    .Grid<FieldWeightingGridViewModel>()
                    .Name("field-weighting-grid")
                    .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        // The checkbox column provides the row selection that weightGrid.select()
                        // reads in the apply handler.
                        columns.Select().Width(42);
                        // Bound to the category id, so filtering, sorting and grouping work on
                        // ids, while the client template shows the label; the custom filter UI
                        // loads ids from GetMetadataCategories. The group header reads the label
                        // from the first row of the group, which is accurate because every row in
                        // a group has the same id.
                        columns.Bound(m => m.MetadataTypeCategoryId)
                                .ClientTemplate("#=MetadataTypeCategoryLabel#")
                                .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataCategoryColumnLabel"))
                                .Filterable(filterable => filterable.UI("metadataCategoriesFilter"))
                                .Groupable()
                                .ClientGroupHeaderTemplate(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataCategoryColumnLabel") + ": #=items[0].MetadataTypeCategoryLabel#")
                                .Filterable()
                                .Sortable();
                        // A plain label column; grouping and filtering act on the text itself.
                        columns.Bound(m => m.MetadataTypeLabel)
                                .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "metadataTypeColumnLabel"))
                                .Groupable()
                                .Filterable()
                                .Sortable();
                        // Works like the metadata category column: bound to the id, shown as a
                        // label, with a filter dropdown fed by GetFieldCategories and a group
                        // header taken from the first row's label.
                        columns.Bound(m => m.FieldCategoryId)
                                .ClientTemplate("#=FieldCategoryLabel#")
                                .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldCategoryColumnLabel"))
                                .Filterable(filterable => filterable.UI("fieldCategoriesFilter"))
                                .Groupable()
                                .ClientGroupHeaderTemplate(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldCategoryColumnLabel") + ": #=items[0].FieldCategoryLabel#")
                                .Filterable()
                                .Sortable();
                        // Field label column; with the model Id set to FieldId, rows are
                        // identified by id and not by this text.
                        columns.Bound(m => m.FieldLabel)
                                .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "fieldColumnLabel"))
                                .Groupable()
                                .Filterable()
                                .Sortable();
                        // The cell is drawn by WeightTemplate(data), the compiled #weight script,
                        // so the row's WeightName decides which icons are lit; grouping is off for
                        // this column, and filtering uses the weightFilter dropdown that lists
                        // GetWeights.
                        columns.Bound(m => m.WeightEnumId)
                                .ClientTemplate("#=WeightTemplate(data)#")
                                .Title(TranslationProvider.GetLabel("UI.Administration.FieldWeightingAction", "weightingColumnLabel"))
                                .Groupable(false)
                                .Filterable(filterable => filterable.UI("weightFilter"))
                                .Sortable();
                    })
                    .Pageable(pageable => pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new[] { 10, 20, 50, 100 }))
                    .Filterable(f => f
                        .Extra(true)
                        .Operators(o =>
                        {
                            // Clear removes the default string operators, so only the eight listed
                            // below are offered, each with a translated caption.
                            o.ForString(s => s
                                .Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")));
                        })
                    )
                    .Events(e => e
                        .Change("changeGrid")
                    )
                    .Sortable()
                    .HtmlAttributes(new { Class = "grid" })
                    .Scrollable(s => s
                        .Height("auto")
                    )
                    .Groupable()
                    .DataSource(dataSource => dataSource
                    .Ajax()
                    .Model(model =>
                    {
                        // FieldId is the model id; both the icon click and the apply handler send
                        // dataItem(...).FieldId to the server.
                        model.Id(p => p.FieldId);
                       
                        // Together with the next three, these label fields are marked read-only,
                        // so the only change the page sends is a weight.
                        model.Field(m => m.MetadataTypeCategoryLabel).Editable(false);
                        model.Field(m => m.MetadataTypeLabel).Editable(false);
                        model.Field(m => m.FieldCategoryLabel).Editable(false);
                        model.Field(m => m.FieldLabel).Editable(false);
                    })
                    .PageSize(20)
                    .Read(read => read.Action("GetAllWeightableFields", "FieldWeighting", new { area = "Administration" })))
                );

#line default
#line hidden
#nullable disable
            // Client template for the weight cell. Each icon has data-weight set to its weight
            // name, and it gets enable-weight when the row's WeightName is at or above its level.
            // For example, WeightName "Normal" lights the Low and Normal icons, while Ignore and
            // Important stay dimmed.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n<script id=\"weight\" type=\"text/x-kendo-template\">\r\n    <div class=\"field-weight-template\">\r\n        <i class=\"fas fa-ban change-weight disable-weight #if(data.WeightName == \'");
#nullable restore
#line 120 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                       // The weight names written here must equal the
                                                                                                       // WeightName values coming from the server and the
                                                                                                       // data-weight values read by the click handler;
                                                                                                       // otherwise no icon lights up or the switch matches
                                                                                                       // no case.
                                                                                                       Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#enable-weight#}#\" data-weight=\"");
#nullable restore
#line 120 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                          Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" rel=\"tooltip\" title=\"");
#nullable restore
#line 120 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                           // The label is written without HTML encoding into
                                                                                                                                                                                           // the title attribute of the Ignore icon.
                                                                                                                                                                                           Write(Html.Raw(ignoreWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        <i class=\"fas fa-weight-hanging change-weight disable-weight #if(data.WeightName == \'");
#nullable restore
#line 121 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                              Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || data.WeightName == \'");
#nullable restore
#line 121 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                     Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || data.WeightName == \'");
#nullable restore
#line 121 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                   Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#enable-weight#}#\" data-weight=\"");
#nullable restore
#line 121 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                                             // The icon's own data-weight value; this, not the
                                                                                                                                                                                                                                                                                             // class, is what the click handler reads and posts.
                                                                                                                                                                                                                                                                                             Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" rel=\"tooltip\" title=\"");
#nullable restore
#line 121 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                                                                                // The Low label becomes the tooltip of the Low icon.
                                                                                                                                                                                                                                                                                                                                Write(Html.Raw(lowWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        <i class=\"fas fa-weight-hanging change-weight disable-weight #if(data.WeightName == \'");
#nullable restore
#line 122 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                 Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || data.WeightName == \'");
#nullable restore
#line 122 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                        Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#enable-weight#}#\" data-weight=\"");
#nullable restore
#line 122 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                    // The Normal icon is lit for Normal or Important,
                                                                                                                                                                                                                                                                    // which gives the cumulative look shown in the
                                                                                                                                                                                                                                                                    // template example above.
                                                                                                                                                                                                                                                                    Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" rel=\"tooltip\" title=\"");
#nullable restore
#line 122 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                                                                   Write(Html.Raw(normalWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"></i>\r\n        <i class=\"fas fa-weight-hanging change-weight disable-weight #if(data.WeightName == \'");
#nullable restore
#line 123 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                 Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){#enable-weight#}#\" data-weight=\"");
#nullable restore
#line 123 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                            // The Important icon is lit only when the row's
                                                                                                                                                                                                                                                                            // weight is Important.
                                                                                                                                                                                                                                                                            Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" rel=\"tooltip\" title=\"");
#nullable restore
#line 123 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                                                                                                                                                                                         Write(Html.Raw(importantWeight.GetLabel()));

#line default
#line hidden
#nullable disable
            // The three filter functions below turn the grid's filter element into a dropdown fed
            // from a server action, so each filter value is the action's Value field.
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
#line 132 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // The URL is resolved on the server for the Administration area and written
                      // into the script as a literal string.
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
#line 142 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // Metadata category filter values are ids, matching the id-bound column they
                      // filter.
                      Write(Url.Action("GetMetadataCategories", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""
                }
            }
        });
    }

    function fieldCategoriesFilter(element) {
        element.kendoDropDownList({
            dataTextField: ""Text"",
            dataValueField: ""Value"",
            dataSource: {
                transport: {
                    read: """);
#nullable restore
#line 152 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                      // Field category filter values are ids, matching the FieldCategoryId column.
                      Write(Url.Action("GetFieldCategories", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // WeightTemplate is compiled once from the #weight script and reused for every row. On
            // document ready the container height is set and then reset on each window resize.
            // Icon click handlers are bound inside dataBound because each data load redraws the
            // rows and replaces the old icon elements.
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
        DefineHeightContent('#field-weighting-container', '#field-weighting-content');
        DefineTabstripWithGridHeight();
        $(window)
            .resize(function () {
                DefineHeightContent('#field-weighting-container', '#field-weighting-content');
                DefineTabstripWithGridHeight();
            });
        $('#field-weighting-content').scroll(scrollEventAction);

        var weightGrid = $(""#field-weighting-grid"").data(""kendoGrid"");

        weightGrid.bind(""dataBound"", function () {
            // Add bind click icon for weight (Ignore, Low, Normal and Important)
            $('.change-weight')
                .on(""click"",
       ");
            // The clicked icon's row is found through its closest tr, and the POST is sent before
            // the local CSS change; the icons change at once and do not wait for the server reply.
            WriteLiteral(@"             function (e) {
                        var currentModel = weightGrid.dataItem($(e.target).closest(""tr""));
                        var weight = $(this).data(""weight"");
                        updateFieldWeighting(currentModel.FieldId, weight);
                        var parentHtml = $(this).parent("".field-weight-template"");

                        // Switch type icon clicked
                        switch (weight) {
                            case '");
#nullable restore
#line 205 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Ignore dims the Low, Normal and Important icons and lights
                             // only Ignore, so the row shows the same state the template would
                             // draw for WeightName Ignore.
                             Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 206 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                            Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 206 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                            Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 206 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                               Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 206 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 208 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Low dims Ignore, Normal and Important and lights only Low,
                             // matching the template, where Low lights just the Low icon.
                             Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 209 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                            Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 209 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                              Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 209 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                 Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 209 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                  Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 211 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Normal dims Ignore and Important and lights Low and
                             // Normal, the same two icons the template lights for Normal.
                             Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 212 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                            Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 212 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                 Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 212 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                       Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 212 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                                                                      Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                            case \'");
#nullable restore
#line 214 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                             // Clicking Important dims only Ignore and lights the other three,
                             // matching the template's Important row.
                             Write("Important");

#line default
#line hidden
#nullable disable
            WriteLiteral("\':\r\n                                weightChangeCss([\'");
#nullable restore
#line 215 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                            Write("Ignore");

#line default
#line hidden
#nullable disable
            WriteLiteral("\'], [\'");
#nullable restore
#line 215 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                           Write("Low");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 215 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                    Write("Normal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 215 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                                                                                                               Write("Important");

#line default
#line hidden
#nullable disable
            // Apply handler: it collects the FieldId of each selected row, takes the Value of the
            // dropdown's selected item as the weight id, and posts both together. For example,
            // with three rows selected and Low chosen, one request carries three field ids and the
            // Low id.
            WriteLiteral("\'], parentHtml);\r\n                                break;\r\n                        }\r\n                    });\r\n        });\r\n\r\n        $(\"#update-weight\").on(\"click\", function () {\r\n            var selectedElements = weightGrid.select();\r\n            var items = [];\r\n            for (var i = 0; i < selectedElements.length; i++) {\r\n                var item = weightGrid.dataItem(selectedElements[i]);\r\n                items.push(item.FieldId);\r\n            }\r\n\r\n            var weightDropdownlist = $(\"#weight-selection\").data(\"kendoDropDownList\");\r\n            var selectWeight = weightDropdownlist.select();\r\n            var selectWeightId = weightDropdownlist.dataItem(selectWeight).Value\r\n\r\n            var data = { weightId: selectWeightId, fieldIds: items };\r\n\r\n            $.ajax({\r\n                type: \"POST\",\r\n                url: \"");
#nullable restore
#line 237 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
                // Bulk update endpoint; it receives weightId and the fieldIds array in one
                // request.
                Write(Url.Action("UpdateFieldsWeighting", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // On success the notification is shown, the selection is cleared and the grid reloads,
            // so the lit icons come back from the server's saved weights; on error only the
            // notification is shown and the selection stays. updateFieldWeighting posts one field
            // id with a weight name, not an id, and its callbacks do nothing, so the icons keep
            // their local state whatever the server replies. weightChangeCss finds each icon by
            // its data-weight value among the cell's children and removes or adds enable-weight.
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
#line 259 "D:\Projects\CalreVik\CalreVik\Sources\Front\CalreVik.Front.UI\Areas\Administration\Views\FieldWeighting\FieldWeightingManagement.cshtml"
              Write(Url.Action("UpdateFieldWeighting", "FieldWeighting", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
            data: { fieldId, weightInternalName },
            success: function (result) {
            },
            error: function (result, status, error) {
            }
        });
    }

    // Function change class
    // Accept parameter table activate weights and disable weights and html cell
    function weightChangeCss(listActionDisable, listActionEnable, parentHtml) {
        for (var i = 0; i < listActionDisable.length; i++) {
            parentHtml.children(""i[data-weight='"" + listActionDisable[i] + ""']"").removeClass(""enable-weight"");
        }
        for (var i = 0; i < listActionEnable.length; i++) {
            parentHtml.children(""i[data-weight='"" + listActionEnable[i] + ""']"").addClass(""enable-weight"");
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties below are filled in by the view activator before ExecuteAsync runs;
        /// WeightService supplies the four weights read at the top of the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Abstractions.IWeightService WeightService { get; private set; }
        /// <summary>
        /// Supplies the translated grid titles, the filter menu caption and the filter operator
        /// captions used in the grid setup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url turns controller actions into the address strings written into the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html provides the Kendo builders, Translation and PageTitle used above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<FieldWeightingManagementViewModel> Html { get; private set; }
        /// <summary>
        /// Holds the scope manager, which is created lazily on first access.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The first use builds the manager from the page's tag helper writing-scope
                // delegates; every later Begin and End call reuses the same instance.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Instance fields that are reassigned each time their element is processed; each holds the
        /// tag helper that was created most recently.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// The execution context shared by both elements; Begin and End replace it, so it is valid
        /// only between a matching pair.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// A single runner instance is used for both tag helper runs in the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static and read-only, so every render of the page shares this one itemKey attribute for
        /// the heading translation.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "fieldWeightingManagementPageTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the text of the most recent buffered attribute value until it is assigned to a tag
        /// helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
    }
}
#pragma warning restore 1591
