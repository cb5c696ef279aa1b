/*
 * Emits the client-side rules for the settings editor of one category. A ready handler always sets
 * up password tracking, and it adds the SMTP-specific behaviour only when the server-side
 * CategoryName is "Smtp". Password tracking keeps each password input's PreserveExistingValue
 * field at "true" until the user changes that input. The SMTP part opens a test window loaded from
 * a server action, makes the login and password fields read-only while authentication is off, and
 * blocks form submission when the credentials are missing.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingsManagementScripts), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingsManagementScripts.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.UI.Combobox;
    using Kendo.Mvc.UI.Grid;
    using Kendo.Mvc.UI.Notification;
    using Kendo.Mvc.UI.RangeSlider;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.Resource;
    using CalreVik.Front.BLL.Session;
    using CalreVik.BLL.Services.Tags;
    using CalreVik.Framework;
    using CalreVik.Framework.DAL;
    using CalreVik.Contracts;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Front.BLL.Security;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Administration.Models.Users;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    using System.Xml.XPath;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    
    #line default
    #line hidden
    #nullable restore
    /// <summary>
    /// The Identifier metadata is the view path by which MVC locates this page.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingsManagementScr" +
        "ipts.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingsManagementScripts : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes a single script block. The only server-side decisions are the category test and
        /// the strings and URL embedded in the JavaScript.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"



#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The ready handler is registered before settingsEditorManager is assigned further
            // down. It can use that object because the handler runs only after the document is
            // ready.
            WriteLiteral(@"<script>
    /* Additional rules executed on some events during edition of settings */
    $(document).ready(function ()
    {
        settingsEditorManager.HandlePasswordFields();

");
#nullable restore
#line 10 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
            // This test runs on the server, so pages for other categories never contain the call
            // to CustomizeSmtpView.
            if (Model.CategoryName == "Smtp")
            {

#line default
#line hidden
#nullable disable
            // The call is written inside the ready handler, after HandlePasswordFields, so the
            // preserve flags are set to "true" before the SMTP rules read them.
            WriteLiteral("settingsEditorManager.CustomizeSmtpView();");
#nullable restore
#line 11 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                       
            }

#line default
#line hidden
#nullable disable
            // Password rules act only on inputs inside an element with class settingsEditor.
            // Setting the flag for the whole set at load reaches every password's cell, since
            // closest('td') is applied to each input. The flag lookup matches on a name substring
            // because list editing prefixes field names with an index. GetInputControl treats the
            // setting name as a CSS class on the setting's row (.trLine, _SettingEditor), so each name
            // must be usable as a class name.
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

    " +
                "    GetPreserveExistingValueContainerForField: function (selector)\r\n        {\r\n" +
                "            var container = selector.closest(\'td\');\r\n            return $(\"input[nam" +
                "e*=\'PreserveExistingValue\']\", container); \r\n        },\r\n\r\n        GetInputControl:" +
                " function(settingName)\r\n        {\r\n            return $(\"div.settingsEditor .trLine.\" + se" +
                "ttingName + \" .userinputcontrol\");\r\n        },\r\n\r\n        CustomizeSmtpView : fun" +
                "ction()\r\n        {\r\n            // Open smtp window at click\r\n            $(\"#smtp" +
                "ServerTest\").bind(\"click\", function ()\r\n            {\r\n                var window =" +
                " $(\"#smtpTestWindow\").data(\"kendoWindow\");\r\n                window.refresh(\"");
#nullable restore
#line 44 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                                                            // Url.Action builds the address of the SmtpTest
                                                                                                            // action on ApplicationSettingsValidation in the
                                                                                                            // Administration area. The test window reloads its
                                                                                                            // content from that address on every click, then is
                                                                                                            // centred and opened.
                                                                                                            Write(Url.Action("SmtpTest", "ApplicationSettingsValidation", new { area = "Administration" }));

#line default
#line hidden
#nullable disable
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
#nullable restore
#line 64 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                  // The embedded strings must equal the SettingName of
                                                  // the matching settings, because GetInputControl
                                                  // finds a control through its row's class. Write
                                                  // HTML-encodes them, which leaves these letters and
                                                  // underscores unchanged.
                                                  Write("App_SmtpServer_EnableAuthentication");

#line default
#line hidden
#nullable disable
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
#nullable restore
#line 75 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                            // The login and password controls are looked up
                                                            // again inside the submit handler, each time the
                                                            // form is submitted.
                                                            Write("App_SmtpServer_UserName");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                var password = settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 76 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                     Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
#nullable disable
            // Submission is blocked when authentication is checked and either the login is empty,
            // or the password is empty and its flag is "false". For example, an empty password
            // that has not been touched since load keeps its flag at "true" and passes, but one
            // the user cleared is blocked.
            WriteLiteral(@""");

                if ($(enableAuthenticationInput).is(':checked')
                    && (login.val() === """"
                    || (password.val() === """" && settingsEditorManager.GetPreserveExistingValueContainerForField(password).val() === ""false"")))
                {
                    var validationSummaryList = $('.settingsEditor .validator-fields-padding ul');
                    $(""li.manual"", validationSummaryList).remove();
                    validationSummaryList.append(""<li class=\""manual\"">");
#nullable restore
#line 82 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                        // Earlier li.manual entries are removed first, so
                                                                        // repeated failed submissions show only one message.
                                                                        // The translated text is written HTML-encoded into
                                                                        // the JavaScript string.
                                                                        Write(Html.Translation("UI.Administration.ApplicationSettings", "EmptySmtpLoginOrPassword"));

#line default
#line hidden
#nullable disable
            // preventDefault stops the post only on the failing path; otherwise the form submits
            // normally.
            WriteLiteral(@"</li>"");
                    event.preventDefault();
                }
            });

            function enableSmtpLoginPassword(enabled)
            {
                var controls = [ settingsEditorManager.GetInputControl(""");
#nullable restore
#line 88 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                    // enableSmtpLoginPassword is a function declaration
                                                                    // inside CustomizeSmtpView, so it can be called
                                                                    // above the point where it is written.
                                                                    Write("App_SmtpServer_UserName");

#line default
#line hidden
#nullable disable
            WriteLiteral("\"), settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 88 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                                                                        Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
#nullable disable
            // Read-only fields keep their values and are still posted, unlike disabled ones. The
            // grey background is cleared again when authentication is turned back on.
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
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are marked with RazorInject and are filled in when the page is
        /// activated. This page uses Url for the test action and Html for the translated message.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingsListByCategoryModel, which supplies the CategoryName used for the SMTP
        /// test.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
