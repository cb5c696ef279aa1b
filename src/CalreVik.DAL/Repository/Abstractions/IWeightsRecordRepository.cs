/*
 * Declares data access for WeightsRecord: inherited read and create/update operations, plus lookup
 * by id or name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IWeightsRecordRepository : IReadDataRepository<WeightsRecord>, ICreateUpdateDataRepository<WeightsRecord>
    {
        WeightsRecord GetById(long id);

        /// <summary>
        /// Returns a single record for a name.
        /// </summary>
        WeightsRecord GetByName(string name);
    }
}
