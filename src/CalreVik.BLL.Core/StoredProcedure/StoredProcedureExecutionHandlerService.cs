/*
 * Wraps a stored procedure execution service so that a failing `Execute` call is first recorded
 * through the failure service and then rethrown to the caller. The record holds the schema,
 * procedure and parameter names, the parameter's assembly-qualified type name, its serialized
 * form, the error message and a UTC timestamp. `SimpleExecute` passes straight through and records
 * nothing.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using System;
using System.Data;

namespace CalreVik.BLL.Core.StoredProcedure
{
    public class StoredProcedureExecutionHandlerService : IStoredProcedureExecutionHandlerService
    {
        private readonly IStoredProcedureExecutionService _storedProcedureExecutionService;
        private readonly IStoredProcedureExecutionsFailedService _storedProcedureExecutionsFailedService;

        public StoredProcedureExecutionHandlerService(
            IStoredProcedureExecutionService storedProcedureExecutionService,
            IStoredProcedureExecutionsFailedService storedProcedureExecutionsFailedService
            )
        {
            _storedProcedureExecutionService = storedProcedureExecutionService;
            _storedProcedureExecutionsFailedService = storedProcedureExecutionsFailedService;
        }

        public void Execute(StoredProcedureInformations informations)
        {
            try
            {
                _storedProcedureExecutionService.Execute(informations);
            }
            catch(Exception ex)
            {
                RegisterStoredProcedureInFailure(informations, ex);
                // A bare `throw` keeps the original stack trace. If `Save` itself throws, that new
                // exception leaves this method in place of the original one.
                throw;
            }
        }

        public DataTableCollection SimpleExecute(StoredProcedureInformations informations)
        {
            // No failure record is written on this path; any exception from the inner service
            // reaches the caller unchanged.
            return _storedProcedureExecutionService.SimpleExecute(informations);
        }

        private void RegisterStoredProcedureInFailure(StoredProcedureInformations informations, Exception e)
        {
            // `JsonParameter` must be non-null here, because both its runtime type and its
            // serialized text are read.
            var storedProcedure = new StoredProcedureExecutionFailed
            {
                Schema = informations.Schema,
                StoredProcedure = informations.StoredProcedure,
                ParameterName = informations.ParameterName,
                ParameterType = informations.JsonParameter.GetType().AssemblyQualifiedName,
                Parameter = informations.JsonParameter.GetSerializedParameters(),
                ErrorMessage = e.Message,
                ExecutionTime = DateTime.UtcNow
            };

            _storedProcedureExecutionsFailedService.Save(storedProcedure);
        }
    }
}
