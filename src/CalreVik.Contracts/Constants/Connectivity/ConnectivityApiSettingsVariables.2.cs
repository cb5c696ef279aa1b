/*
 * Defines the '${...}' placeholder tokens used in connectivity API settings and exposes all four
 * in one list.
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

        /// <summary>
        /// The list is wrapped in ReadOnlyCollection, so Add, Remove or index assignment through
        /// the IList throws NotSupportedException.
        /// </summary>
        public static readonly IList<string> ConnectivityApiSettings = new ReadOnlyCollection<string>(new List<string>
            {
                ApiUserName, ApiHashedPassword, ApiHttpsPort, PasswordCertificate
            }
        );
    }
}
