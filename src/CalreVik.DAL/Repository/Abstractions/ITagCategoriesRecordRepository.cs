/*
 * Read and create/update contract for TagCategoriesRecord, with single-record lookups by long id
 * and by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITagCategoriesRecordRepository : IReadDataRepository<TagCategoriesRecord>, ICreateUpdateDataRepository<TagCategoriesRecord>
    {
        public TagCategoriesRecord GetById(long id);
        public TagCategoriesRecord GetByInternalName(string internalName);
    }
}
