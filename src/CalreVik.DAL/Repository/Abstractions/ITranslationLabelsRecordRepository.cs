/*
 * Read and create/update contract for TranslationLabelsRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITranslationLabelsRecordRepository : IReadDataRepository<TranslationLabelsRecord>, ICreateUpdateDataRepository<TranslationLabelsRecord>
    {
        public TranslationLabelsRecord GetById(long id);
    }
}
