/*
 * Builds an email body from a template by literal placeholder replacement, then sends it with the
 * template's sender, title and HTML flag. CreateEmailBody stores the template in an instance field
 * and SendEmail reads that field, so a body must be built on the same instance before sending. The
 * send uses whichever template the latest CreateEmailBody call stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Entities.Email;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Logging;
using CalreVik.Framework.Net.Mail.Abstractions;
using MimeKit;
using NLog;

namespace CalreVik.BLL.Services.Mail
{
    public class MailBuildingService: IMailBuildingService
    {
        #region Properties

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMailSenderService _mailSenderService; 

        private IMailTemplateContent _emailTemplate;

        #endregion

        #region Constructor

        public MailBuildingService(IMailSenderService mailSenderService)
        {
            _mailSenderService = mailSenderService;
        }

        #endregion

        #region Creation methods

        /// <summary>
        /// Call substitution plugin to get the built template
        /// </summary>
        /// <returns>The body of the email</returns>
        public virtual string CreateEmailBody(IMailTemplateContent emailTemplate, Dictionary<string, string> substitutions)
        {
            // A null template throws before the field is assigned, so the previously stored
            // template stays in place.
            _emailTemplate = emailTemplate ?? throw new ArgumentNullException("emailTemplate");
            
            Logger.Debug("Building mail with template " + emailTemplate.TemplateKey);

            var body = _emailTemplate.Body;

            //replacing placeholders with values
            foreach (var kvp in substitutions)
            {
                if (body.Contains(kvp.Key))
                {
                    Logger.Trace("Replacing substituable value " + kvp.Key + " by value " + kvp.Value);
                    // string.Replace swaps every occurrence of the key as plain text, not as a
                    // pattern. Entries run in dictionary order, so a value that contains a later
                    // key gets replaced too; key "{{Name}}" with value "Ann" turns "Hi {{Name}}"
                    // into "Hi Ann".
                    body = body.Replace(kvp.Key, kvp.Value);
                }
                else
                {
                    Logger.Debug("Substituable placeholder " + kvp.Key + " not found in template");
                }
            }
            
            // Leftover placeholders are only logged, and the body is returned either way.
            ValidSubstitution(body);

            Logger.Debug("Body generated for email with size : "+body.Length.ToString());
            return body;

        }


        private void ValidSubstitution(string body)
        {
            // '.' stops at line breaks, so each match covers one line, and the greedy leading '.*'
            // leaves the group holding the text from the last '{{' on that line to the last '}}'
            // after it. In "{{A}} and {{B}}" only "{{B}}" is reported.
            var substitutionRgx = new Regex(@".*(?<substitution>(\{\{.*\}\})).*", RegexOptions.ExplicitCapture);

            var matches = substitutionRgx.Matches(body);
            
            foreach (Match match in matches)
            {
                var gp = match.Groups["substitution"];
                if (gp.Success)
                {
                    Logger.Info("Body seems to contain at least one substituable placeholder that has not been processed : " + gp.Value);
                }
            }
        }

        #endregion

        #region Sending

        /// <exception cref="ArgumentException"></exception>
        public virtual bool SendEmail(List<MailboxAddress> recipients, string body, AttachmentCollection attachments = null)
        {
            if (recipients == null || !recipients.Any())
            {
                throw new ArgumentException("recipients");
            }

            try
            {
                // Any failure from here on, including a missing stored template, is logged and
                // reported as false rather than thrown.
                var from = new MailboxAddress("", _emailTemplate.DefaultSender);
                
                var isHtml = _emailTemplate.IsHtml.GetValueOrThrow("Unexpected null value on emailTemplate.IsHtml for " + _emailTemplate.TemplateKey);

                _mailSenderService.SendMail(from, recipients, _emailTemplate.Title, body, isHtml, attachments);
                Logger.Debug("Sending " + _emailTemplate.TemplateKey + " mail to " + String.Join(", ", recipients.Select(r => r.Address)));
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while sending mail !");
                return false;
            }
            
        }

        #endregion
    }
}
