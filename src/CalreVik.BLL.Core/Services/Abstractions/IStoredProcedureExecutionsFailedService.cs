/*
 * Contract for StoredProcedureExecutionFailed records. It combines the shared read and save
 * contracts with id-list lookup, a listing of procedures in error, and physical deletion of one
 * record or a list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IStoredProcedureExecutionsFailedService : IDataReadService<StoredProcedureExecutionFailed>, IDataSaveService<StoredProcedureExecutionFailed>
    {
        /// <summary>
        /// excludeDeleted defaults to true, so callers must pass false explicitly to change that
        /// filter.
        /// </summary>
        List<StoredProcedureExecutionFailed> GetByIds(List<long> storedProcedureExecutionIds, bool excludeDeleted = true);

        /// <summary>
        /// applyExpirationDays defaults to true, so a call with no argument passes true.
        /// </summary>
        IEnumerable<StoredProcedureExecutionFailed> GetAllProcedureInError(bool applyExpirationDays = true);

        void DeletePhysical(StoredProcedureExecutionFailed storedProcedureExecutionFailed);
        void DeleteListPhysical(IList<StoredProcedureExecutionFailed> storedProcedureExecutionsFailed);
    }
}
