#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 3 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#line 4 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 5 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Dto;

#line default
#line hidden
#line 6 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.BLL;

#line default
#line hidden
#line 7 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.DAL;

#line default
#line hidden
#line 8 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#line 9 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Framework;

#line default
#line hidden
#line 10 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 11 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.HtmlHelpers;

#line default
#line hidden
#line 12 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 13 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Navigation;

#line default
#line hidden
#line 14 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 15 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TemplateEngine;

#line default
#line hidden
#line 16 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Extensions;

#line default
#line hidden
#line 1 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"499a8b63de7a1c65b539109540edd4852bfc3f4b", @"/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingsManagementScripts.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingsManagementScripts : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(156, 190, true);
            WriteLiteral("\r\n<script>\r\n    /* Additional rules executed on some events during edition of settings */\r\n    $(document).ready(function ()\r\n    {\r\n        settingsEditorManager.HandlePasswordFields();\r\n\r\n");
            EndContext();
#line 13 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
        if (Model.CategoryName == "Smtp")
        {

#line default
#line hidden
            BeginContext(451, 42, true);
            WriteLiteral("settingsEditorManager.CustomizeSmtpView();");
            EndContext();
#line 15 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
        }

#line default
#line hidden
            BeginContext(513, 1678, true);
            WriteLiteral(@"    });

    var settingsEditorManager =
    {
        HandlePasswordFields : function()
        {
            var passwordsInputSelector = "".settingsEditor input[type=password]"";
            settingsEditorManager.GetPreserveExistingValueContainerForField($(passwordsInputSelector)).val(true); // True at first load

            // For all ""password"" inputs in settings editors, we need to be able to check if the user have typed something in the box.
            // Because, the input can't be set with its current value (as it's a password input !) when the form is opened and will appear as empty.
            // This way, if the field is empty, we will be able to see if it was just empty at load and if the existing value must be preserved anyway, or if it has been manually emptied by user
            $(passwordsInputSelector).on(""change"", function ()
            {
                settingsEditorManager.GetPreserveExistingValueContainerForField($(this)).val(false);
            });
        },

    ");
            WriteLiteral(@"    GetPreserveExistingValueContainerForField: function (selector)
        {
            var container = selector.closest('td');
            return $(""input[name*='PreserveExistingValue']"", container); 
        },

        GetInputControl: function(settingName)
        {
            return $(""div.settingsEditor .row."" + settingName + "" .userinputcontrol"");
        },

        CustomizeSmtpView : function()
        {
            // Open smtp window at click
            $(""#smtpServerTest"").bind(""click"", function ()
            {
                var window = $(""#smtpTestWindow"").data(""kendoWindow"");
                window.refresh(""");
            EndContext();
            BeginContext(2192, 88, false);
#line 40 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
               Write(Url.Action("SmtpTest", "ApplicationSettingsValidation", new {area = "Administration"}));

#line default
#line hidden
            EndContext();
            BeginContext(2280, 704, true);
            WriteLiteral(@""");
                window.center().open();
            });

            // To test smtp server, user must save settings first so the Test SMTP button is hidden if a settings is modified.
            $('.settingsEditor input:not([type=checkbox])').keypress(function ()
            {
                $('#smtpServerTest').hide();
            });
            $('.settingsEditor input[type=checkbox]').change(function ()
            {
                $('#smtpServerTest').hide();
            });

            // SMTP settings : Make login and password readonly when authentication is disabled
            var enableAuthenticationInput =
                settingsEditorManager.GetInputControl(""");
            EndContext();
            BeginContext(2985, 55, false);
#line 61 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                Write("App_SmtpServer_EnableAuthentication");

#line default
#line hidden
            EndContext();
            BeginContext(3040, 572, true);
            WriteLiteral(@""");
            enableSmtpLoginPassword($(enableAuthenticationInput).is(':checked')); // At first display of the form
            $(enableAuthenticationInput).change(function () // At change on checkbox
            {
                enableSmtpLoginPassword($(this).is(':checked'));
            });

            $(""#settingCategoryEditor"").submit(function (event)
            {
                // when submitting the form, validate if login and password are supplied if authentication is enabled
                var login = settingsEditorManager.GetInputControl(""");
            EndContext();
            BeginContext(3613, 43, false);
#line 71 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                   Write("App_SmtpServer_UserName");

#line default
#line hidden
            EndContext();
            BeginContext(3656, 75, true);
            WriteLiteral(@""");
                var password = settingsEditorManager.GetInputControl(""");
            EndContext();
            BeginContext(3732, 43, false);
#line 72 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                      Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
            EndContext();
            BeginContext(3775, 520, true);
            WriteLiteral(@""");

                if ($(enableAuthenticationInput).is(':checked')
                    && (login.val() === """"
                    || (password.val() === """" && settingsEditorManager.GetPreserveExistingValueContainerForField(password).val() === ""false"")))
                {
                    var validationSummaryList = $('.settingsEditor .validator-fields-padding ul');
                    $(""li.manual"", validationSummaryList).remove();
                    validationSummaryList.append(""<li class=\""manual\"">");
            EndContext();
            BeginContext(4296, 118, false);
#line 78 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                      Write(Html.Translation("UI.Administration.ApplicationSettings", "EmptySmtpLoginOrPassword"));

#line default
#line hidden
            EndContext();
            BeginContext(4414, 235, true);
            WriteLiteral("</li>\");\r\n                    event.preventDefault();\r\n                }\r\n            });\r\n\r\n            function enableSmtpLoginPassword(enabled)\r\n            {\r\n                var controls = [ settingsEditorManager.GetInputControl(\"");
            EndContext();
            BeginContext(4650, 43, false);
#line 87 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                   Write("App_SmtpServer_UserName");

#line default
#line hidden
            EndContext();
            BeginContext(4693, 43, true);
            WriteLiteral("\"), settingsEditorManager.GetInputControl(\"");
            EndContext();
            BeginContext(4737, 43, false);
#line 87 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                                                                          Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
            EndContext();
            BeginContext(4780, 268, true);
            WriteLiteral(@""") ];
                $.each(controls, function(i, val)
                {
                    val.prop('readonly', !enabled);
                    val.css(""background-color"", enabled ? """" : ""#ddd"");
                });
            }
        }
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
