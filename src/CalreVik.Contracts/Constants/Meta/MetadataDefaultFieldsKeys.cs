/*
 * Holds the name and description texts of the default metadata fields, with one group of constants
 * per field. Each group pairs a base name and description with French texts. From IsReferenceData
 * on, each group also carries English texts. All values are compile-time constants, so their text
 * is copied into calling code at build time.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class MetadataDefaultFieldsKeys
{
    /// <summary>
    /// Domain, Name and Description have no English constants, so their base name and description
    /// are the only English texts in these groups.
    /// </summary>
    public const string DomainName = "Domain";
    public const string DomainDescription = "The domain of the metadata";
    public const string DomainFrenchName = "Domaine";
    public const string DomainFrenchDescription = "Domaine de la métadonnée";
    
    /// <summary>
    /// NameName holds the name of the field called Name; the suffix follows the group pattern, so
    /// DescriptionName below is likewise "Description".
    /// </summary>
    public const string NameName = "Name";
    public const string NameDescription = "Metadata name";
    public const string NameFrenchName = "Nom";
    public const string NameFrenchDescription = "Nom de la métadonnée";
    
    public const string DescriptionName = "Description";
    public const string DescriptionDescription = "Metadata description";
    /// <summary>
    /// Here the French name equals the base name; both are "Description".
    /// </summary>
    public const string DescriptionFrenchName = "Description";
    public const string DescriptionFrenchDescription = "Description de la métadonnée";

    public const string IsReferenceDataName = "IsReferenceData";
    public const string IsReferenceDataDescription = "Check the metadata as reference data";
    public const string IsReferenceDataFrenchName = "Donnée de référence";
    public const string IsReferenceDataFrenchDescription = "Coche la métadonnée en tant que donnée de référence";
    /// <summary>
    /// Interpolated strings with no holes are still constants. The English name differs from the
    /// base name ("Reference data" against "IsReferenceData"), while the English description
    /// repeats the base one word for word.
    /// </summary>
    public const string IsReferenceDataEnglishName = $"Reference data";
    public const string IsReferenceDataEnglishDescription = $"Check the metadata as reference data";

    public const string RankingName = "Ranking";
    public const string RankingDescription = "Rank the metadata";
    public const string RankingFrenchName = "Classification";
    public const string RankingFrenchDescription = "Classifie la métadonnée";
    public const string RankingEnglishName = $"Ranking";
    public const string RankingEnglishDescription = $"Rank the metadata";

    public const string ToolTechnologyName = "ToolTechnology";
    public const string ToolTechnologyDescription = "Tag the technology of the metadata";
    public const string ToolTechnologyFrenchName = "Technologie de l'outil";
    public const string ToolTechnologyFrenchDescription = "Renseigne la technologie de l'outil d'import";
    /// <summary>
    /// Here the English description differs from the base description, so the two can't be used
    /// interchangeably.
    /// </summary>
    public const string ToolTechnologyEnglishName = $"Tool technology";
    public const string ToolTechnologyEnglishDescription = $"Import tool technology information";
    
    public const string ToolTechnologyOriginName = "ToolTechnologyOrigin";
    public const string ToolTechnologyOriginDescription = "Tag the technology origin of the metadata";
    public const string ToolTechnologyOriginFrenchName = "Technologie d'origine de l'outil";
    public const string ToolTechnologyOriginFrenchDescription = "Renseigne la technologie d'origine de l'outil d'import";
    public const string ToolTechnologyOriginEnglishName = $"Tool technology origin";
    public const string ToolTechnologyOriginEnglishDescription = $"Import tool technology origin information";
    
    public const string ToolUrlName = "ToolUrl";
    public const string ToolUrlDescription = "Url of the tool";
    public const string ToolUrlFrenchName = "Url de l'outil";
    /// <summary>
    /// The French name and French description are the same text.
    /// </summary>
    public const string ToolUrlFrenchDescription = "Url de l'outil";
    public const string ToolUrlEnglishName = $"Tool Url";
    public const string ToolUrlEnglishDescription = $"Url of the tool";
}
