/*
 * Name and description texts for three default metadata fields, Name, Description and
 * IsReferenceData, each given in a base form and a French form.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class MetadataDefaultFieldsKeys
    {
        public const string NameName = "Name";
        public const string NameDescription = "Metadata name";
        public const string NameFrenchName = "Nom";
        public const string NameFrenchDescription = "Nom de la métadonnée";
        public const string DescriptionName = "Description";
        public const string DescriptionDescription = "Metadata description";
        /// <summary>
        /// The French name of Description is spelled the same as its base name, so the two values
        /// can't be told apart by text.
        /// </summary>
        public const string DescriptionFrenchName = "Description";
        public const string DescriptionFrenchDescription = "Description de la métadonnée";
        /// <summary>
        /// IsReferenceData is the only field with an extra English pair. Its English description
        /// repeats IsReferenceDataDescription word for word, but its English name differs from the
        /// base name.
        /// </summary>
        public const string IsReferenceDataName = "IsReferenceData";
        public const string IsReferenceDataDescription = "Check the metadata as reference data";
        public const string IsReferenceDataFrenchName = "Donnée de référence";
        public const string IsReferenceDataFrenchDescription = "Coche la métadonnée en tant que donnée de référence";
        public const string IsReferenceDataEnglishName = "Reference data";
        public const string IsReferenceDataEnglishDescription = "Check the metadata as reference data";
    }
}
