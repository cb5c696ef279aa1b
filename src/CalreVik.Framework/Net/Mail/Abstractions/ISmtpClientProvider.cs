using MailKit.Net.Smtp;

namespace CalreVik.Framework.Net.Mail.Abstractions
{
    /// <summary>
    /// Gives a ready-to-send SMTP client
    /// </summary>
    public interface ISmtpClientProvider
    {
        SmtpServerParameter EmailServerParameter { get; }
        SmtpClient GetClient();
    }
}
