/*
 * Names of the stored procedures the framework calls, kept in one place so callers refer to a key
 * instead of repeating the procedure name. It also holds default numbers for the recompute batch
 * size and procedure timeouts.
 */
namespace CalreVik.Framework.Consts
{
    public class StoredProcedureKeys
    {
        /// <summary>
        /// The string keys are static but not readonly, so any code can reassign one at runtime and
        /// every later caller then sends the new procedure name.
        /// </summary>
        public static string ListInstanceChangeFieldValues = "proc_ListInstance_Change_FieldValues";
        /// <summary>
        /// Declared const, unlike the other fields, so it can be used where a compile-time constant
        /// is required, such as a default parameter value or an attribute argument; its value is
        /// fixed into callers when they are built.
        /// </summary>
        public const int DefaultMaximumElementsToRecompute = 5000;
        public static string ListInstanceUpdateReferenceFields = "proc_Update_ReferenceField_Columns";
        public static string ListInstanceResetReferenceFields = "proc_Reset_ReferenceField_Columns";
        public static string ListInstanceCreateFields = "proc_ListInstance_Insert_Fields";
        public static string ListInstanceUpdateTranslatabilityField = "proc_ListInstance_Update_Fields_Translatability";
        public static string ListInstanceDeleteReferenceFieldsAfterUpdatingTranslability = "proc_ListInstance_Delete_ReferenceFields_After_Updating_Translability";
        public static string ListInstanceDeleteFields = "proc_ListInstance_Delete_Fields";
        public static string ListInstanceCreateMetadataTypes = "proc_CreateOrReplace_ListInstance_Batch";
        public static string ListInstanceDeleteLanguages = "proc_ListInstance_Delete_Languages";
        public static string ListInstanceAddLanguages = "proc_ListInstance_Add_Languages";
        public static string GetListInstance = "proc_get_instance_meta";
        public static string GetListInstanceForStatistics = "proc_get_instance_for_statistics";
        public static string GetListInstanceForApi = "proc_get_instance_for_api";
        public static string GetFilteredInstanceForDataMarketplace = "proc_get_filtered_instance_for_datamarketplace";
        public static string GetIndexedFieldValuesCounter = "proc_get_indexed_fieldvalues_counter";
        public static string GetScheduleResult = "proc_get_scheduleResult";
        /// <summary>
        /// The key says Delete but maps to the batch drop procedure, so search for the procedure
        /// name rather than the key wording.
        /// </summary>
        public static string DeleteListInstanceTable= "proc_Drop_ListInstance_Batch";
        public static string FullTextSearchInstance = "proc_FullText_Search";
        public static string FillFullTextComputedValue = "proc_FieldValues_FullTextComputedValue_Column_Fill";
        public static string GetParentFields = "proc_Get_ParentField";

        public static string ListInstanceUpdateMetadataStates = "proc_ListInstance_Update_Metadata_States";

        public static string ListUsersForRoleAndDomain = "proc_GetUsersForRoleAndDomain";

        /// <summary>
        /// Mutable like the names above, so a change made at runtime affects every caller that
        /// reads either default afterwards.
        /// </summary>
        public static int DefaultStoredProcedureTimeout = 30;
        public static int DefaultStoredProcedureReexecutionTimeout = 300;
    }
}
