/*
 * Immutable SMTP connection settings, set once through the constructor and read by
 * SmtpClientProvider when it connects.
 */
using MailKit.Security;

namespace CalreVik.Framework.Net.Mail
{
    /// <summary>
    /// Connection settings of an SMTP server
    /// </summary>
    public class SmtpServerParameter
    {
        public SmtpServerParameter(string smtpServer, short port, SecureSocketOptions securityOption, bool enableAuthentication, string userName, string password)
        {
            SmtpServer = smtpServer;
            Port = port;
            SecurityOption = securityOption;
            EnableAuthentication = enableAuthentication;
            UserName = userName;
            Password = password;
        }

        public string SmtpServer { get; }
        public short Port { get; }
        public SecureSocketOptions SecurityOption { get; }
        /// <summary>
        /// The security option's enum name as text, e.g. SecureSocketOptions.StartTls gives
        /// StartTls.
        /// </summary>
        public string OptionsSecurityString => SecurityOption.ToString();
        /// <summary>
        /// When false, UserName and Password are not used to log in.
        /// </summary>
        public bool EnableAuthentication { get; }
        public string UserName { get; }
        public string Password { get; }
    }
}
