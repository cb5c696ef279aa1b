#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Views_Shared__Notifications), "mvc.1.0.view", "/Views/Shared/_Notifications.cshtml")]
namespace AspNetCore
{
    using System.Threading.Tasks;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"45cbc015ca154f23920e03cfb620de87a088f66a", @"/Views/Shared/_Notifications.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared__Notifications : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(44, 4202, true);
            WriteLiteral(@"
<div id=""notificationsContainer"">
    <span id=""notification"" style=""display:none;""></span>
    <div id=""appendto""></div>

    <style>
        #appendto{
            position: absolute !important;
            top: 0;
            right: 0;
            z-index: 10005;
        }

        .notification-icon{
            margin-right: 1em;
        }

    </style>
    <script>
   
    function loadNotification(listNotification) {
        var notification = $(""#appendto"")
            .kendoNotification({
                width: 500,
                position: {
                    pinned: false,
                    top: 0,
                    right: 0,
                },
                stacking: ""up"",
                animation: {
                    open: {
                        effects: ""slideIn:left""
                    },
                    close: {
                        effects: ""slideIn:left"",
                        reverse: true
                    }
                ");
            WriteLiteral(@"},
                appendTo: ""#appendto"",
                autoHideAfter: 5000,
                allowHideAfter: 100,
                templates: [
                    {
                        type: ""info"",
                        template: $(""#infoTemplate"").html()
                    },
                    {
                        type: ""error"",
                        template: $(""#errorTemplate"").html()
                    },
                    {
                        type: ""success"",
                        template: $(""#successTemplate"").html()
                    },
                    {
                        type: ""warn"",
                        template: $(""#warnTemplate"").html()
                    }
                ]

            })
            .data(""kendoNotification"");

        for (var i = 0; i < listNotification.length; i++) {
            var userNotification = listNotification[i];
            notification.show(
                {
                    nameEntity");
            WriteLiteral(@": $(""<div>"").text(userNotification.NameEntity).html(),
                    message: userNotification.Message
                },
                userNotification.Type);
        }
    }

    </script>


    <script id=""infoTemplate"" type=""text/x-kendo-template"">
        <div class=""notification"">
            <div>
                <div>
                    <p>
                        <i class=""fa fa-info-circle""></i>
                        #= message #
                    </p>
                    #if(nameEntity != null) {#
                    <p>#= nameEntity #</p>
                    #}#
                </div>
            </div>
        </div>
    </script>

    <script id=""warnTemplate"" type=""text/x-kendo-template"">
        <div class=""notification"">
            <div>
                <div>
                    <p>
                        <i class=""fa fa-exclamation-triangle""></i>
                        #= message #
                    </p>
                    #if(nameEntity !");
            WriteLiteral(@"= null) {#
                    <p>#= nameEntity #</p>
                    #}#
                </div>
            </div>
        </div>
    </script>

    <script id=""errorTemplate"" type=""text/x-kendo-template"">
        <div class=""notification"">
            <div>
                <div>
                    <p>
                        <i class=""fa fa-times""></i>
                        #= message #
                    </p>
                    #if(nameEntity != null) {#
                    <p>#= nameEntity #</p>
                    #}#
                </div>
            </div>
        </div>
    </script>

    <script id=""successTemplate"" type=""text/x-kendo-template"">
        <div class=""notification"">
            <div>
                <div>
                    <p>
                        <i class=""fa fa-check notification-icon""></i>
                        #= message #
                    </p>
                    #if(nameEntity != null) {#
                    <p>#= nameEntity #</
                    ");
            WriteLiteral("p>\r\n                    #}#\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </script>\r\n\r\n");
            EndContext();
#line 64 "/Views/Shared/_Notifications.cshtml"
     if (TempData["KendoNotifications"] != null)
    {

#line default
#line hidden
            BeginContext(4317, 47, true);
            WriteLiteral("        <script>\r\n        var listNotification=");
            EndContext();
            BeginContext(4366, 54, false);
#line 66 "/Views/Shared/_Notifications.cshtml"
                        Write(Html.Raw(TempData["KendoNotifications"].ToString().Replace("<", "\\u003c")));

#line default
#line hidden
            EndContext();
            BeginContext(4421, 68, true);
            WriteLiteral(" ;\r\n        loadNotification(listNotification);\r\n        </script>\r\n");
            EndContext();
#line 68 "/Views/Shared/_Notifications.cshtml"
    }

#line default
#line hidden
            BeginContext(4496, 6, true);
            WriteLiteral("</div>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
