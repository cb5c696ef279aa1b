/*
 * Renders the metadata-type selection part of the impact-analysis screen, always writing the same
 * markup whatever the model's flags are. It writes a translated heading and a Kendo drop-down of
 * metadata types grouped by category. The drop-down reads from the
 * GetMetadataTypeListForImpactAnalysis action of MetadataTypeList, filtered by the model's domain
 * and selectable type ids, and requires write access unless ForImport is set. The script then
 * reacts to a selection: a chosen type loads the MetadataInstanceList result, built from the
 * model's flags, domain and selected id, into the MetadataInstance element. Clearing the selection
 * hides the save and import buttons and empties that element.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.Extensions.Localization;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core;
    using CalreVik.BLL.Core.Services;
    using ClassCalreVik = CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities.Concepts;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.MetadataModel;
    using CalreVik.BLL.Core.Entities.Task;
    using CalreVik.BLL.Core.Notification;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services;
    using CalreVik.Contracts;
    using CalreVik.Framework;
    using CalreVik.Front.BLL.MVC.Helpers.GeoDataHelper;
    
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    
    #line default
    #line hidden
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.TagHelpers;
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c457893868e1e5d6768ec6c5b3704707643a8766", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataTypeListImpactAnalysis.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    public class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataTypeListImpactAnalysis : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    {
        /// <summary>
        /// Shared, immutable itemKey="metadataType" attribute, used both as the tag helper's
        /// ItemKey and as an attribute on the rendered element.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("itemKey", "metadataType", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily built on first access and bound to this page's writing-scope callbacks, so one
        /// manager serves every tag helper rendered by this page object.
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Writes the chunks in order, so the heading, the drop-down and the script appear in the
        /// response exactly as they follow each other here.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(222, 111, true);
            WriteLiteral("<div id=\"metadataTypeSelection\" class=\"row mt-3\">\r\n    <div class=\"col text-left \">\r\n        <h2>\r\n            ");
            EndContext();
            BeginContext(333, 130, false);
            // Opens a scope for a <Translation> element with no child content. GroupKey and
            // ItemKey are set on the helper before it runs.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c457893868e1e5d6768ec6c5b3704707643a87665265", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey text is captured into a buffer and then assigned. Because it is
            // literal, it is always "UI.AdvancedModule.ImpactAnalysis".
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // When the helper leaves content untouched, SetOutputContentAsync fills it from the
            // empty body. The output is then written, and End restores the enclosing context.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(463, 80, true);
            WriteLiteral("\r\n\r\n        </h2>\r\n    </div>\r\n    <div class=\"col text-right mr-3\">\r\n\r\n        ");
            EndContext();
            BeginContext(545, 1340, false);
            // The Name becomes the id the script queries. The option label and the empty-list
            // message both come from TranslationProvider under the MetadataAdvancedSearch group,
            // so an empty result shows the noRightsOnMetadataTypes text. Height limits the popup
            // list to 300 pixels.
            Write(Html.Kendo().DropDownList().Name("MetadataTypeDropDown").DataTextField("MetadataTypeLabel").DataValueField("MetadataTypeId").OptionLabel(TranslationProvider.GetLabel("MetadataAdvancedSearch", "selectMetadataTypeLabel", null)).Height(300).HtmlAttributes(new { style = "width:100%"}).Filter(FilterType.Contains).Messages(m => { m.NoData(TranslationProvider.GetLabel("MetadataAdvancedSearch", "noRightsOnMetadataTypes", null)); }).DataSource(source =>
            {
                // A custom transport is used so the read can carry both fixed route values and a
                // client-side Data callback. Server filtering sends typed text to the action, and
                // items are grouped under MetadataCategoryLabel headers.
                source.Custom().Transport(transport =>
                {
                    transport.Read(read =>
                    {
                        // isAccessWriteRequired is the inverse of ForImport: import mode (true)
                        // asks for false, and any other mode asks for write access.
                        // "GetParamsForMetadataType" names a browser function whose returned
                        // object Kendo adds to each read request.
                        read.Action("GetMetadataTypeListForImpactAnalysis", "MetadataTypeList", new { collectionType = "Common", idDomainSelected = Model.IdDomain, metadataTypeIdsSelectable = Model.MetadataTypeIdsSelectable, isAccessWriteRequired = !Model.ForImport }).Data("GetParamsForMetadataType");
                    });
                }).ServerFiltering(true)
                .Group(g => { g.Add("MetadataCategoryLabel", typeof(string)); });
            }
            ));
            EndContext();
            // The change handler is bound without a null check because this view always renders
            // the drop-down. The handler treats an empty MetadataTypeId (the option label) as no
            // selection.
            BeginContext(1886, 722, true);
            WriteLiteral(@"

    </div>
</div>

<script type=""text/javascript"">


    $(document).ready(function () {

        var dropdownListMetadataType = $('#MetadataTypeDropDown').data(""kendoDropDownList"");
        dropdownListMetadataType.bind(""change"", selectionMetadataTypeChange);

    });

    

    function selectionMetadataTypeChange(e, obj) {
        var metadataTypeSelected = e.sender.dataItem();

        var saveBtn = document.getElementById(""metadataSaveButtonImpactAnalysis"");
        var importBtn = document.getElementById(""metadataImportButtonImpactAnalysis"");

        if (metadataTypeSelected.MetadataTypeId != """") {

            var selectedValue = metadataTypeSelected.MetadataTypeId;
            var url = '");
            EndContext();
            BeginContext(2610, 60, false);
            // No area is given, so the URL helper reuses the area of the current request's route
            // values.
            Write(Url.Action("MetadataInstanceList", "ImpactAnalysisMetadata"));

#line default
#line hidden
            EndContext();
            BeginContext(2671, 11, true);
            WriteLiteral("?isNew=\' + ");
            EndContext();
            BeginContext(2683, 32, false);
                                                                                                             // Lowercased bool strings become JavaScript
                                                                                                             // literals. For example, IsNew false and ForImport
                                                                                                             // true, IdDomain 5 and selected type 7 give a URL
                                                                                                             // ending in
                                                                                                             // "?isNew=false&forImport=true&domainId=5&metadataTypeId=7".
                                                                                                             Write(Model.IsNew.ToString().ToLower());

#line default
#line hidden
            EndContext();
            BeginContext(2715, 19, true);
            WriteLiteral(" + \'&forImport=\' + ");
            EndContext();
            BeginContext(2735, 36, false);
                                                                                                                                                            Write(Model.ForImport.ToString().ToLower());

#line default
#line hidden
            EndContext();
            BeginContext(2771, 18, true);
            WriteLiteral(" + \'&domainId=\' + ");
            EndContext();
            BeginContext(2790, 25, false);
                                                                                                                                                                                                                          // IdDomain is written unquoted, so its text is
                                                                                                                                                                                                                          // concatenated as a JavaScript expression.
                                                                                                                                                                                                                          Write(Model.IdDomain.ToString());

#line default
#line hidden
            EndContext();
            // In the no-selection branch, both buttons are null-checked before they are hidden,
            // and the MetadataInstance element is emptied.
            BeginContext(2815, 488, true);
            WriteLiteral(@" + '&metadataTypeId=' + selectedValue;

            $('#MetadataInstance').load(url);
        }
        else {

            var metadataInstance = document.getElementById('MetadataInstance');
            if (saveBtn != null) {
                saveBtn.style.visibility = ""hidden"";
            }
            if (importBtn != null) {
                importBtn.style.visibility = ""hidden"";
            }
            metadataInstance.innerHTML = """";
        }
    }

</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected when the page is activated. It supplies the drop-down's option label and its
        /// no-data message.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
