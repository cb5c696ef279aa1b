/*
 * Writes a script block for a settings category editor. On document ready, it always wires up
 * password handling and, only for the "Smtp" category, adds the SMTP-specific behaviour. The ready
 * handler refers to settingsEditorManager, which is declared further down the same script; this
 * works because the handler runs after the whole block has executed. Password handling works with
 * the PreserveExistingValue hidden field written by the setting editor. The flag starts true,
 * turns false once a password box changes, and the SMTP submit check reads it to tell an untouched
 * stored password from a cleared one.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Rendering;
#nullable restore
#line 2 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingsManagementScripts.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingsManagementScripts : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Only the server-side check on CategoryName changes the output; everything else is fixed
        /// script text with a URL, setting names and one translation inserted.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // HandlePasswordFields is called for every category, so any password setting gets the
            // preserve-flag behaviour.
            WriteLiteral("\r\n<script>\r\n    /* Additional rules executed on some events during edition of settings */\r\n    $(document).ready(function ()\r\n    {\r\n        settingsEditorManager.HandlePasswordFields();\r\n\r\n");
#nullable restore
#line 11 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
            // Exact, case-sensitive comparison: only the category named "Smtp" gets the
            // CustomizeSmtpView call. The function is still defined in the script for other
            // categories but is not called.
            if (Model.CategoryName == "Smtp") {

#line default
#line hidden
#nullable disable
            WriteLiteral("settingsEditorManager.CustomizeSmtpView();");
#nullable restore
#line 11 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                }

#line default
#line hidden
#nullable disable
            // GetPreserveExistingValueContainerForField goes up to the enclosing `td` and picks
            // the input whose name contains PreserveExistingValue, which pairs each password box
            // with the hidden flag in the same cell. `.val(true)` stores the string "true", which
            // the submit check later compares against "false". GetInputControl builds a selector
            // from the setting name, so the name must be usable as a CSS class.
            WriteLiteral("    });\r\n\r\n    var settingsEditorManager =\r\n    {\r\n        HandlePasswordFields : function()\r\n        {\r\n            var passwordsInputSelector = \".settingsEditor input[type=password]\";\r\n            settingsEditorManager.GetPreserveExistingValueContainerForField($(passwordsInputSelector)).val(true); // True at first load\r\n\r\n            // For all \"password\" inputs in settings editors, we need to be able to check if the user have typed something in the box.\r\n            // Because, the input can't be set with its current value (as it\'s a password input !) when the form is opened and will appear as empty.\r\n            // This way, if the field is empty, we will be able to see if it was just empty at load and if the existing value must be preserved anyway, or if it has been manually emptied by user\r\n            $(passwordsInputSelector).on(\"change\", function ()\r\n            {\r\n                settingsEditorManager.GetPreserveExistingValueContainerForField($(this)).val(false);\r\n            });\r\n        },\r\n\r\n        GetPreserveExistingValueContainerForField: function (selector)\r\n        {\r\n            var container = selector.closest(\'td\');\r\n            return $(\"input[name*=\'PreserveExistingValue\']\", container); \r\n        },\r\n\r\n        GetInputControl: function(settingName)\r\n        {\r\n            return $(\"div.settingsEditor .row.\" + settingName + \" .userinputcontrol\");\r\n        },\r\n\r\n        CustomizeSmtpView : function()\r\n        {\r\n            // Open smtp window at click\r\n            $(\"#smtpServerTest\").bind(\"click\", function ()\r\n            {\r\n                var window = $(\"#smtpTestWindow\").data(\"kendoWindow\");\r\n                window.refresh(\"");
#nullable restore
#line 50 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                          // The SMTP test window reloads its content from the SmtpTest action of
                          // the ApplicationSettingsValidation controller in the Administration
                          // area on every click, then is centered and opened.
                          Write(Url.Action("SmtpTest", "ApplicationSettingsValidation", new {area = "Administration" }));

#line default
#line hidden
#nullable disable
            // Typing in any non-checkbox input, or toggling any checkbox, hides the test button.
            // Nothing in this script shows it again, so it stays hidden until the page is
            // reloaded.
            WriteLiteral("\");\r\n                window.center().open();\r\n            });\r\n\r\n            // To test smtp server, user must save settings first so the Test SMTP button is hidden if a settings is modified.\r\n            $(\'.settingsEditor input:not([type=checkbox])\').keypress(function ()\r\n            {\r\n                $(\'#smtpServerTest\').hide();\r\n            });\r\n            $(\'.settingsEditor input[type=checkbox]\').change(function ()\r\n            {\r\n                $(\'#smtpServerTest\').hide();\r\n            });\r\n\r\n            // SMTP settings : Make login and password readonly when authentication is disabled\r\n            var enableAuthenticationInput =\r\n                settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 69 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                  // Setting names are written with Write, which
                                                  // HTML-encodes. These names contain only letters and
                                                  // underscores, so they reach the JavaScript string
                                                  // unchanged.
                                                  Write("App_SmtpServer_EnableAuthentication");

#line default
#line hidden
#nullable disable
            // enableSmtpLoginPassword is a function declaration inside CustomizeSmtpView, so it is
            // hoisted and can be called here before its text appears. It runs once for the initial
            // checkbox state and again on each change.
            WriteLiteral("\");\r\n            enableSmtpLoginPassword($(enableAuthenticationInput).is(\':checked\')); // At first display of the form\r\n            $(enableAuthenticationInput).change(function () // At change on checkbox\r\n            {\r\n                enableSmtpLoginPassword($(this).is(\':checked\'));\r\n            });\r\n\r\n            $(\"#settingCategoryEditor\").submit(function (event)\r\n            {\r\n                // when submitting the form, validate if login and password are supplied if authentication is enabled\r\n                var login = settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 80 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                  // Setting name used to find the login input for the submit
                                  // check.
                                  Write("App_SmtpServer_UserName");

#line default
#line hidden
#nullable disable
            // Setting name used to find the password input for the submit check.
            WriteLiteral("\");\r\n                var password = settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 81 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                             Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
#nullable disable
            // Submission is blocked only when authentication is checked and either the login is
            // empty, or the password is empty and its flag is "false". For example, an untouched
            // stored password leaves the box empty with the flag "true" and passes, while a box
            // the user typed in and then cleared has the flag "false" and is blocked. Earlier
            // `li.manual` entries are removed first, so repeated attempts show only one message.
            WriteLiteral("\");\r\n\r\n                if ($(enableAuthenticationInput).is(':checked')\r\n                    && (login.val() === \"\"\r\n                    || (password.val() === \"\" && settingsEditorManager.GetPreserveExistingValueContainerForField(password).val() === \"false\")))\r\n                {\r\n                    var validationSummaryList = $('.settingsEditor .validator-fields-padding ul');\r\n                    $(\"li.manual\", validationSummaryList).remove();\r\n                    validationSummaryList.append(\"<li class=\\\"manual\\\">");
#nullable restore
#line 87 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                                    // The translated message is written inside a
                                                                                    // double-quoted JavaScript string that builds the
                                                                                    // list item's HTML.
                                                                                    Write(Html.Translation("UI.Administration.ApplicationSettings", "EmptySmtpLoginOrPassword"));

#line default
#line hidden
#nullable disable
            // event.preventDefault stops the form post only in the blocked case; otherwise the
            // submit goes ahead.
            WriteLiteral("</li>\");\r\n                    event.preventDefault();\r\n                }\r\n            });\r\n\r\n            function enableSmtpLoginPassword(enabled)\r\n            {\r\n                var controls = [ settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 94 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                     // The login and password inputs are toggled
                                                                     // together, looked up by the same setting names as
                                                                     // in the submit check.
                                                                     Write("App_SmtpServer_UserName");

#line default
#line hidden
#nullable disable
            WriteLiteral("\"), settingsEditorManager.GetInputControl(\"");
#nullable restore
#line 94 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingsManagementScripts.cshtml"
                                                                                                                                            Write("App_SmtpServer_ServerPassword");

#line default
#line hidden
#nullable disable
            // Readonly is used rather than disabled, so the login and password values are still
            // posted while authentication is off. The grey background only marks the fields as
            // locked.
            WriteLiteral("\") ];\r\n                $.each(controls, function(i, val)\r\n                {\r\n                    val.prop(\'readonly\', !enabled);\r\n                    val.css(\"background-color\", enabled ? \"\" : \"#ddd\");\r\n                });\r\n            }\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingsListByCategoryModel, which supplies CategoryName for the server-side
        /// check.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.SettingsListByCategoryModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
