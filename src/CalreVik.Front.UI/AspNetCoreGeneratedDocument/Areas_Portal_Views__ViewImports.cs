/*
 * Registers the Portal area's _ViewImports page so that Razor merges its using directives into
 * every view under Areas/Portal/Views. Those directives are CalreVik.Front.UI, CalreVik.BLL.Core,
 * CalreVik.Contracts, System.Threading.Tasks and System.Collections.Concurrent. The page type is
 * found through the assembly-level RazorCompiledItem attribute, which ties the class to the view
 * path and to the view kind. ExecuteAsync writes nothing, so the page adds no markup of its own.
 * The helper properties carry RazorInject, so the view activator fills them from the request
 * services and the current view context before any rendering starts.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Portal_Views__ViewImports), "mvc.1.0.view", "/Areas/Portal/Views/_ViewImports.cshtml")]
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
#nullable restore
#line (1,2)-(1,51) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,67) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,2)-(3,28) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (4,2)-(4,32) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (5,2)-(5,41) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (6,2)-(6,26) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,2)-(7,25) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#nullable disable
#nullable restore
#line (8,2)-(8,48) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (9,2)-(9,45) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (10,2)-(10,65) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (11,2)-(11,70) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (12,2)-(12,69) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (13,2)-(13,28) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (14,2)-(14,62) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (15,2)-(15,20) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (16,2)-(16,69) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (17,2)-(17,23) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (18,2)-(18,31) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line (19,2)-(19,37) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using System.Collections.Concurrent;

#line default
#line hidden
#nullable disable
#nullable restore
#line (20,2)-(20,34) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (21,29)-(21,121) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (22,54)-(22,119) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (23,73)-(23,132) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (24,54)-(24,112) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (25,57)-(26,76) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (27,54)-(27,107) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (28,2)-(28,68) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (29,2)-(29,64) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The SHA1 checksum is matched against the _ViewImports.cshtml source, so that runtime
    /// recompilation can tell whether the file has changed.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1cb3fe2200971165bc9a2336a5705049d641cb4d", @"/Areas/Portal/Views/_ViewImports.cshtml")]
    internal sealed class Areas_Portal_Views__ViewImports : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        /// <summary>
        /// This renders nothing. The using directives above take effect only because Razor merges
        /// _ViewImports into every view in the Portal area.
        /// </summary>
        public override async Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Each RazorInject property holds default! until the view activator assigns it. It is null
        /// if read before activation, for example from a constructor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Url resolves action links relative to the current request's route values, such as the
        /// area.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Component renders view components from inside a view. InvokeAsync takes a component name
        /// or type plus an arguments object, runs that component and returns its output as HTML
        /// content to write. Because the result is a task, a view writes it with an await, as in
        /// await Component.InvokeAsync(...). The helper is view-context aware, so it only works
        /// once the activator has handed it the context of the page being rendered. Calls made
        /// while the page instance is still being built, before activation, reach a property that
        /// is not yet set.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Json.Serialize turns a value into JSON using the application's configured MVC JSON
        /// options and returns it as HTML content, so Write emits it without further HTML encoding.
        /// That lets server data sit directly in inline script blocks as an object or array
        /// literal, and a null value comes out as the JSON literal null. Settings such as property
        /// naming come from those shared options, so changing the options changes every script that
        /// embeds values this way.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is typed dynamic here. Views that declare a model get a strongly typed IHtmlHelper
        /// instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
