/*
 * Parameter names used when calling the stored procedures. The MetadataTypesIdsJson key holds the
 * spelling MetadataTypeIdsJson, so key and sent name differ.
 */
namespace CalreVik.Framework.Consts
{
    public class StoredProcedureParameterKeys
    {
        public static string FieldIdsJson = "FieldIdsJson";
        public static string MetadataIdsJson = "MetadataIdsJson";
        public static string MetadataTypesIdsJson = "MetadataTypeIdsJson";
        public static string InputIdsJson = "InputIdsJson";
        public static string FieldValueIdsJson = "FieldValueIdsJson";
        public static string Parameters = "Parameters";
    }
}
