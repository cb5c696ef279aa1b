/*
 * Renders the settings step of the connection wizard. The step has a translated agent label with a
 * dropdown bound to ConnectionAgents, a translated parameters heading, and one editor row per
 * entry in ScheduleParameters.Settings through a shared editor template. The inline script
 * re-evaluates the wizard's "test" button for step 2 whenever an input under #connection-wizard
 * changes, and disables the "done" button for step 2 after any input, controller or agent change.
 * Rows can depend on other rows through data-hasconditionsetting, data-conditionkey and
 * data-conditionValues. On page ready the script applies visibility from the root controllers down
 * and re-applies it whenever a controller changes. ExecuteAsync writes the script first, then the
 * table rows in order, sharing the tag-helper fields between both labels.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionSettings), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionSettings.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using System.Text.Encodings.Web;
    using CalreVik.Front.UI.Areas.Import.Models.Connection;
    
    #line hidden
    /// <summary>
    /// A Razor page typed to ConnectivityConnectionActionViewModel; its identifier metadata ties it
    /// to the settings view path.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionSettings.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionSettings : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ConnectivityConnectionActionViewModel>
    {
        /// <summary>
        /// The item keys for the agent label and the parameters heading; both labels use the group
        /// SchedulerCommon.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "agentLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "parametersLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The current tag-helper context, replaced by each Begin and restored by the matching End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Created on first use so its scope delegates bind to this page instance.
        /// </summary>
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
        /// <summary>
        /// Reused for both labels; each CreateTagHelper replaces the previous instance.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the script, the agent row, the heading row and then the settings rows, in that
        /// order.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The ready handler first binds 'input propertychange' on every input in the wizard.
            // It then gathers the distinct controller keys and joins them into one selector. For
            // keys Mode and Auth, buildSelector yields the non-hidden inputs inside
            // tr[data-settingkey="Mode"] and tr[data-settingkey="Auth"], joined by a comma. A
            // change on any of them recomputes its dependents and the button states.
            WriteLiteral("\r\n\r\n<script>\r\n\r\n    $(document)\r\n        .ready(\r\n            function () {\r\n                $(\'#connection-wizard  input\').bind(\'input propertychange\', function () {\r\n                    manageEnableTestButtonSettings();\r\n                    makeDisableEnableBtnAndStep(\"#connection-wizard\", [\"done\"], 2, false);\r\n                });\r\n\r\n                var conditionSettingIds = findConditionSettings();\r\n\r\n                var selector = buildSelector(conditionSettingIds);\r\n                \r\n                $(selector).each(function () {\r\n                    $(this).on(\"change\", function () {\r\n                        applyVisibilityFromCondition($(this),true);\r\n                        manageEnableTestButtonSettings();\r\n                        makeDisableEnableBtnAndStep(\"#connection-wizard\", [\"done\"], 2, false);\r\n                    });\r\n                });\r\n\r\n                var firstConditionIds = findFirstConditionSettings();\r\n                selector =  buildSelector(firstConditionIds);\r\n\r\n                $(");
            // buildSelector returns an empty string for a non-array or empty list, and jQuery then
            // matches no elements, so a page with no conditional rows binds no change handlers and
            // applies no initial visibility.
            WriteLiteral(@"selector).each(function () {
                    applyVisibilityFromCondition($(this),true);
                });

                manageEnableTestButtonSettings();
            }
        );
    
    function buildSelector(settingIds) {
        if (!Array.isArray(settingIds) || settingIds.length === 0) return """";
        return settingIds
            .map(id => `tr[data-settingkey=""${id}""] input[type!=""hidden""]`)
            .join("", "");
    }

    function applyVisibilityFromCondition(element,parentVisible) {
        var conditionValue = element.val();
        var conditionKey = element.closest('tr').attr(""data-settingkey"");
        if (((conditionValue != """" && conditionValue != undefined) || !parentVisible) && conditionKey != undefined) {
            $('tr[data-hasconditionsetting=""True""][data-conditionKey=' + conditionKey + ']').each(function () {
                var valueConditionValues = $(this).attr(""data-conditionValues"");
                var conditionValuesList = valueConditionValues.split(';');
      ");
            // A dependent row is shown only when the controller's value exactly equals one of its
            // semicolon-separated data-conditionValues and its parent is visible. With "A;B",
            // value "B" shows the row and "C" hides it. The rule then recurses into that row's own
            // input with its new visibility, so hiding a row hides its whole subtree. If the
            // controller's value is empty or undefined while its row is visible, or its row has no
            // data-settingkey, nothing changes and dependents keep their current state.
            WriteLiteral(@"          var visible;
                if (conditionValuesList.includes(conditionValue) && parentVisible) {
                    $(this).show();
                    visible=true;
                }
                else {

                    $(this).hide();
                    visible=false;
                }
                var settingKey = $(this).attr(""data-settingkey"");
                var dropdownList= $('tr[data-settingkey=""'+settingKey+'""] input[type!=""hidden""]');
                applyVisibilityFromCondition(dropdownList,visible);
            });
        }

    }

    function findConditionSettings() {
        var conditionSettingIds = [];
        $('tr[data-hasconditionsetting=""True""]').each(function () {
            var conditionInputId = $(this).attr(""data-conditionkey"");
            if (conditionInputId != undefined && conditionInputId != null && conditionInputId != """" && !conditionSettingIds.includes(conditionInputId)) {
                conditionSettingIds.push(conditionInputI");
            // findConditionSettings returns each controller key once. findFirstConditionSettings
            // also drops controllers whose own row is conditional. Take Auth depending on Mode and
            // Token depending on Auth: the controllers are Mode and Auth, and the roots are Mode
            // alone. The first pass starts from the roots so that parent visibility flows down
            // through the recursion. Starting at Auth would treat it as visible even when Mode
            // hides it.
            WriteLiteral(@"d);
            }
        });
        return conditionSettingIds;
    } 

    function findFirstConditionSettings() {
        var conditionSettingIds = [];
        $('tr[data-hasconditionsetting=""True""]').each(function () {
            var conditionInputId = $(this).attr(""data-conditionkey"");
            var conditionHaveCondition =  $('tr[data-hasconditionsetting=""True""][data-settingkey=' + conditionInputId + ']')
            
            if (conditionInputId != undefined && conditionInputId != null && conditionInputId != """" 
                && !conditionSettingIds.includes(conditionInputId)
                && conditionHaveCondition.length == 0) {
                conditionSettingIds.push(conditionInputId);
            }
        });
        return conditionSettingIds;
    }

    function manageEnableTestButtonSettings() {
        var wizardId = '#connection-wizard';
        var emptyMandatoryFieldFound = hasMandatoryFieldEmptyForStep(wizardId);

        if (!emptyMandatoryFieldFound) ");
            // The "test" button is enabled only when hasMandatoryFieldEmptyForStep finds no empty
            // mandatory field. changeAgentEvent only disables "done" and leaves the "test" state
            // unchanged.
            WriteLiteral(@"{
            makeDisableEnableBtnAndStep(wizardId, [""test""], 2, true);
        }
        else {
            makeDisableEnableBtnAndStep(wizardId, [""test""], 2, false);
        }
    }

    function changeAgentEvent(){
        makeDisableEnableBtnAndStep(""#connection-wizard"", [""done""], 2, false);
    }

</script>

<table class=""tableEdit"">

    <tr class=""trLine"">
        <td class=""formLabel col-2"">
            <label>
                ");
            // Agent label, with item agentLabel in the SchedulerCommon group. It runs through the
            // same Begin, create, set, run, End sequence used for every label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3173213035bec51a79f9b6add7c5f6a6a91d2c534e879422bd9255352696688a10315", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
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
            WriteLiteral("\r\n            </label>\r\n        </td>\r\n        <td class=\"hiddenEdit  col-10\">\r\n            ");
            // The dropdown posts to ConnectionAgentSelected and lists ConnectionAgents by their
            // Text and Value fields. Its change event calls changeAgentEvent by that global name,
            // so the name must match the script function.
            Write(
#nullable restore
#line 127 "D:\SourcesGit\Interanl-CalreVik\CalreVik\CalreVik.Front.UI\Areas\Import\Views\Connection\_ConnectionSettings.cshtml"
              Html.Kendo()
           .DropDownListFor (m=>m.ConnectionAgentSelected)
           .BindTo (Model.ConnectionAgents)
           .DataTextField("Text")
           .DataValueField("Value")
           .HtmlAttributes(new{@class="ConnectivityConnection_ConnectionAgentSelected_DropDown"})
           .Events(e=>e.Change("changeAgentEvent"))

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n        </td>\r\n    </tr>\r\n\r\n    <tr class=\"trLine\">\r\n        <td class=\"formLabel col-2 pt-5\">\r\n            <h2>\r\n                ");
            // Parameters heading, with item parametersLabel, rendered inside an h2 in its own row.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3173213035bec51a79f9b6add7c5f6a6a91d2c534e879422bd9255352696688a13147", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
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
            WriteLiteral("\r\n            </h2>\r\n        </td>\r\n    </tr>\r\n\r\n");
#nullable restore
#line 138 "D:\SourcesGit\Interanl-CalreVik\CalreVik\CalreVik.Front.UI\Areas\Import\Views\Connection\_ConnectionSettings.cshtml"
     // An indexed loop passes each setting through the editor template by position. An empty
     // Settings list renders no rows, so the table holds only the agent and heading rows. The
     // visibility script works only if the rows carry the data-settingkey and condition attributes
     // its selectors look for.
     for (var i = 0; i < Model.ScheduleParameters.Settings.Count; i++)
    {
        

#line default
#line hidden
#nullable disable
            Write(Html.EditorFor(m => Model.ScheduleParameters.Settings[i], "~/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingEditor.cshtml"));

#line 140 "D:\SourcesGit\Interanl-CalreVik\CalreVik\CalreVik.Front.UI\Areas\Import\Views\Connection\_ConnectionSettings.cshtml"
                                                                                                                                                  
    }

#line default
#line hidden
#nullable disable
            // Closes the table after the last setting row; every row above, including those from
            // the editor template, is written inside it.
            WriteLiteral("</table>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by page activation before ExecuteAsync; Html is typed to the
        /// view model used by DropDownListFor and EditorFor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
