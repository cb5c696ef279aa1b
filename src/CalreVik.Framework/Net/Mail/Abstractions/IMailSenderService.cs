/*
 * Contract for sending one mail to several recipients, as HTML or plain text, with optional
 * attachments.
 */
using MimeKit;

namespace CalreVik.Framework.Net.Mail.Abstractions
{
    public interface IMailSenderService
    {
        void SendMail(MailboxAddress from, List<MailboxAddress> recipients, string subject, string body, bool isHtml, AttachmentCollection attachments = null);
    }
}
