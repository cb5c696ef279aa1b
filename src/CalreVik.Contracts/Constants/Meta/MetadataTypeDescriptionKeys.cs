/*
 * Holds one metadata type description in French and English, with the suffix after the underscore
 * naming the language.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class MetadataTypeDescriptionKeys
{
    // Governance Project
    public const string GovernanceProject_French = "Ce sont les descriptions des phases de votre programme de gouvernance des données et des étapes d'implémentation de votre projet dans CalreVik.";
    public const string GovernanceProject_English = "These are descriptions of the phases of your data governance program and the steps involved in implementing your project in CalreVik.";
}
