/*
 * Holds the outcome of an SMTP test: success flag, server settings text, status message and
 * details.
 */
using System.Web;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class SmtpTestResultModel
    {
        public bool IsSuccess { get; set; }
        public string SmtpServerSettings { get; set; }
        public string StatusMessage { get; set; }
        public string Details { get; set; }
    }
}
