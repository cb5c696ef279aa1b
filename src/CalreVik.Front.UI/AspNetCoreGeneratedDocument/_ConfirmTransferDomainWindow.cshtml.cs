/*
 * Renders the popup for choosing a target domain for a transfer, typed on TransferDomainViewModel.
 * An inline script wires the cancel button to closeTransferDomainWindow. The confirm button reads
 * the selected value of the "domains-drop-down" Kendo list and passes it to confirmTransferDomain.
 * The list loads its items from the GetDomainsTransferable action of MetadataGrid in the
 * AdvancedModule area, passing the model's MetadataTypeId. The button labels come from
 * TranslationTagHelper through the same Begin, run, Write and End sequence per label, sharing the
 * context and scope fields declared below.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_MetadataGrid__ConfirmTransferDomainWindow), "mvc.1.0.view", "/Areas/AdvancedModule/Views/MetadataGrid/_ConfirmTransferDomainWindow.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/MetadataGrid/_ConfirmTransferDomainWindow.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_MetadataGrid__ConfirmTransferDomainWindow : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.TransferDomainViewModel>
    {
        /// <summary>
        /// Holds the itemKey attribute for the confirm button's Translation element.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the itemKey attribute for the cancel button's Translation element.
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
        /// Runs the tag helpers added to each execution context; one runner serves both labels.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Holds the rendered groupKey text until it is copied onto the tag helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning disable 0169
        private TagHelperScopeManager __backed__tagHelperScopeManager;
        /// <summary>
        /// Creates the scope manager on first access and binds it to the page's writing-scope
        /// methods.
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
        /// Refers only to the latest Translation tag helper instance; each label creates its own
        /// through CreateTagHelper.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The confirm handler depends on the drop-down's id "domains-drop-down" and on its
            // Kendo data key "kendoDropDownList". value() returns the Value field of the chosen
            // item, which is what confirmTransferDomain receives.
            WriteLiteral(@"
<script type=""text/javascript"">

    $(document)
        .ready(function () {
        });

    $(""#cancel-button-transfer-domain-popin"")
        .on(""click"", closeTransferDomainWindow);

    $(""#confirm-button-transfer-domain-popin"")
        .on(""click"", function () {
            var domainDropdownList = $(""#domains-drop-down"").data(""kendoDropDownList"");
            var transferDomainId = domainDropdownList.value();

            confirmTransferDomain(transferDomainId);
        });

</script>

<div class=""row"">
    <div class=""col"">
        <p>
            ");
            // Html.Raw writes the translated dialog message without HTML encoding, so markup in
            // the translation renders as HTML.
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "messageTransferDomainDialog")));
            WriteLiteral("\r\n        </p>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"mx-4 mt-2 mb-3\">\r\n        ");
            // DataTextField "Text" and DataValueField "Value" mean each item returned by the read
            // action must carry properties with those names. With ServerFiltering(true), typed
            // text is sent to the server on each read instead of being matched on the client
            // against a loaded list.
            Write(Html.Kendo().DropDownList()
                    .Name("domains-drop-down")
                    .DataTextField("Text")
                    .DataValueField("Value")
                    .Enable(true)
                    .Filter(FilterType.Contains)
                    .DataSource(
                          source =>
                          {
                              source.Read(read =>
                              {
                                  // Builds the read URL from the action, the controller and the
                                  // area route value. metadataTypeId comes from the model, so a
                                  // MetadataTypeId of 7 makes every read request carry
                                  // metadataTypeId=7.
                                  read.Action("GetDomainsTransferable", "MetadataGrid", new { area = "AdvancedModule", metadataTypeId = Model.MetadataTypeId });
                              })
                              .ServerFiltering(true);
                          })
             );
            WriteLiteral("\r\n\r\n</div>\r\n<div class=\"row mx-0\">\r\n    <div class=\"buttons-action-popin col-12 \">\r\n        <button class=\"bt-action-valid-popin mr-2\" id=\"confirm-button-transfer-domain-popin\">\r\n            <i class=\"fas fa-check mr-2\"></i>\r\n        ");
            // Opens a scope for the confirm button's Translation element, whose body is empty.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9845558fec7b867e7fbd37c6ea1a0c959dd446e89435bd61c108718a5179a3677725", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Renders the groupKey value into a writing scope, captures it in the buffer, and
            // assigns it to GroupKey before recording it on the context.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the tag helper. If it left its content unchanged, the empty child content is
            // rendered instead.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the element, then End closes the scope so the cancel label starts from the
            // outer context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n    </button>\r\n        <button class=\"bt-action-cancel-popin\" id=\"cancel-button-transfer-domain-popin\">\r\n            <i class=\"fas fas fa-times mr-2\"></i>\r\n        <span>");
            // Repeats the same sequence for the cancel label inside the span, with the
            // cancelButton itemKey.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9845558fec7b867e7fbd37c6ea1a0c959dd446e89435bd61c108718a5179a3679870", async() => {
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
            WriteLiteral("</span>\r\n    </button>\r\n</div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected members are set by the view activator before ExecuteAsync. No translation
        /// provider is injected here; the text comes from Html.TranslationString and the tag
        /// helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.TransferDomainViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
