/*
 * Looks up records that link states to metadata visibility options, keyed by
 * StatesMetadataVisibilityOptionId. The lookup passes one equality predicate to the inherited
 * GetFirst, and everything else comes from CreateUpdateRepositoryBase.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in StatesMetadataVisibilityOptionRepository
    /// </summary>
    public class StatesMetadataVisibilityOptionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, StatesMetadataVisibilityOptionsRecord>,
        IStatesMetadataVisibilityOptionsRecordRepository
    {
        public StatesMetadataVisibilityOptionsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public StatesMetadataVisibilityOptionsRecord GetById(long id)
        {
            return GetFirst(e => e.StatesMetadataVisibilityOptionId == id);
        }
    }
}
