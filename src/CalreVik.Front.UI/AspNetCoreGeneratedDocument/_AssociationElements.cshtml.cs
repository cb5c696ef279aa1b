/*
 * Renders the association definition section of a CSV association import page. Inline JavaScript
 * drives a Kendo dropdown of association definitions that filters on the server, re-selects the
 * earlier choice after each rebind and reloads the ancestries block through AJAX. After the
 * script, Model.DisableAllElements picks one of two layouts. When it is true, a read-only summary
 * is shown, with hidden inputs that carry the chosen definition and every association element back
 * on the next post. When it is false, the page shows the editable dropdown and empty containers
 * that the script fills later.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_AssociationCsvImport__AssociationElements), "mvc.1.0.view", "/Areas/Import/Views/AssociationCsvImport/_AssociationElements.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden

    using System;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/AssociationCsvImport/_AssociationElements.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdate]
    internal sealed class Areas_Import_Views_AssociationCsvImport__AssociationElements : Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel>
    {
        /// <summary>
        /// Shared by both translation elements below, which pass its value as ItemKey. Being
        /// static, one instance serves every render of this page.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "SelectedAssociation", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the translation element being built. Begin assigns it and End restores the outer
        /// one, so the two must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the tag helpers added to the current execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the groupKey text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and then reused, so it binds the page's writing scopes only
        /// once.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (this.__backed__tagHelperScopeManager == null)
                {
                    this.__backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return this.__backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Assigned anew by CreateTagHelper for each translation element, so the two elements do
        /// not share an instance.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in one pass, in this order: the script block first, then the
        /// branch chosen by DisableAllElements.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // getAssociationDefinition supplies the extra read parameters: metadataTypeId from
            // #MetadataTypeId, and the value of the first active filter, or an empty string when
            // no filter is set. The change handler treats index 0 as the option label; choosing it
            // clears and hides the selected-association display and skips the ancestry reload.
            WriteLiteral("\r\n\r\n\r\n<script type=\"text/javascript\">\r\n    var lastSelectedAssociationDefinition = {Text:\"\",Value:\"\"};\r\n\r\n    /**\r\n     * Retrieve parameter to load association definition in dropdown list\r\n     */\r\n    function getAssociationDefinition()\r\n    {\r\n        var text = \"\";\r\n        // Retrieve the dropdown list\r\n        var dropDownList = $(\'#AssociationDefinitionDropDownList\').data(\'kendoDropDownList\');\r\n\r\n        // If text filter exist\r\n        if (typeof(dropDownList.dataSource.filter()) !== \'undefined\')\r\n        {\r\n            var filters = dropDownList.dataSource.filter().filters;\r\n            if (filters.length !== 0)\r\n            {\r\n                // Retrieve the text inout of filter\r\n                text = filters[0].value;\r\n            }\r\n        }\r\n\r\n        return {\r\n            metadataTypeId: $(\"#MetadataTypeId\").val(),\r\n            text: text\r\n        };\r\n    }\r\n\r\n    /**\r\n     * Function on DropDownList changes\r\n     */\r\n    function onAssociationDefinitionChange(e)\r\n    {\r\n        var index = e.");
            // For a real item, the handler remembers it for the next rebind, renders it through
            // the AssociationDefinitionTemplate element and shows the container. It reloads
            // ancestries only while elements are editable.
            WriteLiteral("sender.selectedIndex;\r\n        if (index === 0)\r\n        {\r\n            $(\'#selectedAssociation\').html(\'\');\r\n            $(\'#selectedAssociationContainer\').hide();\r\n            return;\r\n        }\r\n\r\n        var source = this.dataItem(index);\r\n        lastSelectedAssociationDefinition = source;\r\n        var template = kendo.template($(\"#AssociationDefinitionTemplate\").html());\r\n        var html = template(source);\r\n        $(\'#selectedAssociation\').html(html);\r\n        $(\'#selectedAssociationContainer\').show();\r\n\r\n        if (\'");
            // A C# bool is written as the text True or False inside a JavaScript string, so the
            // comparison that follows is fixed when the page is rendered. It does not change while
            // the page runs in the browser.
            Write(Model.DisableAllElements);
            // The data-bound handler matches the remembered item by Text and Value, not by
            // reference, because each server read delivers new item objects. Only an exact single
            // match replaces the remembered object. With zero or two matches, the old object stays
            // and indexOf in the next step returns -1, so index falls back to 1.
            WriteLiteral("\' === \'False\')\r\n        {\r\n            ReloadAncestries(source.Value);\r\n        }\r\n    }\r\n\r\n    /**\r\n     * Function on DropDownList dataBound\r\n     */\r\n    function onAssociationDefinitionDataBound(e)\r\n    {\r\n        var dropDownList = $(\'#AssociationDefinitionDropDownList\').data(\'kendoDropDownList\');\r\n        var dataSource = dropDownList.dataSource.data();\r\n\r\n        // Retrieve the equivalent dropDown choices in the new dataSource\r\n        var equivalentChoices = dataSource.filter(function(e)\r\n        {\r\n            return e.Text === lastSelectedAssociationDefinition.Text && e.Value === lastSelectedAssociationDefinition.Value;\r\n        });\r\n        // Retrieve the only one equivalent dropdown choice in the new dataSource\r\n        if (equivalentChoices.length === 1 )\r\n        {\r\n            lastSelectedAssociationDefinition = equivalentChoices[0];\r\n        }\r\n\r\n        var index;\r\n        // If an association definition has been previously selected and still belongs to the new dataSource, it is selected\r\n ");
            // The option label takes dropdown index 0, so array position p is dropdown index p +
            // 1. When the previous choice is gone, index 1 selects the first real item. Ancestries
            // reload on every rebind that yields an item, including each filter keystroke, whatever
            // DisableAllElements is.
            WriteLiteral("       if (lastSelectedAssociationDefinition !== null && typeof (lastSelectedAssociationDefinition) !== \'undefined\' && dataSource.indexOf(lastSelectedAssociationDefinition) !== -1)\r\n        {\r\n            // Increment index by 1 to reindex the array index (Javascript) to the dropdown index (Telerik)\r\n            index = dataSource.indexOf(lastSelectedAssociationDefinition) + 1;\r\n        } else\r\n        {\r\n            index = 1;\r\n        }\r\n\r\n        dropDownList.select(index);\r\n\r\n        // Reload ancestry for each metadataType in association element definition\r\n        var source = this.dataItem(index);\r\n        if (source)\r\n        {\r\n            ReloadAncestries(source.Value);\r\n        }\r\n    }\r\n\r\n    // Reload association element ancestry bloc on association definition changes\r\n    function ReloadAncestries(associationDefinitionId)\r\n    {\r\n        var url = \'");
