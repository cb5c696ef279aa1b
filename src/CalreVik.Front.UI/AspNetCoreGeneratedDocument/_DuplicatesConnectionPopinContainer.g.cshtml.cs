/*
 * Renders a modal Kendo window named "duplicateConnectionItems" whose body is the
 * duplicate-connection content partial, rendered with this view's DuplicateConnectionModel. The
 * window title comes from the translation provider, and its open and close events call global
 * handlers by name. A script written after the window binds the content's Validate and Cancel
 * buttons. Validate calls submitConnection once and then closes and destroys the window. Cancel
 * only closes and destroys it.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__DuplicatesConnectionPopinContainer), "mvc.1.0.view", "/Areas/Import/Views/Connection/_DuplicatesConnectionPopinContainer.cshtml")]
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
#nullable restore
using CalreVik.Front.UI.Areas.Import.Models.Connection;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// A modal warning that a connection with the same parameters already exists. The content view
    /// receives the same model.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_DuplicatesConnectionPopinContainer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__DuplicatesConnectionPopinContainer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<DuplicateConnectionModel>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// The window markup, with the rendered content inside it, is written before the script.
        /// This way the buttons that the script binds to are already in the document when its ready
        /// handler runs.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
          // Visible(true) opens the window as soon as this markup is inserted. This differs from
          // "connection-used", which starts hidden.
          Write(Html.Kendo().Window()
    .Name("duplicateConnectionItems")
    .Title(TranslationProvider.GetLabel("UIImportConnection", "testConnectionSameParameterErrorMessage"))
    .Modal(true)
    .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
    {
        // PushWriter sends all output to the template writer, so the partial's markup ends up
        // inside the window's content and not at the current place in the page.
        PushWriter(__razor_template_writer);
        WriteLiteral(" ");
        // The path is absolute from the application root, so it does not depend on where this view
        // lives. The model is handed on as it is. The partial must render the buttons
        // "duplicate-connection-btn-valid" and "duplicate-connection-btn-cancel", or the script
        // below binds to nothing.
        await Html.RenderPartialAsync("~/Areas/Import/Views/Connection/_DuplicatesConnectionPopinContent.cshtml", Model);
        WriteLiteral(" ");
        // PopWriter must pair with the PushWriter above. Without it, everything written after the
        // window would go into the window content.
        PopWriter();
    }))
    .Draggable()
    .Resizable()
    .Width(700)
    .Height(300)
    .Events(ev =>
    {
        // These are the same handler names that the "connection-used" window uses, so both windows
        // share one global pair of open and close functions.
        ev.Open("openTelerikPopIn");
        ev.Close("closeTelerikPopIn");
    })
    .Visible(true)
    );

#line default
#line hidden
#nullable disable
            // lockerValidate is never reset, so repeated clicks on Validate submit only once.
            // closePopIn destroys the window, so a later render gets a fresh widget and flag
            // instead of a second window with the same id. submitConnection runs before the window
            // closes. Both button ids must exist in the content view.
            WriteLiteral(@"

<script>
    $(document)
        .ready(function () {

            var lockerValidate = false;

            $(""#duplicate-connection-btn-valid"").on(""click"",
                function () {
                    if (!lockerValidate) {
                        lockerValidate = true;
                        submitConnection();
                        closePopIn();
                    }
                });

            $(""#duplicate-connection-btn-cancel"").on(""click"",
                function () {
                    closePopIn();
                });

            function closePopIn() {
                var windowDuplicateItems = $('#duplicateConnectionItems').data(""kendoWindow"");
                windowDuplicateItems.close();
                windowDuplicateItems.destroy();
            }
        });
</script>");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Used only for the window title, looked up by group "UIImportConnection" and key
        /// "testConnectionSameParameterErrorMessage".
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
        /// Typed to DuplicateConnectionModel to match the page's model. It supplies Kendo() for the
        /// window and RenderPartialAsync for its content.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<DuplicateConnectionModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
