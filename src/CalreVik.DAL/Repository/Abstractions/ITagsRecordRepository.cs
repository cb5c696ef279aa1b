/*
 * Read and create/update contract for TagsRecord, with lookups by long id and by internal name,
 * plus one list read.
 */
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITagsRecordRepository : IReadDataRepository<TagsRecord>, ICreateUpdateDataRepository<TagsRecord>
    {
        public TagsRecord GetById(long id);
        public TagsRecord GetByInternalName(string internalName);
        public IList<TagsRecord> GetAllNonDeleted();
    }
}
