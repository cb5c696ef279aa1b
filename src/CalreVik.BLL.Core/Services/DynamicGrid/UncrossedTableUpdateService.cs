/*
 * Runs stored procedures in the "report" schema after changes to field values, fields, reference
 * fields, metadata types, event triggers and languages, and reads parent fields back from one of
 * them. Each public method packs its arguments into a StoredProcedureInformations whose
 * JsonParameter is the caller's whole parameter object. It adds a database context from the
 * context provider and a timeout from application settings, then hands the result to the execution
 * handler service. Methods that take metadata ids send them in chunks of at most 1000, one
 * procedure call per chunk, by overwriting MetadataIds on the caller's object before each call.
 */
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.StoredProcedure;
using CalreVik.DAL.Model;
using CalreVik.Framework.Consts;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CalreVik.BLL.Core.Services.DynamicGrid
{
    public class UncrossedTableUpdateService: IUncrossedTableUpdateService
    {
        /// <summary>
        /// Supplies a CalreVik7Entities context. GetContextInstance is called again for every
        /// procedure call built in this class.
        /// </summary>
        private readonly CalreVikContextProvider _contextProvider;
        private readonly IStoredProcedureExecutionHandlerService _storedProcedureExecutionHandlerService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        public UncrossedTableUpdateService(CalreVikContextProvider contextProvider, IStoredProcedureExecutionHandlerService storedProcedureExecutionHandlerService, IApplicationSettingHelperService applicationSettingHelperService)
        {
            _contextProvider = contextProvider;
            _storedProcedureExecutionHandlerService = storedProcedureExecutionHandlerService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        public void RefreshTemporaryTableAfterFieldValuesUpdate(FieldValuesChangesParameters parameters)
        {
            // Chunks hold 1000 ids each. For example, 2500 ids give three calls with 1000, 1000
            // and 500 ids.
            IEnumerable<List<long>> splittedMetadataIdsList = parameters.MetadataIds.SplitList(1000);
            // The timeout is read once for all chunks here, while the other methods read it again
            // for each call.
            int timeout = GetTimeoutForStoredProcedureExecution();
            foreach (List<long> metadataIds in splittedMetadataIdsList)
            {
                // This overwrites the caller's MetadataIds, so the same object passed as
                // JsonParameter carries only the current chunk when Execute runs. After the loop,
                // the caller's object keeps only the last chunk.
                parameters.MetadataIds = metadataIds;

                StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
                {
                    Schema = "report",
                    StoredProcedure = StoredProcedureKeys.ListInstanceChangeFieldValues,
                    Timeout = timeout,
                    DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                    ParameterName = StoredProcedureParameterKeys.MetadataIdsJson,
                    JsonParameter = parameters
                };

                _storedProcedureExecutionHandlerService.Execute(storedProcedure);
            }
        }

        public void RefreshReferenceFieldsInTemporaryTable(ReferenceFieldRefreshParameter parameters)
        {
            // Uses the same private SplitList as the reset method, so at most 1000 ids give
            // exactly one call.
            foreach (var parametersSplitted in SplitList(parameters))
            {
                // As in the field values method, the caller's object is changed in place for each
                // chunk. It is sent under the Parameters key rather than MetadataIdsJson.
                parameters.MetadataIds = parametersSplitted;
                StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
                {
                    Schema = "report",
                    StoredProcedure = StoredProcedureKeys.ListInstanceUpdateReferenceFields,
                    Timeout = GetTimeoutForStoredProcedureExecution(),
                    DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                    ParameterName = StoredProcedureParameterKeys.Parameters,
                    JsonParameter = parameters
                };

                _storedProcedureExecutionHandlerService.Execute(storedProcedure);
            }
        }

        public void ResetReferenceFieldsInTemporaryTable(ResetReferenceFieldParameter parameters)
        {
            // The reset path chunks the same way as the refresh path and differs only in the
            // procedure key.
            foreach (var parametersSplitted in SplitList(parameters))
            {
                parameters.MetadataIds = parametersSplitted;
                StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
                {
                    Schema = "report",
                    StoredProcedure = StoredProcedureKeys.ListInstanceResetReferenceFields,
                    Timeout = GetTimeoutForStoredProcedureExecution(),
                    DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                    ParameterName = StoredProcedureParameterKeys.Parameters,
                    JsonParameter = parameters
                };

                _storedProcedureExecutionHandlerService.Execute(storedProcedure);
            }
        }

        private List<List<long>> SplitList(ResetReferenceFieldParameter parameters)
        {
            // With up to 1000 ids, this returns a one-element list holding the caller's own list,
            // so assigning it back changes nothing. An empty list also yields one chunk, so the
            // procedure still runs once. With 1001 ids, the chunks hold 1000 and 1.
            return parameters.MetadataIds.Count > 1000
                ? parameters.MetadataIds.SplitList(1000).ToList()
                : [parameters.MetadataIds];
        }

        public void RefreshTemporaryTableAfterFieldsCreate(FieldsChangesParameters parameters)
        {
            // Create, delete and referenced-field delete all go through
            // RefreshTemporaryTableAfterFieldsChanges and differ only in the procedure key. Their
            // field ids are sent unchunked under FieldIdsJson.
            RefreshTemporaryTableAfterFieldsChanges(parameters, StoredProcedureKeys.ListInstanceCreateFields);
        }

        public void RefreshTemporaryTableAfterUpdateIsTranslatedForFields(FieldsChangesParameters parameters)
        {
            // Built inline with the same settings as RefreshTemporaryTableAfterFieldsChanges,
            // differing only in the procedure key.
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.ListInstanceUpdateTranslatabilityField,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.FieldIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        public void RefreshTemporaryTableAfterFieldsDelete(FieldsChangesParameters parameters)
        {
            RefreshTemporaryTableAfterFieldsChanges(parameters, StoredProcedureKeys.ListInstanceDeleteFields);
        }

        public void RefreshTemporaryTableAfterReferencedFieldsDelete(FieldsChangesParameters parameters)
        {
            RefreshTemporaryTableAfterFieldsChanges(parameters, StoredProcedureKeys.ListInstanceDeleteReferenceFieldsAfterUpdatingTranslability);
        }

        /// <summary>
        /// Shared builder for the field-change procedures. The whole parameter object is sent in
        /// one call, with no splitting.
        /// </summary>
        private void RefreshTemporaryTableAfterFieldsChanges(FieldsChangesParameters parameters, string storedProcedureName)
        {
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = storedProcedureName,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.FieldIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        public IList<MetadataInstanceParentField> GetParentFields(ReferenceFieldListParameter parameters)
        {
            var results = new List<MetadataInstanceParentField>();
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.GetParentFields,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.Parameters,
                JsonParameter = parameters
            };

            // Unlike the other methods, this uses SimpleExecute because rows are needed back. Only
            // the first returned table is read.
            var tableCollection = _storedProcedureExecutionHandlerService.SimpleExecute(storedProcedure);
            var columnCollection = tableCollection[0].Columns;

            // Select() with no filter returns every row of the table. The same column collection
            // is passed to each Load call, so each row is read against the table's columns.
            foreach (DataRow row in tableCollection[0].Select())
            {
                var metadataInstanceParentField = new MetadataInstanceParentField();

                metadataInstanceParentField.Load(row, columnCollection);

                results.Add(metadataInstanceParentField);
            }

            return results;
        }

        public void CreateTemporaryTablesAfterMetadataTypeCreation(MetadataTypesParameters parameters)
        {
            // Creation, event trigger update and table deletion send metadata type ids under
            // MetadataTypesIdsJson and differ only in the procedure key.
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.ListInstanceCreateMetadataTypes,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.MetadataTypesIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        public void UpdateTemporaryTablesAfterEventTriggerChanges(MetadataTypesParameters parameters)
        {
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.ListInstanceUpdateMetadataStates,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.MetadataTypesIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        public void DeleteListInstanceTableForMetadataTypes(MetadataTypesParameters parameters)
        {
            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = StoredProcedureKeys.DeleteListInstanceTable,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.MetadataTypesIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        public void RefreshTemporaryTableAfterLanguageChanges(MetadataTypesParameters parameters, bool activation)
        {
            // When activation is true, the languages are added; when it is false, they are
            // deleted. Both cases send the ids under InputIdsJson.
            string procedureKey = activation ? StoredProcedureKeys.ListInstanceAddLanguages :
                StoredProcedureKeys.ListInstanceDeleteLanguages;

            StoredProcedureInformations storedProcedure = new StoredProcedureInformations()
            {
                Schema = "report",
                StoredProcedure = procedureKey,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.InputIdsJson,
                JsonParameter = parameters
            };

            _storedProcedureExecutionHandlerService.Execute(storedProcedure);
        }

        private int GetTimeoutForStoredProcedureExecution()
        {
            // Delegates to the settings service. The returned value becomes the Timeout of every
            // procedure call in this class.
            return _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution();
        }
    }
}
