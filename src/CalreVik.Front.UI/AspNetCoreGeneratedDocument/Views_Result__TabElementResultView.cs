/*
 * Renders the search-result area for one ElementResultViewModel together with the inline script
 * that drives it. On the server, ResultView and TotalResultCount choose one of three layouts. The
 * first is a single placeholder for the marketplace view. The second is the Map view, whose tabs
 * hold result cards built in place by two tag helpers. The third is one tab per group, each with a
 * spinner placeholder. In the browser, the script updates the counters and alerts, builds a Kendo
 * tab strip, reloads the side filters and, for Agent, AlsoUseful and MetadataMarketplace, posts
 * one request per tab and puts the returned HTML into the pane whose data-result matches that
 * tab's data-header. Model values are written into the script at render time, so its comparisons
 * against enum names are already settled before the browser runs them.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Result__TabElementResultView), "mvc.1.0.view", "/Views/Result/_TabElementResultView.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Antiforgery;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.AspNetCore.DataProtection;
    using Microsoft.AspNetCore.Diagnostics;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Routing;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using CalreVik.BLL.Services;
    using CalreVik.Contracts;
    using CalreVik.Framework;
    using CalreVik.Framework.DAL;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models;
    using CalreVik.Front.UI.Models.Result;
    using CalreVik.Front.UI.Areas.Common.Models;
#nullable restore
#line 1 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
using CalreVik.Front.UI.Models.Result;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
using CalreVik.BLL.Services.Search;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Metadata;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "CalreVik.Front.UI/Views/_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "CalreVik.Front.UI/Views/_ViewImports.cshtml"
using System.Text.Json.Serialization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
using CalreVik.BLL.Core.Entities.Meta;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The Identifier metadata ties this page type to the same view path that the assembly-level
    /// RazorCompiledItem attribute registers. That is how the view engine finds this type when the
    /// partial is requested by that path.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Result/_TabElementResultView.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Result__TabElementResultView : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Result.ElementResultViewModel>
    {
        /// <summary>
        /// Both cached attributes are static, so one instance is shared by every render. The code
        /// only reads them: it casts their Value to string for a tag helper's Class and adds the
        /// attribute object to the execution context.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "metadataTypePicture liveMetadataIcon", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "liveMetadataState liveMetadataStateColorPositionSmall", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0649
        /// <summary>
        /// Holds the context of the tag helper now being run. Begin replaces it with a fresh scope
        /// and End gives back the enclosing one, so each Begin must be matched by an End before the
        /// next tag-helper element starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        /// <summary>
        /// One runner per page instance. RunAsync initialises and then processes every tag helper
        /// added to the given context, ordered by each helper's Order value.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is built on first access, so a render that never reaches a tag-helper
        /// element does not allocate it. It is wired to the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope, which redirect writes into a buffer while a tag helper's child
        /// content is produced and restore the page writer afterwards.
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
        /// Both fields are reassigned for every result card in the Map loop. CreateTagHelper
        /// returns a new instance each time, so property values set for one card never carry over
        /// to the next.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataStateColorTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Output is produced strictly in document order: each WriteLiteral and Write appends to
        /// the page writer, and the C# branches between them decide which blocks of markup and
        /// script are emitted at all.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<div");
            // Opens the outer div's class attribute. The final argument, 2, is the number of
            // values that follow before EndWriteAttribute. For the Map view the values "col-12"
            // and " h-100" give class="col-12 h-100"; otherwise the second value is empty and only
            // col-12 applies.
            BeginWriteAttribute("class", " class=\"", 458, "\"", 540, 2);
            WriteAttributeValue("", 466, "col-12", 466, 6, true);
#nullable restore
#line 4 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue(" ", 472, Model.ResultView == ResultViewEnum.Map ? "h-100" : "", 473, 67, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n");
#nullable restore
#line 6 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
     // Marketplace results never use the tab strip. One placeholder with an empty data-result and
     // an empty data-spinner is written, and the script's loadContent("") later builds selectors
     // that match exactly those empty attributes. This branch is taken even when TotalResultCount
     // is 0.
     if (Model.ResultView == ResultViewEnum.MetadataMarketplace)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"        <div id=""marketplace-result"">
            <div data-result="""" style=""overflow-y: hidden; background-color: transparent !important; border: none !important;"" class=""resultsContainer flex-fill px-0 pb-3"">
                <div id=""resultsContainer"" style=""word-wrap: break-word; "">
                    <div data-spinner="""" class=""d-flex justify-content-center"" style=""height:100px;"">
                        <div class=""metaIcon3 """);
            BeginWriteAttribute("style", " style=\"", 1057, "\"", 1065, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                            <div class=\"square1\"></div>\r\n                            <div class=\"square2\"></div>\r\n                            <div class=\"square3\"></div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 21 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
    }
    else if (Model.TotalResultCount > 0)
    {

#line default
#line hidden
#nullable disable
            // Reached only for non-marketplace views that have at least one result. With zero
            // results the outer div stays empty, and the script only shows the alerts. The ul
            // written here holds the tab headers that kendoTabStrip turns into tabs.
            WriteLiteral("        <div id=\"tabstrip\" class=\"page-content-container h-100\">\r\n            <ul id=\"tabs\" class=\"marginResultCenter \">\r\n");
#nullable restore
#line 25 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 // In the Map view the tab headers come from MetadataBlocks, one per block in list
                 // order, while every other view uses GroupsOfMetadatas. The content panes further
                 // down read the same list for the same view, so the headers and panes stay in
                 // step.
                 if (Model.ResultView == ResultViewEnum.Map)
                {
                    for (int index = 0; index < Model.MetadataBlocks.Count; index++)
                    {

#line default
#line hidden
#nullable disable
            // Map headers carry no data-indexHeader. The script calls loadContentTabAsync only for
            // Agent, AlsoUseful and MetadataMarketplace, so these items are never read for an AJAX
            // load.
            WriteLiteral("                        <li data-header=\"");
#nullable restore
#line 28 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                     // The same header is written twice, once into the data-header
                                     // attribute and once as the visible tab text, and Write
                                     // HTML-encodes it in both places.
                                     Write(Model.MetadataBlocks[index].Header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">");
#nullable restore
#line 28 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                            Write(Model.MetadataBlocks[index].Header);

#line default
#line hidden
#nullable disable
            WriteLiteral("</li>\r\n");
#nullable restore
#line 29 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                    }
                }
                else
                {
                    

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     // Each group name becomes one tab header. Its data-header value must equal
                     // the data-result and data-spinner values of the matching pane written in the
                     // later loop, because loadContent finds the pane and its spinner by that
                     // string.
                     foreach (string header in Model.GroupsOfMetadatas)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <li data-header=\"");
#nullable restore
#line 34 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                     Write(header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-indexHeader=\"");
#nullable restore
#line 34 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                               // IndexOf returns the first match and rescans the
                                                                               // list for every header. With duplicates the
                                                                               // repeated names share one index: ["Tables",
                                                                               // "Views", "Tables"] gives 0, 1, 0.
                                                                               // loadContentTabAsync reads this attribute and posts
                                                                               // it as IndexHeader.
                                                                               Write(Model.GroupsOfMetadatas.IndexOf(header));

#line default
#line hidden
#nullable disable
            WriteLiteral("\"");
            BeginWriteAttribute("class", " class=\"", 2147, "\"", 2155, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                            ");
#nullable restore
#line 35 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                       Write(header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </li>\r\n");
#nullable restore
#line 37 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                    }
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </ul>\r\n\r\n");
#nullable restore
#line 41 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             // The Map view renders every result card on the server. The other views write empty
             // panes that the script fills later. In both cases the panes follow the same order as
             // the tab headers, and the tab strip pairs each header item with the content div at
             // the same position.
             if (Model.ResultView == ResultViewEnum.Map)
            {

#line default
#line hidden
#nullable disable
#nullable restore
#line 43 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 for (int index = 0; index < Model.MetadataBlocks.Count; index++)
                {
                    // The block supplies both the pane's id and the cards inside it.
                    MetadataBlockFilterableResultViewModel block = Model.MetadataBlocks[index];

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <div");
            // Builds the pane id from two values, the literal "results_" and the block header. A
            // header of "Sales" gives id="results_Sales", and data-id just below receives the same
            // text.
            BeginWriteAttribute("id", " id=\"", 2587, "\"", 2613, 2);
            WriteAttributeValue("", 2592, "results_", 2592, 8, true);
#nullable restore
#line 45 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 2600, block.Header, 2600, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"overflow: hidden auto;background-color: transparent !important;border: none !important;\" class=\"resultsContainer px-0 flex-fill\"\r\n                             data-id=\"results_");
#nullable restore
#line 46 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                              Write(block.Header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"");
            WriteLiteral("\r\n                         data-enable-tooltip=\"");
#nullable restore
#line 47 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                         // This sits inside the Map-only branch, so the condition
                                         // always holds here and the attribute is always written
                                         // as "True".
                                         Write(Model.ResultView == ResultViewEnum.Map);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                        <div id=\"resultsContainer\" class=\"col-12 px-0\" style=\"word-wrap: break-word; max-height:1px;\">\r\n                            <div class=\"row mx-0 d-flex justify-content-start\">\r\n");
#nullable restore
#line 50 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                 // Each FilterableMetadataResult becomes one card. An empty
                                 // MetadataList leaves the pane with only its row wrapper and no
                                 // cards.
                                 foreach (CalreVik.BLL.Services.Common.SearchResults.FilterableMetadataResult metadata in block.MetadataList)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <div class=\"list-view-item my-2 backgroundWhite searchResultsCol marginResultCenter\"");
            BeginWriteAttribute("id", " id=", 3351, "", 3384, 1);
#nullable restore
#line 51 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 3355, metadata.MetadataInstance.Id, 3355, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Builds the click handler from six pieces. For an instance Id of 42 and a MenuKey of
            // "abc" the attribute reads showMetadataPreview(42, 'abc'); so the preview receives
            // the instance id and the menu key.
            BeginWriteAttribute("onclick", " onclick=\"", 3384, "\"", 3463, 6);
            WriteAttributeValue("", 3394, "showMetadataPreview(", 3394, 20, true);
#nullable restore
#line 51 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 3414, metadata.MetadataInstance.Id, 3414, 29, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3443, ",", 3443, 1, true);
            WriteAttributeValue(" ", 3444, "\'", 3445, 2, true);
#nullable restore
#line 51 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 3446, Model.MenuKey, 3446, 14, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3460, "\');", 3460, 3, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <div class=\"row mb-2\">\r\n                                            <div");
            // Concatenates "col-" with the label column size and two layout classes. A
            // ColSizeForMetadataLabel of 8 gives class="col-8 d-flex justify-content-start".
            BeginWriteAttribute("class", " class=\"", 3579, "\"", 3653, 4);
            WriteAttributeValue("", 3587, "col-", 3587, 4, true);
#nullable restore
#line 53 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 3591, metadata.ColSizeForMetadataLabel, 3591, 33, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 3624, "d-flex", 3625, 7, true);
            WriteAttributeValue(" ", 3631, "justify-content-start", 3632, 22, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                <div class=\"d-flex\">\r\n                                                    ");
            // Opens a tag-helper scope for a self-closing MetadataPicture element. The empty async
            // lambda is the element's child content, and the string argument identifies this
            // element occurrence to the scope manager.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "9502a5bf4b449ca7decb556679021327667b879481449d1dbd5e3c65b11928a917021", async() => {
            }
            );
            // A new MetadataPictureTagHelper is obtained for this card and added to the context,
            // so RunAsync below processes it.
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper);
#nullable restore
#line 55 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
// Metadata must be assigned before RunAsync, because the helper is processed there. The same value
// is then recorded on the context as the "metadata" attribute.
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper.Metadata = metadata.MetadataInstance;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("metadata", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper.Metadata, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Class takes the cached static attribute's value, and the attribute itself is
            // recorded on the context alongside the bound metadata value.
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataPictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper did not set its own content, SetOutputContentAsync fills it from the
            // child content, which is empty for this self-closing element.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The finished output is written into the page, and End restores the enclosing
            // context. Writing the output after End would use a context that has already been
            // replaced.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                                    ");
            // The state badge follows the same Begin, create, set, run, write and End sequence as
            // the picture above, using its own cached class attribute.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataStateColor", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "9502a5bf4b449ca7decb556679021327667b879481449d1dbd5e3c65b11928a918823", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataStateColorTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper);
#nullable restore
#line 56 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
// State is taken from the same MetadataInstance as the picture, so the icon and the badge always
// describe the same item.
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper.State = metadata.MetadataInstance.State;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("state", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper.State, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataStateColorTagHelper.Class = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                                </div>\r\n");
            // MainLabel is written into data-tooltip and again as the span text, both
            // HTML-encoded. The cut-text class is what the script's $(".cut-text").tooltip({ html:
            // true }) call attaches tooltips to.
            WriteLiteral("                                                    <span class=\"body pt-2  ml-2 cut-text fw-900 kendo-label-tooltip\" data-tooltip=\"");
#nullable restore
#line 59 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                   Write(metadata.MainLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">");
#nullable restore
#line 59 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                                                                 Write(metadata.MainLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n");
#nullable restore
#line 61 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                             // The picture column is written only when
                                             // NumberOfPicture is greater than 0. Inside it, each
                                             // icon depends only on its own flag, so the count
                                             // decides whether the column exists, not which icons
                                             // appear in it.
                                             if (metadata.NumberOfPicture > 0)
                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                <div");
            BeginWriteAttribute("class", " class=\"", 4530, "\"", 4621, 6);
            WriteAttributeValue("", 4538, "col-", 4538, 4, true);
#nullable restore
#line 63 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
// Concatenates "col-" with the picture column size and the fixed layout classes. A
// ColSizeForPictures of 4 gives class="col-4 pl-0 d-flex align-items-center justify-content-end".
WriteAttributeValue("", 4542, metadata.ColSizeForPictures, 4542, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 4570, "pl-0", 4571, 5, true);
            WriteAttributeValue(" ", 4575, "d-flex", 4576, 7, true);
            WriteAttributeValue(" ", 4582, "align-items-center", 4583, 19, true);
            WriteAttributeValue(" ", 4601, "justify-content-end", 4602, 20, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
#line 64 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                    // The flags are checked one after another, not as
                                                    // alternatives. A result that is both KPI and
                                                    // personal data shows both icons, in the order KPI,
                                                    // personal data, reference data, ranking.
                                                    if (metadata.IsKpiData)
                                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                        <span class=\"ml-2\"><img style=\"width:20px;\" src=\"/media/FieldValues/kpiData.png\" /></span>\r\n");
#nullable restore
#line 66 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 67 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                               if (metadata.IsPersonalData)
                                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                        <span class=\"ml-2\"><img style=\"width:20px;\" src=\"/media/FieldValues/personalData.png\" /></span>\r\n");
#nullable restore
#line 69 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 70 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                               if (metadata.IsReferenceData)
                                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                        <span class=\"ml-2\"><img style=\"width:20px;\" src=\"/media/FieldValues/refDataMetadata.png\" /></span>\r\n");
#nullable restore
#line 72 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 73 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                               // A null or empty RankingIcon skips the image
                                               // entirely. Any other value is written as the img
                                               // src through the attribute writer, which
                                               // HTML-encodes it.
                                               if (!string.IsNullOrEmpty(metadata.RankingIcon))
                                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                        <span class=\"ml-2\"><img style=\"width:20px;\"");
            BeginWriteAttribute("src", " src=\"", 5914, "\"", 5941, 1);
#nullable restore
#line 75 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
WriteAttributeValue("", 5920, metadata.RankingIcon, 5920, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /></span>\r\n");
#nullable restore
#line 76 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                </div>\r\n");
#nullable restore
#line 78 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        </div>\r\n                                        <div class=\"row\" id=\"descriptionContainer\">\r\n                                            <div class=\"description\">\r\n                                                <div class=\"col-12 \">\r\n                                                    ");
#nullable restore
#line 82 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                               Write(Html.Raw(metadata.Description));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                </div>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n");
#nullable restore
#line 87 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n");
#nullable restore
#line 91 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                }
            }
            else
            {
                

#line default
#line hidden
#nullable disable
#nullable restore
#line 94 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 // Every other view gets one empty pane per group. Its data-result and
                 // data-spinner carry the same header text as the tab's data-header, which is how
                 // loadContent later shows the right spinner and fills the right pane.
                 foreach (string header in Model.GroupsOfMetadatas)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <div data-result=\"");
#nullable restore
#line 96 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" style=\"overflow-y: overlay; background-color: transparent !important; border: none !important;\" class=\"resultsContainer px-0 flex-fill\">\r\n                        <div id=\"resultsContainer\" style=\"word-wrap: break-word; \">\r\n                            <div data-spinner=\"");
#nullable restore
#line 98 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write(header);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" class=\"d-flex justify-content-center\" style=\"height:100px;\">\r\n                                <div class=\"metaIcon3 \"");
            BeginWriteAttribute("style", " style=\"", 7476, "\"", 7484, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    <div class=\"square1\"></div>\r\n                                    <div class=\"square2\"></div>\r\n                                    <div class=\"square3\"></div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n");
#nullable restore
#line 106 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 107 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n");
#nullable restore
#line 109 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
    }

#line default
#line hidden
#nullable disable
            // The script opens by assigning tabNumber, the GroupsOfMetadatas count written at
            // render time, and tabNumberLoad = 0. Both are assigned without var, so they become
            // page globals that other scripts on the page can read.
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    //initialize tabstrip for workflow grid and add properties to adaptative grid height\r\n    $(document).ready(function () {\r\n\r\n        tabNumber = ");
#nullable restore
#line 116 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
               Write(Model.GroupsOfMetadatas.Count);

#line default
#line hidden
#nullable disable
            // The display helpers run before the tab strip is built. On the zero-result path
            // #tabstrip is absent, so .data("kendoTabStrip") returns undefined; the undefined
            // check is what skips select(0) there. Otherwise the first tab is opened.
            WriteLiteral(";\r\n        tabNumberLoad = 0;\r\n\r\n        displayResultsNumber();\r\n        displayThreshOldMessageAlert();\r\n        displayAiSearchOnError();\r\n        displayNoResultAlert();\r\n\r\n        // TODO : Not use js for init tabstrip => use kendo component\r\n        var tabstrip = $(\"#tabstrip\").kendoTabStrip().data(\"kendoTabStrip\");\r\n        $(\".cut-text\").tooltip({ html: true });\r\n        if (tabstrip != undefined && tabstrip != null) {\r\n            tabstrip.select(0);\r\n        }\r\n\r\n        $(window)\r\n            .resize(function () {\r\n                if ('");
#nullable restore
#line 130 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // The resize handler compares two literals fixed at render time, such as 'Map' == 'Map'.
         // Only Map pages therefore collapse the menu and expand the filter menu on each resize,
         // while every view recomputes defineEndlessScrollHeight.
         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 130 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                       Write(ResultViewEnum.Map.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                    forceCollapseMenu();\r\n                    filterMenu.expandFilterMenu();\r\n                }\r\n\r\n                defineEndlessScrollHeight();\r\n            });\r\n\r\n        $(\'.spinner-widgets\').hide();\r\n\r\n        if (\'");
#nullable restore
#line 139 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // A bool written directly comes out as "True" or "False" from bool.ToString, which is why
         // this test compares against "True". The alert checks further down lower-case the value
         // first and compare against "true".
         Write(Model.ReloadFilters);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' === \"True\") {\r\n            if (\'");
#nullable restore
#line 140 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             // When ReloadFilters is set, exactly one filter loader is chosen by view: Map uses
             // the advanced search, Agent the guided search, MetadataMarketplace the marketplace
             // search and AlsoUseful the analysis report. Any other view reloads no filters.
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 140 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write(ResultViewEnum.Map.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                loadingRightsFiltersForAdvancedSearch();\r\n            }\r\n            if (\'");
#nullable restore
#line 142 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 142 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write(ResultViewEnum.Agent.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                loadingRightsFiltersForGuidedSearch();\r\n            }\r\n            if (\'");
#nullable restore
#line 144 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 144 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write(ResultViewEnum.MetadataMarketplace.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                loadingRightsFiltersForMarketplaceSearch();\r\n            }\r\n            if (\'");
#nullable restore
#line 146 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 146 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write(ResultViewEnum.AlsoUseful.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                loadingRightsFiltersForAnalysisReport();\r\n            }\r\n        }\r\n\r\n\r\n\r\n        if (\'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // Only Agent, AlsoUseful and MetadataMarketplace load tab content over AJAX. The Map view
         // is left out because its cards were already rendered on the server.
         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.Agent.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || \'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                  Write(ResultViewEnum.AlsoUseful.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || \'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                                                                                    Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 152 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                                                                                                                           Write(ResultViewEnum.MetadataMarketplace.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            loadContentTabAsync();\r\n        }\r\n\r\n        if (\'");
#nullable restore
#line 156 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // Shows the search-more button for Agent, or for MetadataMarketplace when the numeric
         // FilterType is 0. A marketplace page with FilterType 0 renders 'MetadataMarketplace' ==
         // 'MetadataMarketplace' && 0 == 0, which is true.
         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 156 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.Agent.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' || (\'");
#nullable restore
#line 156 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                               Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 156 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                        Write(ResultViewEnum.MetadataMarketplace.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' && ");
#nullable restore
#line 156 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                                                                                                                           Write((int)Model.FilterType);

#line default
#line hidden
#nullable disable
            WriteLiteral(" == 0)) {\r\n            displayButtonSearchMore();\r\n            if (\'");
#nullable restore
#line 158 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             // Nested inside the search-more condition, so searchSuggestion(true) runs only for
             // those views, only when AISearchEnabled rendered as 'False' and only when
             // TotalResultCount is 0.
             Write(Model.AISearchEnabled);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'False\' && ");
#nullable restore
#line 158 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                    Write(Model.TotalResultCount);

#line default
#line hidden
#nullable disable
            WriteLiteral(" == 0) {\r\n                searchSuggestion(true);\r\n            }\r\n        }\r\n\r\n    });\r\n    function displayNoResultAlert() {\r\n\r\n        if (\'");
#nullable restore
#line 166 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // ContentTooSmall is checked first, so it wins over the zero-result message. When neither
         // applies, both alerts are hidden.
         Write(Model.ContentTooSmall.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\") {\r\n            $(\"#contentTooSmall\").show();\r\n        }\r\n        else if (");
#nullable restore
#line 168 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
            Write(Model.TotalResultCount);

#line default
#line hidden
#nullable disable
            WriteLiteral(" == 0) {\r\n            $(\"#noResultAlertMessage\").show();\r\n        }\r\n        else {\r\n            $(\"#noResultAlertMessage\").hide();\r\n            $(\"#contentTooSmall\").hide();\r\n        }\r\n    }\r\n\r\n    function displayAiSearchOnError() {\r\n        if (\'");
#nullable restore
#line 177 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         Write(Model.DisplayAiSearchOnError.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\") {\r\n            $(\"#ai-search-on-error-icon\").show();\r\n        }\r\n        else {\r\n            $(\"#ai-search-on-error-icon\").hide();\r\n        }\r\n    }\r\n\r\n    function displayThreshOldMessageAlert() {\r\n        if (\'");
#nullable restore
#line 185 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // Only this JavaScript if decides whether the threshold alert is shown; the server code
         // that follows runs on every render either way.
         Write(Model.DisplayThresholdAlert.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\") {\r\n");
#nullable restore
#line 186 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             // This lookup and the label below run on the server for every render, even when
             // DisplayThresholdAlert is false, because they sit in server code placed inside the
             // script text rather than inside a C# condition.
             var threashold = ApplicationSettingHelperService.GetDefaultThresholdSearchResult();
            // A Rating filter chooses the rating message key. Every other FilterType, including
            // None, uses the metadata-type key.
            var translationKey = Model.FilterType == FilterMenuElementEnum.Rating ? "thresholdSearchResultAlertMessageForRating" : "thresholdSearchResultAlertMessageForMetadataType";

#line default
#line hidden
#nullable disable
            WriteLiteral("            var content = \'");
#nullable restore
#line 189 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     // EncodeJsString escapes the formatted label for the single-quoted JavaScript
                     // literal it sits in. Html.Raw writes that escaped text as is, so the only
                     // escaping applied is the JavaScript one that matches the surrounding quotes.
                     Write(Html.Raw(EncodeJsString(TranslationProvider.GetLabelFormat("MetadataSearch", translationKey, threashold))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n\r\n            $(\"#thresholdAlertMessage\").text(content);\r\n            $(\"#thresholdAlertMessage\").show();\r\n        }\r\n    }\r\n\r\n    function displayResultsNumber() {\r\n");
#nullable restore
#line 198 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // numberResult shows the displayed count alone when it equals the total, and
         // "displayed/total" otherwise. For example, 30 and 30 give "30", while 50 and 120 give
         // "50/120".
         var numberResult = "";
        if (Model.TotalResultDisplayedCount == Model.TotalResultCount)
        {
            numberResult = Model.TotalResultDisplayedCount.ToString();
        }
        else
        {
            numberResult = Model.TotalResultDisplayedCount.ToString() + "/" + Model.TotalResultCount.ToString();
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 206 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         var numberResultDysplay = "";
        // With any filter other than None, the label is built from the filter's own label plus
        // numberResult; without a filter, only numberResult fills the generic result text.
        if (Model.FilterType != FilterMenuElementEnum.None)
        {
            numberResultDysplay = TranslationProvider.GetLabelFormat("UIMarketplaceFilter", "searchContextLabel", Model.FilterLabel, numberResult);
        }
        else
        {
            numberResultDysplay = TranslationProvider.GetLabelFormat("MetadataSearch", "resultText", numberResult);
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        $(\"#titleNumberResults\").text(\'");
#nullable restore
#line 212 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                   // The finished label is escaped for the single-quoted literal
                                   // and set with jQuery's .text(), so the browser shows it as
                                   // plain text.
                                   Write(Html.Raw(EncodeJsString(numberResultDysplay)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n\r\n    }\r\n\r\n\r\n    function loadingRightsFiltersForGuidedSearch() {\r\n        var postedData = JSON.stringify({\r\n            IsSearchMoreAction: \'");
#nullable restore
#line 218 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            // IsSearchMoreAction is written inside quotes, so the request carries
                            // the string 'True' or 'False' rather than a JSON boolean.
                            Write(Model.IsSearchMoreAction);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            MetadataSearchTextProtected: `");
#nullable restore
#line 219 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                   Write(Html.Raw(EncodeJsString(Model?.MetadataSearchTextProtected)));

#line default
#line hidden
#nullable disable
            WriteLiteral("`,\r\n            GroupByFilterEnumId: ");
#nullable restore
#line 220 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypesFilter: ");
#nullable restore
#line 221 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            // Json.Serialize emits each filter as a JSON literal placed straight
                            // into the object passed to JSON.stringify; a null filter becomes
                            // null.
                            Write(Json.Serialize(Model.MetadataTypesFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagsFilter: ");
#nullable restore
#line 222 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Json.Serialize(Model.TagsFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            DomainFilter: ");
#nullable restore
#line 223 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Json.Serialize(Model.DomainFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MenuKey: \'");
#nullable restore
#line 224 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            AISearchEnabled: \'");
#nullable restore
#line 225 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                         Write(Model.AISearchEnabled);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        });\r\n\r\n        var url = \"");
#nullable restore
#line 228 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
              // The explicit empty area makes the URL resolve outside the current area. The
              // analysis-report URLs further down name the ImpactAnalysis area instead. If no
              // route matches, Url.Action returns null, Write emits nothing, and the request goes
              // to an empty URL.
              Write(Url.Action("GetRightsFilters", "FullTextSearch", new { area = "" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        loadingRightsFiltersGeneric(url, postedData);\r\n    }\r\n\r\n    function loadingRightsFiltersForMarketplaceSearch() {\r\n        var metadataTypeIds = [];\r\n        var rankingIds = [];\r\n        var technologyIds = [];\r\n        if (\"");
#nullable restore
#line 235 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
       // FilterId.HasValue renders as "True" only when a filter id is set. Only then does one of
       // the checks below push the id into an array.
       Write(Model.FilterId.HasValue);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"True\") {\r\n            if (\'");
#nullable restore
#line 236 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             // FilterType is written as its enum name and compared with literal names, so at most
             // one of these three checks can match on a given page.
             Write(Model.FilterType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 236 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(FilterMenuElementEnum.Rating);

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                metadataTypeIds.push(\'");
#nullable restore
#line 237 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n            }\r\n            if (\'");
#nullable restore
#line 239 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.FilterType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 239 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                // A Ranking filter places FilterId into rankingIds, which the
                                // request sends as RankingIds.
                                Write(FilterMenuElementEnum.Ranking);

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                rankingIds.push(\'");
#nullable restore
#line 240 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                           Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n            }\r\n            if (\'");
#nullable restore
#line 242 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.FilterType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 242 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                // A Technology filter places FilterId into technologyIds, which
                                // the request sends as TechnologyIds.
                                Write(FilterMenuElementEnum.Technology);

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n                technologyIds.push(\'");
#nullable restore
#line 243 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                               Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\');\r\n            }\r\n        }\r\n        var postedData = JSON.stringify({\r\n            IsSearchMoreAction: \'");
#nullable restore
#line 246 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Model.IsSearchMoreAction);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            MetadataSearchTextProtected: `");
#nullable restore
#line 247 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                   Write(Html.Raw(EncodeJsString(Model?.MetadataSearchTextProtected)));

#line default
#line hidden
#nullable disable
            WriteLiteral("`,\r\n            GroupByFilterEnumId: ");
#nullable restore
#line 248 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypesFilter: ");
#nullable restore
#line 249 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Json.Serialize(Model.MetadataTypesFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagsFilter: ");
#nullable restore
#line 250 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Json.Serialize(Model.TagsFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            DomainFilter: ");
#nullable restore
#line 251 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Json.Serialize(Model.DomainFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            RankingFilter: ");
#nullable restore
#line 252 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Json.Serialize(Model.RankingFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TechnologyFilter: ");
#nullable restore
#line 253 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                       Write(Json.Serialize(Model.TechnologyFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MenuKey: \'");
#nullable restore
#line 254 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            RankingIds: rankingIds,\r\n            TechnologyIds: technologyIds,\r\n            FilterType: \'");
#nullable restore
#line 257 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                      // FilterType is posted as its enum name. FilterId is posted as a quoted
                      // string, which is empty when FilterId is null because Write emits nothing
                      // for null.
                      Write(Model.FilterType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            FilterId: \'");
#nullable restore
#line 258 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            FilterLabel: \'");
#nullable restore
#line 259 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     // FilterLabel is escaped for the single-quoted literal in the same way as the
                     // search text. A null label becomes an empty string.
                     Write(Html.Raw(EncodeJsString(Model.FilterLabel)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            AISearchEnabled: \'");
#nullable restore
#line 260 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                         Write(Model.AISearchEnabled);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        });\r\n\r\n        var url = \"");
#nullable restore
#line 263 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
              Write(Url.Action("GetRightsFilters", "DataMarketplaceSearch", new { area = "" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        loadingRightsFiltersGeneric(url, postedData);\r\n    }\r\n\r\n    function loadingRightsFiltersForAdvancedSearch() {\r\n\r\n        var postedData = JSON.stringify({\r\n            GroupByFilterEnumId: ");
#nullable restore
#line 270 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            // The advanced-search loader posts only the grouping, domain and tag
                            // filters, together with IsAdvancedSearch set to true and the menu
                            // key.
                            Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            DomainFilter: ");
#nullable restore
#line 271 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Json.Serialize(Model.DomainFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagsFilter: ");
#nullable restore
#line 272 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Json.Serialize(Model.TagsFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            IsAdvancedSearch: true,\r\n            MenuKey: \'");
#nullable restore
#line 274 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n        });\r\n\r\n        var url = \"");
#nullable restore
#line 277 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
              Write(Url.Action("GetRightsFilters", "AdvancedSearch", new { area = "" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        loadingRightsFiltersGeneric(url, postedData);\r\n    }\r\n\r\n    function loadingRightsFiltersForAnalysisReport() {\r\n\r\n        var postedData = JSON.stringify({\r\n            GroupByFilterEnumId: ");
#nullable restore
#line 284 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            InitialMetadataInstanceId: ");
#nullable restore
#line 285 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                  // InitialMetadataInstanceId is written bare, as a number literal
                                  // in the posted object.
                                  Write(Model.InitialMetadataInstanceId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            CreationTimeAnalysisReport: ");
#nullable restore
#line 286 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                   Write(Json.Serialize(Model.CreationTimeAnalysisReport));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypesFilter: ");
#nullable restore
#line 287 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                            Write(Json.Serialize(Model.MetadataTypesFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagsFilter: ");
#nullable restore
#line 288 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Json.Serialize(Model.TagsFilter));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MenuKey: \'");
#nullable restore
#line 289 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n\r\n        });\r\n\r\n        var url = \"");
#nullable restore
#line 293 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
              Write(Url.Action("GetRightsFilters", "AnalysisReport", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            // Every loader ends in loadingRightsFiltersGeneric. It posts the JSON and expects HTML
            // back, shows #spinnerFilter before sending, replaces #sidebar-content on success and
            // only logs to the console when the request fails.
            WriteLiteral("\";\r\n\r\n        loadingRightsFiltersGeneric(url, postedData);\r\n    }\r\n\r\n    function loadingRightsFiltersGeneric(url, postedData) {\r\n\r\n        $.ajax({\r\n            url: url,\r\n            dataType: \'html\',\r\n            type: \"POST\",\r\n            contentType: \'application/json;\',\r\n            data: postedData,\r\n            beforeSend: function () {\r\n                $(\'#spinnerFilter\').show();\r\n            },\r\n            success: function (data) {\r\n                // Display filters\r\n                $(\'#sidebar-content\').html(data);\r\n            },\r\n            error: function () {\r\n                console.log(\"Error on loading filters\");\r\n            }\r\n        });\r\n    }\r\n\r\n    function loadContentTabAsync() {\r\n        if (\'");
#nullable restore
#line 322 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // Marketplace pages load one pane through loadContent(""), matching the empty data
         // attributes written earlier. Other views walk each tab header and pass its data-header
         // and data-indexHeader to loadContent.
         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 322 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.MetadataMarketplace.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            loadContent(\"\");\r\n        }\r\n        else {\r\n            $(\'#tabstrip ul li\').each(function () {\r\n                var idHeader = $(this).attr(\'data-header\');\r\n                var indexHeader = $(this).attr(\'data-indexHeader\');\r\n                loadContent(idHeader, indexHeader);\r\n            });\r\n        }\r\n    }\r\n\r\n    function loadContent(idHeader, indexHeader) {\r\n        var itemName = \"div[data-spinner=\'\" + idHeader + \"\']\";\r\n        var spinner = $(itemName);\r\n        spinner.show();\r\n        var urlAction = \"\";\r\n        var enumEndlessScrollingController;\r\n        if (\'");
#nullable restore
#line 338 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
         // Picks the controller action and the endless-scrolling mode from the view. Agent maps to
         // FullTextSearch with Search, AlsoUseful to AnalysisReport with ImpactAnalysis, and
         // MetadataMarketplace to DataMarketplaceSearch with DataRetriever. loadContentTabAsync
         // runs only for these three views, so one branch always matches when it is the caller.
         Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 338 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.Agent.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            urlAction = \"");
#nullable restore
#line 339 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Url.Action("LoadContentForTab", "FullTextSearch", new { area = "" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n            enumEndlessScrollingController = ");
#nullable restore
#line 340 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write((int)EndLessScrollingControllerEnum.Search);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        }\r\n        else if (\'");
#nullable restore
#line 342 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 342 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.AlsoUseful.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            urlAction = \"");
#nullable restore
#line 343 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Url.Action("LoadContentForTab", "AnalysisReport", new { area = "ImpactAnalysis" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n            enumEndlessScrollingController = ");
#nullable restore
#line 344 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write((int)EndLessScrollingControllerEnum.ImpactAnalysis);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        }\r\n        else if (\'");
#nullable restore
#line 346 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
             Write(Model.ResultView.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line 346 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                Write(ResultViewEnum.MetadataMarketplace.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            urlAction = \"");
#nullable restore
#line 347 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Url.Action("LoadContentForTab", "DataMarketplaceSearch", new { area = "" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n            enumEndlessScrollingController = ");
#nullable restore
#line 348 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                        Write((int)EndLessScrollingControllerEnum.DataRetriever);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        }\r\n\r\n        var postedData = JSON.stringify({\r\n            EndLessScrollingControllerEnum: enumEndlessScrollingController,\r\n            header: idHeader,\r\n            groupByFilterEnumId: ");
#nullable restore
#line 353 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                             // The grouping, label fields and id lists are written once at render
                             // time, so every tab's request carries the same filters; only header
                             // and IndexHeader differ from tab to tab.
                             Write(Model.GroupByFilterEnumId);

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            metadataTypeMainLabelFields: ");
#nullable restore
#line 354 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                                    Write(Json.Serialize(Model.MetadataTypeMainLabelFields));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            isSearchMoreAction: \'");
#nullable restore
#line 355 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                             Write(Model.IsSearchMoreAction);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            MetadataSearchText: \"");
#nullable restore
#line 356 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                           // MetadataSearchText sits in double quotes and is escaped by
                           // EncodeJsString, so quotes and backslashes in the search text cannot
                           // end the literal early.
                           Write(Html.Raw(EncodeJsString(Model.MetadataSearchText)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n            DomainIds: ");
#nullable restore
#line 357 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     Write(Json.Serialize(Model.DomainIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            MetadataTypeIds: ");
#nullable restore
#line 358 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                       Write(Json.Serialize(Model.MetadataTypeIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TagIds: ");
#nullable restore
#line 359 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                   Write(Json.Serialize(Model.TagIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            RankingIds: ");
#nullable restore
#line 360 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                      Write(Json.Serialize(Model.RankingIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            TechnologyIds: ");
#nullable restore
#line 361 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                         Write(Json.Serialize(Model.TechnologyIds));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n            IndexHeader: indexHeader,\r\n            MenuKey: \'");
#nullable restore
#line 363 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                 Write(Model.MenuKey);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            ResultView : \'");
#nullable restore
#line 364 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                     // ResultView is posted as its enum name, for example 'Agent', inside a quoted
                     // string.
                     Write(Model.ResultView);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\r\n            AISearchEnabled: \'");
#nullable restore
#line 365 "CalreVik.Front.UI/Views/Result/_TabElementResultView.cshtml"
                         Write(Model.AISearchEnabled);

#line default
#line hidden
#nullable disable
            // On success, the returned HTML goes into the #resultsContainer inside the pane whose
            // data-result equals the tab header. The request has no error handler, so a failed
            // load leaves the pane unchanged.
            WriteLiteral("\'\r\n        });\r\n\r\n        $.ajax({\r\n            url: urlAction,\r\n            dataType: \'html\',\r\n            data: postedData,\r\n            type: \"POST\",\r\n            contentType: \'application/json; charset=utf-8\',\r\n            success: function (data) {\r\n                $(\"div[data-result=\'\" + idHeader + \"\'] #resultsContainer\").html(data);\r\n            }\r\n        });\r\n\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        private static string EncodeJsString(string value)
        {
            return JavaScriptEncoder.Default.Encode(value ?? string.Empty).Replace("$", "\\u0024");
        }
        /// <summary>
        /// Supplies the default threshold used in the threshold alert message.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingHelperService ApplicationSettingHelperService { get; private set; }
        /// <summary>
        /// Supplies every translated label in the script: the threshold message, the filter context
        /// label and the plain result count text.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the GetRightsFilters and LoadContentForTab URLs that the script posts to.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Serialises the filter and id lists into the script's request objects.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model. In this view it is used only for Html.Raw, which writes already
        /// escaped script text without HTML encoding it again.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IHtmlHelper<CalreVik.Front.UI.Models.Result.ElementResultViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
