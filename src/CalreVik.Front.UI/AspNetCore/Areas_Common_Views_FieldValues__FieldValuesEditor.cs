/*
 * Renders the editing table for field values grouped by category. It starts with an optional
 * reference-data switch, then writes one row per editable field, holding a label, a tooltip, the
 * shared field-value editor template and status icons. The mode in
 * FieldValuesInfos.FieldValuesInfoEntity (Read, Edit or EditReferenceData) decides column widths,
 * which hidden rights are written and which fields appear. Input names carry category and field
 * indices, so the posted form binds back onto FieldValuesInfos.FieldCategories in the same order.
 * A closing script reapplies the active Kendo culture to date and time pickers already on the
 * page.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_FieldValues__FieldValuesEditor), "mvc.1.0.view", "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml")]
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
    using Front = CalreVik.Front;

[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ebd7a49afedd44742ea478d3d02a3062cb07cd3e", @"/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml")]
[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
public class Areas_Common_Views_FieldValues__FieldValuesEditor : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndTrackingViewModel>
{
    #pragma warning disable 1998
    public override async System.Threading.Tasks.Task ExecuteAsync()
    {
            BeginContext(301, 93, true);
            WriteLiteral("\r\n<div class=\"fieldValuesEditor\" id=\"fieldValuesEditorId\">\r\n\r\n    <table class=\"tableEdit\">\r\n");
            EndContext();
#line 6 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
         // The row appears only when reference data is available. The hidden input below posts
         // that flag back, so the posted model keeps it even though nothing here edits it.
         if (Model.FieldValuesInfos.IsReferenceDataAvailable)
        {

#line default
#line hidden
            BeginContext(468, 59, true);
            WriteLiteral("            <tr class=\"trLine col-12\">\r\n                <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 527, "\"", 668, 2);
            WriteAttributeValue("", 535, "formLabel", 535, 9, true);
#line 9 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
// EditReferenceData widens the label column to col-3 and narrows the value column to col-9, while
// other modes use col-2 and col-10, so each row fills 12 grid units either way. The same choice is
// repeated for every field row below.
WriteAttributeValue(" ", 544, Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData ? "col-3" : "col-2" , 545, 123, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(669, 48, true);
            WriteLiteral(">\r\n                    <label class=\"formLabel\">");
            EndContext();
            BeginContext(718, 97, false);
#line 10 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                        Write(TranslationProvider.GetLabel("Generic.Labels", "referenceData"));

#line default
#line hidden
            EndContext();
            BeginContext(815, 52, true);
            WriteLiteral("</label>\r\n                </td>\r\n                <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 867, "\"", 999, 1);
#line 12 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
WriteAttributeValue("", 875, Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData ? "col-9" : "col-10" , 875, 124, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1000, 23, true);
            WriteLiteral(">\r\n                    ");
            EndContext();
            BeginContext(1024, 64, false);
#line 13 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
               Write(Html.HiddenFor(m => m.FieldValuesInfos.IsReferenceDataAvailable));

#line default
#line hidden
            EndContext();
            BeginContext(1088, 22, true);
            WriteLiteral("\r\n                    ");
            EndContext();
            BeginContext(1111, 63, false);
#line 14 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
               // The switch posts FieldValuesInfos.IsReferenceData as a boolean.
               Write(Html.Kendo().SwitchFor(m => m.FieldValuesInfos.IsReferenceData));

#line default
#line hidden
            EndContext();
            BeginContext(1174, 44, true);
            WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");
            EndContext();
#line 17 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
        }

#line default
#line hidden
            BeginContext(1229, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 22 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
         // An index loop rather than foreach, so each expression contains [iCategory] and produces
         // names such as FieldValuesInfos.FieldCategories[0].Id, which model binding maps back to
         // list positions.
         for (var iCategory = 0; iCategory < Model.FieldValuesInfos.FieldCategories.Count; iCategory++)
        {
            var category = Model.FieldValuesInfos.FieldCategories[iCategory];

#line default
#line hidden
            BeginContext(1441, 86, false);
#line 25 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
       // The category's id, label and description inputs are written for each category, whether or
       // not any of its fields are shown, so every category keeps its slot in the posted list.
       Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Id, category.Id));

#line default
#line hidden
            EndContext();
            BeginContext(1542, 92, false);
#line 26 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
       Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Label, category.Label));

#line default
#line hidden
            EndContext();
            BeginContext(1649, 104, false);
#line 27 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
       Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Description, category.Description));

#line default
#line hidden
            EndContext();
#line 28 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
            // Rights are round-tripped only in Read and EditReferenceData modes; in Edit mode the
            // posted categories carry no rights inputs.
            if (Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Read || Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData)
            {

#line default
#line hidden
            BeginContext(1993, 102, false);
#line 30 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
           Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Right.Read, category.Right.Read));

#line default
#line hidden
            EndContext();
            BeginContext(2114, 102, false);
#line 31 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
           Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Right.Edit, category.Right.Edit));

#line default
#line hidden
            EndContext();
            BeginContext(2235, 118, false);
#line 32 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
           Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Right.EditExtended, category.Right.EditExtended));

#line default
#line hidden
            EndContext();
            BeginContext(2372, 106, false);
#line 33 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
           Write(Html.HiddenFor(m => Model.FieldValuesInfos.FieldCategories[iCategory].Right.Delete, category.Right.Delete));

#line default
#line hidden
            EndContext();
#line 34 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
            }

#line default
#line hidden
#line 35 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
             if (category.FieldsAndValues.Any())
            {
                // In Edit mode fields are listed regardless of rights; in the other two modes the
                // category needs both the Read and the Edit right. A category with no fields, or
                // one failing this check, writes nothing beyond its hidden category inputs.
                if (Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Edit as Front.BLL.FieldValues.FieldValuesInfoEntityEnum?
                    ||
                    ((Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Read || Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData)
                    && category.Right.Read && category.Right.Edit)
                )
                {
                    for (var jField = 0; jField < category.FieldsAndValues.Count; jField++)
                    {
                        var fieldAndValue = category.FieldsAndValues[jField];

#line default
#line hidden
            BeginContext(3266, 139, false);
#line 43 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                   // These hidden inputs are written for every field of an allowed category before
                   // editField is checked, so fields without a visible row still post their id,
                   // data type, label and edit flags.
                   Write(Html.HiddenFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField].Field.IsEditable, fieldAndValue.Field.IsEditable));

#line default
#line hidden
            EndContext();
            BeginContext(3428, 163, false);
#line 44 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                       Write(Html.HiddenFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField].Field.RequireExtendedEdition, fieldAndValue.Field.RequireExtendedEdition));

#line default
#line hidden
            EndContext();
            BeginContext(3614, 123, false);
#line 45 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                       Write(Html.HiddenFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField].Field.Id, fieldAndValue.Field.Id));

#line default
#line hidden
            EndContext();
            BeginContext(3760, 161, false);
#line 46 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                       Write(Html.HiddenFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField].Field.DataType.InternalName, fieldAndValue.Field.DataType.InternalName));

#line default
#line hidden
            EndContext();
            BeginContext(3944, 129, false);
#line 47 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                       Write(Html.HiddenFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField].Field.Label, fieldAndValue.Field.Label));

#line default
#line hidden
            EndContext();
#line 48 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                        // Because && binds tighter than ||, this is true in three cases. The first
                        // is Read or EditReferenceData mode with an extended-edition field and the
                        // category EditExtended right. The second is a non-extended field whose
                        // own CategoryRights allows Edit. The third is Edit mode, which shows
                        // every field. Example: Read mode, RequireExtendedEdition true and
                        // EditExtended false make all three parts false, so the row is skipped.
                        var editField = ((Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Read || Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData) && fieldAndValue.Field.RequireExtendedEdition && category.Right.EditExtended)
                                        || (!fieldAndValue.Field.RequireExtendedEdition && fieldAndValue.CategoryRights.Edit || Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Edit);

#line default
#line hidden
#line 49 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                        if (editField == true)
                        {

#line default
#line hidden
            BeginContext(4773, 83, true);
            WriteLiteral("                        <tr class=\"trLine col-12\">\r\n                            <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 4856, "\"", 4997, 2);
            WriteAttributeValue("", 4864, "formLabel", 4864, 9, true);
#line 51 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
WriteAttributeValue(" ", 4873, Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData ? "col-3" : "col-2" , 4874, 123, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4998, 70, true);
            WriteLiteral(">\r\n                                <label class=\"formLabel float-left\"");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 5068, "\"", 5110, 2);
            WriteAttributeValue("", 5073, "tooltipEditor_", 5073, 14, true);
#line 53 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
// The label id, "tooltipEditor_" plus the field id (for field 7, "tooltipEditor_7"), must equal
// the tooltip model's Id below, which is how the tooltip finds its target element.
WriteAttributeValue("", 5087, fieldAndValue.Field.Id, 5087, 23, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5111, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(5113, 25, false);
#line 53 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                                                                                                Write(fieldAndValue.Field.Label);

#line default
#line hidden
            EndContext();
            BeginContext(5138, 10, true);
            WriteLiteral("</label>\r\n");
            EndContext();
#line 54 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                 // The field's InternalDescription becomes the tooltip text, shown
                                 // above the label. The partial is awaited so its markup lands
                                 // inside this cell, before the cell closes.
                                 var model = new Front.UI.Models.Shared.Tooltip.TooltipViewModel
                                {
                                    Text = fieldAndValue.Field.InternalDescription,
                                    Id = "tooltipEditor_" + fieldAndValue.Field.Id,
                                    Position = Kendo.Mvc.UI.TooltipPosition.Top
                                };

#line default
#line hidden
            BeginContext(5631, 83, false);
#line 60 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                               Write(await Html.PartialAsync("~/Views/Shared/Tooltip/_Tooltip.cshtml", model));

#line default
#line hidden
            EndContext();
            BeginContext(5751, 66, true);
            WriteLiteral("                            </td>\r\n                            <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 5817, "\"", 5960, 2);
            WriteAttributeValue("", 5825, "hiddenEdit", 5825, 10, true);
#line 62 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
WriteAttributeValue(" ", 5835, Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData ? "col-9" : "col-10" , 5836, 124, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5961, 35, true);
            WriteLiteral(">\r\n                                ");
            EndContext();
            BeginContext(5997, 167, false);
#line 63 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                           // Passing the full indexed expression keeps the editor template's input
                           // names prefixed with both indices, so its posted values join the
                           // matching field entry.
                           Write(Html.EditorFor(m => m.FieldValuesInfos.FieldCategories[iCategory].FieldsAndValues[jField], "~/Areas/Common/Views/FieldValues/EditorTemplates/_EditorFieldValue.cshtml"));

#line default
#line hidden
            EndContext();
            BeginContext(6164, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
#line 65 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                // Status icons appear only in Read and EditReferenceData modes;
                                // Edit mode shows the editor alone.
                                if ((Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Read || Model.FieldValuesInfos.FieldValuesInfoEntity == Front.BLL.FieldValues.FieldValuesInfoEntityEnum.EditReferenceData))
                                {
                                    if (fieldAndValue.TranslationNeedUpdate)
                                    {

#line default
#line hidden
            BeginContext(6547, 78, true);
            WriteLiteral("                                        <i class=\"fas fa-language mr-1\"></i>\r\n");
            EndContext();
#line 68 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                    }

#line default
#line hidden
#line 69 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                    // A null FieldValue counts as not needing validation, so no
                                    // warning icon is drawn.
                                    if (fieldAndValue.FieldValue?.MustBeValidated ?? false)
                                    {

#line default
#line hidden
            BeginContext(6796, 98, true);
            WriteLiteral("                                        <i class=\"fas fa-exclamation-triangle notValidated\"></i>\r\n");
            EndContext();
#line 71 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                                    }
                                }

#line default
#line hidden
            BeginContext(6968, 66, true);
            WriteLiteral("                            </td>\r\n                        </tr>\r\n");
            EndContext();
#line 74 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
                        }
                    }
                }
            }

#line default
#line hidden
#line 76 "/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml"
        }

#line default
#line hidden
            // Runs once as this markup loads. It applies the current kendo.culture() to pickers
            // created earlier in the page. When an element with the class has no widget, .data
            // returns undefined and that element is skipped.
            BeginContext(7102, 660, true);
            // This literal also closes the table and the div opened at the start of ExecuteAsync,
            // before the script block.
            WriteLiteral(@"    </table>
</div>
<script>
    $("".datePicker"").each(function () {
        var datePicker = $(this).data(""kendoDatePicker"");
        if (typeof datePicker !== ""undefined"") {
            datePicker.setOptions({
                culture: kendo.culture()
            });
        }
    });
    $("".timePicker"").each(function () {
        var timePicker = $(this).data(""kendoTimePicker"");
        if (typeof timePicker !== ""undefined"") {
            timePicker.setOptions({
                culture: kendo.culture()
            });
        }
    });
    $("".dateTimePicker"").each(function () {
        var dateTimePicker = $(this).data(""kendoDateTimePicker"");
        if (typeof dateTimePicker !== ""undefined"") {
            dateTimePicker.setOptions({
                culture: kendo.culture()
            });
        }
    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the framework through RazorInject before rendering; TranslationProvider supplies
        /// the reference-data label and Html writes every input and partial.
        /// </summary>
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndTrackingViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
