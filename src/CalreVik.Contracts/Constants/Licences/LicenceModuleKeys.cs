using System;
using CalreVik.Connectivity.Common.Enums;

namespace CalreVik.Contracts.Constants.Licences
{
    /// <summary>
    /// Licence module keys, plus builders for connector and authentication licence names. Each
    /// builder only appends a fixed postfix to a type name.
    /// </summary>
    public static class LicenceModuleKeys
    {
        public const string Application = "Application"; //Module partie applicative
        public const string GDPR = "GDPR"; //Module GDPR
        public const string Documentation = "Documentation"; //Module documentaire
        public const string DataQuality = "DataQuality"; //Module Data Quality

        public const string AiSearch = "AiSearch"; //Module Ai Search

        public const string Csv = "Csv"; //Module exportation format Csv

        /// <summary>
        /// Appended after the type name, so a member named Abc gives "AbcConnectivity". The postfix
        /// must stay in step with the licence internal names it is matched against.
        /// </summary>
        public const string InternalNamePostfixForConnectivity = "Connectivity"; //Postfix du connecteur obligatoirement en majuscule
        public const string InternalNamePostfixForAuthentication = "Authentication"; //Postfix de l'authentification obligatoirement en majuscule

        /// <summary>
        /// Méthode statique permettant de récupérer le nom interne attendu du type de connecteur
        /// ça permet de récupérer le nom exact dans le référentiel avec le nom interne de la licence.
        /// Si ca echec, message patch requet des licences, mais ya pas de raison
        /// </summary>
        /// <param name="connectorTypeEnum"> le type de connecteur</param>
        /// <returns></returns>
        public static string ConnectivityLicenceInternalName(ConnectorTypeEnum connectorTypeEnum)
        {
            // Enum.GetName returns null for a value that is not a defined member, and
            // interpolating null yields an empty string, so the result is then just
            // "Connectivity".
            return $"{Enum.GetName(connectorTypeEnum.GetType(), connectorTypeEnum)}{InternalNamePostfixForConnectivity}";
        }

        /// <summary>
        /// Méthode statique permettant de récupérer le nom interne attendu du type de connecteur
        /// ça permet de récupérer le nom exact dans le référentiel avec le nom interne de la licence.
        /// Si ca echec, message patch requet des licences, mais ya pas de raison
        /// </summary>
        /// <param name="connectorTypeName"> le type de connecteur (nom à partir du data over)</param>
        /// <returns></returns>
        public static string ConnectivityLicenceInternalName(string connectorTypeName)
        {
            // The name must be spelled as the enum member for this overload to agree with the enum
            // overload. A null or empty name also yields just "Connectivity".
            return $"{connectorTypeName}{InternalNamePostfixForConnectivity}";
        }

        /// <summary>
        /// Méthode statique permettant de récupérer le nom interne attendu du type d'authentification
        /// ça permet de récupérer le nom exact dans le référentiel avec le nom interne de la licence.
        /// Si ca echec, message patch requet des licences, mais ya pas de raison
        /// </summary>
        /// <param name="authenticationTypeEnum"> le type d'authentification'</param>
        /// <returns></returns>
        public static string AuthenticationLicenceInternalName(ExternalAuthenticationTypeEnum authenticationTypeEnum)
        {
            // As with the connectivity builder, an undefined enum value gives null, which leaves
            // only "Authentication".
            return $"{Enum.GetName(authenticationTypeEnum.GetType(), authenticationTypeEnum)}{InternalNamePostfixForAuthentication}";
        }

        /// <summary>
        /// Méthode statique permettant de récupérer le nom interne attendu du type d'authentification
        /// ça permet de récupérer le nom exact dans le référentiel avec le nom interne de la licence.
        /// Si ca echec, message patch requet des licences, mais ya pas de raison
        /// </summary>
        /// <param name="authenticationTypeName"> le type d'authentification (nom à partir du data over)</param>
        /// <returns></returns>
        public static string AuthenticationLicenceInternalName(string authenticationTypeName)
        {
            return $"{authenticationTypeName}{InternalNamePostfixForAuthentication}";
        }
    }
}
