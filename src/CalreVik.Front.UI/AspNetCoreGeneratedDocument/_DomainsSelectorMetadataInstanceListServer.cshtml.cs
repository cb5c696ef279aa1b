/*
 * Renders the domain selector for the metadata grid: a toggle button that shows a selected/total
 * count, a hidden flap with a select-all checkbox, a Kendo CheckBoxGroup bound to the model's
 * domains, and an apply button. ExecuteAsync writes the markup in document order and puts an
 * inline script first, so the handler names that the markup refers to are already defined. The
 * translation tag helper for the button label runs through a shared execution context and needs
 * the steps Begin, add helper and attributes, run, write, End, in that order. In the browser the
 * script opens and closes the flap, keeps the select-all box in step with the items, and on apply
 * hands the checked ids to DynamicGrid.domainIdsSelection.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_MetadataGrid__DomainsSelectorMetadataInstanceListServer), "mvc.1.0.view", "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor;
    using global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using global::CalreVik.Front.UI;
    using global::CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    using global::CalreVik.Front.BLL.MVC.Models;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding;
    using global::CalreVik.Front.BLL.MVC.TagHelpers;
    using global::Kendo.Mvc.UI.Fluent;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Layout;
    
    #line default
    #line hidden
    // The Identifier metadata repeats the view path given in the assembly-level RazorCompiledItem
    // attribute, which ties this page class to that view; the model type is
    // DomainSelectorViewModel.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_AdvancedModule_Views_MetadataGrid__DomainsSelectorMetadataInstanceListServer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata.DomainSelectorViewModel>
    #nullable disable
    {
        /// <summary>
        /// Static and shared by every render: the translation item key is always "domains".
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "domains", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        /// <summary>
        /// Holds the context of the tag being processed; Begin replaces it and End restores the
        /// outer one, so it is valid only between the two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner per page instance; RunAsync uses it to run every tag helper added to the
        /// current execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Scratch slot for an attribute value captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute; it is overwritten for each attribute that is buffered this
        /// way.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Created on first use, so renders that never reach a tag helper skip the allocation.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Every Begin and End in ExecuteAsync goes through this one manager, so nested tag scopes
        /// push and pop on the same stack of execution contexts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Bound to this page's writing scope so tag helper output goes into the
                    // current buffer.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Set to a new instance by CreateTagHelper each time the translation tag is reached; its
        /// GroupKey and ItemKey must be assigned before RunAsync reads them.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // In the script, the flap's right offset lines its edge up with the button. For
            // example, parent width 500, button left 300 and width 80 give 500 - (300 + 80 + 10) =
            // 110. The window click handler ignores clicks inside the button; without that check,
            // the click that opens the flap would bubble up and close it at once.
            // closeDomainSelector hides the flap 150 ms after its class is removed. Select-all
            // sets only items whose li lacks k-disabled. onCheckboxGroupChange ticks it only when
            // the checked count equals the item count, for example 5 of 5.
            WriteLiteral("\r\n<script>\r\n\r\n    $(document)\r\n        .ready(function () {\r\n            $(\'#check-all-domains\').on(\'click\', function () {\r\n                var checkedStatus=$(this).is(\':checked\');\r\n                $(\'#checkboxgroup-domain-selector li:not(\".k-disabled\") input\').each(function () { $(this).prop(\"checked\", checkedStatus); })\r\n            });\r\n\r\n            window.addEventListener(\'click\', function(e){   \r\n                if(!document.getElementById(\'domain-selector-action-button\').contains(e.target))\r\n                {\r\n                    if (!document.getElementById(\'flap-domain-selector\').contains(e.target)){\r\n                      // Clicked outside domainIdsSelection selector\r\n                      if($(\'#flap-domain-selector\').hasClass(\'flap-extanded\')){\r\n                          $(\'#flap-domain-selector\').removeClass(\'flap-extanded\');\r\n                          closeDomainSelector();\r\n                      }\r\n                    }\r\n                }\r\n            });\r\n        });\r\n\r\n\r\n    function openClose" +
                "DomainSelector() {\r\n        var domainSelectorBtn = $(\'#domain-selector-action-button\');\r\n        var flapDomainSelector = $(\'#flap-domain-selector\');\r\n        var widthParent = domainSelectorBtn.parent().width();\r\n        var rightPositionFlap = widthParent - (domainSelectorBtn.position().left + domainSelectorBtn.width() + 10); //10 for the margin\r\n        flapDomainSelector.css(\'right\', rightPositionFlap);\r\n\r\n        //we gonna display the flap\r\n        if (!flapDomainSelector.hasClass(\'flap-extanded\')) {\r\n            flapDomainSelector.show();\r\n        }\r\n\r\n\r\n        flapDomainSelector.toggleClass(\'flap-extanded\');\r\n        if (!flapDomainSelector.hasClass(\'flap-extanded\')) {\r\n            closeDomainSelector();\r\n        }\r\n    }\r\n    \r\n    function closeDomainSelector(){\r\n        setTimeout(function () {\r\n                $(\'#flap-domain-selector\').hide();\r\n            }, 150);\r\n    }\r\n\r\n    function onCheckboxGroupChange() {\r\n        var coundDomainsPossible = $(\"#checkboxgroup-domain-selector\").data(\"kendoCheckBoxGroup\").items().length;\r\n        var countDomainsSelected = $(\'#checkboxgroup-domain-selector input:checked\').length;\r\n\r\n        if (coundDomainsPossible == countDomainsSelected) {\r\n            $(\'#check-all-domains\').prop(\"checked\", true);\r\n        }\r\n        else {\r\n            $(\'#check-all-domains\').prop(\"checked\", false);\r\n        }\r\n    }\r\n\r\n    function buildCountDomainSelector() {\r\n        var coundDomainsPossible = $(\"#checkboxgroup-domain-selector\").data(\"kendoCheckBoxGroup\").items().length;\r\n        var countDomainsSelected = $(\'#checkboxgroup-domain-selector input:checked\').length;\r\n        $(\"#count-domain-selector\").text(countDomainsSelected + \"/\" + coundDomainsPossible);\r\n\r\n    }\r\n\r\n    function getSelectedDomainIds() {\r\n        var selectedDomainIds = [];\r\n        var selectedDomains = getSelectedDomains();\r\n        selectedDomains.each(function () {\r\n            selectedDomainIds.push(parseInt($(this).val()));\r\n        });\r\n        return selectedDomainIds;\r\n    }\r\n\r\n    function " +
                "getSelectedDomainLabels(){\r\n        var selectedDomainLabels = [];\r\n        var selectedDomains = getSelectedDomains();\r\n        selectedDomains.each(function () {\r\n            var inputId = $(this).attr(\'id\');\r\n            var inputLabel = $(\'label[for=\"\' + inputId + \'\"]\')[0].textContent;\r\n            if(inputLabel != undefined){\r\n                selectedDomainLabels.push(inputLabel);\r\n            }\r\n        });\r\n        return selectedDomainLabels;\r\n    }\r\n\r\n    function getSelectedDomains(){\r\n        return $(\'#checkboxgroup-domain-selector input:checked\');\r\n    }\r\n\r\n    function applyDomainSelection() {\r\n        openCloseDomainSelector(); \r\n        buildCountDomainSelector();\r\n        var selectedDomainIds = getSelectedDomainIds();\r\n        DynamicGrid.domainIdsSelection = selectedDomainIds;\r\n        refreshOptionsWithoutDomainOptions();\r\n    }\r\n\r\n    function refreshDropDownListDomainFilter(){\r\n        var domainLabelsSelected = getSelectedDomainLabels();\r\n        var choices = domainLabelsSelected.join(" +
                "technicalConsts.Separator);\r\n        $(\"th[data-field=\'FieldValues[\\\"DomainId\\\"]\").attr(\"valuelistchoices\",choices);\r\n    }\r\n\r\n    \r\n</script>\r\n\r\n\r\n\r\n<div id=\"domain-selector-action-button\" class=\"icon-btn-light  d-flex align-items-center\" onclick=\"openCloseDomainSelector();\">\r\n    <label class=\"mt-0 mb-0 mr-2 clickable-element\">\r\n        ");
            // The translation tag has an empty body; its text comes only from groupKey and
            // itemKey.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a5db15fc2ef28b4697c0242a68724f3791bcd0e8cd322c26266a34209a5450819628", async() => {
            }
            );
            // A fresh helper instance is made for each render, so no keys carry over from an
            // earlier request.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            // Registering the helper with the context is what makes RunAsync process it.
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value is rendered into a buffer and then read back as a string before
            // it is assigned.
            BeginWriteTagHelperAttribute();
            // Group key for the button label; with the static itemKey "domains" it picks the
            // translated word shown before the count.
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // The value is also recorded on the context, so the helper sees it among the tag's
            // attributes as well as in its GroupKey property.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Value is typed as object, so it is cast to string to fit ItemKey.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the registered helpers, which fill the output from the two keys.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The empty child content is used only when the tag helper left the output untouched.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished tag output, with its content, into the page at this point, right
            // after the opening label markup.
            Write(__tagHelperExecutionContext.Output);
            // Must pair with the Begin above to restore the outer execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Opens the counter span; the script's buildCountDomainSelector finds it by its id
            // count-domain-selector and rewrites its text later.
            WriteLiteral(@"
        <span id=""count-domain-selector"">");
#nullable restore
#line 98 "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml"
                                    // Initial counter as selected/total, e.g. 3 of 8 domains
                                    // renders "3/8". SelectedDomainIds and Domains must be
                                    // non-null or Count throws.
                                    Write(Model.SelectedDomainIds.Count);

#line default
#line hidden
#nullable disable

            WriteLiteral("/");
#nullable restore
#line 98 "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml"
                                                                 // The total comes from the model here, but after an
                                                                 // apply the browser recomputes it from the checkbox
                                                                 // group's item count. The two match only if each
                                                                 // model domain becomes one item.
                                                                 Write(Model.Domains.Count);

#line default
#line hidden
#nullable disable

            // The flap starts with display:none, and only openCloseDomainSelector shows it. The
            // ids check-all-domains and flap-domain-selector must match the selectors in the
            // script, or the handlers attach to nothing.
            WriteLiteral(" </span>\r\n    </label>\r\n    <i class=\"fas fa-filter standard-text\"></i>\r\n</div>\r\n<div id=\"flap-domain-selector\" class=\"item-shadow border-distinct-item flap-container py-2 px-3\" style=\"display:none;\">\r\n    <div class=\"justify-content-start\">\r\n        <div class=\"d-flex align-items-center\">\r\n            <div style=\"padding-top:2px; cursor:pointer;\">\r\n                <input class=\"domain-filter-item-cb k-checkbox k-checkbox-md k-rounded-md checkable-element\" type=\"checkbox\" id=\"check-all-domains\">\r\n                <label for=\"check-all-domains\" class=\"d-inline clickable-element\">");
#nullable restore
#line 104 "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml"
                                                                                                               // This label comes from the "Dashboard" group,
                                                                                                               // unlike the other labels here.
                                                                                                               Write(Html.Translation("Dashboard","checkUncheckCheckboxLabel"));

#line default
#line hidden
#nullable disable

            // The select-all box starts unticked in the markup whatever the model holds; only the
            // change handler updates it.
            WriteLiteral("</label>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"ml-3 scrollable-domain-selector pr-2\">\r\n\r\n        ");
#nullable restore
#line 110 "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml"
   // The name becomes the element id that the script queries, so the two must match. Value
   // pre-ticks the saved ids. Change must name the function defined in the script above.
   Write(Html.Kendo().CheckBoxGroup()
        .Name("checkboxgroup-domain-selector")
        .Layout("vertical")
        .Value(Model.SelectedDomainIds)
        .BindTo(Model.Domains)
        .Events(e => {e.Change("onCheckboxGroupChange");}));

#line default
#line hidden
#nullable disable

            // Ticking boxes alone changes nothing for the grid. The selection is passed on only
            // when this button runs applyDomainSelection.
            WriteLiteral("\r\n    </div>\r\n    <div class=\"row d-flex justify-content-center mt-2\">\r\n        <div class=\"buttons-popin-action\">\r\n            <button class=\"bt-action-valid-popin\" onclick=\"applyDomainSelection()\">");
#nullable restore
#line 117 "/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml"
                                                                               // The apply button's label is looked up with the
                                                                               // same Generic.Labels group as the toggle button,
                                                                               // using the item key apply.
                                                                               Write(Html.Translation("Generic.Labels", "apply"));

#line default
#line hidden
#nullable disable

            // Closes the button row and the flap container opened before the select-all checkbox.
            WriteLiteral("</button>\r\n        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by injection when the page is activated; default! only keeps
        /// nullable analysis quiet until then, so reading them before activation yields null.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to DomainSelectorViewModel. This is the helper behind Html.Translation and
        /// Html.Kendo() in this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata.DomainSelectorViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
