using System;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for Weights_Record
    /// </summary>
    public class WeightsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, WeightsRecord>, IWeightsRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public WeightsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public WeightsRecord GetById(System.Int64 id)
        {
            // Returns the first row matching WeightingId, with no deleted filter applied.
            return this.GetFirst(e => e.WeightingId == id);
        }

        /// <summary>
        /// Get a row given its internal name
        /// </summary>
        public WeightsRecord GetByName(string name)
        {
            // Matches the internal name exactly. A null name only finds a row whose InternalName
            // is null, if the provider compares nulls that way.
            return this.GetFirst(s => name == s.InternalName);
        }
    }
}
