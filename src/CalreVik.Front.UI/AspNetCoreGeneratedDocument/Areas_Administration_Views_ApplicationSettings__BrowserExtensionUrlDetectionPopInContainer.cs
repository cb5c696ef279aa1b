/*
 * Provides the hidden modal window that hosts the URL-detection form, and the script function that
 * fills and opens it. browserExtensionUrlDetectionPopinDisplayAction sends a GET to the
 * CreateUrlDetection action in the Administration area, puts the returned markup into the Kendo
 * window named pop-in-url-detection, then centers and opens it. The window markup is written after
 * the script, so the function works only once that window has been initialized on the page.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionPopInContainer), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContainer.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services;
    using CalreVik.Contracts.Constants;
    using CalreVik.Framework.Abstractions;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInC" +
        "ontainer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings__BrowserExtensionUrlDetectionPopInContainer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<script>\r\n    function browserExtensionUrlDetectionPopinDisplayAction() {\r\n        var url = \'");
#nullable restore
#line 7 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContainer.cshtml"
             // Url.Action builds the route path to the ApplicationSettings controller's
             // CreateUrlDetection action in the Administration area, and the result is written
             // into a single-quoted script string.
             Write(Url.Action("CreateUrlDetection", "ApplicationSettings", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
            // data("kendoWindow") reads the widget instance attached to the element. If the window
            // has not been initialized, that value is undefined and the success callback throws. A
            // failed request only logs the word error, and the window stays closed.
            WriteLiteral(@"';
        $.ajax({
            type: ""GET"",
            url: url,
            success: function (data) {
                $(""#pop-in-url-detection"").data(""kendoWindow"").content(data);
                $(""#pop-in-url-detection"").data(""kendoWindow"").center().open();
            },
            error: function (result, status, error) {
                console.log(""error"");
            }
        });
    }
</script>



");
#nullable restore
#line 26 "CalreVik/CalreVik.Front.UI/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContainer.cshtml"
// Configures a modal window, 450 by 270, that cannot be dragged, is not pinned and starts hidden,
// which is why the function above has to call open(). Its title comes from TranslationProvider.
Write(Html.Kendo().Window().Name("pop-in-url-detection").HtmlAttributes(new { @class = "pop-in-url-detection" }).Modal(true).Title(TranslationProvider.GetLabel("UI.Administration.ApplicationSettings", "popInHeaderLabelUrlDetection")).Draggable(false).Pinned(false).Visible(false).Width("450").Height("270"));

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view activator before ExecuteAsync runs; it supplies the window title.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Supplies the Url.Action call that builds the request address in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
