/*
 * Renders one table row that edits a single application setting. The opening `<tr>` carries the
 * setting name as a CSS class and the setting and condition identifiers as data attributes, so
 * page script can read them. The first cell shows the label with an HTML tooltip. The second cell
 * holds hidden fields that post the setting's metadata back, plus one input picked by ValueType: a
 * text box, a password box, a number input, a checkbox, or a Kendo drop-down. For the Json type,
 * rendering stops after the hidden fields, and any unlisted type throws. Mandatory settings add a
 * `required` attribute to most inputs and a translated marker in a red span.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingEditor), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingEditor.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
using CalreVik.Front.BLL.Schedule.Settings;

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Rendering;
#nullable restore
#line 2 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;
#nullable restore
#line 4 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingEditor.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingEditor : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.Schedule.Settings.SettingItemModel>
    {
        #line hidden
        #nullable disable
        /// <summary>
        /// Static attribute for the LongInteger branch; it is handed to the input tag helper as
        /// InputTypeName, so the input renders as `type="number"`.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "number", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Class list for the number input; `userinputcontrol` is the class the settings script
        /// looks for when it locates a setting's input.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("hiddentextbox userinputcontrol"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// itemKey passed to the translation tag helper that renders the mandatory marker.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isMandatory", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Context of the tag helper element currently being rendered. The scope manager's Begin
        /// replaces it and End restores the previous one, so each Begin must be matched by an End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Holds the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so it can be assigned to a tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #nullable restore
        #pragma warning disable 1998
        /// <summary>
        /// Writes the row in document order. The hidden fields come before the ValueType switch, so
        /// every branch posts the metadata. Because the Json branch returns, the closing cell and
        /// row markup and the mandatory marker are not written for that type.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<tr");
            // The class attribute is built from two parts, the literal `trLine` and SettingName,
            // joined by a space. For example, a setting named App_SmtpServer_UserName yields
            // `class="trLine App_SmtpServer_UserName"`.
            BeginWriteAttribute("class", " class=\"", 196, "\"", 229, 2);
            WriteAttributeValue("", 204, "trLine", 204, 6, true);
#nullable restore
#line 3 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
WriteAttributeValue(" ", 210, Model.SettingName, 211, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The definition id, the condition flag, the condition definition id and its value are
            // exposed as data attributes on the row, so client code can read them without a server
            // call.
            WriteLiteral(" data-settingKey=\"");
#nullable restore
#line 3 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                          Write(Model.SettingDefinitionId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-hasconditionsetting=\"");
#nullable restore
#line 3 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                                                                    Write(Model.HasConditionSetting);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-conditionKey=\"");
#nullable restore
#line 3 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                                                                                                             Write(Model.ConditionSettingDefinitionId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-conditionValues=\"");
#nullable restore
#line 3 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                                                                                                                                                        Write(Model.ConditionSettingDefinitionValue);

#line default
#line hidden
#nullable disable
            // Label cell, with an 11/1 column split between the label text and the help icon.
            WriteLiteral("\">\r\n\r\n    <td class=\"formLabel col-2\">\r\n        <div class=\"row m-0\">\r\n            <div class=\"col-11 p-0\">\r\n                <label>\r\n                    ");
#nullable restore
#line 8 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
               Write(Model.SettingLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n            </div>\r\n            <div class=\"col-1 p-0 d-flex align-items-center justify-content-end\">\r\n                <i class=\"fas fa-question-circle helperSetting kendo-label-tooltip\" \r\n           data-tooltip=\"");
#nullable restore
#line 13 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                    // Comment goes into data-tooltip; the script below turns on HTML formatting,
                    // so markup in the comment is shown as formatting rather than as text.
                    Write(Model.Comment);

#line default
#line hidden
#nullable disable
            // This script block is written once per rendered setting. Each copy re-runs the
            // tooltip setup on every `.helperSetting` element already on the page, not only on
            // this row's icon.
            WriteLiteral("\"\r\n           styles=\"color:#808080;\"></i>    \r\n            </div>\r\n        </div>\r\n        \r\n    <script>\r\n        // need mandatory for format html tooltips \r\n        $(\".helperSetting\").tooltip({ html: true });\r\n        </script>\r\n    <td class=\"hiddenEdit  col-10\">\r\n\r\n");
            WriteLiteral("        ");
#nullable restore
#line 22 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   // These hidden fields post the setting's metadata with the edited value. Inside the list
   // editor, the names take the list prefix, for example `Settings[0].SettingId`, so the model
   // binder can rebuild each SettingItemModel.
   Write(Html.HiddenFor(m => m.SettingId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 23 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 24 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingLabel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 25 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.Comment));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 26 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingDefinitionId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 27 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.ValueType));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 28 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.ConditionSettingDefinitionId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 29 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.ConditionSettingDefinitionValue));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 31 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // ValueType is matched with ordinal, case-sensitive string equality; `"string"` in lower
       // case would fall through to the NotImplementedException branch.
       if (Model.ValueType == "String")
      {
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// required is set to "true" for mandatory settings and left out otherwise.
Write(Html.TextBoxFor(m => m.StringValue, Model.IsMandatory ? (object)new { @class = "hiddentextbox userinputcontrol", autocomplete = "off", required = "true" } : new { @class = "hiddentextbox userinputcontrol", autocomplete = "off" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
else if (Model.ValueType == "ProtectedString")
{
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// The settings script sets this flag to true on page load and to false once the user changes the
// password box. An empty box plus a true flag lets the posted value say the stored secret should
// be kept.
Write(Html.HiddenFor(m => m.PreserveExistingValue));

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// With no stored value, a plain password box is shown, required only for mandatory settings. With
// a stored value, the other branch applies.
if (string.IsNullOrEmpty(Model.StringValue))
{
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 39 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// The conditional builds one of two attribute objects; the only difference is the `required`
// entry.
Write(Html.PasswordFor(m => m.StringValue, Model.IsMandatory ? (object)new { @class = "hiddentextbox userinputcontrol", autocomplete = "off", required = "true" } : new { @class = "hiddentextbox userinputcontrol", autocomplete = "off" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 40 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
else
{
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 42 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// A stored value exists, so the box carries a placeholder and never the `required` attribute. An
// empty box therefore passes browser validation and relies on PreserveExistingValue to keep the
// old value.
Write(Html.PasswordFor(m => m.StringValue, new {  @class = "hiddentextbox userinputcontrol", autocomplete = "off", placeholder = "MockPassword" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 43 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
}
else if (Model.ValueType == "LongInteger")
{
    
#line default
#line hidden
#nullable disable
            // LongInteger branch: the input tag helper renders an `<input>` bound to IntegerValue.
            WriteLiteral("            ");
            // Begin opens a new tag helper scope for a self-closing `<input>`; the empty delegate
            // means the element has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "b5e0c5d92c154994af9d73ff5f0cbe07b85baaadc5ca02231522b5052a05d32a16060", async() => {
            }
            );
            // A new InputTagHelper instance is created for this element and stored in the shared
            // field, then registered with the current context.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
            // InputTypeName comes from the static attribute, so the helper emits `type="number"`
            // instead of inferring the type from the property.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
#nullable restore
#line 45 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// asp-for resolves IntegerValue into a model expression. The helper takes the input's name and id
// from it, including any prefix set by an enclosing EditorFor.
__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.IntegerValue);

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The explicit value attribute is captured into the buffer from IntegerValue's text
            // and assigned to the helper's Value. This overrides the value the helper would
            // otherwise take from the model.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 45 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
WriteLiteral((Model.IntegerValue));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("value", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Adds the class list, including `userinputcontrol`, as a plain HTML attribute.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Opens the `required` attribute with a single value; the next call supplies that
            // value.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "required", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 45 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// "true" for mandatory settings, as on the text inputs; a bool false leaves the attribute out.
AddHtmlAttributeValue("", 2821, Model.IsMandatory ? (object)"true" : false, 2821, 39, false);

#line default
#line hidden
#nullable disable
            // Closes the `required` attribute.
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Runs the registered tag helpers. If none of them set content, the element's own
            // child content is rendered, and only then is the output written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
#nullable restore
#line 45 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
            Write(__tagHelperExecutionContext.Output);

#line default
#line hidden
#nullable disable
            // Ends the `<input>` scope and restores the previous execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 46 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
else if (Model.ValueType == "Boolean")
{
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 48 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// CheckBoxFor also writes a hidden input with the value false, so an unchecked box still posts
// BooleanValue as false.
Write(Html.CheckBoxFor(m => m.BooleanValue, new { @class = "userinputcontrol" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 49 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
else if (Model.ValueType == "PredefinedList")
{
    // Options come from SettingDefaultValue split on `;`; for example, "Low;Medium;High" gives
    // three options. A null SettingDefaultValue throws a NullReferenceException here.
    string[] splitValue = Model.SettingDefaultValue.Split(';');
    // An empty StringValue selects the first option. Otherwise the stored value's position is
    // used: "Medium" in the list above gives 1. A value absent from the list gives -1, and a null
    // StringValue also gives -1, because Split never yields null elements.
    var selectedIndex = Model.StringValue == "" ? 0 : Array.IndexOf(splitValue, Model.StringValue);
    
#line default
#line hidden
#nullable disable
#nullable restore
#line 53 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// The drop-down is bound to DropDownListValue, not StringValue. Each option uses the same string
// for its text and its value.
Write(Html.Kendo().DropDownListFor(m => m.DropDownListValue)
        .DataTextField("Text")
        .DataValueField("Value")
        .Items(item => {
            // Items are added in split order, so option positions line up with the index computed
            // above.
            for (var i = 0; i < splitValue.Length; i++)
            {
                    item.Add().Text(splitValue[i]).Value(splitValue[i]);
            }
        })
        .SelectedIndex(selectedIndex)
    );

#line default
#line hidden
#nullable disable
#nullable restore
#line 64 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}
else if (Model.ValueType == "Json")
{
    // Json settings get no input: the method ends here, after the hidden fields are already
    // written.
    return;
}
else
{
    // Any ValueType not handled above aborts rendering of the view with this exception, which
    // names the type.
    throw new NotImplementedException("No input control handler defined for " + Model.ValueType);
}
                
#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 75 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
// Mandatory settings get a red span containing a translated marker.
if (Model.IsMandatory) {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <span class=\"text-danger\">\r\n                ");
            // Starts the translation tag helper scope; its child content is only whitespace.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b5e0c5d92c154994af9d73ff5f0cbe07b85baaadc5ca02231522b5052a05d32a22136", async() => {
                WriteLiteral("\r\n                ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // ItemKey comes from the static `isMandatory` attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
            // The group key literal is captured through the buffer and assigned to GroupKey.
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Same run-then-write sequence as for the number input: child content is used only
            // when the helper leaves the content unmodified.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the translation scope and restores the previous context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </span>\r\n");
#nullable restore
#line 80 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
}

#line default
#line hidden
#nullable disable
            // Closes the edit cell and the row opened at the top.
            WriteLiteral("    </td>\r\n</tr>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Used by the asp-for binding on the number input to build a model expression.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingItemModel, so the lambdas in the HiddenFor, TextBoxFor, PasswordFor and
        /// CheckBoxFor calls resolve against this model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.Schedule.Settings.SettingItemModel> Html { get; private set; }
        /// <summary>
        /// One runner serves every tag helper element in this page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #nullable disable
        /// <summary>
        /// Backing field for the scope manager below; it stays null until the first tag helper
        /// element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily and wired to StartTagHelperWritingScope and EndTagHelperWritingScope, so
        /// tag helper child content is captured into its own buffer rather than written straight to
        /// the page.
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
        /// Holds the InputTagHelper created for the most recent `&lt;input&gt;` element;
        /// CreateTagHelper replaces it each time one is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        /// <summary>
        /// Holds the TranslationTagHelper created for the mandatory marker, replaced on each use.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
    }
}
#pragma warning restore 1591
