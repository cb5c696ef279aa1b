#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 3 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#line 4 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 5 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Dto;

#line default
#line hidden
#line 6 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.BLL;

#line default
#line hidden
#line 7 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.DAL;

#line default
#line hidden
#line 8 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#line 9 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Framework;

#line default
#line hidden
#line 10 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 11 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.HtmlHelpers;

#line default
#line hidden
#line 12 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 13 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Navigation;

#line default
#line hidden
#line 14 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 15 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TemplateEngine;

#line default
#line hidden
#line 16 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Extensions;

#line default
#line hidden
#line 1 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Settings;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f9251e909fd102048f7c6d43464526f649c37f09", @"/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingEditor.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingItemModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "number", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("hiddentextbox userinputcontrol"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(163, 9, true);
            WriteLiteral("\r\n\r\n\r\n<tr");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 172, "\"", 205, 2);
            WriteAttributeValue("", 180, "trLine", 180, 6, true);
#line 6 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
WriteAttributeValue(" ", 186, Model.SettingName, 187, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(206, 62, true);
            WriteLiteral(">\r\n\r\n    <td class=\"formLabel\">\r\n        <label>\r\n            ");
            EndContext();
            BeginContext(269, 18, false);
#line 11 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Model.SettingLabel);

#line default
#line hidden
            EndContext();
            BeginContext(287, 138, true);
            WriteLiteral("\r\n        </label>\r\n        <i class=\"fas fa-question-circle helperSetting\" \r\n           data-toggle=\"tooltip\" \r\n           data-html=true");
            EndContext();
            BeginWriteAttribute("title", "\r\n           title=\"", 425, "\"", 459, 1);
#line 14 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
WriteAttributeValue("", 445, Model.Comment, 445, 14, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(460, 103, true);
            WriteLiteral("\r\n           styles=\"color:#808080;\"\r\n           data-placement=\"top\"\r\n           data-original-title=\"");
            EndContext();
            BeginContext(564, 13, false);
#line 17 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
                                        Write(Model.Comment);

#line default
#line hidden
            EndContext();
            BeginContext(577, 179, true);
            WriteLiteral("\"></i>    \r\n    <script>\r\n        // need mandatory for format html tooltips \r\n        $(\".helperSetting\").tooltip({ html: true });\r\n    </script>\r\n    <td class=\"hiddenEdit\">\r\n\r\n");
            EndContext();
            BeginContext(855, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(864, 32, false);
#line 24 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingId));

#line default
#line hidden
            EndContext();
            BeginContext(896, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(907, 34, false);
#line 25 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingName));

#line default
#line hidden
            EndContext();
            BeginContext(941, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(952, 35, false);
#line 26 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingLabel));

#line default
#line hidden
            EndContext();
            BeginContext(987, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(998, 30, false);
#line 27 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.Comment));

#line default
#line hidden
            EndContext();
            BeginContext(1028, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1039, 42, false);
#line 28 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.SettingDefinitionId));

#line default
#line hidden
            EndContext();
            BeginContext(1081, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1092, 32, false);
#line 29 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
   Write(Html.HiddenFor(m => m.ValueType));

#line default
#line hidden
            EndContext();
            BeginContext(1124, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
#line 31 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
      
        if (Model.ValueType == "String")
        {

#line default
#line hidden
            BeginContext(1206, 108, false);
#line 33 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Html.TextBoxFor(m => m.StringValue, new {@class = "hiddentextbox userinputcontrol", autocomplete="off"}));

#line default
#line hidden
            EndContext();
#line 34 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "ProtectedString")
        {

#line default
#line hidden
            BeginContext(1418, 44, false);
#line 36 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Html.HiddenFor(m => m.PreserveExistingValue));

#line default
#line hidden
            EndContext();
            BeginContext(1477, 109, false);
#line 37 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Html.PasswordFor(m => m.StringValue, new {@class = "hiddentextbox userinputcontrol", autocomplete="off"}));

#line default
#line hidden
            EndContext();
#line 38 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "LongInteger")
        {

#line default
#line hidden
            BeginContext(1673, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(1685, 113, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "f9251e909fd102048f7c6d43464526f649c37f0912859", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.IntegerValue);
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#line 41 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
WriteLiteral(Model.IntegerValue);

#line default
#line hidden
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("value", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1798, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 42 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "Boolean")
        {

#line default
#line hidden
            BeginContext(1894, 74, false);
#line 44 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Html.CheckBoxFor(m => m.BooleanValue, new {@class="userinputcontrol"}));

#line default
#line hidden
            EndContext();
#line 45 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else if (Model.ValueType == "PredefinedList")
        {
            var splitValue = Model.SettingDefaultValue.Split(';');
            int selectedIndex = (Model.StringValue == "") ? 0 : Array.IndexOf(splitValue, Model.StringValue);

#line default
#line hidden
            BeginContext(2251, 525, false);
#line 49 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
       Write(Html.Kendo().DropDownListFor(m => m.DropDownListValue)
                .DataTextField("Text")
                .DataValueField("Value")
                .Items(item =>
                {
                    for (var i = 0; i < splitValue.Length; i++)
                    {
                        item.Add().Text(splitValue[i]).Value(splitValue[i]);
                    }
                })
                .SelectedIndex(selectedIndex));

#line default
#line hidden
            EndContext();
#line 59 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingEditor.cshtml"
        }
        else
        {
            if (Model.ValueType == "Json")
            {
                // No UI possible
                return;
            }
            else
            {
                throw new NotImplementedException("No input control handler defined for " + Model.ValueType);
            }
        }

#line default
#line hidden
            BeginContext(3034, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(3142, 16, true);
            WriteLiteral("    </td>\r\n</tr>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingItemModel> Html { get; private set; }
        global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