#nullable restore
            // Embeds the URL of the LoadAssociationElementsAncestries action in the Import area as
            // a JavaScript string literal.
            Write(Url.Action("LoadAssociationElementsAncestries", "AssociationCsvImport", new{area="Import"}));

#line default
#line hidden
#nullable disable
            // Each reload sends the definition id, the ancestries built below and the disabled
            // flag. The returned HTML replaces all of #ancestriesContainer. A failed request is
            // only logged to the console, so the container keeps its previous content.
            WriteLiteral("\';\r\n        $.ajax({\r\n            url: url,\r\n            data: {\r\n                associationDefinitionId: associationDefinitionId,\r\n                selectedAncestries: getSelectedAncestries(),\r\n                disabledElements: \'");
            // Sent as the text True or False for the server to read.
            Write(Model.DisableAllElements);
            // getSelectedAncestries returns null while elements are editable. In the read-only
            // layout it returns an object built from the model when the page was rendered.
            WriteLiteral("\'\r\n            },\r\n            dataType: \"html\",\r\n            success: function(resultHtml)\r\n            {\r\n                $(\"#ancestriesContainer\").html(resultHtml);\r\n            },\r\n            error: function()\r\n            {\r\n                console.log(\"Error on request\");\r\n            }\r\n        });\r\n    }\r\n\r\n    // Retrieve the selected ancestries to POST when the user call manual mapping\r\n    function getSelectedAncestries()\r\n    {\r\n        // We POST selected ancestries only when the manual mapping is called.\r\n        if (\'");
            Write(Model.DisableAllElements);
            // From here the function body is emitted only for the read-only case at run time,
            // since the editable case has already returned null.
            WriteLiteral("\' === \"False\")\r\n        {\r\n            return null;\r\n        }\r\n        var ancestries = {};\r\n\r\n");
