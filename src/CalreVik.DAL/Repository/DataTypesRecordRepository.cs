/*
 * Looks up data type records by numeric key or by internal name, each through the base GetFirst
 * with one predicate.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class DataTypesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, DataTypesRecord>, IDataTypesRecordRepository
    {
        public DataTypesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public DataTypesRecord GetById(long id)
        {
            return GetFirst(e => e.DataTypeId == id);
        }

        public DataTypesRecord GetByName(string name)
        {
            // The operands are written name first, but the test is the same exact equality on
            // InternalName.
            return GetFirst(s => name == s.InternalName);
        }
    }
}
