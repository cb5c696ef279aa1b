/*
 * Names the PNG picture files for kinds of field values and for true and false, as bare file names
 * with no folder part.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class FieldValuesPictoKeys
{
    public const string Kpi = "kpiData.png";
    public const string PersonalData = "personalData.png";
    public const string ReferenceDataForMetadata = "refDataMetadata.png";
    public const string ReferenceDataForAssociation = "refDataAssociation.png";
    public const string True = "trueField.png";
    public const string False = "falseField.png";
}
