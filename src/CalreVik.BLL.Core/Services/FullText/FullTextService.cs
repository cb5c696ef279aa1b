/*
 * Runs two stored procedures in the metadata schema through the stored-procedure execution
 * handler. The full-text search returns its result tables, while the field-value recomposition
 * returns nothing. Each call builds a StoredProcedureInformations descriptor holding the procedure
 * key, a timeout read from application settings, a context instance from the provider, and the
 * caller's parameter object under a named parameter key. Data flows one way: caller parameters go
 * into the descriptor, the handler executes it, and search results come back as a
 * DataTableCollection.
 */
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Services.Abstractions.FullText;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.StoredProcedure;
using CalreVik.DAL.Model;
using CalreVik.Framework.Consts;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using System.Data;

namespace CalreVik.BLL.Core.Services.FullText
{
    /// <summary>
    /// FullText service.
    /// </summary>
    public class FullTextService : IFullTextService
    {
        /// <summary>
        /// Supplies the CalreVik7Entities context that each descriptor carries to the execution
        /// handler.
        /// </summary>
        private readonly CalreVikContextProvider _contextProvider;
        private readonly IStoredProcedureExecutionHandlerService _storedProcedureExecutionHandlerService;
        /// <summary>
        /// Only used to read the stored-procedure timeout.
        /// </summary>
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        /// <summary>
        /// Constructs a FullTextService with its dependencies.
        /// </summary>
        /// <param name="contextProvider">The CalreVik context provider.</param>
        /// <param name="storedProcedureExecutionHandlerService">The stored procedure execution handler service.</param>
        /// <param name="applicationSettingHelperService">The application setting helper service to get the timeout.</param>
        public FullTextService(
            CalreVikContextProvider contextProvider,
            IStoredProcedureExecutionHandlerService storedProcedureExecutionHandlerService,
            IApplicationSettingHelperService applicationSettingHelperService)
        {
            _contextProvider = contextProvider;
            _storedProcedureExecutionHandlerService = storedProcedureExecutionHandlerService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        /// <summary>
        /// Performs a fulltext search and returns the results as a dataset.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns>A dataset consisting (for now) of a single datatable containing the results</returns>
        public DataTableCollection Search(FullTextSearchListParameters parameters)
        {
            // Any failure while building the descriptor or executing it reaches callers as a plain
            // System.Exception that carries the original message.
            try
            {
                // The parameters object is set as JsonParameter under the Parameters key, so the
                // procedure receives the whole search request as one argument.
                var storedProcedureInformation = new StoredProcedureInformations()
                {
                    Schema = "metadata",
                    StoredProcedure = StoredProcedureKeys.FullTextSearchInstance,
                    Timeout = GetTimeoutForStoredProcedureExecution(),
                    DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                    ParameterName = StoredProcedureParameterKeys.Parameters,
                    JsonParameter = parameters,
                };

                // SimpleExecute is the handler call that returns result tables.
                // RecomposeFieldValue uses Execute because it expects no result.
                return _storedProcedureExecutionHandlerService.SimpleExecute(storedProcedureInformation);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        public void RecomposeFieldValue(FullTextFieldValueListParameters parameters)
        {
            // The parameters object goes under the FieldValueIdsJson key, unlike the Parameters
            // key that Search uses.
            var storedProcedureInformation = new StoredProcedureInformations()
            {
                Schema = "metadata",
                StoredProcedure = StoredProcedureKeys.FillFullTextComputedValue,
                Timeout = GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.FieldValueIdsJson,
                JsonParameter = parameters,
            };

            // Exceptions propagate unchanged here, because this method has no try/catch.
            _storedProcedureExecutionHandlerService.Execute(storedProcedureInformation);
        }

        #region parameters service methods

        /// <summary>
        /// Called each time a descriptor is built, so each execution gets whatever timeout the
        /// settings helper returns at that moment.
        /// </summary>
        private int GetTimeoutForStoredProcedureExecution()
        {
            return _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution();
        }
        #endregion
    }
}
