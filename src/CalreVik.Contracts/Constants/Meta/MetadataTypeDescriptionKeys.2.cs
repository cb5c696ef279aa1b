/*
 * Holds one metadata type description, under the GovernanceProject prefix, as separate French and
 * English constants; the _French or _English suffix selects the language.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class MetadataTypeDescriptionKeys
    {
        #region Governance
        // French
        public const string GovernanceProject_French = "Ce sont les descriptions des phases de votre programme de gouvernance des données et des étapes d'implémentation de votre projet dans CalreVik.";

        // English

        public const string GovernanceProject_English = "These are descriptions of the phases of your data governance program and the steps involved in implementing your project in CalreVik.";
        #endregion

    }
}
