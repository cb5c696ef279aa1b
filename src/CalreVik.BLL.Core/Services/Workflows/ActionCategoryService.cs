/*
 * Provides the workflow action category business layer over a cached, id-indexed collection loaded
 * from the repository. Reads come from the cache, except GetByInternalName, which queries the
 * repository directly; GetById can also refresh one entry from the database first. Save and
 * SaveList validate before writing, copy database ids back onto the passed objects and update the
 * cache. Deletes remove the row, evict the cache entry and null the object's id.
 */
using System.Linq.Expressions;
using CalreVik.BLL.Core.CacheManagement;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Workflows;

public class ActionCategoryService : IActionCategoryService
{
	private static readonly ILogger      Logger = LogManager.GetCurrentClassLogger();
	private readonly        CacheServiceIndexedList      _cacheService;
	private readonly        IEntityModelErrorFactory     _modelAnomalyFactory;
	private readonly        ActionCategoriesRecordDALToBLLMapper _mapper;
	private readonly        IActionCategoriesRecordRepository    _repository;
	/// <summary>
	/// Cache slot used by every cached method; ClearCache drops it so the next read reloads from
	/// the repository.
	/// </summary>
	private const           string CacheableItemKey = "WorkflowActionsCategoriesCollectionKey";
	public                  ActionCategoryService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
	                                              IActionCategoriesRecordRepository      repository,
	                                              ActionCategoriesRecordDALToBLLMapper   mapper)
	{
		_cacheService        = cacheService;
		_repository          = repository;
		_mapper              = mapper;
		_modelAnomalyFactory = modelAnomalyFactory;
	}

	public IEnumerable<ActionCategory> GetAll()
	{
		return _cacheService.GetEnumerable<ActionCategoriesRecord, ActionCategory, long?>(
		                                                                                  CacheableItemKey,
		                                                                                  _repository.GetAll, _mapper,
		                                                                                  e => e.Id);
	}

	/// <summary>
	/// forceReload acts only when the collection slot already exists. It fetches the one record and
	/// overwrites its cache entry before the normal cached lookup below.
	/// </summary>
	public ActionCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
	{
		if (forceReload)
			if (_cacheService.ContainsItemCollection(CacheableItemKey))
			{
				ActionCategoriesRecord? dalObject = _repository.GetById(id);

				// When the record no longer exists nothing is written, so an entry already cached
				// under that id stays as it was.
				if (dalObject != null)
				{
					ActionCategory mapped = _mapper.Map(dalObject);
					this._cacheService.AddOrUpdateItem(CacheableItemKey, mapped.Id, mapped);
				}
			}

		// Unlike in GetAll, the loader is wrapped in a lambda; either form calls
		// _repository.GetAll.
		return _cacheService.GetItem<ActionCategoriesRecord, ActionCategory, long?>(CacheableItemKey,
		                                                                            () => _repository.GetAll(), _mapper,
		                                                                            e => e.Id, id, allowNonExisting);
	}

	public void ClearCache()
	{
		_cacheService.Cleanup(CacheableItemKey);
	}

	/// <summary>
	/// Validation comes before mapping, so an invalid category never reaches the repository.
	/// </summary>
	public void Save(ActionCategory actionCategory)
	{
		Logger.Trace("Attempts to save ActionCategory with id " + actionCategory.Id);
		List<IEntityModelError> validationErrors = ValidateBeforeSave(actionCategory).ToList();

		if (validationErrors.Any())
		{
			throw new DataValidationException(actionCategory.PrintableIdentifier,
			                                      "The object can't be saved with its current values",
			                                      validationErrors);
		}

		ActionCategoriesRecord model = _mapper.ReverseMap(actionCategory);
		_repository.Save(model);
		// The saved record carries the ActionCategoryId the repository assigned, which becomes the
		// category's id and its cache key.
		actionCategory.Id = model.ActionCategoryId;
		_cacheService.AddOrUpdateItem(CacheableItemKey, actionCategory.Id, actionCategory);
	}

	/// <summary>
	/// Every item is validated before the repository is called, so a single failure means none of
	/// the list is saved.
	/// </summary>
	public void SaveList(IList<ActionCategory> actionCategories)
	{
		foreach (ActionCategory actionCategory in actionCategories)
		{
			List<IEntityModelError> validationErrors = ValidateBeforeSave(actionCategory).ToList();

			if (validationErrors.Any())
			{
				throw new DataValidationException(actionCategory.PrintableIdentifier,
				                                      "The object can't be saved with its current values",
				                                      validationErrors);
			}
		}

		List<ActionCategoriesRecord> actionCategoryDALList = _mapper.ReverseMapList(actionCategories).ToList();
		_repository.SaveList(actionCategoryDALList);

		// Categories and records are matched by index, relying on ReverseMapList returning one
		// record per category in the same order.
		for (int i = 0; i < actionCategoryDALList.Count; i++)
		{

			ActionCategory     actionCategory  = actionCategories[i];
			ActionCategoriesRecord actionCategoryDAL = actionCategoryDALList[i];

			if (actionCategoryDAL == null) throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
			                                                 "Null object returned from DAL after Save");

			// An id of 0 is treated as not assigned by the repository.
			if (actionCategoryDAL.ActionCategoryId == 0) throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
			                                                                "Null id or default value id returned from DAL after Save");

			// An existing id must match the returned one. For example, category 3 paired with
			// record 5 throws instead of being cached under the wrong key.
			if (actionCategory.Id != null)
				if (actionCategory.Id != actionCategoryDAL.ActionCategoryId)
					throw new TechnicalException(TechnicalExceptionCodesEnum.CodeNull,
					                             "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

			actionCategory.Id = actionCategoryDAL.ActionCategoryId;
			_cacheService.AddOrUpdateItem(CacheableItemKey, actionCategory.Id, actionCategory);
		}
	}

	public IEnumerable<IEntityModelError> ValidateBeforeSave(ActionCategory actionCategory)
	{
		IEnumerable<IEntityModelError> errors = actionCategory.Validate(_modelAnomalyFactory);

		return errors;
	}

	public void DeletePhysical(ActionCategory actionCategory)
	{
		Logger.Trace("Attempts to delete ActionCategory with id " + actionCategory.Id);

		if (actionCategory == null)
			throw new ArgumentNullException(nameof(actionCategory));

		if (actionCategory.Id == null)
			throw new ArgumentException("Unable to delete ActionCategory object with primary key = null");

		// Fetching the record confirms it exists; a missing id raises ObjectIdNotFound before any
		// delete.
		ActionCategoriesRecord dalObject = _repository.GetById(actionCategory.Id.Value);

		if (dalObject == null)
			throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectIdNotFound,
			                             "The DAL object ActionCategory with Id " + actionCategory.Id + " does not exist");

		// The row is deleted before the cache entry is evicted, so a failing delete leaves the
		// cache unchanged; the id is cleared last.
		_repository.Delete(dalObject);
		_cacheService.RemoveItem<long?, ActionCategory>(CacheableItemKey, actionCategory.Id);

		actionCategory.Id = null;
	}

	/// <summary>
	/// Wraps the id in a bare category, since the other overload reads only Id.
	/// </summary>
	public void DeletePhysical(long actionCategoryId)
	{
		var actionCategory = new ActionCategory { Id = actionCategoryId };
		DeletePhysical(actionCategory);
	}

	/// <summary>
	/// Records to delete are mapped from the given categories rather than re-read, so existence is
	/// not checked as it is in the single delete.
	/// </summary>
	public void DeleteListPhysical(IList<ActionCategory> actionCategorys)
	{
		if (actionCategorys == null)
			throw new ArgumentNullException(nameof(actionCategorys));

		if (actionCategorys.Any(e => !e.Id.HasValue))
			throw new ArgumentException("Unable to delete ActionCategory object with primary key = null");

		// The null-id check above passes trivially for an empty list, which then returns here
		// without a repository call or a log entry.
		if (!actionCategorys.Any())
			return;

		Logger.Trace("Attempts to delete a list of " + actionCategorys.Count + " actionCategorys");
		List<ActionCategoriesRecord> dalObjects = _mapper.ReverseMapList(actionCategorys).ToList();
		_repository.DeleteList(dalObjects);

		foreach (ActionCategory actionCategory in actionCategorys)
		{
			_cacheService.RemoveItem<long?, ActionCategory>(CacheableItemKey, actionCategory.Id);
			actionCategory.Id = null;
		}
	}

	/// <summary>
	/// Bypasses the cache and asks the repository for the first record whose InternalName equals
	/// the given value with ==, then maps it.
	/// </summary>
	public ActionCategory GetByInternalName(string internalName)
	{
		return _mapper.Map(_repository.GetFirst(c => c.InternalName == internalName));
	}
}
