/*
 * Builds an email body from a template and a string-to-string substitution map. It also sends a
 * body to MimeKit MailboxAddress recipients, with attachments defaulting to null.
 */
using CalreVik.BLL.Core.Entities.Email;
using MimeKit;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Mail
{
    public interface IMailBuildingService
    {
        string CreateEmailBody(IMailTemplateContent emailTemplate, Dictionary<string, string> substitutions);
        bool SendEmail(List<MailboxAddress> recipients, string body, AttachmentCollection attachments = null);
    }
}
