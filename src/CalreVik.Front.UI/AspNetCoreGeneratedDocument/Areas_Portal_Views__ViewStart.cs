/*
 * Compiled form of the Portal area's _ViewStart.cshtml. The Razor view engine runs its
 * ExecuteAsync ahead of each view in that area, where it only assigns the layout name and writes
 * no markup. The injected helper properties below are filled by the view engine before execution.
 * Warning 1591 for missing XML comments on public members is switched off here and restored at the
 * end of the file.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Portal_Views__ViewStart), "mvc.1.0.view", "/Areas/Portal/Views/_ViewStart.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.TagHelpers;
    /// <summary>
    /// The checksum ties this class to the _ViewStart.cshtml source for change detection.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"282f3f0ad479607619ce729f5351753a4554631a", @"/Areas/Portal/Views/_ViewStart.cshtml")]
    internal sealed class Areas_Portal_Views__ViewStart : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// This runs before each Portal view, so its Layout is the default. A view that sets Layout
        /// itself overrides it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#nullable restore
#line (1,2)-(1,36) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewStart.cshtml"
// Every Portal view renders inside _LayoutAuthenticated unless it assigns a different Layout.
Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The Razor page activator sets this after construction. The default! initializer only
        /// quiets nullable analysis, so the value is null until activation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Like the other injected helpers, this has a private setter, so only the activator
        /// assigns it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed on dynamic to match the RazorPage&lt;dynamic&gt; base, because a view-start page
        /// has no model of its own.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
