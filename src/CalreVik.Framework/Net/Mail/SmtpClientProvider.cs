/*
 * Creates, on each call, a new MailKit SmtpClient that is connected to the configured server and
 * authenticated when EnableAuthentication is set. The caller owns the client and must dispose it.
 */
using CalreVik.Framework.Net.Mail.Abstractions;
using MailKit.Net.Smtp;

namespace CalreVik.Framework.Net.Mail
{
    /// <summary>
    /// Gives an SMTP client connected (and authenticated when asked) to the given server
    /// </summary>
    public class SmtpClientProvider : ISmtpClientProvider
    {
        public SmtpClientProvider(SmtpServerParameter emailServerParameter)
        {
            EmailServerParameter = emailServerParameter ?? throw new ArgumentNullException(nameof(emailServerParameter));
        }

        public SmtpServerParameter EmailServerParameter { get; }

        public SmtpClient GetClient()
        {
            var client = new SmtpClient();
            try
            {
                client.Connect(EmailServerParameter.SmtpServer, EmailServerParameter.Port, EmailServerParameter.SecurityOption);
                // With authentication off, UserName and Password are never read.
                if (EmailServerParameter.EnableAuthentication)
                    client.Authenticate(EmailServerParameter.UserName, EmailServerParameter.Password);
                return client;
            }
            catch
            {
                // A failed connect or login disposes the half-opened client, and throw; rethrows
                // with the original stack trace.
                client.Dispose();
                throw;
            }
        }
    }
}
