using System.Net.Mail;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.Net.Tools
{
    public static class EmailAddressTools
    {
        private static readonly Regex EmailRegex = new Regex(
            @"^[A-Za-z0-9._%+'-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$", RegexOptions.Compiled);

        /// <summary>
        /// True when the text is a single address that .NET can parse (display name allowed)
        /// </summary>
        public static bool IsValidMailAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return false;
            return MailAddress.TryCreate(address, out _);
        }

        /// <summary>
        /// True when the text is a plain address local@domain.tld
        /// </summary>
        public static bool ValidEmailAddressByRegex(string address)
        {
            return !string.IsNullOrWhiteSpace(address) && EmailRegex.IsMatch(address.Trim());
        }
    }
}
