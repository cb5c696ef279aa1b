/*
 * Repository contract for language records: shared read and create/update operations, lookups by
 * id and ISO name, an ordered list, and a parameterless default-language getter.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface ILanguagesRecordRepository : IReadDataRepository<LanguagesRecord>, ICreateUpdateDataRepository<LanguagesRecord>
{
    LanguagesRecord GetById(long id);

    IList<LanguagesRecord> GetAllOrdered();

    LanguagesRecord GetByISOName(string key);

    LanguagesRecord GetDefaultLanguage();
}
