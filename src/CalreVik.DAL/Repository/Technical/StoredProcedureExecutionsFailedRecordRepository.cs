using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository.Technical
{
    /// <summary>
    /// Repository for StoredProcedureExecutionsFailed_Record
    /// </summary>
    public class StoredProcedureExecutionsFailedRecordRepository :
        CreateUpdateRepositoryBase<CalreVik7Entities, StoredProcedureExecutionsFailedRecord>,
        IStoredProcedureExecutionsFailedRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public StoredProcedureExecutionsFailedRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public StoredProcedureExecutionsFailedRecord GetById(long id)
        {
            // Returns the first failure with this id, deleted or not.
            return this.GetFirst(e => e.StoredProcedureExecutionsFailedId == id);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<StoredProcedureExecutionsFailedRecord> GetAllNonDeleted()
        {
            // Delegates to the generic base filter, so what counts as deleted is decided there.
            return base.GetAllNonDeleted<StoredProcedureExecutionsFailedRecord>();
        }

        /// <summary>
        /// Retrieve all procedures in error (not caught up) for a given time range.
        /// </summary>
        public IList<StoredProcedureExecutionsFailedRecord> GetAllProcedureInError(int historicalDays = 0)
        {
            // Starts from the non-deleted rows. With historicalDays set to 0, every pending
            // failure is returned. Otherwise only failures newer than that many days are returned:
            // with 7, a run from 8 days ago is left out. Because of AddDays, a negative value
            // would leave nothing. ExecutionTime is compared with UTC now.
            return GetAllNonDeleted<StoredProcedureExecutionsFailedRecord>()
            .Where(sp =>
            //Not marked as caught up procedures.
                sp.CatchUpTime == null &&
            //That are into the wanted time range.
                (historicalDays == 0 || sp.ExecutionTime.AddDays(historicalDays) > DateTime.UtcNow)
            )
            .ToList();
        }
    }
}
