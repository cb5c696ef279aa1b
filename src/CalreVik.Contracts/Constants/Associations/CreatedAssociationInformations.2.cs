/*
 * French and English versions of one description text for associations used in data quality.
 */
namespace CalreVik.Contracts.Constants.Associations
{
    public class CreatedAssociationInformations
    {
        public const string DataQualityAssociationFrenchDescription = "Utilisé dans le cadre de la qualité de données";
        public const string DataQualityAssociationEnglishDescription = "Used as part of the data quality";

    }
}
