/*
 * Read and create/update contract for TranslationItemsRecord, with an id lookup and two lookups
 * scoped to a group id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITranslationItemsRecordRepository : IReadDataRepository<TranslationItemsRecord>, ICreateUpdateDataRepository<TranslationItemsRecord>
    {
        public TranslationItemsRecord GetById(long id);
        public TranslationItemsRecord GetByGroupAndKey(long groupId, string itemKey);
        /// <summary>
        /// elementId is a nullable long, unlike itemKey in the sibling lookup, so null can be
        /// passed.
        /// </summary>
        public TranslationItemsRecord GetByGroupAndElementId(long groupId, long? elementId);
    }
}
