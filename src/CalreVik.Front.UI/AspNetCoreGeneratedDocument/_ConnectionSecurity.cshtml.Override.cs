/*
 * Renders the security step of the connection wizard. The step has a translated label with a
 * switch for the model's IsShared, a domain checkbox group bound to Domains and SelectedDomainIds,
 * and a translated mandatory-field message. The inline script ticks a "check all" box on page
 * ready. That box either checks every domain or cuts the selection down to the disabled items.
 * After every selection change the script enables or disables the wizard's "next" button for step
 * index 1. ExecuteAsync writes markup in document order and runs three translation tag helpers.
 * Each helper sits between a Begin and End on the scope manager, and all three share the
 * execution-context and helper fields.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionSecurity), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionSecurity.cshtml")]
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
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using System.Text.Encodings.Web;
    using CalreVik.Front.UI.Areas.Import.Models.Connection;
    
    #line hidden
    /// <summary>
    /// A Razor page typed to ConnectivityConnectionActionViewModel, so Model and the injected Html
    /// helper both carry that type and the lambdas below are checked against it. The identifier
    /// metadata ties the class to its view path, and CreateNewOnMetadataUpdate makes a hot reload
    /// build a new type instead of patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionSecurity.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionSecurity : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ConnectivityConnectionActionViewModel>
    {
        /// <summary>
        /// The item keys for the three translation labels, in render order: shared connection,
        /// domains, mandatory. They are static and immutable, so every render reuses the same
        /// attribute objects.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isSharedConnection", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "domains", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isMandatory", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper being rendered. Begin replaces it and End returns
        /// the enclosing context, so each Begin must be matched by exactly one End before the next
        /// label starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner per page instance; each RunAsync call runs every helper added to the current
        /// context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the rendered text of an attribute value between BeginWriteTagHelperAttribute
        /// and EndWriteTagHelperAttribute, and is then copied into the helper's GroupKey.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first use because it needs delegates bound to this page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope; a page with no tag helpers
        /// never creates it.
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
        /// Reused for all three labels: each CreateTagHelper call replaces the previous instance,
        /// so a helper's properties must be set after its own creation.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the style, script, table and three labelled rows strictly in order; the awaits
        /// are only for the tag-helper runs.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // When the check-all box is unticked, the handler does not clear the group. It keeps
            // only the values of disabled items, so those stay selected. With items {value 1,
            // disabled} and {value 2}, unticking leaves [1] and ticking checks both. The widget is
            // found through the data key "kendoCheckBoxGroup" on #SelectedDomainIds, so it must
            // already exist when the handler runs.
            WriteLiteral("\r\n<style>\r\n    .domain-filter-selectable {\r\n        max-height: 200px;\r\n    }\r\n\r\n        .domain-filter-selectable > ul > li {\r\n            padding-top: 3px !important;\r\n        }\r\n</style> \r\n\r\n<script>\r\n\r\n    $(document)\r\n        .ready(\r\n            function () {\r\n                $(\"#check-uncheck-all-connection\").prop(\"checked\", true);\r\n                var checkboxInput = $(\'#SelectedDomainIds :input\').addClass(\"domain-filter-item-cb\");\r\n\r\n                $(\"#check-uncheck-all-connection\").change(function () {\r\n                    var checkBoxGroup = $(\"#SelectedDomainIds\").data(\"kendoCheckBoxGroup\");\r\n                    if (this.checked) {\r\n                        checkBoxGroup.checkAll(true);\r\n                    } else {\r\n                         var items = checkBoxGroup.items();\r\n                         var valuesDisable =[];\r\n                        for (var i = 0; i < items.length; i++) {\r\n\r\n                            var item = items[i];\r\n                            if(item.disabled)\r\n          ");
            // manageEnableNextButtonSecurity is declared at the top level of the script because
            // the checkbox group's change event calls it by that global name, and the ready
            // handler also calls it.
            WriteLiteral("                  {\r\n                                valuesDisable.push(item.value);\r\n                            }\r\n                        }\r\n                        checkBoxGroup.value(valuesDisable);\r\n                    }\r\n\r\n                    manageEnableNextButtonSecurity();\r\n                });\r\n\r\n                manageEnableNextButtonSecurity();\r\n                }\r\n            );\r\n\r\n\r\n        function manageEnableNextButtonSecurity() {\r\n            if (\'");
            // A C# bool is written as "True" or "False", so the script compares it as a string.
            // With DisplayInPopIn false the "next" button is toggled: enabled when at least one
            // domain value is selected, disabled for an empty array. In a pop-in the button is
            // left as it is.
            Write(Model.DisplayInPopIn);
            WriteLiteral(@"' == ""False"") {
                var checkboxGroupValue = $(""#SelectedDomainIds"").data(""kendoCheckBoxGroup"").value();

                if (checkboxGroupValue.length > 0) {
                    makeDisableEnableBtnAndStep('#connection-wizard', [""next""], 1, true);
                }
                else {
                    makeDisableEnableBtnAndStep('#connection-wizard', [""next""], 1, false);
                }
            }
    }

</script>

<table");
            // The class attribute is always "tableEdit", with "mt-0" added only when
            // DisplayInPopIn is true.
            BeginWriteAttribute("class", " class=\"", 2211, "\"", 2263, 2);
            WriteAttributeValue("", 2219, "tableEdit", 2219, 9, true);
            WriteAttributeValue(" ", 2228, Model.DisplayInPopIn ? "mt-0" : "", 2229, 34, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n    <tr class=\"trLine\">\r\n        <td class=\"formLabel col-2\">\r\n            <label>\r\n                ");
            // First label, with group UIImportConnection and item isSharedConnection. The helper
            // is created, its GroupKey is filled from the buffered literal, and each property is
            // also added as an attribute to the context so the output carries it. Then the runner
            // executes.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bc84ac82f23f7ee9ac14c75df063194cec8c15e24488a8628b5dbe6b951e16608829", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIImportConnection");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The helper did not set its own content, so the child content is rendered instead;
            // here the child block writes nothing.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </label>\r\n        </td>\r\n        <td class=\"hiddenEdit  col-10\">\r\n            ");
            // The field name and id come from the IsShared expression, so the switch value posts
            // back to that property.
            Write(Html.Kendo().SwitchFor(m => m.IsShared));
            WriteLiteral("\r\n        </td>\r\n    </tr>\r\n\r\n    <tr class=\"trLine\">\r\n        <td class=\"formLabel col-2\">\r\n            <label>\r\n                ");
            // Second label, with group Generic.Labels and item domains. It follows the same Begin,
            // create, set, run, End sequence as the first.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bc84ac82f23f7ee9ac14c75df063194cec8c15e24488a8628b5dbe6b951e166011339", async() => {
                return;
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
            // The id check-uncheck-all-connection is what the script reads and binds to, so
            // renaming it breaks the check-all behaviour.
            WriteLiteral("\r\n            </label>\r\n        </td>\r\n        <td class=\"hiddenEdit  col-10\">\r\n\r\n            <div id=\"check-all-area-connection\" class=\"justify-content-start\">\r\n                <div class=\"d-flex align-items-center\">\r\n                    <div style=\"padding-top:2px; cursor:pointer;\">\r\n                        <input class=\"domain-filter-item-cb k-checkbox k-checkbox-md k-rounded-md\" type=\"checkbox\" id=\"check-uncheck-all-connection\" value=\"true\">\r\n                        <label for=\"check-uncheck-all-connection\" class=\"d-inline\">");
            Write(Html.Translation("Dashboard", "checkUncheckCheckboxLabel"));
            WriteLiteral("</label>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div id=\"domain-filter-area-connection\" class=\"my-2 ml-2 domain-filter-selectable\">\r\n                ");
            // The widget's id comes from the SelectedDomainIds expression, and the script looks it
            // up under that same id. Domains supplies the items and SelectedDomainIds supplies the
            // ticked ones. Each change calls the global button-state function by name, so renaming
            // the function breaks the call.
            Write(
#nullable restore
#line 190 "D:\SourcesGit\Interanl-CalreVik\CalreVik\CalreVik.Front.UI\Areas\Import\Views\Connection\_ConnectionSecurity.cshtml"
                 Html.Kendo().CheckBoxGroupFor(m => m.SelectedDomainIds)
                                        .Layout("vertical")
                                        .Value(Model.SelectedDomainIds)
                                        .BindTo(Model.Domains)
                                        .Events(ev =>
                                        {
                                            ev.Change("manageEnableNextButtonSecurity");
                                        })

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n            </div>\r\n\r\n            <span class=\"text-danger\">\r\n                ");
            // Third label, the mandatory message shown in a danger-styled span. Here ItemKey is
            // set before GroupKey, and the child content is only whitespace.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bc84ac82f23f7ee9ac14c75df063194cec8c15e24488a8628b5dbe6b951e166015107", async() => {
                WriteLiteral("\r\n                ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </span>\r\n        </td>\r\n    </tr>\r\n\r\n</table>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by the framework's page activation before ExecuteAsync runs;
        /// Html is typed to the view model so that the For-style helpers above compile.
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