#nullable restore
 // Emits one JavaScript assignment per association element. For example, an element with Id 12 and
 // Ancestry x produces ancestries[parseInt("12")] = "x". When two elements share an Id, the later
 // one overwrites the earlier. An empty list leaves the object empty.
 foreach (var ae in Model.AssociationElements)
{
    

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            WriteLiteral("ancestries[parseInt(\"");
#nullable restore
                                    Write(ae.Element.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\")]= \"");
#nullable restore
                                                    Write(ae.Ancestry);

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n");
#nullable restore
}

#line default
#line hidden
#nullable disable
            // getSelectedAssociationDefinition reads the current values of the metadata type
            // dropdown and the association definition dropdown and returns them together as one
            // object.
            WriteLiteral(@"
        return ancestries;
    }

    // Retrieve the selected association definition
    function getSelectedAssociationDefinition()
    {
        var dropdownMetadataType = $(""#MetadataTypeId"").data(""kendoDropDownList"");
        var metadataTypeId = dropdownMetadataType.value();

        var dropdownAssociationDefinition = $(""#AssociationDefinitionDropDownList"").data(""kendoDropDownList"");
        var associationDefinitionId = dropdownAssociationDefinition.value();

        return { associationDefinitionId: associationDefinitionId, metadataTypeId: metadataTypeId };
    }

</script>

");
#nullable restore
 // The read-only layout renders no dropdown, so every value the next post needs has to be written
 // as a hidden input.
 if (Model.DisableAllElements)
{

#line default
#line hidden
#nullable disable
#nullable restore
// Keeps the already chosen definition id in the form, because no dropdown exists here to post it.
Write(Html.HiddenFor(m => m.AssociationDefinitionId));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"    <div class=""row row-import"">
        <div class=""col-12 col-md-6 text-right col-form-label"">
            ");
            // Opens a translation element with groupKey Association.Import and the shared ItemKey.
            // Its child content is a single space, which is used only when the tag helper leaves
            // the output unmodified.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d691d0bc7cd04829665b2bd4e9191511f9a195d4a703cca800b4b7b16f1f337513686", async() => {
                WriteLiteral(" ");
            }
            );
            // Creates a fresh TranslationTagHelper instance and registers it with the current
            // execution context.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Association.Import");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The tag helper receives its group key from the buffered attribute text, and the same
            // value is also recorded as the element's groupKey attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the translation tag helper. If it did not modify the output, the child content
            // rendered earlier is used as its content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Writes the element's output, then closes its scope, which restores the outer
            // execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
        </div>
        <div class=""col-12 col-md-6 text-left"">
            <div style=""margin-bottom:8px; margin-top:2px"">
                <div>
                    ");
#nullable restore
               // Shows the label of the chosen definition next to the translated heading.
               Write(Model.AssociationDefinitionLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n                <ul>\r\n");
#nullable restore
                    // Uses an index rather than foreach so that HiddenFor builds indexed names
                    // such as AssociationElements[0].Element.Id. Model binding maps those names
                    // back onto list positions on the next post.
                    for (int indexElement = 0; indexElement < Model.AssociationElements.Count; indexElement++)
                    {

#line default
#line hidden
#nullable disable
#nullable restore
// These hidden fields carry each element's identifiers and labels. The controller therefore
// rebuilds the full list from the post without querying it again.
Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.Id));

#line default
#line hidden
#nullable disable
#nullable restore
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.AssociationDefinitionId));

#line default
#line hidden
#nullable disable
#nullable restore
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.AssociationLinkTerminationId));

#line default
#line hidden
#nullable disable
#nullable restore
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.LinkTerminationLabel));

#line default
#line hidden
#nullable disable
#nullable restore
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.MetadataTypeId));

#line default
#line hidden
#nullable disable
#nullable restore
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.MetadataTypeLabel));

#line default
#line hidden
#nullable disable
#nullable restore
                   // The ancestry value posted here is the same one the script embeds in
                   // getSelectedAncestries.
                   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Ancestry));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                        <li>
                            ");
