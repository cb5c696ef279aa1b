#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.ViewModels;
    using CalreVik.Front.UI.ViewModels.Base;
    using CalreVik.Front.BLL;
    using CalreVik.Front.UI.Areas.Import.Models.Schedule;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
#nullable restore
#line 1 "_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Razor;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Schedule/_DiscoverElements.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Import_Views_Schedule__DiscoverElements : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "allSelected", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "allUnselected", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
#pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
#pragma warning restore 0169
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
WriteLiteral("\r\n");

#line 3 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
  
    var primaryGroupStyle = "list-group-item ";

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
WriteLiteral("\r\n<style>\r\n    .database-selection-error {\r\n        border: red 2px solid;\r\n    }\r\n</style>\r\n\r\n");
#nullable restore
#line 18 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
 for (int i = 0; i < Model.Parameter.Settings.Count; i++) { 

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingId));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingName));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingLabel));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].Comment));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingDefinitionId));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].ValueType));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
       Write(Html.HiddenFor(m => m.Parameter.Settings[i].StringValue));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
} 

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n<script>\r\n    function manageSaveBtn(isEnable) {\r\n        if (isEnable) {\r\n            $(\"#saveScheduleSettings\").removeClass(\"disableBtn\");\r\n        }\r\n        else {\r\n            $(\"#saveScheduleSettings\").addClass(\"disableBtn\");\r\n        }\r\n    }\r\n    function onCheck(e) {\r\n        var saveBtnEnable = false;\r\n\r\n        var discoverElement = $(\".inputCheckDiscover\");\r\n\r\n        for (var i = 0; i < discoverElement.length; i++) {\r\n            if (discoverElement[i].checked && discoverElement[i].type == \"checkbox\") {\r\n                manageSaveBtn(true);\r\n                return;\r\n            }\r\n        }\r\n\r\n        manageSaveBtn(false);\r\n    }\r\n</script>\r\n");
#nullable restore
#line 52 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
 switch (Model.ScheduleTechnologyCategory)
{
case "Bdd": {

#line default
#line hidden
#nullable disable
WriteLiteral("        <script>\r\n            $(document).ready(function () {\r\n                $(\".selectAll\").on(\"click\", function () {\r\n                    $(\".inputCheckDiscover\").not(\".k-checkbox:disabled\").prop(\"checked\", true);\r\n                    onCheck();\r\n                })\r\n                $(\".unselectAll\").on(\"click\", function () {\r\n                    $(\".inputCheckDiscover\").not(\".k-checkbox:disabled\").prop(\"checked\", false);\r\n                    onCheck();\r\n                })\r\n                onCheck()\r\n            });\r\n        </script>\r\n        <div class=\"row\">\r\n            <div class=\"col-12 buttons-action justify-content-start\">\r\n                <button type=\"button\" class=\"btn selectAll fixed\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7772febf825fef1afdb40dbc5366a44341637f32e82e12f55464759847d5b86e11841", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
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
            WriteLiteral("\r\n                </button>\r\n                <button type=\"button\" class=\"btn unselectAll fixed\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7772febf825fef1afdb40dbc5366a44341637f32e82e12f55464759847d5b86e13907", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n\r\n            <div class=\"col-12\">\r\n                <ul class=\"list-group list-group-flush\">\r\n");
#nullable restore
#line 92 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                     for (int i = 0; i < Model.DiscoverElements.Count; i++)
                    {
                        primaryGroupStyle = Model.DiscoverElements[i].ReadOnly ? "list-group-item list-group-item-dark" : "list-group-item ";

#line default
#line hidden
#nullable disable
WriteLiteral("                        <li");
            BeginWriteAttribute("class", " class=\"", 3608, "\"", 3626, 1);
#nullable restore
#line 96 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
WriteAttributeValue("", 3616, primaryGroupStyle, 3616, 10, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                            <div class=\"row\">\r\n                                <div class=\"col-1 text-right\">\r\n                                    ");
#nullable restore
#line 99 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Html.Kendo().CheckBoxFor(m => m.DiscoverElements[i].Selected).Enable(!Model.DiscoverElements[i].ReadOnly).HtmlAttributes(new { @class = "inputCheckDiscover", onchange = "onCheck();" }));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                </div>\r\n                                <div class=\"col-11\">\r\n                                    ");
#nullable restore
#line 102 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Model.DiscoverElements[i].InternalName);

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                    ");
#nullable restore
#line 103 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Html.HiddenFor(m => m.DiscoverElements[i].InternalName));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                    ");
#nullable restore
#line 104 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Html.HiddenFor(m => m.DiscoverElements[i].Id));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                    ");
#nullable restore
#line 105 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Html.HiddenFor(m => m.DiscoverElements[i].ReadOnly));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                    ");
#nullable restore
#line 106 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                               Write(Html.HiddenFor(m => m.DiscoverElements[i].Selected));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </li>\r\n");
#nullable restore
#line 109 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                    }

#line default
#line hidden
#nullable disable
WriteLiteral("                </ul>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 113 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
            break;
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 115 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
case "Etl": {

#line default
#line hidden
#nullable disable
WriteLiteral("        <script>\r\n            $(document).ready(function () {\r\n                onCheck()\r\n            });\r\n\r\n            function onCheckThreeView(e) {\r\n                var saveBtnEnable = false;\r\n\r\n                var discoverElement = $(\".DiscoverElement\");\r\n\r\n                for (var i = 0; i < discoverElement.length; i++) {\r\n                    if (discoverElement[i].checked) {\r\n                        manageSaveBtn(true);\r\n                        return;\r\n                    }\r\n                }\r\n                manageSaveBtn(false);\r\n            }\r\n        </script>\r\n        <ul class=\"list-group list-group-flush\">\r\n");
#nullable restore
#line 149 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
             for (int iteratorDiscovertElement = 0; iteratorDiscovertElement < Model.DiscoverElements.Count; iteratorDiscovertElement++)
            {
   var discoverElement=Model.DiscoverElements[iteratorDiscovertElement];
                primaryGroupStyle = Model.DiscoverElements[iteratorDiscovertElement].ReadOnly ? "list-group-item list-group-item-dark" : "list-group-item ";

#line default
#line hidden
#nullable disable
WriteLiteral("                <li");
            BeginWriteAttribute("class", " class=\"", 5943, "\"", 5961, 1);
#nullable restore
#line 155 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
WriteAttributeValue("", 5951, primaryGroupStyle, 5951, 10, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <div class=\"row\">\r\n                        <div class=\"col-1 text-right\">\r\n");
#nullable restore
#line 158 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                if (Model.DiscoverElements[iteratorDiscovertElement].EditMode || Model.DiscoverElements[iteratorDiscovertElement].ReadOnly)
                {

#line default
#line hidden
#nullable disable
WriteLiteral("                            ");
#nullable restore
#line 160 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.Kendo().CheckBoxFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected).HtmlAttributes(new { @class = "inputCheckDiscover", id = discoverElement.Id, disabled = "disabled" }));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line 161 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                }
                else
                {

#line default
#line hidden
#nullable disable
WriteLiteral("                            ");
#nullable restore
#line 164 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.Kendo().CheckBoxFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected).HtmlAttributes(new { @class = "inputCheckDiscover", id = discoverElement.Id, onchange = "onCheck();" }));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line 165 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                }

#line default
#line hidden
#nullable disable
WriteLiteral("                        </div>\r\n                        <div class=\"col-11 text-left\">\r\n                            ");
#nullable restore
#line 168 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(discoverElement.InternalName);

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            ");
#nullable restore
#line 169 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].InternalName));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            ");
#nullable restore
#line 170 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Value));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            ");
#nullable restore
#line 171 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Id));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            ");
#nullable restore
#line 172 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            ");
#nullable restore
#line 173 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                       Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].ReadOnly));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                        </div>\r\n                        <div ");
#nullable restore
#line 175 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                          
                            var paramsStyle = "col-12 parameterElement";

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                             ");
#nullable restore
#line 177 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                            if (!Model.DiscoverElements[iteratorDiscovertElement].EditMode)
                            {
                                paramsStyle += " d-none";
                            }

#line default
#line hidden
#nullable disable
            BeginWriteAttribute("class", "                             class=\"", 7766, "\"", 7811, 1);
#nullable restore
#line 180 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
WriteAttributeValue("", 7802, paramsStyle, 7802, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("\r\n                             data-Id=\"");
#nullable restore
#line 181 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                 Write(Model.DiscoverElements[iteratorDiscovertElement].Id);

#line default
#line hidden
#nullable disable
WriteLiteral("\">\r\n\r\n                            <ul class=\"list-unstyled\">\r\n");
#nullable restore
#line 184 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                 for (int iteratorParams = 0; iteratorParams < discoverElement.ParametersElements.Count; iteratorParams++)
                                {

#line default
#line hidden
#nullable disable
WriteLiteral("                                    <li>\r\n                                        <div class=\"row\">\r\n                                            <div class=\"col-12 offset-md-1 col-md-2\">\r\n                                                ");
#nullable restore
#line 187 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                           Write(Model.DiscoverElements[iteratorDiscovertElement].ParametersElements[iteratorParams].Key);

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                                ");
#nullable restore
#line 188 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                           Write(Html.HiddenFor(m => m.DiscoverElements[iteratorDiscovertElement].ParametersElements[iteratorParams].Key));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                                            </div>\r\n                                            <div class=\"col-12 col-md-2\">\r\n                                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7772febf825fef1afdb40dbc5366a44341637f32e82e12f55464759847d5b86e29999", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
#nullable restore
#line 191 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => Model.DiscoverElements[iteratorDiscovertElement].ParametersElements[iteratorParams].Value);

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                            </div>\r\n                                        </div>\r\n                                    </li>\r\n");
#nullable restore
#line 197 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                }

#line default
#line hidden
#nullable disable
WriteLiteral("                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </li>\r\n");
#nullable restore
#line 202 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("        </ul>\r\n");
#nullable restore
#line 204 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
            break;
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 206 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
case "DataVisualization": {

#line default
#line hidden
#nullable disable
WriteLiteral(@"    <style>
        .multi-selected-database{
                height: 30px;
                width: auto;
                margin-bottom: 2px;
                overflow: auto;
            }
    </style>
");
#nullable restore
#line 214 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
     


#line default
#line hidden
#nullable disable
WriteLiteral("<script type=\"text/javascript\">\r\n");
WriteLiteral("    function initilizationCheckBox() {\r\n        var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n\r\n        for (var i = 0; i < treeview.dataSource._data.length; i++) {\r\n            var item = treeview.dataSource._data[i];\r\n\r\n            if ($(item.checked)[0]) {\r\n\r\n                var idForMultiSelect = item.attr[\"data-idForMultiSelect\"];\r\n                var idCheckbox = \"checkedFiles_\" + idForMultiSelect;\r\n\r\n                $(\"#\" + idCheckbox).kendoCheckBox({\r\n                    checked: true,\r\n                });\r\n\r\n                createMultiSelectDatabaseWithDataSource(idForMultiSelect);\r\n                changedVisibilityOfDatabaseSpan(item.id, true);\r\n\r\n                var discoverElementExtend = item.text;\r\n                 if (!discoverElementSelected.some(function (e) { return item.id == e.id })) {\r\n                    discoverElementSelected.push({ internalName: discoverElementExtend, id: item.id });\r\n                 }\r\n\r\n                createParamsForSaveSchedule();\r\n            }\r\n ");
WriteLiteral("      }\r\n    }\r\n\r\n    $(document).ready(function () {\r\n        $(window).resize(function () {\r\n            resizeAllDBSelectorBOForTreeView();\r\n        });\r\n                initilizationCheckBox();\r\n                var saveIsEnable = validatedDataInTreeView();\r\n                manageSaveBtn(saveIsEnable);\r\n    })\r\n\r\n            // Create array for save checked repositry\r\n            var discoverElementSelected = [];\r\n            //var discoverElementExtanded = [];\r\n            var loadMultiSelec = false;\r\n            var discoverElementExtended = ");
            Write(this.Html.Raw(this.Json.Serialize(Model.DiscoverElements.SelectRecursive<CalreVik.Front.UI.Areas.Import.Models.Schedule.DiscoverElementsActionViewModel>(d => d.ChildElement).Select<CalreVik.Front.UI.Areas.Import.Models.Schedule.DiscoverElementsActionViewModel, string>(d => d.Id))));
            WriteLiteral(";\r\n            // Create params for childs element in datasource for call ajax discover extented\r\n            function createParamsForChildDiscoverElement(params, parents, elementParent, id){\r\n                if (typeof (parents.items) != \"undefined\") {\r\n                    for (var y = 0; y < parents.items.length; y++) {\r\n                        var child = parents.items[y];\r\n                        feedParams(params, child, elementParent + \".ChildElement[\" + y + \"]\");\r\n                        if (child.id == id) {\r\n                            updateParams(params,{\r\n                                name: elementParent + \".ChildElement[\" + y + \"].Expanded\",\r\n                                value: true\r\n                            });\r\n                        }\r\n\r\n                        if (typeof(child.items) !== \"undefined\" && child.items.length > 0) {\r\n                            createParamsForChildDiscoverElement(params, child, elementParent + \".ChildElement[\" + y + \"]\", id);\r\n                        }\r\n ");
            WriteLiteral("                   }\r\n                }\r\n            }\r\n\r\n            function updateParams(params, element) {\r\n                var index = params.findIndex(e => e.name === element.name);\r\n                if (index == -1) {\r\n                    params.push(element);\r\n                }\r\n                else {\r\n                    params[index] = element;\r\n                }\r\n            }\r\n\r\n            // Create params for parents element in datasource for call ajax discover extented\r\n            function createParamsForDiscoverExtend(params, id) {\r\n                var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n\r\n                for (var i = 0; i < treeview.dataSource.data().length; i++)\r\n                {\r\n                    //Create parameter for discover elements parents for post view model\r\n                    var parents = treeview.dataSource.data()[i];\r\n\r\n                    feedParams(params, parents, \"DiscoverElements[\" + i + \"]\");\r\n\r\n                    //loop for child element for post");
            WriteLiteral(" discover element\r\n\r\n                    createParamsForChildDiscoverElement(params, parents, \"DiscoverElements[\" + i + \"]\", id);\r\n                    if (parents.id == id)\r\n                    {\r\n                        updateParams(params,{ name: \"DiscoverElements[\" + i + \"].Expanded\", value: true });\r\n                    }\r\n                }\r\n            }\r\n\r\n                //Search node is already extended\r\n            function searchAlreadyExtended(id)\r\n            {\r\n                var alreadyExtended = true;\r\n                // loop in array for verify elements is already extanted or not\r\n                for (var i = 0; i < discoverElementExtended.length; i++)\r\n                {\r\n                    if (discoverElementExtended[i] === id)\r\n                    {\r\n                        alreadyExtended = false;\r\n                    }\r\n                }\r\n                discoverElementExtended.push(id);\r\n                return alreadyExtended;\r\n            }\r\n\r\n            function feedParams(params, el");
            WriteLiteral(@"ement, prefix) {
                updateParams(params, { name: prefix+"".InternalName"", value: element.text });
                updateParams(params, { name: prefix +"".Id"", value: element.id });
                updateParams(params, { name: prefix +"".TypeElement"", value: element.attr[""data-type""] });
                updateParams(params, { name: prefix +"".Selected"", value: element.checked });
            }

            // event extented
            function onExpandThreeView(e)
            {
                createParamsForSaveSchedule();
                var url = '");
#nullable restore
#line 321 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Url.Action("DiscoverExtendElements", "Schedule", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
                var params = $("".saveForm"").serializeArray();
                var id = $(e.node).data(""id"");
                //Loop data source for post discovert element
                createParamsForDiscoverExtend(params, id);
                                
                var nodeHtml = $(e.node)[0];
                var parent = nodeHtml.classList.contains(""k-first"");
                //Verify extended already call
                var callExtendDiscover = searchAlreadyExtended(id);
                if (parent || !callExtendDiscover)
                {
                    return;
                }


                $.ajax({
                    type: ""POST"",
                    url: url,
                    data: params,
                    dataType: ""json"",
                    beforeSend: function()
                    {
                        showSpinner();
                    },
                    complete: function()
                    {
                        hideSpinner();
                    },
                    success: function(result)
                    {
                        var treeview = $(""#DiscoverElement"").data(""kendoTreeVi");
            WriteLiteral(@"ew"");

                        //Mandatory create dataSource Hierachie
                        var data = [];
                        //Loop for repository parents
                        for (var iteratParent = 0; iteratParent < result.length; iteratParent++)
                        {
                            var parentModel = result[iteratParent];
                            //create parents in datasource
                            var parent = {
                                text: parentModel.InternalName,
                                id: parentModel.Id,
                                attr: {
                                    ""data-id"": parentModel.Id,
                                    ""data-idForMultiSelect"": parentModel.IdForMultiSelect,
                                    ""data-readonly"": parentModel.ReadOnly,
                                    ""data-type"": parentModel.TypeElement,
                                    ""data-checkable"": parentModel.Checkable
                                },
                                hasChildren: parentModel.ChildElement.length > 0,
                                expanded: parentModel.TypeElement == ""Rep"" ? true : fal");
            WriteLiteral(@"se,
                                checked: parentModel.Selected,
                                items :[]
                            };
                            createChildForDatasource(parent,parentModel);
                            data.push(parent);
                        }


                        //affected datasource
                        var dataSource = new kendo.data.HierarchicalDataSource(
                            {
                                data: data,
                            });
                        treeview.setDataSource(dataSource);
                    },
                    error: function(result, status, error)
                    {
                        console.log(result);
                    }
                });
            }");
            WriteLiteral(@"
            // create child for datasource threee view
            function createChildForDatasource(parent, parentModel) {
                //Loop for repository child
                for (var iteratChild = 0; iteratChild < parentModel.ChildElement.length; iteratChild++)
                {

                    var childModel = parentModel.ChildElement[iteratChild];
                   //create child in datasource un push in items parents
                    var child = {
                        text: childModel.InternalName,
                        id: childModel.Id,
                        hasChildren: childModel.HasChildren,
                        expanded: childModel.Expanded,
                        checked:childModel.Selected,
                        attr: {
                            ""data-id"": childModel.Id,
                            ""data-type"": childModel.TypeElement,
                            ""data-idForMultiSelect"": childModel.IdForMultiSelect,
                            ""data-readonly"": childModel.ReadOnly,
                            ""data-checkable"": childModel.Checkable
                        },
                        items:[]
                    }
           ");
            WriteLiteral(@"         child.hasChildren = childModel.TypeElement == ""Rep"" ? true : false;
                    if (childModel.ChildElement.length > 0)
                    {
                        child.expanded =true;
                        createChildForDatasource(child,childModel);
                    }
                    parent.items.push(child);
                }


            }

            function createInputHiddenForElementCheckedInThreeView(nameForInput, id, idForMultiSelect, internalName, checked, type, readonly, checkable) {
                var inputInternalName = document.createElement(""input"");
                inputInternalName.type = ""hidden"";
                inputInternalName.name = nameForInput+"".InternalName"";
                inputInternalName.value =internalName;
                var inputId = document.createElement(""input"");
                inputId.type = ""hidden"";
      ");
            WriteLiteral(@"          inputId.name = nameForInput+"".Id"";
                inputId.value = id;
                var inputIdForMulti = document.createElement(""input"");
                inputIdForMulti.type = ""hidden"";
                inputIdForMulti.name = nameForInput + "".IdForMultiSelect"";
                inputIdForMulti.value = idForMultiSelect;
                var inputSelected = document.createElement(""input"");
                inputSelected.type = ""hidden"";
                inputSelected.name = nameForInput+"".Selected"";
                inputSelected.value = checked;
                var inputType = document.createElement(""input"");
                inputType.type = ""hidden"";
                inputType.name = nameForInput + "".TypeElement"";
                inputType.value = type;
                var inputReadOnly = document.createElement(""input"");
                inputReadOnly.type = ""hidden"";
                inputReadOnly.name = nameForInput + "".ReadOnly"";
                inputReadOnly.value = readonly; 
   ");
            WriteLiteral(@"             var inputCheckable = document.createElement(""input"");
                inputCheckable.type = ""hidden"";
                inputCheckable.name = nameForInput + "".Checkable"";
                inputCheckable.value = checkable;
                $(""#discoverElementAfterExtended"").append(inputInternalName);
                $(""#discoverElementAfterExtended"").append(inputId);
                $(""#discoverElementAfterExtended"").append(inputSelected);
                $(""#discoverElementAfterExtended"").append(inputType);
                $(""#discoverElementAfterExtended"").append(inputReadOnly);
                $(""#discoverElementAfterExtended"").append(inputCheckable);
                $(""#discoverElementAfterExtended"").append(inputIdForMulti);
            }

            function createParamsChildForSaveSchedule(children, parentName)
            {
                for (var i = 0; i < children.length; i++)
                {
                    var child = children[i];
                    var childName = parentName + "".ChildElement["" + i + ""]"";
                    var checked = false;
                    if (discoverElementS");
            WriteLiteral(@"elected.some(function (e) { return e.id == child.id }))
                    {
                        checked = true;
                    }
                    var idForMultiSelect = child.attr[""data-idForMultiSelect""];
                    var checkable = child.attr[""data-checkable""];
                    var type = child.attr[""data-type""];
                    var readonly = child.attr[""data-readonly""];

                    createInputHiddenForElementCheckedInThreeView(childName, child.id, idForMultiSelect, child.text, checked, type, readonly, checkable);

                    if (typeof (child.items) !== ""undefined"" && child.items.length > 0)
                    {
                        createParamsChildForSaveSchedule(child.items, childName);
                    }
                }
            }
            function createParamsForSaveSchedule() { // write empty div
                $(""#discoverElementAfterExtended"").empty();
                //l");
            WriteLiteral(@"oop in array save for create input hidden for post form
                var treeview = $(""#DiscoverElement"").data(""kendoTreeView"");
                for (var i = 0; i < treeview.dataSource.data().length; i++)
                {
                    var parent = treeview.dataSource.data()[i];
                    var parentNameForInput = ""DiscoverElements["" + i + ""]"";
                    var checked = false;
                    if (discoverElementSelected.some(function (e) { return e.id == parent.id })) {
                        checked = true;
                    }

                    var idForMultiSelect = parent.attr[""data-idForMultiSelect""];
                    var checkable = parent.attr[""data-checkable""];
                    var type = parent.attr[""data-type""];
                    var readonly = parent.attr[""data-readonly""];
                    
                    createInputHiddenForElementCheckedInThreeView(parentNameForInput, parent.id, idForMultiSelect, parent.text, checked, type, readonly, checkable);

              ");
            WriteLiteral(@"      if (typeof (parent.items) !== ""undefined"" &&  parent.items.length > 0)
                    {
                        createParamsChildForSaveSchedule(parent.items, parentNameForInput);
                    }
                }
            }
            //events check node
            function onCheckThreeView(e)
            {
                // var treeview = $(""#DiscoverElement"").data(""kendoTreeView"");
                var id = $(e.node).data(""id"");
                var idForMultiSelect = $(e.node).data(""idformultiselect"");
                var discoverElementExtend = this.text(e.node);
                var itemChecked = searchInTreeView({ id: id });

                var idForMultiSelect = itemChecked.attr[""data-idForMultiSelect""];
                // Mandatory  get input to know if it's check or not because the parent may be false if one child already schedule
                var checkedItem = $('input[id^=checkedFiles_' + idForMultiSelect + ']');
                var checked = checkedItem[0].checked;

                createMultiSelectDatabaseW");
            WriteLiteral("ithDataSource(idForMultiSelect);\r\n                changedVisibilityOfDatabaseSpan(id, checked);\r\n\r\n                // if element already save delete this in array\r\n                if (checked) {\r\n                    if (!discoverElementSelected.some(function (e) { return e.id == id })) {\r\n                        discoverElementSelected.push({ internalName: discoverElementExtend, id: id });\r\n                    }\r\n                }\r\n                else {\r\n                    if (discoverElementSelected.some(function (e) { return e.id == id })) {\r\n                        var index = discoverElementSelected.findIndex(x => x.id === id);\r\n                        discoverElementSelected.splice(index, 1);\r\n                    }\r\n                }\r\n                if ('");
#nullable restore
#line 459 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("' == '");
#nullable restore
#line 459 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                                   Write("SAPBIUnivers");

#line default
#line hidden
#nullable disable
WriteLiteral("\' ||\r\n                    \'");
#nullable restore
#line 460 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 460 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                     Write("SAPBIIdt");

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n                    onCheckRecursive(itemChecked, checked);\r\n                }\r\n\r\n                var saveIsEnable = validatedDataInTreeView();\r\n                manageSaveBtn(saveIsEnable);\r\n\r\n                createParamsForSaveSchedule();\r\n            }\r\n\r\n            function onCheckRecursive(item, toCheck) {\r\n\r\n                for (var i = 0; i < item.items.length; i++) {\r\n                    var child = item.items[i];\r\n                    var idForMultiSelect = child.attr[\"data-idForMultiSelect\"];\r\n                    // Mandatory  get input to know if it\'s check or not because the parent may be false if one child already schedule\r\n                    var checkedItem = $(\'input[id^=checkedFiles_\' + idForMultiSelect + \']\');\r\n\r\n                    if (checkedItem.length == 0) {\r\n                        continue;\r\n                    }\r\n                    var check = checkedItem[0].checked;\r\n                    if (check) { // to check\r\n                 ");
            WriteLiteral(@"       if (!discoverElementSelected.some(function (e) { return e.id == child.id })) {
                            discoverElementSelected.push({ internalName: child.text, id: child.id });
                        }
                        createMultiSelectDatabaseWithDataSource(idForMultiSelect);
                        changedVisibilityOfDatabaseSpan(child.id, true);
                    }
                    else { // to uncheck
                        if (discoverElementSelected.some(function (e) { return e.id == child.id })) {
                            var index = discoverElementSelected.findIndex(x => x.id === child.id);
                            discoverElementSelected.splice(index, 1);
                        }
                        changedVisibilityOfDatabaseSpan(child.id, false);
                    }

                    if (child.hasChildren && child.items.length > 0) {
                        onCheckRecursive(child, check);
                    }
                }

            }

            function searchInTreeView(json, source) {
          ");
            WriteLiteral(@"      var treeview = $(""#DiscoverElement"").data(""kendoTreeView"");

                if (json !== undefined) {
                    var data = source || treeview.dataSource,
                        child, item, i, k, match, allMatched;
                    // If the data has the properties we need
                    if (data && data._data) {
                        child = data._data;

                        // If the array has items
                        if (child.length) {
                            // Loop the array items
                            for (i = 0; i < child.length; i++) {
                                item = child[i];

                                // Check each json property against the current item's properties
                                // and if they all match, grab the tree item based on it's UID
                                allMatched = true;
                                for (k in json) {
                                    if (json.hasOwnProperty(k)) {
                               ");
            WriteLiteral(@"         if (item[k].toString() !== json[k].toString()) {
                                            // The item doesn't have all the properties
                                            // that the json object does
                                            allMatched = false;
                                            break;
                                        }
                                    }
                                }

                                if (allMatched) {
                                    // We've found a match, grab the tree item from the UID and return it
                                    return item;
                                } else {
                                    // We didn't find what we were looking for so search the children
                                    if (item.children) {
                                        match = searchInTreeView(json, item.children);
                                        if (match) {
    ");
            WriteLiteral(@"                                        return match;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


    function validatedDataInTreeView() {
        var checkedItem = $('input[id^=checkedFiles_][data-type=Unx]:checked');

        if (checkedItem && checkedItem.length) {

            var generalCheckedWithDb = true;
            // Loop the array items
            for (i = 0; i < checkedItem.length; i++) {

                var oneCheckedWithDb = false;
                item = checkedItem[i];
                var idForMultiSelect = $(item).data(""idformultiselect"");
                var multi = $("".multi-selected-database"");

                for (var j = 0; j < multi.length; j++) {
                    var idmulti = ""multiselect_"" + idForMultiSelect;
                    if (multi[j].id === idmulti) {
                        if (multi[j].selectedOptions.length > 0) {
                            oneCheckedWithDb = true;
                            multi[j].parentElement.cl");
            WriteLiteral(@"assList.remove(""database-selection-error"");
                        }
                        else {
                            multi[j].parentElement.classList.add(""database-selection-error"");
                        }
                    }
                }
                generalCheckedWithDb = generalCheckedWithDb && oneCheckedWithDb;
            }
            return generalCheckedWithDb;
        }
        else {
            checkedItem = $('input[id^=checkedFiles_][data-type!=Unx]:checked');
            if (checkedItem && checkedItem.length) {

                if ('");
#nullable restore
#line 613 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("' == '");
#nullable restore
#line 613 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                                   Write("SAPBIUnivers");

#line default
#line hidden
#nullable disable
WriteLiteral("\' ||\r\n                    \'");
#nullable restore
#line 614 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 614 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                     Write("SAPBIIdt");

#line default
#line hidden
#nullable disable
WriteLiteral("\' ||\r\n                    \'");
#nullable restore
#line 615 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 615 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                     Write("SAPBIDocument");

#line default
#line hidden
#nullable disable
WriteLiteral("\' ||\r\n                    \'");
#nullable restore
#line 616 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                  Write(Model.ScheduleTechnologyName);

#line default
#line hidden
#nullable disable
WriteLiteral("\' == \'");
#nullable restore
#line 616 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                     Write("SSRS");

#line default
#line hidden
#nullable disable
WriteLiteral("\') {\r\n                    if (checkedItem.length == 1 && $(\"#DiscoverElement\").data(\"kendoTreeView\").dataSource._data[0].id == checkedItem[0].attributes[\"data-idForMultiSelect\"].value) {\r\n                        return false;\r\n                    }\r\n                }\r\n                return true;\r\n            }\r\n        }\r\n        return false;\r\n    }\r\n\r\n     var dic = {};\r\n\r\n    function dataBaseChange(e) {\r\n\r\n        var id = this.element[0].id;\r\n        var value = this.value();\r\n        dic[id] = value;\r\n\r\n        var dataBasesSelected = $(\".DataBasesSelected\");\r\n        dataBasesSelected[0].value = JSON.stringify(dic);\r\n\r\n        var saveIsEnable = validatedDataInTreeView();\r\n        manageSaveBtn(saveIsEnable);\r\n    }\r\n\r\n    var data = ");
#nullable restore
#line 665 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
             Write(Json.Serialize(Model.SelectableDataBases));

#line default
#line hidden
#nullable disable
WriteLiteral(";\r\n    var dataSource = new kendo.data.DataSource({\r\n        data: data,\r\n        sort: { field: \"Name\", dir: \"asc\" }\r\n    });\r\n    var selectedDatabase = ");
#nullable restore
#line 670 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                      Write(Json.Serialize(Model.DataBasesSelected));

#line default
#line hidden
#nullable disable
WriteLiteral(";\r\n\r\n    function createMultiSelectDatabaseWithDataSource(id) {\r\n        var multi = $(\".multi-selected-database\");\r\n\r\n        var idmulti = \"multiselect_\" + id;\r\n        var jsonObject;\r\n\r\n        if (selectedDatabase != null) {\r\n            jsonObject = JSON.parse(selectedDatabase);\r\n        }\r\n\r\n        for (var i = 0; i < multi.length; i++) {\r\n\r\n            if (selectedDatabase != null && jsonObject != null) {\r\n                var selectedDatabaseForThisMulti = jsonObject[id];\r\n            }\r\n\r\n            if (multi[i].id === idmulti) {\r\n                if ($(\"#\" + multi[i].id).length > 0 && $(\"#\" + multi[i].id)[0].options.length == 0) {\r\n\r\n                    $(\"#\" + multi[i].id).kendoMultiSelect({\r\n                        dataTextField: \"Name\",\r\n                        dataValueField: \"Id\", ");
            WriteLiteral(@"
                        dataSource: dataSource,
                        change: dataBaseChange,
                        value: selectedDatabaseForThisMulti
                    });

                resizeAllDBSelectorBOForTreeView();
                }
            }
        }        
    }

    function changedVisibilityOfDatabaseSpan(id, visible) {

        var span = $("".databaseSpan"");
        var idSpan = ""span_"" + id;

        for (var i = 0; i < span.length; i++) {
            if (span[i].id === idSpan) {
                if (visible) {
                    span[i].style.visibility = ""visible"";
                            $('span[id^='+idSpan+'] > span' )[1].style.height = 'auto'
                }
                else {
                            span[i].style.visibility = ""hidden"";
                            if ($('span[id^=' + idSpan + '] > span').Count > 1) {

                                $('span[id^=' + idSpan + '] > span')[1].style.height = '26px'
                            ");
            WriteLiteral(@"}
                }

            }
        }

    }

    
            $(""#DiscoverElement"").bind(""DOMSubtreeModified"", function () {
              $(""#DiscoverElement li[data-type='Doc'] .k-i-expand"").css({ ""display"": ""none"" });
            });
</script>
        <script id=""ThreeView"" type=""text/x-kendo-template"">
            <div class=""item-header #= item.attr[""data-readonly""] == true ? 'k-disabled' : '' #"" >
                #switch(item.attr[""data-type""]){
                   case ""Unv"" :#
                          <img src=""/media/ConnectivityPicture/picto_unv.gif"" style=""width:16px;height:16px;margin:5px;""/>
                                #break;
                       case ""Unx"" :#
                          <img src=""/media/ConnectivityPicture/picto_unx.gif"" style=""width:16px;height:16px;margin:5px;""/>
                               #break;
                       case ""Doc"":#
                          <img src=""/media/ConnectivityPicture/picto_webi.gif"" style=""width:16px;height:16px;margin:5px;""/>
  ");
            WriteLiteral(@"                             #break;
                        default :#
                           <img src=""/media/ConnectivityPicture/picto_repo.gif"" style=""width:16px;height:16px;margin:5px;""/>
                        #break;
                }#
                <span class=""item-name"">
                     #:item.text # 
                </span>
            </div>
            #switch(item.attr[""data-type""]){
             case ""Unx"" :#
             <span class=""databaseSpan"" id=""span_#= item.attr[""data-id""]#"" style=""margin-left:8px;margin-top:2px; visibility: hidden;"">
                           <span class=""selector-db-label""> ");
#nullable restore
#line 786 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                                                          Write(Html.Raw(Html.TranslationString("Metadata.Import.Database", "Database")));

#line default
#line hidden
#nullable disable
            WriteLiteral(" </span>\r\n                     <select id=\"multiselect_#= item.attr[\"data-idForMultiSelect\"] #\" multiple class=\"multi-selected-database\" ></select>\r\n          \r\n                </span>\r\n            #break;\r\n            }#\r\n        </script>\r\n        <script id=\"checkbox-template\" type=\"text/x-kendo-template\">\r\n            #if(item.attr[\"data-checkable\"]){#\r\n               <input type=\'checkbox\' data-type=\"#=item.attr[\"data-type\"]#\" data-idForMultiSelect=\"#=item.attr[\"data-idForMultiSelect\"]#\" id=\"checkedFiles_#= item.attr[\"data-idForMultiSelect\"] #\" name=\'checkedFiles[#= item.id #]\' value=\'#= item.attr[\"aria-checked\"] #\' class=\'k-checkbox\' text=\'#= item.attr[\"data-readonly\"] #\'  #= item.attr[\"data-readonly\"] == true ? \'disabled\' : \'\' #/>\r\n            #}#\r\n        </script>\r\n");
#nullable restore
#line 795 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
Write(Html.HiddenFor(m => m.DataBasesSelected, new { @class = "DataBasesSelected" }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 796 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
Write(Html.Kendo().TreeView().Name("DiscoverElement")
     .HtmlAttributes(new { @class = "h-100" })
     .TemplateId("ThreeView")
        .AutoBind(true)
        .Checkboxes(checkboxes => {
        checkboxes.Name("checkedFiles")
                  .CheckChildren(Model.ScheduleTechnologyName == "SAPBIUnivers" || Model.ScheduleTechnologyName == "SAPBIIdt")
                  .TemplateId("checkbox-template");
          })
        .LoadOnDemand(Model.ScheduleTechnologyName != "SAPBIUnivers" && Model.ScheduleTechnologyName != "SAPBIIdt")
        .BindTo(Model.DiscoverElements, mappings =>
        {
            mappings.For<DiscoverElementsActionViewModel>(binding => binding
                .ItemDataBound((item, discoverElement) =>
                {
                    item.Text = @discoverElement.InternalName;
                    item.Id = discoverElement.Id;
                    item.HtmlAttributes.Add("data-id", discoverElement.Id);
                    item.HtmlAttributes.Add("data-idForMultiSelect", discoverElement.IdForMultiSelect);
                    item.HtmlAttributes.Add("data-type", discoverElement.TypeElement);
                    item.HtmlAttributes.Add("data-checkable", discoverElement.Checkable);
                    item.HtmlAttributes.Add("aria-checked", discoverElement.Selected);

                    item.HtmlAttributes.Add("data-readonly", discoverElement.ReadOnly);
                    item.HtmlAttributes.Add("data-parameter", discoverElement.ReadOnly);

                    item.HtmlAttributes.Add("checked", discoverElement.Selected);

                    item.HasChildren = discoverElement.HasChildren;
                    item.Checked = discoverElement.Selected;
                })
                .Children(repository => repository.ChildElement));
        })
.Events(events => {
        events.Check("onCheckThreeView")
            .Expand("onExpandThreeView");
         }));

#line default
#line hidden
#nullable disable
WriteLiteral("        <div id=\"discoverElementAfterExtended\"></div>\r\n");
#nullable restore
#line 824 "R:\SourcesBrireRexStudio\Protoype TorvaVio Web\CalreVik_APP_-_v0\CalreVik.Front.UI\Areas\Import\Views\Schedule\_DiscoverElements.cshtml"
                break;
            }
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
