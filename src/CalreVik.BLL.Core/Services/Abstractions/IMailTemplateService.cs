/*
 * Declares the mail template service: reads, cache clearing, saves, physical deletes by entity, id
 * or list, and lookup or reseeding by key.
 */
using CalreVik.BLL.Core.Entities.Email;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMailTemplateService
{
    IEnumerable<MailTemplate> GetAll();
    MailTemplate GetById(long id, bool allowNonExisting = false);
    
    void ClearCache();
    
    void Save(MailTemplate mailTemplate);
    void SaveList(IList<MailTemplate> mailTemplates);
    void DeletePhysical(MailTemplate mailTemplate);
    void DeletePhysical(long mailTemplateId);
    void DeleteListPhysical(IList<MailTemplate> mailTemplates);
    /// <summary>
    /// reseedIfNotExists defaults to false, so a plain key lookup does not ask for a reseed.
    /// </summary>
    MailTemplate GetByKey(string key, bool reseedIfNotExists = false);
    /// <summary>
    /// Reseeds a single template identified by its key and returns it.
    /// </summary>
    MailTemplate ReseedMailTemplate(string key);
}
