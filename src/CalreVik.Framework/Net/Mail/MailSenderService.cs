/*
 * Builds a MIME message from the sender, recipients, subject, body and attachments. It then sends
 * the message over a client from ISmtpClientProvider that is used for this one mail only.
 */
using CalreVik.Framework.Net.Mail.Abstractions;
using MimeKit;

namespace CalreVik.Framework.Net.Mail
{
    /// <summary>
    /// Sends a mail through the client of the SMTP client provider
    /// </summary>
    public class MailSenderService : IMailSenderService
    {
        private readonly ISmtpClientProvider _smtpClientProvider;

        public MailSenderService(ISmtpClientProvider smtpClientProvider)
        {
            _smtpClientProvider = smtpClientProvider ?? throw new ArgumentNullException(nameof(smtpClientProvider));
        }

        public void SendMail(MailboxAddress from, List<MailboxAddress> recipients, string subject, string body, bool isHtml, AttachmentCollection attachments = null)
        {
            var message = new MimeMessage();
            message.From.Add(from);
            message.To.AddRange(recipients);
            message.Subject = subject;

            var builder = new BodyBuilder();
            // isHtml decides which single body part is set; the other stays empty.
            if (isHtml) builder.HtmlBody = body;
            else builder.TextBody = body;
            if (attachments != null)
            {
                foreach (var attachment in attachments)
                    builder.Attachments.Add(attachment);
            }
            message.Body = builder.ToMessageBody();

            // The provider returns a connected client; using disposes it even when Send throws,
            // and Disconnect(true) ends the session after a successful send.
            using var client = _smtpClientProvider.GetClient();
            client.Send(message);
            client.Disconnect(true);
        }
    }
}
