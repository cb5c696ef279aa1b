/*
 * Runs stored procedures described by StoredProcedureInformations, either without a result or
 * returning the result tables.
 */
using System.Data;

namespace CalreVik.Framework.DAL.StoredProcedureExecution
{
    public interface IStoredProcedureExecutionService
    {
        void Execute(StoredProcedureInformations informations);

        DataTableCollection SimpleExecute(StoredProcedureInformations informations);
    }
}
