/*
 * Adds the mail sender and the SMTP tester to an Autofac container, each under its interface, and
 * writes a debug log line when the module loads.
 */
using Autofac;
using CalreVik.Framework.Net.Mail;
using CalreVik.Framework.Net.Mail.Abstractions;

namespace CalreVik.Framework.Net.DependencyInjection
{
    /// <summary>
    /// Mail sending and SMTP test; the ISmtpClientProvider comes from the host's module
    /// </summary>
    public class EmailComponentsModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(EmailComponentsModule));
            base.Load(builder);
            // No lifetime is set for either type, so Autofac's default applies and each resolution
            // gets a new instance.
            builder.RegisterType<MailSenderService>().As<IMailSenderService>();
            builder.RegisterType<SmtpClientTester>().As<ISmtpClientTester>();
        }
    }
}
