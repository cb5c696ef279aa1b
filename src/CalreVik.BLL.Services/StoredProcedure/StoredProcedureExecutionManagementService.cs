/*
 * Re-runs previously failed stored procedure executions and lets them be marked for deletion.
 * Execute loads the failed records by id and rebuilds each call's parameter object from its stored
 * type name and JSON. It then starts each call on a background task with a database context from
 * the provider and the configured re-execution timeout. Finally it stamps catch-up time and user
 * on the records and saves them all. Delete marks the loaded records with the user and saves them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.StoredProcedure;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;
using NLog;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.StoredProcedure
{
    /// <summary>
    /// Service allowing the executing of stored procedure execution
    /// </summary>
    public class StoredProcedureExecutionManagementService : IStoredProcedureExecutionManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        private readonly CalreVikContextProvider _contextProvider;
        private readonly IStoredProcedureExecutionsFailedService _storedProcedureExecutionsFailedService;
        private readonly IStoredProcedureExecutionHandlerService _storedProcedureExecutionHandlerService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        

        public StoredProcedureExecutionManagementService(IStoredProcedureExecutionsFailedService storedProcedureExecutionsFailedService
                                                                , IStoredProcedureExecutionHandlerService storedProcedureExecutionHandlerService
                                                                , IApplicationSettingHelperService applicationSettingHelperService
                                                                , CalreVikContextProvider contextProvider)
        {
            _storedProcedureExecutionsFailedService = storedProcedureExecutionsFailedService;
            _storedProcedureExecutionHandlerService = storedProcedureExecutionHandlerService;
            _applicationSettingHelperService = applicationSettingHelperService;
            _contextProvider = contextProvider;
        }

        /// <summary>
        /// Execute a list of stored procedure execution ids
        /// </summary>
        /// <param name="storedProcedureExecutionIds">The list of ids</param>
        /// <param name="userId">The user Id</param>
        public void Execute(List<long> storedProcedureExecutionIds, long userId)
        {
            var executions = _storedProcedureExecutionsFailedService.GetByIds(storedProcedureExecutionIds, true);
            
            // Read once and shared by every call re-executed in this batch.
            var timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureReexecution();

            foreach (var storedProcedureExecution in executions)
            {
                // Type.GetType returns null when the stored name cannot be resolved, for example a
                // name that is not assembly-qualified for a type outside the calling assembly and
                // mscorlib.
                var parameterType = Type.GetType(storedProcedureExecution.ParameterType);
                if (parameterType != null)
                {
                    // Each call runs on its own started task that is never awaited. Execute
                    // therefore returns before the procedures finish, and exceptions raised inside
                    // the task do not reach this method.
                    var taskStoreProcedureExecution = new Task(() =>
                    {
                        // The JSON is deserialized to the resolved type and cast to
                        // ISerializableParameter inside the task, so a bad payload or incompatible
                        // type fails there, not in this loop.
                        StoredProcedureInformations informations = new StoredProcedureInformations
                        {
                            DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                            Schema = storedProcedureExecution.Schema,
                            StoredProcedure = storedProcedureExecution.StoredProcedure,
                            ParameterName = storedProcedureExecution.ParameterName,
                            JsonParameter = (ISerializableParameter)JsonConvert.DeserializeObject(storedProcedureExecution.Parameter, parameterType),
                            Timeout = timeout
                        };
                        _storedProcedureExecutionHandlerService.Execute(informations);
                    });
                    taskStoreProcedureExecution.Start();

                    // Catch-up fields are set as soon as the task starts, not when the procedure
                    // completes, so a record is stamped even if the re-execution later fails.
                    storedProcedureExecution.CatchUpTime = DateTime.UtcNow;
                    storedProcedureExecution.CatchUpUserId = userId;
                }
                else
                {
                    // A record whose type cannot be resolved is logged and gets no catch-up
                    // stamps, but it is still part of the list saved below.
                    Logger.Error($"Unable to retrieve type {storedProcedureExecution.ParameterType} from parameter {storedProcedureExecution.ParameterName}, to re-execute stored procedure {storedProcedureExecution.Schema}.{storedProcedureExecution.StoredProcedure}");
                }
            }


            _storedProcedureExecutionsFailedService.SaveList(executions);
        }

        /// <summary>
        /// Delete a list of stored procedure execution ids
        /// </summary>
        /// <param name="storedProcedureExecutionIds">The list of ids</param>
        /// <param name="userId">The user Id</param>
        public void Delete(List<long> storedProcedureExecutionIds, long userId)
        {
            var executions = _storedProcedureExecutionsFailedService.GetByIds(storedProcedureExecutionIds, true);
            foreach (var x in executions)
            {
                // Each loaded record is marked with the user id, and all of them are then
                // persisted in one SaveList call.
                x.MarkForDeletion(userId);
            }
            _storedProcedureExecutionsFailedService.SaveList(executions);
        }
    }
}
