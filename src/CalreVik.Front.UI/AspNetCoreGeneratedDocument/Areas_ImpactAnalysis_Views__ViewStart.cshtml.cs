/*
 * Sets Layout to _LayoutAuthenticated from the ImpactAnalysis area's view start, which runs before
 * views in the area. As a result, those views render inside that layout unless they assign a
 * different one themselves. Apart from that single assignment, ExecuteAsync writes nothing.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line 1 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewStart.cshtml"
using Microsoft.AspNetCore.Mvc.RazorPages;

#line default
#line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/_ViewStart.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views__ViewStart : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Runs before a view in the area, so the layout it assigns becomes that view's default.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 2 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewStart.cshtml"
  
    // The layout name is looked up through the normal view search locations. A name that matches
    // no layout makes rendering fail.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed over dynamic because a view start page has no model of its own.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
