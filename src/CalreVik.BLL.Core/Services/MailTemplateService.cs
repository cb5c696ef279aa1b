/*
 * Provides the mail template business layer. Reads go through an indexed cache filled from the
 * repository, while saves and deletes write to the repository first and then patch the same cache
 * entry. Save and SaveList check items through ValidateBeforeSave before any write, and copy the
 * ids the database assigns back onto the caller's objects. GetByKey searches the cached list by
 * template key, ignoring case, and can ask the seeding component to recreate a missing template;
 * the cache is then dropped and the lookup repeated. Deletions clear the id on the passed objects,
 * so afterwards they read as unsaved.
 */
using CalreVik.BLL.Core.CacheManagement;
using CalreVik.BLL.Core.Entities.Email;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Migrations.Seeding;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services;

public class MailTemplateService : IMailTemplateService
{
	private static readonly ILogger      Logger = LogManager.GetCurrentClassLogger();
	private readonly        CacheServiceIndexedList      _cacheService;
	private readonly        IEntityModelErrorFactory     _modelAnomalyFactory;
	private readonly        MailTemplatesRecordDALToBLLMapper _mapper;
	private readonly        IMailTemplatesRecordRepository    _repository;
	private readonly        IMailTemplatesSeeding         _mailTemplatesSeeding;
	private readonly        ILanguagesRecordRepository    _languagesRecordRepository;
	private readonly        ILanguageService              _languageService;
	/// <summary>
	/// Single cache slot shared by every method here; ClearCache drops it, and the next read
	/// reloads the whole list.
	/// </summary>
	private const           string CacheableItemKey = "MailTemplatesCollectionKey";
	public                  MailTemplateService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
	                                            IMailTemplatesRecordRepository      repository,
	                                            MailTemplatesRecordDALToBLLMapper   mapper,
	                                            IMailTemplatesSeeding               mailTemplatesSeeding,
	                                            ILanguagesRecordRepository          languagesRecordRepository,
	                                            ILanguageService           languageService)
	{
		_cacheService                  = cacheService;
		_repository                    = repository;
		_mapper                        = mapper;
		_mailTemplatesSeeding          = mailTemplatesSeeding;
		_languagesRecordRepository     = languagesRecordRepository;
		_languageService               = languageService;
		_modelAnomalyFactory           = modelAnomalyFactory;
	}

	/// <summary>
	/// Hands the cache the repository's full-list loader, the mapper and Id as the index key, so
	/// the list is served through this key's cache slot.
	/// </summary>
	public IEnumerable<MailTemplate> GetAll()
	{
		return _cacheService.GetEnumerable<MailTemplatesRecord, MailTemplate, long?>(
		                                                                             CacheableItemKey,
		                                                                             _repository.GetAll, _mapper,
		                                                                             e => e.Id);
	}

	/// <summary>
	/// Looks the id up in the same cached collection that GetAll uses; allowNonExisting is passed
	/// on to the cache, which decides whether a missing id is an error.
	/// </summary>
	public MailTemplate GetById(long id, bool allowNonExisting = false)
	{
		return _cacheService.GetItem<MailTemplatesRecord, MailTemplate, long?>(CacheableItemKey, _repository.GetAll,
		                                                                       _mapper, e => e.Id, id,
		                                                                       allowNonExisting);
	}

	public void ClearCache()
	{
		_cacheService.Cleanup(CacheableItemKey);
	}

	/// <summary>
	/// Validation runs first, so nothing reaches the repository when any rule fails; the
	/// DataValidationException carries the full error list.
	/// </summary>
	public void Save(MailTemplate mailTemplate)
	{
		Logger.Trace("Attempts to save MailTemplate with id " + mailTemplate.Id);
		List<IEntityModelError> validationErrors = ValidateBeforeSave(mailTemplate).ToList();

		if (validationErrors.Any())
		{
			throw new DataValidationException(mailTemplate.PrintableIdentifier,
			                                      "The object can't be saved with its current values",
			                                      validationErrors);
		}

		MailTemplatesRecord model = _mapper.ReverseMap(mailTemplate);
		_repository.Save(model);
		// The repository fills MailTemplateId on the record it saved. Copying it back gives a new
		// template its id, and the cache is then updated under that id so later reads see the
		// saved values.
		mailTemplate.Id = model.MailTemplateId;
		_cacheService.AddOrUpdateItem(CacheableItemKey, mailTemplate.Id, mailTemplate);
	}

	/// <summary>
	/// All items are validated before any is saved, so one invalid template aborts the whole list
	/// and nothing is written.
	/// </summary>
	public void SaveList(IList<MailTemplate> mailTemplates)
	{
		foreach (MailTemplate mailTemplate in mailTemplates)
		{
			List<IEntityModelError> validationErrors = ValidateBeforeSave(mailTemplate).ToList();

			if (validationErrors.Any())
			{
				throw new DataValidationException(mailTemplate.PrintableIdentifier,
				                                      "The object can't be saved with its current values",
				                                      validationErrors);
			}
		}

		List<MailTemplatesRecord> mailTemplateDALList = _mapper.ReverseMapList(mailTemplates).ToList();
		_repository.SaveList(mailTemplateDALList);

		// Records and templates are paired by position, which relies on ReverseMapList keeping the
		// order and count of the input; the loop runs over the record list's count.
		for (int i = 0; i < mailTemplateDALList.Count; i++)
		{

			MailTemplate     mailTemplate  = mailTemplates[i];
			MailTemplatesRecord mailTemplateDAL = mailTemplateDALList[i];

			if (mailTemplateDAL == null) throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
			                                                 "Null object returned from DAL after Save");

			// A zero id means the repository did not assign a key.
			if (mailTemplateDAL.MailTemplateId == 0) throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
			                                                                "Null id or default value id returned from DAL after Save");

			// A template that already had an id must come back with the same one. For example,
			// template id 7 paired with record id 9 throws, since pairing by index would otherwise
			// cache it under the wrong key.
			if (mailTemplate.Id != null)
				if (mailTemplate.Id != mailTemplateDAL.MailTemplateId)
					throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
					                             "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

			mailTemplate.Id = mailTemplateDAL.MailTemplateId;
			_cacheService.AddOrUpdateItem(CacheableItemKey, mailTemplate.Id, mailTemplate);
		}
	}

	/// <summary>
	/// Delegates to the entity's own Validate and supplies the factory that builds the error
	/// objects; Save and SaveList materialise the returned sequence with ToList.
	/// </summary>
	public IEnumerable<IEntityModelError> ValidateBeforeSave(MailTemplate mailTemplate)
	{
		IEnumerable<IEntityModelError> errors = mailTemplate.Validate(_modelAnomalyFactory);

		return errors;
	}

	public void DeletePhysical(MailTemplate mailTemplate)
	{
		Logger.Trace("Attempts to delete MailTemplate with id " + mailTemplate.Id);

		if (mailTemplate == null)
			throw new ArgumentNullException(nameof(mailTemplate));

		if (mailTemplate.Id == null)
			throw new ArgumentException("Unable to delete MailTemplate object with primary key = null");

		// Re-reads the record by id instead of mapping the passed object, so a missing row is
		// reported as ObjectIdNotFound rather than passed to Delete.
		MailTemplatesRecord dalObject = _repository.GetById(mailTemplate.Id.Value);

		if (dalObject == null)
			throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectIdNotFound,
			                             "The DAL object MailTemplate with Id " + mailTemplate.Id + " does not exist");

		// The repository delete happens before the cache removal, so a failing delete leaves the
		// cache entry in place.
		_repository.Delete(dalObject);
		_cacheService.RemoveItem<long?, MailTemplate>(CacheableItemKey, mailTemplate.Id);

		// Nulling the id marks the caller's object as no longer persisted.
		mailTemplate.Id = null;
	}

	/// <summary>
	/// Builds a template holding only the id, which is enough because the other overload reads only
	/// Id.
	/// </summary>
	public void DeletePhysical(long mailTemplateId)
	{
		var mailTemplate = new MailTemplate { Id = mailTemplateId };
		DeletePhysical(mailTemplate);
	}

	/// <summary>
	/// Unlike the single delete, records are mapped from the given templates rather than re-read,
	/// so existence is not checked here.
	/// </summary>
	public void DeleteListPhysical(IList<MailTemplate> mailTemplates)
	{
		if (mailTemplates == null)
			throw new ArgumentNullException(nameof(mailTemplates));

		// One null id rejects the whole list before anything is deleted.
		if (mailTemplates.Any(e => !e.Id.HasValue))
			throw new ArgumentException("Unable to delete MailTemplate object with primary key = null");

		// An empty list passes the checks above and ends here without touching the repository or
		// the cache.
		if (!mailTemplates.Any())
			return;

		Logger.Trace("Attempts to delete a list of " + mailTemplates.Count + " mailTemplates");
		List<MailTemplatesRecord> dalObjects = _mapper.ReverseMapList(mailTemplates).ToList();
		_repository.DeleteList(dalObjects);

		foreach (MailTemplate mailTemplate in mailTemplates)
		{
			_cacheService.RemoveItem<long?, MailTemplate>(CacheableItemKey, mailTemplate.Id);
			mailTemplate.Id = null;
		}
	}

	/// <summary>
	/// Any exception during lookup or reseeding is logged and swallowed, so callers get null rather
	/// than an error. Without reseedIfNotExists, an unknown key also gives null.
	/// </summary>
	public MailTemplate GetByKey(string key, bool reseedIfNotExists = false)
	{
		MailTemplate? template = null;

		try
		{
			template = this.GetAll()
			               .FirstOrDefault(e => string.Equals(e.TemplateKey, key,
			                                                  StringComparison
				                                                  .OrdinalIgnoreCase));

			// Reseeding happens only when the cached list has no match. For example, key
			// "favoritesemail" matches "FavoritesEmail" through the ordinal ignore-case comparison
			// and is returned directly.
			if (template == null && reseedIfNotExists)
				template = ReseedMailTemplate(key);
		}
		catch (Exception ex)
		{
			Logger.Error(ex, "Error during mail template retrieval. Key : " + key);
		}

		return template;
	}

	/// <summary>
	/// Keys are matched case-sensitively in the switch, unlike in GetByKey; several keys lead to
	/// one seeding call that recreates a group of templates.
	/// </summary>
	public MailTemplate ReseedMailTemplate(string key)
	{

		switch (key)
		{
			case "FavoritesMetadataEmail_Block":
			case "FavoritesMetadataEmail_RowOfBlock":
			case "FavoritesEmail":
			case "FavoritesMetadataEmail_Row":
				_mailTemplatesSeeding.FavoriteTemplate();
				break;

			case "AccountCreationByAdminEmail":
			case "AccountCreationByEndUserEmail":
				_mailTemplatesSeeding.AccountTemplate();
				break;

			case "ImportCsvResultEmail":
				_mailTemplatesSeeding.ImportCsvTemplate();
				break;

			case "UserAccount_ForgotResetPassword":
				_mailTemplatesSeeding.ForgotPasswordTemplate();
				break;
		}

		// The cache is dropped so the next read picks up rows the seeding wrote; a key not listed
		// in the switch runs no seeding but still goes through this reload.
		ClearCache();
		// Calls GetByKey without reseeding, so a template still missing after seeding yields null
		// instead of recursing.
		return GetByKey(key);
	}
}
