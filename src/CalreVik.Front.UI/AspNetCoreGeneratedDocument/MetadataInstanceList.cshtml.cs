/*
 * Renders the list page for the instances of one metadata type. The page has a header with the
 * type's icon, picture, name and description, then an action bar, then a Kendo grid whose columns
 * are built from the type's field definitions, then the browser script for the total count, row
 * selection, deletion, Excel export and saved grid layout. ExecuteAsync writes everything in page
 * order. The picture and anchor tag helpers each run inside an execution context that a Begin/End
 * pair on the shared scope manager opens and closes. The grid, the Excel button and the script all
 * find the grid by one id built from the metadata type id, so the three must stay in step.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Context;
    using CalreVik.BLL.Core.Entities.AdvancedModule;
    using CalreVik.BLL.Core.Entities.Common;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.Security;
    using CalreVik.BLL.Core.Enums;
    using CalreVik.BLL.Core.Enums.Common;
    using CalreVik.BLL.Core.Filters;
    using CalreVik.BLL.Core.Services.Common;
    using CalreVik.BLL.Core.Services.Common.Abstractions;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Services.Security.Abstractions;
    using CalreVik.BLL.Services.AdvancedModule;
    using CalreVik.BLL.Services.AdvancedModule.Abstractions;
    using CalreVik.BLL.Services.Common.Abstractions;
    using CalreVik.Common;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.Models.Portals;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.AdvancedModule.Models;
    using CalreVik.Front.UI.Controllers.Home;
    using CalreVik.Front.UI.Extensions;
    using CalreVik.Front.UI.Models.Shared;
    using CalreVik.Front.UI.Models.Shared.Grid;
    using CalreVik.Front.UI.Models.Shared.Advanced;
    using CalreVik.Front.UI.Models.Shared.Breadcrumb;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Models.Shared.Menu;
    using CalreVik.Front.BLL.MVC.Models.Shared.Breadcrumb;
    #line default
    #line hidden
    using Microsoft.AspNetCore.Html;

    /// <summary>
    /// Razor page typed on MetadataListViewModel. The Identifier attribute ties the class to its
    /// view path under the AdvancedModule area.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/Metadata/MetadataInstanceList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_Metadata_MetadataInstanceList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in one pass, so moving a block here moves it on the page.
        /// Model.MetadataType and Model.Fields are dereferenced without null checks, so the
        /// controller must always supply both.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");

#nullable restore
#line (2,2)-(11,32) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"

    // Add active menu path for menu control
    ViewBag.ActiveMenuPath = Model.MenuKey;

    // The title comes from the PageTitle helper with this page's resource key. Like the active
    // menu path, it is stored in ViewBag for code that runs after this body rather than being
    // written here.
    ViewBag.Title = Html.PageTitle("AdvancedModuleMetadataInstancesList");

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div id=\"page-header\" class=\"page-detail\">\r\n    <h1>\r\n        ");
#nullable restore
#line (14,10)-(14,27) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
   // TypeIcon goes through Html.Raw, so it is emitted as markup and not escaped text; it must
   // already be well-formed HTML or it will break the header.
   Write(Html.Raw(Model.TypeIcon));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
            // Opens a scope for the self-closing MetadataTypePicture element. The empty body
            // delegate means the element has no child content. This scope must be closed by End
            // before the Add link opens its own scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataTypePicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "3cc10af0cd35afc583ccf7050be223906e27bcce3ac738e7d298fd4cf14b3d9c7728", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper);
#nullable restore
#line (15,73)-(15,102) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The picture tag helper receives only the type id. The same value is also recorded as the
// metadataTypeId attribute on the execution context.
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId = Model.MetadataType.Id;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("metadataTypeId", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs every tag helper bound to the element. If none of them set the content, the
            // body delegate fills it, which yields nothing here.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Pops the scope so the next tag helper starts from the outer context rather than the
            // picture's.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n        ");
#nullable restore
#line (16,10)-(16,34) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
   // Unlike the icon above, InternalName is written through Write, which HTML-encodes it.
   Write(Model.MetadataType.InternalName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </h1>\r\n    <div class=\"infos\">");
#nullable restore
#line (18,27)-(18,54) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
                    // The description is also HTML-encoded, so any markup stored in it appears as
                    // literal text.
                    Write(Model.MetadataType.InternalDescription);

#line default
#line hidden
#nullable disable
            // The empty span is filled by RequestEndHandler in the script with the Total from each
            // grid read. It stays blank until the first read completes.
            WriteLiteral(@"</div>
</div>

<div class=""col-12"">
    <div class=""col text-left"">
        Total : <span id=""NumberOfMetadataInstance""></span>
    </div>
</div>

");
            WriteLiteral(@"
<div class=""col-12"">
    <div class=""buttons-action"">
        <button type=""button"" id=""usergridsave"">
            <i class=""fas fas fa-save""></i>
            <span>
                ");
#nullable restore
#line (37,17)-(37,86) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
           // Labels come from TranslationProvider by group and key, resolved at render time. The
           // save button has no server action of its own; the script binds it to
           // DynamicGrid.saveOption.
           Write(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n\r\n");
#nullable restore
#line (41,2)-(41,33) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
        // The Add link is emitted only when the model grants edition right. Without it, no create
        // link reaches the page.
        if (Model.HaveEditionRight)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            // Opens the anchor scope. Its body delegate writes the plus icon and the translated
            // Add label as the link content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3cc10af0cd35afc583ccf7050be223906e27bcce3ac738e7d298fd4cf14b3d9c11159", async() => {
                WriteLiteral(@"
                <i class=""fas fa-plus-circle""></i>
                <span>
                    ");
#nullable restore
#line (45,21)-(45,89) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
               Write(TranslationProvider.GetLabel("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                </span>\r\n            ");
            }
            );
            // The AnchorTagHelper builds the href from area, controller and action. Controller
            // Metadata and action MetadataInstanceCreate come from the static attributes declared
            // at the bottom of the class.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("AdvancedModule");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // asp-route-id writes into the RouteValues dictionary, so the dictionary must exist.
            // If it is null the page throws InvalidOperationException instead of silently dropping
            // the id.
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#nullable restore
#line (43,129)-(43,152) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The type id is written into an attribute buffer and read back as a string. For example, type id
// 7 gives the route value id "7", so the link points to MetadataInstanceCreate for type 7.
WriteLiteral(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The class attribute is passed through to the output as plain HTML; the helper does
            // not read it.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line (50,2)-(50,5) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (52,2)-(59,37) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
        // Both delete controls require delete right. The dialog model is built first because the
        // button's click handler needs its PopInName.
        if (Model.HaveDeleteRight)
        {
            // Generate html for confirm popin
            var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteMetadataInstances"), new List<DialogActionViewModel>
                    {
                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteMetadataInstances", false)
                    });

#line default
#line hidden
#nullable disable
#nullable restore
#line (59,17)-(59,37) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
            // Renders the confirmation dialog through the shared partial. Its single action is
            // named ConfirmDeleteMetadataInstances, which is the name of the script function below
            // that performs the deletion, so renaming one requires renaming the other.
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
#nullable restore
#line (59,39)-(66,22) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
            // The delete button starts disabled, and onChangeMetadataInstance toggles it from the
            // grid's Change event. Clicking it only opens the dialog; nothing is deleted until the
            // user confirms.
            Write(Html.Kendo().Button()
                .Name("DeleteMetadataInstance")
                .HtmlAttributes(new { type = "button", @class = "bt-dark" })
                .Enable(false)
                .Content("<i class=\"fas fa-trash-alt\"></i><span>" + TranslationProvider.GetLabel("Generic.Labels", "deleteButton") + "</span>")
                .Events(ev => ev
                    .Click("function(){showDialog('" + deleteDialogModel.PopInName + "')}")));

#line default
#line hidden
#nullable disable
#nullable restore
#line (67,2)-(67,5) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        <button type=\"button\" data-grid=\"");
#nullable restore
#line (68,45)-(68,110) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// data-grid holds the grid's name, for example metadataInstances7 for type id 7. The exportExcel
// click handler looks the grid up through this value, so it must equal the Name given to the grid
// below.
Write("metadataInstances" + Model.MetadataType.Id.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral(@""" class=""exportExcel"">
            <i class=""fas fa-file-excel""></i>
            <span>
                ");
#nullable restore
#line (72,17)-(72,80) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
           Write(TranslationProvider.GetLabel("Generic.Labels", "Excel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n");
            WriteLiteral("    </div>\r\n</div>\r\n\r\n<div class=\"col-12\">\r\n\r\n");
#nullable restore
#line (81,1)-(81,129) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
      // The fields are copied into a list so the column loop can index them. A field's position in
      // this list is the index used into every row's FieldValues, so both must come in the same
      // order.
      List<FieldGridViewModel> fields = Model.Fields.ToList();

#line default
#line hidden
#nullable disable
            WriteLiteral("    ");
#nullable restore
#line (83,5)-(198,89) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The grid id is "metadataInstances" plus the type id, the same string the script rebuilds. All
// rows come from one read of GetMetadataInstancesList with the type id. ServerOperation(false)
// makes paging (20 rows by default, choices 10 to 100), sorting, grouping and filtering run in the
// browser on that data. AutoBind(false) stops the grid from reading as soon as it is created.
Write(Html.Kendo().Grid<MetadataInstancesListGridViewModel>()
        .Name("metadataInstances" + Model.MetadataType.Id.ToString())
        .ColumnMenu(columnMenu =>
        {
            // Only the column menu's Filter caption is translated here. The string filter
            // operators are cleared and re-added later with translated names, so only the listed
            // operators are offered.
            columnMenu
                .Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
        })
        .Columns(columns =>
        {
            // Checkbox selection column. With PersistSelection enabled, selected rows are
            // remembered across pages, and the delete confirmation reads that selection.
            columns.Select().Width(42);
            // This column only shows an eye link to MetadataInstanceAction. The link is built with
            // the Kendo template expression #=Id# as its id. The column is left out of filtering,
            // sorting, grouping and the column menu, so it cannot be hidden.
            columns.Bound(i => i.Id).Width(70).Title(" ")
                    .Filterable(false)
                    .Groupable(false)
                    .Sortable(false)
                    .IncludeInMenu(false)
                    .ClientTemplate("<a class='decoration-none fa fa-eye' href='" + Url.Action("MetadataInstanceAction", "Metadata", new { area = "AdvancedModule", id = "#=Id#" }) + "'></a>");
            // The workflow column exists only when the type has an active workflow. This shifts
            // every field column one place to the right in the layout, but field values are still
            // read by field index.
            if (Model.HasActiveWorkflow)
            {
                // The template draws nothing when State.Label is null. Otherwise it draws a square
                // in State.Color with the label as its tooltip title and an icon chosen by
                // getFontAwesomeOfOperation from TargetOperation.
                columns.Bound(i => i.State.Label).ClientHeaderTemplate("<i class='fas fa-exchange-alt'></i>").Title("Workflow")
                .ClientTemplate("#if(data.State.Label !==null ){#<div data-placement='right' title='#=data.State.Label#' style='background-color:#=data.State.Color#' class='stateColor-2x d-flex justify-content-center align-items-center'><i class='fas #=getFontAwesomeOfOperation(data.TargetOperation)# text-white'></i></div>#}#")
                .Width(30);
            }
            // One column is added per field, chosen by comparing the field's DataType string with
            // FieldType member names. iField is written into each client template as a literal
            // number, so the third field, for example, renders predefinedListTemplate(data, 2).
            for (var iField = 0; iField < fields.Count; iField++)
            {
                FieldGridViewModel field = fields[iField];
                // Predefined lists render each row's ValueListChoices as a bullet list through
                // predefinedListTemplate. The header gets a data-fildtype attribute carrying the
                // DataType, and fields not marked DisplayInList start hidden but can be shown from
                // the column menu.
                if (field.DataType == nameof(CalreVik.BLL.Core.Enums.Common.FieldType.PredefinedList))
                {
                    columns.Bound(instance => instance.FieldValues[iField].Value).Title(field.LabelName).Hidden(!field.DisplayInList)
                        .HeaderHtmlAttributes(new { data_fildtype = field.DataType })
                        .ClientTemplate("#=predefinedListTemplate(data, " + iField + ")#");
                }
                else if (field.DataType == nameof(CalreVik.BLL.Core.Enums.Common.FieldType.Boolean))
                {
                    // Booleans are compared as text, so only the exact string 'True' shows a green
                    // check. 'true', 'False', an empty value or null all show the red cross.
                    columns.Bound(instance => instance.FieldValues[iField].Value).Title(field.LabelName).Hidden(!field.DisplayInList)
                       .ClientTemplate("#if(data.FieldValues[" + iField + "].Value == 'True'){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#")
                        .HeaderHtmlAttributes(new { data_fildtype = field.DataType });
                }
                else if (field.DataType == nameof(CalreVik.BLL.Core.Enums.Common.FieldType.LongInteger))
                {
                    // LongInteger fields bind to IntValue rather than the text Value, so the grid
                    // sorts and filters this column on that member.
                    columns.Bound(instance => instance.FieldValues[iField].IntValue).Title(field.LabelName).Hidden(!field.DisplayInList)
                        .HeaderHtmlAttributes(new { data_fildtype = field.DataType });
                }
                else if (field.DataType == nameof(CalreVik.BLL.Core.Enums.Common.FieldType.Decimal))
                {
                    // Decimal fields bind to DecimalValue for the same reason.
                    columns.Bound(instance => instance.FieldValues[iField].DecimalValue).Title(field.LabelName).Hidden(!field.DisplayInList)
                        .HeaderHtmlAttributes(new { data_fildtype = field.DataType });
                }
                else
                {
                    // Every other type binds Value with Encoded(false), so the grid inserts the
                    // stored text as markup rather than escaping it.
                    columns.Bound(instance => instance.FieldValues[iField].Value).Title(field.LabelName).Hidden(!field.DisplayInList).Encoded(false)
                        .HeaderHtmlAttributes(new { data_fildtype = field.DataType });
                }
            }
        })
        .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
        .AutoBind(false)
        .Groupable()
        .Sortable(true)
        .Events(e => e.Change("onChangeMetadataInstance").DataBound("onDataBound"))
        .ColumnMenu(c => c.Enabled(true).Filterable(true))
        .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))
                )
        )
        .Mobile()
        .Excel(excel => excel.FileName(Model.MetadataType.InternalName + ".xlsx").Filterable(true)
            .AllPages(true)
            .ProxyURL(Url.Action("ExportServer", "Export", new { area = "Common" })))
        .PersistSelection(true)
        .DataSource(dataSource =>
         dataSource.Ajax().ServerOperation(false).PageSize(20)
        .Read(read => read.Action("GetMetadataInstancesList", "Metadata", new { metaDataTypeId = Model.MetadataType.Id }))
        .Events(events => events.Error("TelerikGridErrorHandler").RequestEnd("RequestEndHandler")))
        .Resizable(resize => resize.Columns(true))
        .Reorderable(reorder => reorder.Columns(true))
    );

#line default
#line hidden
#nullable disable
            // predefinedListTemplate returns an empty list when ValueListChoices is null and
            // encodes each choice with kendo.htmlEncode. The type id is then written inside a
            // quoted JS string, so metadataTypeId holds it as text.
            WriteLiteral(@"
</div>

<script type=""text/javascript"">

    /**
     * Kendo client Template for element of type Predefined list in metadata instances grid
     */
    function predefinedListTemplate(data, iField) {
        var result = ""<ul class='list-unstyled'>"";
        var listValues = data.FieldValues[iField].ValueListChoices;
        
        if (listValues != null) {
            for (var i = 0; i < listValues.length; i++)
            {
                result = result + ""<li>"" + kendo.htmlEncode(listValues[i]) + ""</li>"";
            }
        }
        return result + ""</ul>"";
    }

    var metadataTypeId = '");
