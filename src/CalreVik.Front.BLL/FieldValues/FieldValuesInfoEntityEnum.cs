/*
 * Four entity kinds valued 0 to 3; Metadata is the default.
 */
namespace CalreVik.Front.BLL.FieldValues;

   public enum FieldValuesInfoEntityEnum
    {
        Metadata,
        Association,
        MetadataPreview,
        MetadataFromImpactAnalysis
    }
