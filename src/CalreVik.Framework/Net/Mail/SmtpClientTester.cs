/*
 * Checks the SMTP settings by connecting through the provider, and logging in when configured,
 * then disconnecting at once. The outcome comes back as an SmtpTestResult.
 */
using CalreVik.Framework.Net.Mail.Abstractions;

namespace CalreVik.Framework.Net.Mail
{
    public class SmtpClientTester : ISmtpClientTester
    {
        private readonly ISmtpClientProvider _smtpClientProvider;

        public SmtpClientTester(ISmtpClientProvider smtpClientProvider)
        {
            _smtpClientProvider = smtpClientProvider ?? throw new ArgumentNullException(nameof(smtpClientProvider));
        }

        public SmtpServerParameter EmailServerParameter => _smtpClientProvider.EmailServerParameter;

        public SmtpTestResult TestSmtpClient()
        {
            try
            {
                using var client = _smtpClientProvider.GetClient();
                client.Disconnect(true);
                return new SmtpTestResult { IsSuccess = true };
            }
            catch (Exception e)
            {
                // Any failure is returned rather than thrown, with e.ToString(), so the detail
                // includes the exception type, the stack and inner exceptions.
                return new SmtpTestResult { IsSuccess = false, ErrorDetails = e.ToString() };
            }
        }
    }
}
