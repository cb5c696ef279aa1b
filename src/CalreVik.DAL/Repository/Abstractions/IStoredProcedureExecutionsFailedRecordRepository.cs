/*
 * Read, create/update and deletable-entity read contract for
 * StoredProcedureExecutionsFailedRecord, with an id lookup and one list query.
 */
using System.Collections.Generic;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IStoredProcedureExecutionsFailedRecordRepository : IReadDataRepository<StoredProcedureExecutionsFailedRecord>, ICreateUpdateDataRepository<StoredProcedureExecutionsFailedRecord>, IReadDeletableEntityRepository<StoredProcedureExecutionsFailedRecord>
    {
        public StoredProcedureExecutionsFailedRecord GetById(long id);
        /// <summary>
        /// Callers that omit historicalDays pass 0; C# compiles an optional default into each call
        /// site, so changing it needs callers rebuilt.
        /// </summary>
        public IList<StoredProcedureExecutionsFailedRecord> GetAllProcedureInError(int historicalDays = 0);
    }
}
