/*
 * Represents the area's shared imports as a page with no output. Its ExecuteAsync body is empty,
 * so rendering it writes nothing. Its only effect is the set of using directives in scope. The
 * injected ModelExpressionProvider, Url, Component, Json and Html properties are the same ones the
 * two views above also declare.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line 1 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 5 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 6 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 7 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 8 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 9 "D:\Jalvetro\source_code\PelsaRa\Project\CalreVik.Front.UI\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    #nullable disable
    /// <summary>
    /// Holds the using directives shared by every view in the ImpactAnalysis area. These include
    /// Kendo.Mvc.UI, Newtonsoft.Json and CalreVik.Front.BLL.MVC.HtmlHelpers. A directive added
    /// or removed here changes what every view in the area can name without qualification.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views__ViewImports : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The body is empty because an imports page contributes directives, not markup. Adding
        /// markup or code here would not affect how the other views render.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Set through RazorInject when the page is activated. The private setter means only
        /// activation assigns it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Set through RazorInject when the page is activated, like the other injected properties.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected the same way. The metadata type list view uses its counterpart to serialize the
        /// selectable type ids.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed over dynamic because the imports page has no model of its own.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
