/*
 * Renders the popup that lets an administrator add domains to one domain group. The model is
 * DomainGroupsWindowViewModel, and the assembly attribute registers this class as the view for its
 * path. ExecuteAsync writes styles, client helpers, a translated heading, a Kendo MultiSelect fed
 * by POST reads of GetDomains, two buttons captioned through the Translation tag helper, and a
 * ready script, in that order. The browser code relies on fixed ids: selectedDomains,
 * AddDomainInDomainGroups and CancelDomainInDomainGroups are in this markup, while
 * AddDomainsWindow and DomainInDomainGroupsGrid are resolved on document ready from the
 * surrounding page. A save posts the group id and the selected domain ids, then clears the picker,
 * closes the window and refreshes the grid.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_DomainInDomainGroups__AddDomainsInDomainGroups), "mvc.1.0.view", "/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Kendo.Mvc.UI;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
#line (1,45)-(1,49) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
using CalreVik.Framework.Extensions;

#line default
#line hidden
#nullable disable

    /// <summary>
    /// MVC finds this page type by the identifier path. CreateNewOnMetadataUpdate tells hot reload
    /// to replace the type rather than edit it in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_DomainInDomainGroups__AddDomainsInDomainGroups : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups.DomainGroupsWindowViewModel>
    {
        /// <summary>
        /// Shared across renders because the Add caption's key is constant; it feeds ItemKey and is
        /// also added to the output's attributes.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The Cancel caption's key, handled exactly like the Add key.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Current tag helper context: Begin replaces it and End puts back the one that was active
        /// before, so Begin and End must stay balanced.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// A single runner executes the tag helpers registered on whichever context is current.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the captured groupKey text from EndWriteTagHelperAttribute just before it is
        /// assigned.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Null until a tag helper element first needs a scope.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Created lazily and given the page's writing-scope callbacks, so tag helper
                    // content is buffered rather than written to the response at once.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Field reused for both buttons; each button still gets its own new instance from
        /// CreateTagHelper.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Change keeps the Add button in step with the picker: value().length of 0 disables
            // it, and anything above 0 enables it, so selecting one domain gives length 1 and
            // enables it. GetParams supplies the data for each GetDomains read: type from an
            // #elementType element inside selectItemsContainer, and text from the first filter's
            // value when a filter with a value exists, else "". Typing "web" sends { type: ...,
            // text: "web" }.
            WriteLiteral("\r\n<style>\r\n    .k-multiselect-wrap li {\r\n        float: none;\r\n        display: block;\r\n        text-align: left;\r\n    }\r\n\r\n        .k-multiselect-wrap li > span.k-select {\r\n            text-align: left;\r\n        }\r\n</style>\r\n\r\n<script>\r\n\r\n    function Change(e)\r\n    {\r\n        //verifiy multiselect value and activate or not a button\'s save\r\n        var multiSelectItems = $(\'#selectedDomains\').data(\'kendoMultiSelect\');\r\n        var count = multiSelectItems.value().length;\r\n        if (count <= 0)\r\n        {\r\n            $(\'#AddDomainInDomainGroups\').prop(\"disabled\", true);\r\n        }\r\n        else\r\n        {\r\n            $(\'#AddDomainInDomainGroups\').prop(\"disabled\", false);\r\n        }\r\n\r\n    }\r\n\r\n    //function ShowSelection()\r\n    //{\r\n    //    var selection = $(\"#selectItemsContainer #selectedDomains\").data(\"kendoMultiSelect\").value();\r\n    //    console.log(selection);\r\n\r\n    //    $(\'#selectItemsContainer span#selectionSummary\').html(\"Selected groups : \" + selection);\r\n    //}\r\n\r\n    function ScrollBottom(multiselect)\r\n    {\r\n        // Scroll to b" +
                "ottom of div containing the multiselect\r\n        var objDiv = $(multiselect.sender.wrapper);\r\n        objDiv.scrollTop(objDiv.prop(\'scrollHeight\'));\r\n    }\r\n\r\n    function GetParams(val)\r\n    {\r\n        //console.log(\"Text : \" + val.filter.filters[0]);\r\n        //console.log(\"Type : \" + $(\'#elementType\').val());\r\n\r\n        var type = $(\'#selectItemsContainer #elementType\').val();\r\n\r\n        var filter = \"\";\r\n        //if (typeof val.filter.filters[0] !== \"undefined\")\r\n        if (typeof val.filter !== \"undefined\" && typeof val.filter.filters[0] !== \"undefined\" && typeof val.filter.filters[0].value !== \"undefined\")\r\n        {\r\n            filter = val.filter.filters[0].value;\r\n        }\r\n\r\n        return {\r\n            \"type\": type,\r\n            \"text\": filter\r\n        };\r\n    }\r\n</script>\r\n\r\n\r\n<div id=\"selectItemsContainer\" class=\"col-12 h-100 d-flex flex-column align-items-start\">\r\n    <div class=\"row mx-0 w-100 mb-5\">\r\n        <div class=\"col-12 px-0\">\r\n       " +
                "     <h3 class=\"font-weight-normal\">\r\n                ");
            // Title text from the titleAddDomains format with DomainGroupLabel filled in; Write
            // HTML-encodes plain strings.
            Write(
#nullable restore
#line (49,17)-(49,105) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
TranslationProvider.GetLabelFormat("UI.Administration.DomainGroupAction", "titleAddDomains", Model.DomainGroupLabel)

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"
            </h3>
        </div>
    </div>
    <div class=""row mx-0 w-100 my-1"">
        <div class=""col-12 px-0"">
            <label>");
            // Translated label for the domain list, from the Generic.Labels group.
            Write(
#nullable restore
#line (54,20)-(54,80) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
Html.TranslationString("Generic.Labels", "domains")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row mx-0 w-100 mb-auto mt-1 popinMultiselectContainer\">\r\n        <div class=\"col-12 px-0 h-100\">\r\n            ");
            // The Name "selectedDomains" becomes the element id that the scripts look up.
            // DomainLabel is shown and Id is the value, so value() yields ids. Reads are POSTs to
            // GetDomains carrying the group id and GetParams' object, and each change calls Change
            // to toggle the Add button.
            Write(
#nullable restore
#line (58,14)-(66,85) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
Html.Kendo().MultiSelect().Name("selectedDomains").DataTextField("DomainLabel").DataValueField("Id").HtmlAttributes(new { style = "max-height: 100%; overflow: auto;" }).Placeholder(TranslationProvider.GetLabel("UI.Administration.DomainGroupAction", "labelSelectDomainMultiSelect")).Events(c => c.Change("Change")).EnforceMinLength(false).DataSource(source => source.Read(read => read.Action("GetDomains", "DomainInDomainGroups", new { area = nameof(CalreVik.Front.UI.Areas.Administration), id = Model.DomainGroupId }).Data("GetParams").Type(HttpVerbs.Post)))

#line default
#line hidden
#nullable disable
            );
            // Add is disabled in the markup, so it stays unusable until the first change event
            // reports a selection.
            WriteLiteral(@"
        </div>
    </div>
    <span id=""selectionSummary""></span>

    <div class=""row mx-0 w-100 d-flex justify-content-end"">
        <button type=""submit"" id=""AddDomainInDomainGroups"" class=""bt"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            <span>");
            // Starts the Translation element for the Add caption; the body delegate is empty, so
            // no child markup is produced.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a77cd70100dbde26902ee25228e522f92144c03376f0ac4420acd0f17d4660d610989", async() => {
            }
            );
            // A fresh TranslationTagHelper is created and added to the context so RunAsync will
            // process it.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The literal groupKey is written into a temporary scope, and
            // EndWriteTagHelperAttribute hands it back as the string "Generic.Labels".
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // Also puts groupKey on the context, keeping the output's attributes in line with the
            // property.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (73,86)-(73,97) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
            // ItemKey becomes "validButton", taken from the static attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Executes the tag helper, which can rewrite the element output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // An untouched output still needs its content set, so SetOutputContentAsync runs the
            // empty body before the write.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Emits the element inside the span, then End pops the scope back to the previous
            // context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"</span>
        </button>
        <button type=""submit"" id=""CancelDomainInDomainGroups"" class=""bt bt-cancel"">
            <i class=""fas fa-arrow-left""></i>
            <span>");
            // Repeats the tag helper steps for the Cancel caption, with itemKey "cancelButton".
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a77cd70100dbde26902ee25228e522f92144c03376f0ac4420acd0f17d4660d613150", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (77,85)-(77,97) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // On document ready, the window, picker and grid widgets are fetched once and captured
            // by both click handlers.
            WriteLiteral(@"</span>
        </button>
    </div>
</div>

<script>

    $(document)
        .ready(function ()
        {


            var windowsAddDomainsWindow = $('#AddDomainsWindow').data(""kendoWindow"");
            var multiSelectDomains = $(""#selectedDomains"").data(""kendoMultiSelect"");
            var domainInDomainGroupsGrid = $(""#DomainInDomainGroupsGrid"").data(""kendoGrid"");

            $(""#AddDomainInDomainGroups"")
                .on(""click"",
                    function()
                    {
                        var currentDomainGroup = ");
            // Rendered as an unquoted JavaScript value, so a DomainGroupId of 12 becomes "var
            // currentDomainGroup = 12;". The value is taken through GetValueOrThrow when the page
            // renders.
            Write(
#nullable restore
#line (91,50)-(91,102) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
Model.DomainGroupId.GetValueOrThrow()

#line default
#line hidden
#nullable disable
            );
            // Builds the POST body from the fixed group id and the picker's current ids, for
            // example { currentDomainGroupId: 12, selectedDomainsIds: [3, 7] }.
            WriteLiteral(@";

                        var newDomainInDomainGroupModel =
                            { ""currentDomainGroupId"": currentDomainGroup, ""selectedDomainsIds"": multiSelectDomains.value() };
                            $.ajax({
                                type: ""POST"",
                            url: """);
            // The save URL is computed server-side for the Administration area and placed inside
            // the ajax url string.
            Write(
#nullable restore
#line (96,34)-(96,131) "/Users/jane.roe/Documents/projects/github/jroe/CalreVik/webapp/UI/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml"
                       Url.Action("SaveDomainInDomainGroups", "DomainInDomainGroups", new { area = nameof(CalreVik.Front.UI.Areas.Administration) })

#line default
#line hidden
#nullable disable
            );
            // Setting value("") in code raises no change event, so both callbacks trigger change
            // themselves to run Change and disable Add again. Both then close the window and clear
            // and re-read the grid. Only success also re-reads the picker's data source. The
            // Cancel handler clears the picker and triggers change before closing the window.
            WriteLiteral(@""",
                                data: newDomainInDomainGroupModel,
                                dataType: ""json"",
                                success: function(result)
                                {
                                    window.loadNotification(result);
                                    multiSelectDomains.value(""""); // remove selected values from multielect
                                    multiSelectDomains.trigger(""change""); // clean the multiselect componenet
                                    multiSelectDomains.dataSource.read();
                                    windowsAddDomainsWindow.close();
                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid
                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid
                                },
                                error: function(result, status, error)
                                {
                                    window.loadNotification(resul" +
                "t);\r\n                                    multiSelectDomains.value(\"\"); // remove selected values from multielect\r\n                                    multiSelectDomains.trigger(\"change\");// clean the multiselect componenet\r\n                                    windowsAddDomainsWindow.close();\r\n                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid\r\n                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid\r\n                                }\r\n                            });\r\n                    });\r\n\r\n            $(\"#CancelDomainInDomainGroups\")\r\n                .on(\"click\",\r\n                    function()\r\n                    {\r\n                        var multiSelectDomains = $(\"#selectedDomains\").data(\"kendoMultiSelect\");\r\n                        multiSelectDomains.value(\"\");\r\n                        multiSelectDomains.trigger(\"" +
                "change\");\r\n                        windowsAddDomainsWindow.close();\r\n                    });\r\n        });\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The activator assigns these injected services before ExecuteAsync. The default!
        /// initializers only quiet nullability warnings. TranslationProvider provides the title and
        /// the placeholder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url is used to resolve the save action inside the ready script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to the page model and provides the Kendo() builder and the
        /// TranslationString label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups.DomainGroupsWindowViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
