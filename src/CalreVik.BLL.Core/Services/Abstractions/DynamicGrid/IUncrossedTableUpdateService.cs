using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.DynamicGrid
{
    /// <summary>
    /// Field values update service for creating a new temp data table or updating an existing one when a value is changed 
    /// in any metadata instance.
    /// </summary>
    public interface IUncrossedTableUpdateService
    {
        /// <summary>
        /// Refreshes temp table for field values update and creates a new one, if needed.
        /// </summary>
        void RefreshTemporaryTableAfterFieldValuesUpdate(FieldValuesChangesParameters parameters);

        /// <summary>
        /// Refreshes temporary table reference fields.
        /// </summary>
        void RefreshReferenceFieldsInTemporaryTable(ReferenceFieldRefreshParameter parameters);

        /// <summary>
        /// Resets temporary table reference fields.
        /// </summary>
        /// <param name="parameters">Parameters to use.</param>
        void ResetReferenceFieldsInTemporaryTable(ResetReferenceFieldParameter parameters);

        /// <summary>
        /// Refreshes temp table for fields create and creates a new one, if needed.
        /// </summary>
        void RefreshTemporaryTableAfterFieldsCreate(FieldsChangesParameters parameters);

        /// <summary>
        /// Refreshes temporary tables after IsTranslated was updated for fields. Creates new temporary tables, when needed.
        /// </summary>
        void RefreshTemporaryTableAfterUpdateIsTranslatedForFields(FieldsChangesParameters parameters);

        /// <summary>
        /// Refreshes temp table for fields delete and creates a new one, if needed.
        /// </summary>
        void RefreshTemporaryTableAfterFieldsDelete(FieldsChangesParameters parameters);

        /// <summary>
        /// Refreshes temp table for referenced fields delete and creates a new one, if needed.
        /// </summary>
        void RefreshTemporaryTableAfterReferencedFieldsDelete(FieldsChangesParameters parameters);

        /// <summary>
        /// Returns list of parent fields.
        /// </summary>
        /// <param name="parameters">Collection of parameters to use.</param>
        /// <returns>List of parent fields.</returns>
        IList<MetadataInstanceParentField> GetParentFields(ReferenceFieldListParameter parameters);

        /// <summary>
        /// Creates temp tables for new metadata type.
        /// </summary>
        /// <param name="parameters">Collection of parameters to use.</param>
        void CreateTemporaryTablesAfterMetadataTypeCreation(MetadataTypesParameters parameters);

        /// <summary>
        /// Update temp tables for changed event trigger.
        /// </summary>
        /// <param name="parameters">Collection of parameters to use.</param>
        void UpdateTemporaryTablesAfterEventTriggerChanges(MetadataTypesParameters parameters);

        /// <summary>
        /// Removes table that contains list of instance ids for metadata types.
        /// </summary>
        /// <param name="parameters">Collection of parameters to use.</param>
        void DeleteListInstanceTableForMetadataTypes(MetadataTypesParameters parameters);

        /// <summary>
        /// Refreshes temporary table after language changes for existing languages.
        /// </summary>
        /// <param name="parameters">Collection of parameters to use.</param>
        /// <param name="activation">Is activation.</param>
        void RefreshTemporaryTableAfterLanguageChanges(MetadataTypesParameters parameters, bool activation);
    }
}
