/*
 * Declares the empty, hidden modal Kendo Window with id "connection-used" that frames the
 * connection-usage popup. Its title is a translated label fetched when the page renders. Because
 * the window starts invisible, it appears only when client script opens it. Its open and close
 * events call the page functions openTelerikPopIn and closeTelerikPopIn. The content partial in
 * this document closes the window by reading the kendoWindow data stored on "#connection-used", so
 * the two ids must stay equal.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionsUsedByScheduleContainerPopIn), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContainerPopIn.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Fluent;
    using global::System.Threading.Tasks;
    using global::System.Collections.Generic;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Fluent;
    using global::CalreVik.BLL.Core.Entities.Globalization;
    using global::Kendo.Mvc.UI.Fluent;
    #nullable restore
using Kendo.Mvc;

#line default
#line hidden
#nullable disable
    #nullable restore
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
    #nullable restore
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable

#nullable restore
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContainerPopIn.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionsUsedByScheduleContainerPopIn : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
          // The window is 700 px wide and its height stays between 250 and 350 px. It is not
          // draggable. Because it is not pinned, it scrolls with the page instead of staying fixed
          // in the viewport.
          Write(Html.Kendo().Window()
    .Name("connection-used")
    .Title(TranslationProvider.GetLabel("UIImportConnection", "headerPopInErrorDelete"))
    .Modal(true)
    .Draggable(false)
    .Pinned(false)
    .Width(700)
    .MinHeight(250)
    .MaxHeight(350)
    .Events(ev =>
    {
        // Handlers are passed by name, so openTelerikPopIn and closeTelerikPopIn must exist as
        // global JavaScript functions when the window raises these events. Otherwise the open or
        // close fails on the client.
        ev.Open("openTelerikPopIn");
        ev.Close("closeTelerikPopIn");
    })
    .Visible(false)
    );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// TranslationProvider supplies the window title through GetLabel with group
        /// "UIImportConnection" and key "headerPopInErrorDelete". Like the other RazorInject
        /// properties, it is set before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        #line hidden
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is typed as dynamic because this view declares no model; only its Kendo() extension
        /// is called here.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