#nullable restore
#line (212,27)-(212,50) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The script rebuilds the grid id as "#metadataInstances" plus this value, which must match the
// grid Name above.
Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    DynamicGrid.urlSaveUserGridOption = \'");
#nullable restore
#line (213,40)-(213,94) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The save and load URLs are assigned to DynamicGrid at script parse time, before document ready,
// where loadOption and saveOption make use of them.
Write(Url.Action("SaveUSerGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    DynamicGrid.urlLoadUserGridOption = \'");
#nullable restore
#line (214,40)-(214,94) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
Write(Url.Action("LoadUserGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            // RequestEndHandler updates the total only when the response carries a Total property.
            // ConfirmDeleteMetadataInstances collects the Id of each selected row and posts them
            // as selectedItems.
            WriteLiteral(@"';
    //masked button delete if no items selected
    function onChangeMetadataInstance()
    {
        DisabledButtonGrid($(""#metadataInstances"" + metadataTypeId), $(""#DeleteMetadataInstance""));
    }

    //Event in the grid loading end for update numbre of metadata instance
    function RequestEndHandler(arg)
    {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))
        {
            // Display the total Records in the span html tag
            $('#NumberOfMetadataInstance').html(arg.response.Total);
        }
    }

    function ConfirmDeleteMetadataInstances()
    {
        var grid = $(""#metadataInstances"" + metadataTypeId).data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            //grid.removeRow(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedItems: items };
        $.ajax({
            type: ""POST"",
            url: """);
#nullable restore
#line (238,18)-(238,98) 1 "D:\projet\DraleRel\DraleRel.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceList.cshtml"
// The delete endpoint URL is resolved on the server and inlined as a string into the ajax call.
Write(Url.Action("MetadataInstancesDelete", "Metadata", new { area = "AdvancedModule" }));

#line default
#line hidden
#nullable disable
            // On success the selection is cleared and the rows are removed locally without a new
            // read. If the server asks for a portal refresh, the menu reloads after 3000 ms. On
            // error the raw response goes to loadNotification.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result.notifications);
                grid.clearSelection();
                for (var i = 0; i < selectedElements.length; i++)
                {
                    grid.removeRow(selectedElements[i]);
                }

                if (result.needPortalRefresh)
                {
                    var delay = 3000;
                    setTimeout(function() {
                        menu.LoadPortalMenu(true);
                    }, delay);
                }
                
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }
    //When the document is ready, load grid option.
    $(document).ready(function()
    {
        DynamicGrid.grid = $(""#metadataInstances"" + metadataTypeId).data(""kendoGrid"");
        DynamicGrid.loadOption(");
            // On document ready, DynamicGrid is pointed at this grid and the saved options are
            // loaded, then the export and save buttons are wired. The export handlers find their
            // grid through the data-grid attribute, so one handler serves any grid on the page.
            // onDataBound re-enables tooltips on the workflow squares after each render.
            WriteLiteral(@");
        $("".exportExcel"").click(function ()
        {
            var gridName = $(this).data(""grid"");
            var grid = $(""#"" + gridName).data(""kendoGrid"");
            grid.saveAsExcel();
        });
        $("".exportPdf"").click(function ()
        {
            var gridName = $(this).data(""grid"");
            var grid = $(""#"" + gridName).data(""kendoGrid"");
            grid.saveAsPDF();
        });
        $(""#usergridsave"")
            .on(""click"",
                function()
                {
                    DynamicGrid.saveOption();
                });
    });

    function onDataBound()
    {
        $('.stateColor-2x').tooltip();
    }
</script>



");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected before ExecuteAsync runs. TranslationProvider supplies every label on the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on the page model; used for the title, Raw output, the partial dialog and the
        /// Kendo builders.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel> Html { get; private set; }
        /// <summary>
        /// Context of the tag helper element currently being rendered, replaced on each Begin and
        /// restored on End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds an attribute value written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute until it is assigned to a helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use and kept for the life of the page instance. It is built from the
        /// start and end writing-scope callbacks, so tag helper content is captured rather than
        /// written straight to the response.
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
        /// <summary>
        /// Set by CreateTagHelper each time its element is rendered, and read only while that
        /// element is processed.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// The Add link's controller, action and CSS class never vary, so these attributes are
        /// built once and shared by every rendering.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Metadata", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "MetadataInstanceCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("metadataInstanceCreate bt-blue"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
