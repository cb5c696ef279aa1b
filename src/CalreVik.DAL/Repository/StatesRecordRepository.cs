/*
 * Reads state records by id, lists the states not marked deleted, and answers whether a state is
 * in use. The usage checks pass predicates to the base class's Any, which look at a state's
 * Metadata and MetadataStatesHistories collections.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in StateRepository
    /// </summary>
    public class StatesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, StatesRecord>,
        IStatesRecordRepository
    {
        public StatesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public StatesRecord GetById(long id)
        {
            return GetFirst(e => e.StateId == id);
        }
        public IList<StatesRecord> GetAllNonDeleted()
        {
            // The explicit base call makes the inherited generic method do the work, rather than
            // this parameterless one calling itself.
            return base.GetAllNonDeleted<StatesRecord>();
        }
        public bool IsAssignedToMetadata(long id)
        {
            // This returns true only when a state with this id exists and its Metadata collection
            // has at least one entry. An unknown id gives false.
            return base.Any(a => a.StateId == id && a.Metadata.Any());
        }
        public bool IsHistorized(long id)
        {
            // This is the same check as above, made against the MetadataStatesHistories
            // collection.
            return base.Any(a => a.StateId == id && a.MetadataStatesHistories.Any());
        }
    }
}
