/*
 * Declares a service that runs a stored procedure described by a StoredProcedureInformations
 * object, either without a result or returning its tables.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using System.Data;

namespace CalreVik.BLL.Core.StoredProcedure
{
    public interface IStoredProcedureExecutionHandlerService
    {
        void Execute(StoredProcedureInformations informations);
        /// <summary>
        /// Returns the System.Data table collection, whereas Execute returns nothing.
        /// </summary>
        DataTableCollection SimpleExecute(StoredProcedureInformations informations);
    }
}