#nullable restore
                       // Each list item reads as metadata type label, then a colon, then link
                       // termination label.
                       Write(Model.AssociationElements[indexElement].Element.MetadataTypeLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral(" :  ");
#nullable restore
                                                                                                               Write(Model.AssociationElements[indexElement].Element.LinkTerminationLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </li>\r\n");
#nullable restore
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </ul>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
                    // A second pass over the same list writes one row per element, each holding
                    // that element's ancestry label.
                    for (int indexElement = 0; indexElement < Model.AssociationElements.Count; indexElement++)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div class=\"row row-import\">\r\n            <div class=\"col-12 col-md-6 text-right col-form-label\">\r\n                ");
#nullable restore
           // The row label combines the translated metadataAncestry text, the link termination in
           // parentheses and the metadata type.
           Write(TranslationProvider.GetLabel("Generic.Import", "metadataAncestry"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" (");
#nullable restore
                                                                                                       Write(Model.AssociationElements[indexElement].Element.LinkTerminationLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral(") : ");
#nullable restore
                                                                                                                                                                                 Write(Model.AssociationElements[indexElement].Element.MetadataTypeLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </div>
            <div class=""col-12 col-md-6 text-left"" id=""selectedAssociation"">
                ");
#nullable restore
           // Shows the ancestry label as plain text. The hidden field that follows posts the same
           // value back.
           Write(Model.AssociationElements[indexElement].AncestryLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                ");
#nullable restore
           Write(Html.HiddenFor(m => m.AssociationElements[indexElement].AncestryLabel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
#nullable restore
                    }
                

#line default
#line hidden
#nullable disable
#nullable restore
}
else
{

#line default
#line hidden
#nullable disable
            // Editable layout: the dropdown here, together with the containers below, is populated
            // by the script emitted at the top of the page.
            WriteLiteral(@"    <div class=""row"">
        <div class=""col-12 col-md-6 text-right col-form-label"">
            ");
#nullable restore
       // Writes the label bound to AssociationDefinitionId, with its text taken from the
       // translation provider.
       Write(Html.LabelFor(m => m.AssociationDefinitionId, TranslationProvider.GetLabel("Generic.Import", "associationDefinitionLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n        ");
#nullable restore
   // Rendered ahead of the dropdown. The dropdown's TemplateId and the change handler both look up
   // an element with id AssociationDefinitionTemplate.
   Write(await Html.PartialAsync("~/Areas/Import/Views/AssociationCsvImport/_TemplateAssociationDefinition.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        <div class=\"col-12 col-md-6\">\r\n            ");
#nullable restore
       // The option label occupies index 0, which the script handlers rely on. Filtering is
       // Contains with ServerFiltering, so each filter change sends a new read request, and every
       // such rebind runs the data-bound handler again. Enable always receives true here, because
       // this branch runs only when DisableAllElements is false.
       Write(Html.Kendo().DropDownListFor(ad => ad.AssociationDefinitionId)
                .OptionLabel(TranslationProvider.GetLabel("Generic.Labels", "selectionDropDown"))
                .DataTextField("Text").DataValueField("Value").Filter(FilterType.Contains).Height(300)
                .DataSource(source =>
                {
                    // Reads come from GetAssociationDefinitions in the Import area. Each request
                    // adds the object returned by the getAssociationDefinition script function.
                    source.Read(read => read.Action("GetAssociationDefinitions", "AssociationCsvImport", new{area="Import"}).Data("getAssociationDefinition"))
                    .ServerFiltering(true);
                })
                .TemplateId("AssociationDefinitionTemplate")
                .HtmlAttributes(new { id = "AssociationDefinitionDropDownList", style="width: 100%" })
                .Events(e => e.Change("onAssociationDefinitionChange").DataBound("onAssociationDefinitionDataBound"))
                .Enable(!Model.DisableAllElements)
            );

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>
    </div>
");
#nullable restore

#line default
#line hidden
#nullable disable
            // #ancestriesContainer stays empty until ReloadAncestries inserts the server's HTML.
            // The change handler shows or hides #selectedAssociationContainer.
            WriteLiteral("    <div id=\"ancestriesContainer\"></div>\r\n    <div id=\"selectedAssociationContainer\">\r\n        <div class=\"row\">\r\n            <div class=\"col-12 col-md-6 text-right\">\r\n                ");
            // Same translation element as in the read-only branch, with the same group and item
            // keys.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d691d0bc7cd04829665b2bd4e9191511f9a195d4a703cca800b4b7b16f1f337526122", async() => {
                WriteLiteral(" ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Association.Import");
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
            // Left empty on purpose: the change handler writes the templated item into
            // #selectedAssociation.
            WriteLiteral("\r\n            </div>\r\n            <div class=\"col-12 col-md-6 text-left\" id=\"selectedAssociation\">\r\n");
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected by the framework when the page is activated. It supplies the labels read
        /// through GetLabel in both branches.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the ancestry reload URL embedded in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model, so HiddenFor, LabelFor and DropDownListFor can take lambda
        /// expressions over it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
