namespace CalreVik.Framework.Net.Mail.Abstractions
{
    /// <summary>
    /// Checks that the configured SMTP server accepts a connection
    /// </summary>
    public interface ISmtpClientTester
    {
        SmtpServerParameter EmailServerParameter { get; }
        SmtpTestResult TestSmtpClient();
    }

    public class SmtpTestResult
    {
        public bool IsSuccess { get; set; }
        public string ErrorDetails { get; set; }
    }
}
