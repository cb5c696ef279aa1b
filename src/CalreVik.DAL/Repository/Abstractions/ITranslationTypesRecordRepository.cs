/*
 * Read and create/update contract for TranslationTypesRecord, with single-record lookups by long
 * id and by a name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITranslationTypesRecordRepository : IReadDataRepository<TranslationTypesRecord>, ICreateUpdateDataRepository<TranslationTypesRecord>
    {
        public TranslationTypesRecord GetById(long id);
        public TranslationTypesRecord GetByName(string name);
    }
}
