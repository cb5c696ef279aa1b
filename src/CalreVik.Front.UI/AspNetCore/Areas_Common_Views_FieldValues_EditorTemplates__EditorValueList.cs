/*
 * Renders the editor for a field whose values come from a value list. It writes a Kendo client
 * template, shown when a search finds nothing, and then a Kendo MultiSelect bound to the field's
 * choices. ExecuteAsync writes the markup in order. The template id computed first is used by both
 * the script tag and the widget, which is how the widget finds its empty-result template. The
 * template's add hint and button depend on Model.Field.MultiSelectValues.UserCanAddValues, and the
 * widget is written only when the field has a value list id.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_FieldValues_EditorTemplates__EditorValueList), "mvc.1.0.view", "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
    using Front = CalreVik.Front;

[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c791ff83bcbb0768f58b7b1d226c5c764f06b6e8", @"/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml")]
[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
public class Areas_Common_Views_FieldValues_EditorTemplates__EditorValueList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel>
{
    #pragma warning disable 1998
    public override async System.Threading.Tasks.Task ExecuteAsync()
    {
            BeginContext(66, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(164, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(218, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 9 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
 
    // Built from the field id so each field on a page gets its own template; for Field.Id 42 this
    // gives "no-data-template_42". The same string is used as the script id and passed to
    // NoDataTemplateId in both widget branches, so they must change together.
    var noDataTemplateId = "no-data-template_" + Model.Field.Id.ToString();

#line default
#line hidden
            BeginContext(293, 9, true);
            WriteLiteral("\r\n<script");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 302, "\"", 324, 1);
#line 15 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
WriteAttributeValue("", 307, noDataTemplateId, 307, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(325, 39, true);
            // The text/x-kendo-tmpl type keeps the browser from running the body as script; Kendo
            // reads it as a template whose #: ... # expressions are evaluated against the widget
            // instance when it is shown.
            WriteLiteral(" type=\"text/x-kendo-tmpl\">\r\n    <div>\r\n");
            EndContext();
#line 17 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
  
    var labelSearchNotFound = TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "valuesListsSearchNotFoundMessage");
    // The inserted argument is a template expression that echoes what the user typed, evaluated in
    // the browser rather than on the server. The label may use only placeholder {0}; an index such
    // as {1} makes string.Format throw FormatException.
    var labelSearch = string.Format(labelSearchNotFound, "'#: instance.input.val() #'");
    // The add hint is appended only when users may add values, the same condition that decides
    // whether the button below is rendered.
    if (Model.Field.MultiSelectValues.UserCanAddValues) labelSearch += TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "valuesListsSearchAddMessage");

#line default
#line hidden
            BeginContext(936, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(947, 26, false);
#line 23 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
// Html.Raw keeps the #: ... # block and any markup in the labels from being HTML-encoded, which
// would stop Kendo from seeing the expression.
Write(Html.Raw(labelSearch));

#line default
#line hidden
            EndContext();
            BeginContext(973, 28, true);
            WriteLiteral("\r\n\r\n    </div>\r\n    <br />\r\n");
            EndContext();
#line 27 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
         if (Model.Field.MultiSelectValues.UserCanAddValues)
        {

#line default
#line hidden
            BeginContext(1066, 32, true);
            WriteLiteral("        <button class=\"k-button\"");
            EndContext();
            // Builds an onclick that calls addNewValueListChoice with the widget element id, the
            // typed text and the selected value list id, each inside single quotes.
            BeginWriteAttribute("onclick", " onclick=\"", 1098, "\"", 1225, 9);
            WriteAttributeValue("", 1108, "addNewValueListChoice(\'#:", 1108, 25, true);
            WriteAttributeValue(" ", 1133, "instance.element[0].id", 1134, 23, true);
            WriteAttributeValue(" ", 1156, "#\',", 1157, 4, true);
            WriteAttributeValue(" ", 1160, "\'#:", 1161, 4, true);
            // Backslashes are doubled first and single quotes escaped second, so the typed text
            // fits inside a single-quoted JavaScript string; in the other order, the backslashes
            // added before the quotes would be doubled again.
            WriteAttributeValue(" ", 1164, "instance.input.val().replace(/\\\\/g, \'\\\\\\\\\').replace(/\'/g, \'\\\\\\\'\')", 1165, 21, true);
            WriteAttributeValue(" ", 1185, "#\',", 1186, 4, true);
            WriteAttributeValue(" ", 1189, "\'", 1190, 2, true);
#line 29 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
// Written on the server, so it is fixed when the page renders, unlike the two instance
// expressions, which are read in the browser.
WriteAttributeValue("", 1191, Model.Field.SelectedValueListId, 1191, 32, false);

#line default
#line hidden
            WriteAttributeValue("", 1223, "\')", 1223, 2, true);
            EndWriteAttribute();
            BeginContext(1226, 15, true);
            WriteLiteral(">\r\n            ");
            EndContext();
            BeginContext(1242, 150, false);
#line 30 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
       Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "valuesListsSearchAddButtonLabel")));

#line default
#line hidden
            EndContext();
            BeginContext(1392, 21, true);
            WriteLiteral("\r\n        </button>\r\n");
            EndContext();
#line 32 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
        }

#line default
#line hidden
            BeginContext(1420, 13, true);
            WriteLiteral("</script>\r\n\r\n");
            EndContext();
#line 35 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
 // Without a value list id no widget is written and only the template script is output.
 if (Model.Field.MultiSelectValues.ValueListId.HasValue)
{
    // The two branches differ only in the preselected values: a new value starts from the field's
    // configured SelectedItems, an existing one from its own stored SelectedItems.
    if (Model.FieldValue.IsNew)
    {

#line default
#line hidden
            BeginContext(1543, 553, false);
#line 39 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
   // Posts the chosen ids under FieldValue.SelectedListChoices. Items use ValueListChoiceLabel as
   // text and ValueListChoiceId as value, at most MaxSelectionCount can be picked, and the widget
   // is disabled when the category lacks the Edit right.
   Write(Html.Kendo().MultiSelectFor(model => model.FieldValue.SelectedListChoices)
        .BindTo(Model.Field.MultiSelectValues.SelectListItems)
        .Value(Model.Field.MultiSelectValues.SelectedItems)
        .DataTextField("ValueListChoiceLabel")
        .DataValueField("ValueListChoiceId")
        .NoDataTemplateId(noDataTemplateId)
        .HtmlAttributes(new {@class = "w-100"})
        .MaxSelectedItems(Model.Field.MultiSelectValues.MaxSelectionCount)
        .Enable(Model.CategoryRights.Edit)
        );

#line default
#line hidden
            EndContext();
#line 49 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
    }
    else
    {

#line default
#line hidden
            BeginContext(2133, 540, false);
#line 52 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
   Write(Html.Kendo().MultiSelectFor(model => model.FieldValue.SelectedListChoices)
        .BindTo(Model.Field.MultiSelectValues.SelectListItems)
        .Value(Model.FieldValue.SelectedItems)
        .DataTextField("ValueListChoiceLabel")
        .DataValueField("ValueListChoiceId")
        .HtmlAttributes(new {@class = "w-100"})
        .NoDataTemplateId(noDataTemplateId)
        .MaxSelectedItems(Model.Field.MultiSelectValues.MaxSelectionCount)
        .Enable(Model.CategoryRights.Edit)
    );

#line default
#line hidden
            EndContext();
#line 62 "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml"
    }
}

#line default
#line hidden
            BeginContext(2686, 2, true);
            WriteLiteral("\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the framework before ExecuteAsync runs;
        /// TranslationProvider supplies every label text in this view.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
