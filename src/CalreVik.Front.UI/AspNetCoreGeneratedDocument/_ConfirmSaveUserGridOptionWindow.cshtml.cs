/*
 * Renders the confirmation popup for saving a user's grid options, typed on
 * SaveUserGridOptionViewModel. ExecuteAsync writes, in order, an inline script, two hidden inputs,
 * a translated message, a Kendo radio group and two buttons labelled through TranslationTagHelper.
 * The script wires the cancel button to closeUserGridOptionWindow. The confirm button calls
 * DynamicGrid.saveOption with the model's DomainId when the radio group reads "current", and with
 * undefined otherwise. Both button labels share the tag helper context, runner, buffer and scope
 * manager fields, so each Begin must be closed by its End before the next label starts.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_MetadataGrid__ConfirmSaveUserGridOptionWindow), "mvc.1.0.view", "/Areas/AdvancedModule/Views/MetadataGrid/_ConfirmSaveUserGridOptionWindow.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front;
    using CalreVik.Front.BLL;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.AdvancedModule.Models;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #nullable restore
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/MetadataGrid/_ConfirmSaveUserGridOptionWindow.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_MetadataGrid__ConfirmSaveUserGridOptionWindow : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.SaveUserGridOptionViewModel>
    {
        /// <summary>
        /// Holds the itemKey attribute for the confirm button's Translation element; it is static
        /// because its value never changes between renders.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the itemKey attribute for the cancel button's Translation element, used the same
        /// way as the confirm one.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Points at the Translation element being rendered; Begin replaces it and End restores the
        /// enclosing one.
        /// </summary>
        private TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0169
        /// <summary>
        /// Runs every tag helper added to the current execution context; one runner serves both
        /// button labels.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Holds the rendered groupKey attribute text from EndWriteTagHelperAttribute until it is
        /// copied onto the tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning disable 0169
        private TagHelperScopeManager __backed__tagHelperScopeManager;
        /// <summary>
        /// Creates the scope manager on first use and binds it to the page's own writing-scope
        /// methods, so tag helper content is buffered into the page's writer stack.
        /// </summary>
        private TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        #pragma warning restore 0169
        /// <summary>
        /// Refers only to the most recent Translation tag helper; CreateTagHelper gives each button
        /// label a fresh instance.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n  \r\n\r\n    $(\"#cancel-button-user-grid-options\")\r\n        .on(\"click\", closeUserGridOptionWindow);\r\n\r\n    $(\"#confirm-button-user-grid-options\")\r\n        .on(\"click\", function () {\r\n            var domainId = undefined\r\n            if ($(\'#domain-radio-group\').getKendoRadioGroup().value() == \"current\") {\r\n                domainId  = ");
            // The model value is written straight into the JavaScript assignment, so DomainId 42
            // yields "domainId  = 42;" and saveOption(42) when "current" is selected.
            Write(Model.DomainId);
            WriteLiteral(";\r\n            }\r\n\r\n            DynamicGrid.saveOption(domainId);\r\n        });\r\n\r\n</script>\r\n\r\n\r\n");
            // Emits hidden inputs named after DomainId and DomainLabel, placing both model values
            // in the popup markup.
            Write(Html.HiddenFor(m => m.DomainId));
            WriteLiteral("\r\n");
            Write(Html.HiddenFor(m => m.DomainLabel));
            WriteLiteral("\r\n<div class=\"row\">\r\n    <div class=\"col\">\r\n        <p>\r\n            ");
            // Html.Raw writes the translated message without HTML encoding, so markup stored in
            // the translation renders as HTML.
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "messageSaveUserGridOptionDialog")));
            WriteLiteral(@"
        </p>
    </div>
</div>

<div class=""ml-4"">
        ");
            // The name "domain-radio-group" must match the selector in the script. The item values
            // "current" and "all-domain-option" are the strings the click handler compares.
            // Because the default value is "current", confirming without touching the radio group
            // saves for the current domain.
            Write(Html.Kendo().RadioGroup()
                    .Name("domain-radio-group")
                    .Items(
                         i =>
                         {
                             // Passes DomainLabel to GetLabelFormat together with the translation
                             // keys, so the first option's label is built from the translated text
                             // and the model's domain label.
                             i.Add().Label(TranslationProvider.GetLabelFormat("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList",
                                         "messageRadioButtonCurrentDomain",Model.DomainLabel)).Value("current");
                             i.Add().Label(Html.TranslationString("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "messageRadioButtonAllDomains")).Value("all-domain-option");
                         }
                     )
                     .Value("current")
            );
            WriteLiteral("\r\n</div>\r\n\r\n<div class=\"row mx-0\">\r\n    <div class=\"buttons-action-popin col-12 \">\r\n        <button class=\"bt-action-valid-popin mr-2\" id=\"confirm-button-user-grid-options\">\r\n            <i class=\"fas fa-check mr-2\"></i>\r\n            ");
            // Opens a scope for the confirm button's Translation element. The element has no body,
            // so the child-content callback is empty.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9bc81e9c2bbfcff6444c955c65661ed113221bf72c8c83c48b7b28874041c88d8823", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value is rendered inside an attribute writing scope and captured in the
            // buffer, then assigned to GroupKey and recorded on the context.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the tag helper. If it did not set its own content, SetOutputContentAsync
            // renders the empty child content instead.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element. End then closes the scope, and it must follow this
            // Write so the next label starts from the outer context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n        </button>\r\n        <button class=\"bt-action-cancel-popin\" id=\"cancel-button-user-grid-options\">\r\n            <i class=\"fas fas fa-times mr-2\"></i>\r\n            <span>");
            // Repeats the confirm label's sequence for the cancel label inside the span, using the
            // cancelButton itemKey.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9bc81e9c2bbfcff6444c955c65661ed113221bf72c8c83c48b7b28874041c88d10976", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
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
            WriteLiteral("</span>\r\n        </button>\r\n    </div>\r\n</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled in by the view activator before ExecuteAsync
        /// runs. TranslationProvider is needed for the first radio option's formatted label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.SaveUserGridOptionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
