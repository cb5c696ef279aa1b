/*
 * Renders one editable table row for a single application setting: a per-row script that shows or
 * hides dependent rows, a label with a tooltip, hidden fields that carry the setting's identity
 * back on post, and one input chosen by the string in ValueType. The row's attributes tie the
 * pieces together. data-settingKey and data-conditionKey let the script link a drop-down to the
 * rows that depend on its value, and the class holding SettingName is what the management script
 * looks up. Only the LongInteger branch uses the tag-helper fields; the other branches write HTML
 * helper output directly.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.UI.Combobox;
    using Kendo.Mvc.UI.Grid;
    using Kendo.Mvc.UI.Notification;
    using Kendo.Mvc.UI.RangeSlider;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.Resource;
    using CalreVik.Front.BLL.Session;
    using CalreVik.BLL.Services.Tags;
    using CalreVik.Framework;
    using CalreVik.Framework.DAL;
    using CalreVik.Contracts;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Front.BLL.Security;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Administration.Models.Users;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    using System.Xml.XPath;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    
    #line default
    #line hidden
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingEditor.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingItemModel>
    {
        /// <summary>
        /// Shared by every render: its value sets the InputTagHelper's InputTypeName, and it is
        /// also added as an attribute, so the number input gets type="number".
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "number", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Added as a plain HTML attribute rather than a tag-helper property, so the class text
        /// passes to the output unchanged and matches the classes the other branches set through
        /// HTML helpers.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("hiddentextbox userinputcontrol"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0219
        /// <summary>
        /// Holds the state of the tag being processed; it is replaced by Begin and restored by End,
        /// so it is only meaningful between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        #pragma warning restore 0219
        /// <summary>
        /// Runs every tag helper added to the current execution context; here that is only the
        /// InputTagHelper.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, which then becomes the input's value.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Backing field for the lazily created scope manager; it stays null on renders that take
        /// no LongInteger branch.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Creates the manager on first use and wires it to this page's writing-scope methods, so
        /// tag-helper content is buffered instead of going straight to the response.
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
        /// Reassigned with a fresh instance from CreateTagHelper each time the LongInteger branch
        /// runs, so no helper state carries over between renders.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the output top to bottom in a fixed order: script, the opening of the row with
        /// its data attributes, the label cell, the hidden fields, one input chosen by ValueType,
        /// and then the closing markup.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
#nullable restore
#line 3 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   

#line default
#line hidden
            // ChangedVisibility finds rows whose data-conditionKey equals this row's
            // data-settingKey and shows each one only if the selected value is in its
            // ';'-separated data-conditionValues. For example, with "A;B", selecting "B" shows the
            // row and "C" hides it. A row with an empty settingKey affects nothing.
            WriteLiteral("\r\n<script>\r\n    function ChangedVisibility(parentTr, valueSelected) {\r\n\r\n        var settingKey = parentTr.attr(\"data-settingKey\");\r\n        if (settingKey != \"\") {\r\n            $(\'tr[data-hasconditionsetting=\"True\"][data-conditionKey=\' + settingKey + \']\').each(function () {\r\n                var valueConditionValues = $(this).attr(\"data-conditionValues\");\r\n                var conditionValuesList = valueConditionValues.split(\';\');\r\n                if (conditionValuesList.includes(valueSelected)) {\r\n                    $(this).show();\r\n                }\r\n                else {\r\n                    $(this).hide();\r\n                }\r\n            });\r\n        }\r\n    }\r\n\r\n    function onDropDownListChange(e) {\r\n        // Handle the change event here\r\n        var parentTr = e.sender.element.closest(\'tr\');\r\n        var valueSelected = e.sender.element.val();\r\n        if (parentTr != undefined && parentTr.length > 0) \r\n        {\r\n            ChangedVisibility(parentTr, valueSelected);\r\n        }\r\n    }\r\n\r\n    $(docu");
            // Applies the same rule once when the page loads, using each drop-down's current
            // value, so dependent rows start in the right state before any change event fires. The
            // script is written once for each row rendered, so each copy adds its own ready
            // handler.
            WriteLiteral(@"ment).ready(function () {
        $('input[data-role=""dropdownlist""]').each(function () {
            var parentTr = $(this).closest('tr');
            var valueSelected = $(this).val();
            if (parentTr != undefined && parentTr.length > 0) {
                ChangedVisibility(parentTr, valueSelected);
            }
        });
    })

</script>

<tr");
            // The class becomes "trLine" followed by SettingName, so a setting's name must also be
            // usable as a CSS class name for row lookups to work.
            BeginWriteAttribute("class", " class=\"", 1558, "\"", 1591, 2);
            WriteAttributeValue("", 1566, "trLine", 1566, 6, true);
            WriteAttributeValue(" ", 1572, 
#nullable restore
#line 29 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                        Model.SettingName

#line default
#line hidden
#nullable disable
            , 1573, 18, false);
            EndWriteAttribute();
            // The setting definition id is the key that dependent rows point to through their
            // data-conditionKey.
            WriteLiteral(" data-settingKey=\"");
            Write(
#nullable restore
#line 29 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                        Model.SettingDefinitionId

#line default
#line hidden
#nullable disable
            );
            // A bool is written as "True" or "False", and the script's selector matches only the
            // exact text "True", so only rows with a condition setting take part in show/hide.
            WriteLiteral("\" data-hasconditionsetting=\"");
            Write(
#nullable restore
#line 29 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                Model.HasConditionSetting

#line default
#line hidden
#nullable disable
            );
            // The id of the setting this row depends on; the script compares it with the driving
            // row's data-settingKey as a string.
            WriteLiteral("\" data-conditionKey=\"");
            Write(
#nullable restore
#line 29 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                                                 Model.ConditionSettingDefinitionId

#line default
#line hidden
#nullable disable
            );
            // A ';'-separated list of values of the driving setting for which this row is visible.
            WriteLiteral("\" data-conditionValues=\"");
            Write(
#nullable restore
#line 29 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                                                                                                                                                               Model.ConditionSettingDefinitionValue

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\">\r\n\r\n    <td class=\"formLabel\">\r\n        <label>\r\n            ");
            // Write HTML-encodes the label, so markup in SettingLabel shows as text.
            Write(
#nullable restore
#line 33 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Model.SettingLabel

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n        </label>\r\n        <i class=\"fas fa-question-circle helperSetting\" \r\n           data-toggle=\"tooltip\" \r\n           data-html=true");
            // Comment is written into both title and data-original-title; the tooltip below is
            // created with html: true, so the encoded comment text can be shown as formatted HTML.
            BeginWriteAttribute("title", "\r\n           title=\"", 2028, "\"", 2062, 1);
            WriteAttributeValue("", 2048, 
#nullable restore
#line 37 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                  Model.Comment

#line default
#line hidden
#nullable disable
            , 2048, 14, false);
            EndWriteAttribute();
            WriteLiteral("\r\n           styles=\"color:#808080;\"\r\n           data-placement=\"top\"\r\n           data-original-title=\"");
            Write(
#nullable restore
#line 40 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                          Model.Comment

#line default
#line hidden
#nullable disable
            );
            // This runs once per row and re-applies the tooltip to every .helperSetting icon
            // already in the page, including the icons of earlier rows.
            WriteLiteral("\"></i>    \r\n    <script>\r\n        // need mandatory for format html tooltips \r\n        $(\".helperSetting\").tooltip({ html: true });\r\n    </script>\r\n    <td class=\"hiddenEdit\">\r\n\r\n");
            WriteLiteral("        ");
#nullable restore
#line 47 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   // The hidden fields post back the setting's identity, label and comment, so the posted model
   // carries them even though the user cannot edit them.
   Write(Html.HiddenFor(m => m.SettingId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 48 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 49 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingLabel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 50 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.Comment));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 51 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingDefinitionId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 52 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   // ValueType is posted back as well, so the same input branch can be chosen when the form is
   // shown again.
   Write(Html.HiddenFor(m => m.ValueType));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 54 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
         // The branches compare ValueType with exact, case-sensitive strings, and each one renders
         // an input bound to a different model property.
         if (Model.ValueType == "String")
        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 55 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // Plain text input bound to StringValue, with browser autocomplete turned off.
       Write(Html.TextBoxFor(m => m.StringValue, new { @class = "hiddentextbox userinputcontrol", autocomplete = "off"}));

#line default
#line hidden
#nullable disable
#nullable restore
#line 56 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "ProtectedString")
        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 58 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // This hidden flag sits in the same cell as the password box, which is where the management
       // script's closest('td') lookup expects to find it.
       Write(Html.HiddenFor(m => m.PreserveExistingValue));

#line default
#line hidden
#nullable disable
#nullable restore
#line 59 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // The password input is bound to the same StringValue property as the plain text branch.
       Write(Html.PasswordFor(m => m.StringValue, new { @class = "hiddentextbox userinputcontrol", autocomplete = "off" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 60 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "LongInteger")
        {
#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            // Opens a tag-helper scope for a self-closing input with no body, which makes it the
            // current execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "c6491a5e8eeeb6236982fc12869742d23580a26e3831e0079b7ae81e8a17df1615133", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
            // Sets the type on the helper and also registers it as an attribute of the tag.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Binds the input to IntegerValue, which supplies the field's name and id.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.IntegerValue);
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Captures IntegerValue as text so that it is set explicitly as the input's value
            // attribute.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 61 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                            WriteLiteral(Model.IntegerValue);

#line default
#line hidden
#nullable disable
            // The captured text is given to the helper as Value and is also recorded as the tag's
            // value attribute.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("value", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Adds the class attribute after the tag-helper attributes, so it appears in the
            // output alongside them.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Runs the InputTagHelper, which fills the output with the input element's attributes.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Content is generated only if no helper has set it already; for a self-closing input
            // it is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished tag, then End restores the outer context so that later writes
            // are not routed into this tag's scope.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 62 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "Boolean")
        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 64 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // Checkbox bound to BooleanValue; it carries only userinputcontrol and not hiddentextbox.
       Write(Html.CheckBoxFor(m => m.BooleanValue, new { @class = "userinputcontrol" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 65 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "PredefinedList")
        {
            // For list settings, SettingDefaultValue holds every choice joined by ';'. For
            // example, "Low;Medium;High" gives three entries.
            string[] splitValue = Model.SettingDefaultValue.Split(';');
            // An empty StringValue selects the first entry. Otherwise the index of the exact match
            // is used, so "High" gives 2. A value not in the list gives -1, which is passed on as
            // is.
            int selectedDefaultIndex = Model.StringValue == "" ? 0 : Array.IndexOf(splitValue, Model.StringValue);
            
#line default
#line hidden
#nullable disable
#nullable restore
#line 69 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       // The drop-down is bound to DropDownListValue, while the starting selection comes from
       // StringValue through selectedDefaultIndex.
       Write(Html.Kendo().DropDownListFor(m => m.DropDownListValue).DataTextField("Text").DataValueField("Value")
            .Items(item =>
            {
                for (int i = 0; i < splitValue.Length; i++)
                {
                    // Each entry is used as both the text and the value, so the posted value is
                    // the entry string itself.
                    item.Add().Text(splitValue[i]).Value(splitValue[i]);
                }
            })
            .SelectedIndex(selectedDefaultIndex)
            .Events(events =>
            {
                // Connects the widget's change event to the script function above, which updates
                // the visibility of dependent rows.
                events.Change("onDropDownListChange");
            }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 80 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "Json")
        {
            // Json settings are hiddens, there is no input
            return;
        }
        else
        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 84 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
            // Any ValueType not handled above stops the render with an exception whose message
            // names that type.
            throw new NotImplementedException("No input control handler defined for " + Model.ValueType);
        }

#line default
#line hidden
#nullable disable
            // Closes the input cell and the row. Json settings return before this point, so their
            // closing tags are not written here.
            WriteLiteral("\r\n");
            WriteLiteral("    </td>\r\n</tr>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are marked with RazorInject and are filled in when the page is
        /// activated. Of them, this page uses ModelExpressionProvider for the number input and Html
        /// for the helpers.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingItemModel, so expressions such as m =&gt; m.StringValue are checked
        /// against that model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingItemModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
