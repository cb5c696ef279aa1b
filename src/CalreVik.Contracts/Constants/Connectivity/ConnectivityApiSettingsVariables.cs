/*
 * Placeholder tokens in the ${name} form for connectivity API settings, plus a read-only list of
 * all four in declaration order. Adding to or removing from that list throws
 * NotSupportedException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CalreVik.Contracts.Constants.Connectivity
{
    public static class ConnectivityApiSettingsVariables
    {
        public const string ApiUserName = "${username}";
        public const string ApiHashedPassword = "${password}";
        public const string ApiHttpsPort = "${httpsport}";
        public const string PasswordCertificate = "${passwordCertificate}";

        public static readonly IList<string> ConnectivityApiSettings = new ReadOnlyCollection<string>(new List<string>{ApiUserName, ApiHashedPassword, ApiHttpsPort, PasswordCertificate });
    }
}
