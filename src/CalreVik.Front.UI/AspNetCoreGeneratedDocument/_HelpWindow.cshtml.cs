/*
 * Renders a hidden, resizable Kendo window named helpWindow whose content is loaded from
 * Help/GetHelp, using the model's controller, action and area labels as route values. The inline
 * script moves the window into #page-container and toggles it from #btn-user-help. When it opens,
 * the script restores a minimized window, applies the stored size and position (bottom-right if
 * none is stored), and calls avoidOverflow 500 ms later.
 */
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
using CalreVik.Front.BLL.MVC.Extensions.Razor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
using CalreVik.Front.UI.Helpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
using CalreVik.BLL.Core.Entities.Security;

#line default
#line hidden
#nullable disable
    // Razor page typed on IHelpComponentViewModel; it writes the window widget followed by the
    // script that opens and closes it.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/_HelpWindow.cshtml")]
    #nullable restore
    internal sealed class Views_Shared__HelpWindow : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.IHelpComponentViewModel>
    #nullable disable
    {
        /// <summary>
        /// Provides the window title from the "Generic.Labels" group.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.IHelpComponentViewModel> Html { get; private set; }
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");


            WriteLiteral("\r\n\r\n");



            WriteLiteral("\r\n");


#nullable restore
#line 13 "/Areas/Common/Views/Shared/_HelpWindow.cshtml"
// The window starts hidden and opens only from the button handler, and dragging is confined to
// #page-container. Event handlers are bound by function name, so onClose, minimizeHelpWindow,
// dragHelpWindow, resizeHelpWindow and refreshHelpWindow must exist as global functions when the
// events fire.
Write(Html.Kendo()
    .Window()
    .Name("helpWindow")
    .LoadContentFrom("GetHelp", "Help", new { area = "Common", controller = Model.ControllerLabel, action = Model.ActionLabel, helpArea = Model.AreaLabel })
    .Draggable(settings => settings.Containment("#page-container"))
    .Visible(false)
    .Title(TranslationProvider.GetLabel("Generic.Labels", "helpTitle"))
    .Resizable()
    .Width(600)
    .Actions(actions => actions.Minimize().Maximize().Close())
    .Events(ev => ev.Close("onClose")
        .Minimize("minimizeHelpWindow")
        .DragEnd("dragHelpWindow")
        .Resize("resizeHelpWindow")
        .Refresh("refreshHelpWindow")
    ));

#line default
#line hidden
#nullable disable


            // On ready, the window wrapper moves into #page-container so positioning and drag
            // limits are relative to it. It also gets the helpWindow class that the help panel
            // styles target. The button opens the window when _closing is undefined (never opened)
            // or true (closed). A minimized window is restored and given its drag containment
            // again.
            WriteLiteral("\r\n<script>\r\n\r\n    function onClose() {\r\n        $(\"#btn-user-help\").show();\r\n    }\r\n\r\n    var timeOutFunctionId;\r\n\r\n    function workAfterOpen() {\r\n        avoidOverflow($(\'#helpWindow\'));\r\n    }\r\n    function onOpen() {\r\n        clearTimeout(timeOutFunctionId);\r\n        timeOutFunctionId = setTimeout(workAfterOpen, 500);\r\n    }\r\n\r\n\r\n    $(document).ready(function () {\r\n\r\n    $(\"#helpWindow\").closest(\".k-window\").appendTo(\"#page-container\");\r\n\r\n        $(\".k-window-titlebar\").addClass(\"helperHeader\");\r\n        $(\'.k-window\').addClass(\'helpWindow\')\r\n\r\n        $(\"#btn-user-help\").bind(\"click\", function () {\r\n\r\n            if ($(\"#helpWindow\").data(\"kendoWindow\")._closing == undefined || $(\"#helpWindow\").data(\"kendoWindow\")._closing == true) {\r\n\r\n                $(\"#helpWindow\").data(\"kendoWindow\").open();\r\n                if ($(\'#helpWindow\').data(\"kendoWindow\").isMinimized()) {\r\n                    $(\'#helpWindow\').data(\"kendoWindow\").restore();\r\n\r\n                    $(\'#helpWindow\').data(\"kendoWindow\").setOp");
            // With no stored position, the window is placed bottom-right. If the window is open
            // and not minimized, the button closes it. If it is open but minimized, the click does
            // nothing.
            WriteLiteral(@"tions({ draggable: { containment: '#page-container' } });
                }
                restoreSizeFromStorage($(""#helpWindow""));

                defCardSize();
                var hasStoredPosition = restorePositionFromStorage($(""#helpWindow""));
                if (!hasStoredPosition) {
                    positionWindowBottomRight($(""#helpWindow""));
                }

                onOpen();
            }
            else if (!$('#helpWindow').data(""kendoWindow"").isMinimized()) {
                $('#helpWindow').data(""kendoWindow"").close();
            }
        });
    });

</script>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
