#nullable restore
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared__HelpWindow), "mvc.1.0.view", "/Views/Shared/_HelpWindow.cshtml")]
namespace AspNetCoreGeneratedDocument
{
#nullable restore
#line 2 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable

#nullable restore
#line 3 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable

#nullable restore
#line 4 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable

#nullable restore
#line 5 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable

#nullable restore
#line 2 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable

#nullable restore
#line 3 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
using Microsoft.AspNetCore.Routing;

#line default
#line hidden
#nullable disable

using CalreVik.Front.BLL.MVC.Models;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/_HelpWindow.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Shared__HelpWindow : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IHelpComponentViewModel>
    #nullable disable
    {
        #line hidden
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
            WriteLiteral("\r\n\r\n<div class=\"box searchBarIcon align-items-center\" id=\"openHelpWindow\" style=\"display: none\">\r\n        <div class=\"tooltipText tooltipHelp\" id=\"tooltipHelp\"><span>");
#nullable restore
#line 51 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
                                                               Write(Html.Translation("Generic.Labels", "helpBtnPlaceHolderToolTip"));

#line default
#line hidden
#nullable disable

            WriteLiteral("</span></div>\r\n        <span><i class=\"fas fa-question iconXL m-0 text-light\"></i></span>\r\n</div>\r\n\r\n");
#nullable restore
#line 55 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpWindow.cshtml"
Write(Html.Kendo().Window()
                                    .Name("helpWindow")
                                    .LoadContentFrom("GetHelp", "Help", new { area = "Common", controllerName = Model.ControllerLabel, actionName = Model.ActionLabel, areaName = Model.AreaLabel })
                                    .Draggable(settings => settings.Containment("#content"))
                                    .Visible(false)
                                    .Title(@TranslationProvider.GetLabel("Generic.Labels", "helpTitle"))
                                    .Resizable()
                                    .Width(600)
                                    .Actions(actions => actions.Minimize().Maximize().Close())
                                    .Events(ev => ev.Close("onClose").Minimize("minimizeHelpWindow").DragEnd("dragHelpWindow").Resize("resizeHelpWindow").Refresh("refreshHelpWindow"))
                                    );

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n<script>\r\n\r\n    function onClose() {\r\n        $(\"#openHelpWindow\").show();\r\n    }\r\n\r\n    var timeOutFunctionId;\r\n\r\n    function workAfterOpen() {\r\n        avoidOverflow($(\'#helpWindow\'));\r\n    }\r\n    function onOpen() {\r\n        clearTimeout(timeOutFunctionId);\r\n        timeOutFunctionId = setTimeout(workAfterOpen, 500);\r\n    }\r\n\r\n\r\n    $(document).ready(function () {\r\n\r\n        $(\".k-window-titlebar\").addClass(\"helperHeader\");");
            WriteLiteral(@"
        $('.k-window').addClass('helpWindow')

        $(""#openHelpWindow"").bind(""click"", function () {

            if ($(""#helpWindow"").data(""kendoWindow"")._closing == undefined || $(""#helpWindow"").data(""kendoWindow"")._closing == true) {

                $(""#helpWindow"").data(""kendoWindow"").open();
                //$(""#openHelpWindow"").hide();
                defCardSize();
                if ($('#helpWindow').data(""kendoWindow"").isMinimized()) {
                    $('#helpWindow').data(""kendoWindow"").restore();

                    $('#helpWindow').data(""kendoWindow"").setOptions({ draggable: { containment: '#content' } });
                }
                restoreSizeFromStorage($(""#helpWindow""));
                restorePositionFromStorage($(""#helpWindow""));
            }
            else if (!$('#helpWindow').data(""kendoWindow"").isMinimized()) {
                $('#helpWindow').data(""kendoWindow"").close();
            }
            onOpen();
        });
    });

</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IHelpComponentViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
