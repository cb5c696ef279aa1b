/*
 * Wires up mail sending: an SMTP client provider supplied by the configuration-based class, plus
 * the framework's e-mail components module, both loaded when this module is configured.
 */
using Autofac;
using CalreVik.BLL.Core.Providers;
using CalreVik.Framework.Net.DependencyInjection;
using CalreVik.Framework.Net.Mail.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class MailSendingModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MailSendingModule");

            base.Load(builder);

            // Default per-dependency lifetime, so each resolve of ISmtpClientProvider creates a
            // new SmtpClientFromConfigurationProvider.
            builder.RegisterType<SmtpClientFromConfigurationProvider>()
                .As<ISmtpClientProvider>();

            builder.RegisterModule<EmailComponentsModule>();
        }
    }
}
