/*
 * Renders the tag strip for the search bar from a list of tags. When the list has items it writes
 * a muted introductory label, then it always hands the same list to the _TagsList partial. Literal
 * markup goes out through WriteLiteral and the label through Write, and each output is bracketed
 * by BeginContext and EndContext with its position and length in the .cshtml source. The injected
 * properties are set before ExecuteAsync runs: TranslationProvider supplies the label and Html
 * renders the partial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Tags;
#line default
#line hidden

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_Tags__TagsForSearchBar), "mvc.1.0.view", "/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml")]
namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// The two SHA1 checksums cover this view and the folder's _ViewImports, whose using directives
    /// it shares.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9dbce3e486a94a4ebcc1f8b473bbc3804643e8ce", @"/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Tags__TagsForSearchBar : Microsoft.AspNetCore.Mvc.Razor.RazorPage<List<TagViewModel>>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Output order is fixed: a newline, the optional label block, another newline, then the
        /// partial.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(192, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml"
  
    
    // An empty list skips only the label. A null Model would throw here, because Any() requires a
    // source sequence.
    if (Model.Any()) {

#line default
#line hidden
            BeginContext(217, 92, true);
            // The label sits in its own auto-width column, dimmed to 0.6 opacity.
            WriteLiteral("    <div class=\"col-auto pt-2 pr-0\">\r\n        <span class=\"text-muted\" style=\"opacity: 0.6\">");
            EndContext();
            BeginContext(310, 115, false);
#line 9 "/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml"
                                                 // The label text is looked up by a group key and an
                                                 // item key through the injected translation
                                                 // provider. Write HTML-encodes the returned string.
                                                 Write(TranslationProvider.GetLabel("Enum.EnumTagManagementResult", "tagsIntroductionLabel"));

#line default
#line hidden
            EndContext();
            BeginContext(425, 21, true);
            // Closes the span and column opened above, so both stay inside the Any branch and are
            // written together or not at all.
            WriteLiteral("</span>\r\n    </div>\r\n");
            EndContext();
#line 11 "/Areas/Common/Views/Tags/_TagsForSearchBar.cshtml"
    }

#line default
#line hidden
            BeginContext(449, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // This runs whatever the tag count is, and passes the same list on to the list
            // partial.
            await Html.RenderPartialAsync("~/Areas/Common/Views/Tags/_TagsList.cshtml", Model);
        }
        #pragma warning restore 1998
        /// <summary>
        /// Filled from the service container before the page runs, as are the other injected
        /// properties below.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the same list model, so RenderPartialAsync can pass Model on unchanged.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<List<CalreVik.Front.UI.Areas.Common.Models.Tags.TagViewModel>> Html { get; private set; }
    }
}
#pragma warning restore 1591
