using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// MailTemplatesRecord EF repository.
/// </summary>
public class MailTemplatesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, MailTemplatesRecord>(contextProvider),
        IMailTemplatesRecordRepository
{
    /// <summary>
    /// Get MailTemplatesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>MailTemplatesRecord or null if it not exists.</returns>
    public MailTemplatesRecord GetById(long id) => GetFirst(e => e.MailTemplateId == id);

    /// <summary>
    /// Gets MailTemplatesRecord by template key.
    /// </summary>
    /// <param name="key">Template key.</param>
    /// <returns>MailTemplatesRecord or null if it not exists.</returns>
    public MailTemplatesRecord GetByKey(string key) =>
        GetFirst(e => e.TemplateKey == key);
}
