/*
 * Builds a MailKit SMTP client from values read through the application setting service. GetClient
 * reads six keys and checks that the mandatory ones are present. It then converts host, port,
 * security option and credentials, stores them in EmailServerParameter and hands them to the
 * framework SmtpClientProvider, which creates the client. Missing configuration surfaces as a
 * MissingConfiguration technical exception, and any other failure is wrapped as a Generic one.
 */
using MailKit.Net.Smtp;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.Mail;
using CalreVik.Framework.Net.Mail.Abstractions;
using ISmtpClientProvider = CalreVik.Framework.Net.Mail.Abstractions.ISmtpClientProvider;

namespace CalreVik.BLL.Core.Providers;

public class SmtpClientFromConfigurationProvider : ISmtpClientProvider
{
    /// <inheritdoc />
    public SmtpServerParameter? EmailServerParameter { get; private set; }
    private readonly IApplicationSettingService _applicationSettingService;

    public SmtpClientFromConfigurationProvider(IApplicationSettingService applicationSettingService)
    {
        _applicationSettingService = applicationSettingService;
    }


    /// <inheritdoc />
    public SmtpClient GetClient()
    {
        try
        {
            ApplicationSetting? hostSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_ServerName", false);

            ApplicationSetting? portSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_ServerPort", false);

            ApplicationSetting? enableSslSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_SecurityOption",
                    false);

            ApplicationSetting? enableAuthSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_EnableAuthentication",
                    false);

            ApplicationSetting? userNameSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_UserName",
                    false);

            ApplicationSetting? passwordSetting =
                _applicationSettingService.GetByKey("App_SmtpServer_ServerPassword",
                    false);

            // Host, port and security option must hold a value, while the authentication flag,
            // user name and password only have to exist; empty credentials are accepted here and
            // just switch authentication off below.
            if (enableAuthSetting == null
                || hostSetting == null || hostSetting.IsValueEmptyOrNull
                || portSetting == null || portSetting.IsValueEmptyOrNull
                || enableSslSetting == null || enableSslSetting.IsValueEmptyOrNull
                || userNameSetting == null
                || passwordSetting == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.MissingConfiguration,
                    "Unable to retrieve one or more mandatory parameter related to SMTP configuration from application configuration.");
            }

            string hostName = hostSetting.GetStringValue();
            short port = portSetting.GetValueAs<short>()!.Value;

            // The stored text is converted to MailKit's SecureSocketOptions through
            // EnumTools.Parse.
            var securityOption =
                EnumTools.Parse<MailKit.Security.SecureSocketOptions>(enableSslSetting.GetStringValue(), false);
            string userName = userNameSetting.GetStringValue();
            string password = passwordSetting.GetStringValue();
            // Authentication is used only when the flag reads true and both credentials are
            // non-empty; a true flag with an empty password yields false.
            bool useAuthentication = enableAuthSetting.GetValueAs<bool>() == true &&
                                     !userNameSetting.IsValueEmptyOrNull &&
                                     !passwordSetting.IsValueEmptyOrNull;
            // Assigned before the client is created, so it holds these parameters even if the
            // client creation below then throws.
            EmailServerParameter = new SmtpServerParameter(hostName, port, securityOption, useAuthentication,
                userName, password);
            SmtpClientProvider provider = new SmtpClientProvider(this.EmailServerParameter);
            return provider.GetClient();
        }
        catch (TechnicalException)
        {
            // Rethrown as is so the MissingConfiguration code raised above is not wrapped into the
            // Generic one.
            throw;
        }
        catch (Exception ex)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.Generic, "Error while creating SmtpClient instance", ex);
        }
    }
}
