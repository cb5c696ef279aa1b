/*
 * Repository contract for mail template records: shared read and create/update operations plus
 * single-record lookups by id and by string key.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMailTemplatesRecordRepository : IReadDataRepository<MailTemplatesRecord>, ICreateUpdateDataRepository<MailTemplatesRecord>
{
    MailTemplatesRecord GetById(long id);

    MailTemplatesRecord GetByKey(string key);
}
