/*
 * Makes _LayoutAuthenticated the default layout for views under the ImpactAnalysis area's Views
 * folder. Razor runs view-start pages before full views in that folder and below. A view can still
 * set Layout itself, because its own code runs after this assignment.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views__ViewStart), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/_ViewStart.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Security.Claims;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Localization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using Microsoft.Extensions.WebEncoders;
#nullable restore
#line (1,2)-(2,41) 1 "/Areas/ImpactAnalysis/Views/_ViewStart.cshtml"
using CalreVik.Front.BLL;
    using CalreVik.Framework;

#line default
#line hidden
#nullable disable

    /// <summary>
    /// A class which represents the template Areas/ImpactAnalysis/Views/_ViewStart.cshtml.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/ImpactAnalysis/Views/_ViewStart.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views__ViewStart : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        /// <summary>
        /// Empty constructor; injected properties are set after construction.
        /// </summary>
        public Areas_ImpactAnalysis_Views__ViewStart()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// Only sets the Layout property and writes no markup of its own.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,5)-(1,26) 1 "/Areas/ImpactAnalysis/Views/_ViewStart.cshtml"
// The layout is found by name through normal view lookup, not by path. Razor runs view-start pages
// only for full views, so partial views do not get this layout.
Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// Helpers set by Razor's property injection; this page's body calls none of them.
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
