/*
 * Builds licence module identifiers: fixed keys for core modules, plus names formed by appending
 * 'Connectivity' or 'Authentication' to a connector or authentication type name. Each enum
 * overload turns the value into its member name and then gives the same result as the matching
 * string overload.
 */
using System;
using CalreVik.Connectivity.Common.Enums;

namespace CalreVik.Contracts.Constants.Licences
{
    public static class LicenceModuleKeys
    {
        public const string Application = "Application";
        public const string GDPR = "GDPR";
        public const string Documentation = "Documentation";
        public const string DataQuality = "DataQuality";
        public const string Csv = "Csv";
        public const string InternalNamePostfixForConnectivity = "Connectivity";
        public const string InternalNamePostfixForAuthentication = "Authentication";

        /// <summary>
        /// Enum.GetName returns null for a value with no named member, and null joined with the
        /// postfix gives just 'Connectivity'; a defined member named X gives 'XConnectivity'.
        /// </summary>
        public static string ConnectivityLicenceInternalName(ConnectorTypeEnum connectorTypeEnum)
        {
            return Enum.GetName(connectorTypeEnum.GetType(), connectorTypeEnum) + InternalNamePostfixForConnectivity;
        }

        /// <summary>
        /// The name is joined as passed, keeping its casing; a null or empty name also gives
        /// 'Connectivity'.
        /// </summary>
        public static string ConnectivityLicenceInternalName(string connectorTypeName)
        {
            return connectorTypeName + InternalNamePostfixForConnectivity;
        }

        /// <summary>
        /// Same scheme with 'Authentication': an undefined enum value yields only 'Authentication'.
        /// </summary>
        public static string AuthenticationLicenceInternalName(ExternalAuthenticationTypeEnum authenticationTypeEnum)
        {
            return Enum.GetName(authenticationTypeEnum.GetType(), authenticationTypeEnum) + InternalNamePostfixForAuthentication;
        }

        public static string AuthenticationLicenceInternalName(string authenticationTypeName)
        {
            return authenticationTypeName + InternalNamePostfixForAuthentication;
        }
    }
}
