/*
 * Manages setting categories by keeping one cached collection, keyed by a constant, that reads and
 * writes both go through. GetAll and GetById hand the cache a loader over the repository's GetAll,
 * the DAL-to-BLL mapper and an Id key selector. Saves validate first, then write through the
 * repository, then copy the stored key back and update the cached item. Deletes remove the
 * repository record and the cached item, then set the entity's Id to null. The name lookups and
 * Exists filter the GetAll result in memory.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using System;
using System.Collections.Generic;

using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Entities.Settings;
using System.Linq;



namespace CalreVik.BLL.Core.Services.Settings
    {
    public class SettingCategoryService : ISettingCategoryService
		{
		private readonly CacheServiceIndexedList _cacheService;
		private readonly IEntityModelErrorFactory _modelAnomalyFactory;
	    private readonly SettingCategoriesRecordDALtoBLLMapper _mapper;
	    private readonly ISettingCategoriesRecordRepository _repository;
	    /// <summary>
	    /// Every cache call uses this one key, so ClearCache drops the whole collection and not a
	    /// single item.
	    /// </summary>
	    private const string CacheableItemKey = "SettingCategoriesCollectionKey";


        public SettingCategoryService(

			CacheServiceIndexedList cacheService,
			IEntityModelErrorFactory modelAnomalyFactory,
			ISettingCategoriesRecordRepository repository,
			SettingCategoriesRecordDALtoBLLMapper mapper)
			{
			_cacheService = cacheService;

			_repository = repository;
        	_mapper = mapper;
			_modelAnomalyFactory = modelAnomalyFactory;
			}


        public IEnumerable<SettingCategory> GetAll()
			{
				return _cacheService.GetEnumerable
					(
					CacheableItemKey,
					() => _repository.GetAll(),
					_mapper,
					e => e.Id
					);
			}

		/// <summary>
		/// forceReload refreshes one item only when the collection is already cached; otherwise
		/// GetItem below receives the loader and reads the whole collection. If the repository has
		/// no record for the id, the cache is left unchanged.
		/// </summary>
		public SettingCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
			{
			if (forceReload)
				{
				if (_cacheService.ContainsItemCollection(CacheableItemKey))
					{
					var DALObject = _repository.GetById(id);
					if (!(DALObject is null))
						{
						var BLLObject = _mapper.Map(DALObject);
						_cacheService.AddOrUpdateItem<long?, SettingCategory>(CacheableItemKey, BLLObject.Id, BLLObject);
						}
					}
				}

			return _cacheService.GetItem<SettingCategoriesRecord, SettingCategory, long?>
				(
				CacheableItemKey,
				() => _repository.GetAll(),
				_mapper,
				e => e.Id,
				id,
				allowNonExisting
				);
			}

		public void ClearCache()
			{
			_cacheService.Cleanup(CacheableItemKey);
			}

		public void Save(SettingCategory settingCategory)
			{
			Logger.Trace("Attempts to save SettingCategory with id " + settingCategory.Id);

			// ToList runs validation once so the errors can be both tested and passed on; throwing
			// here stops before any mapping or repository write.
			var errorResults = ValidateBeforeSave(settingCategory).ToList();
			if (errorResults.Any())
				{
				throw new DataValidationException(settingCategory.PrintableIdentifier, "The object can't be saved with its current values", errorResults);
				}


			var DALsettingCategory = _mapper.ReverseMap(settingCategory);
			_repository.Save(DALsettingCategory);
			// The key comes from the DAL record after Save, so a new category gets its stored Id
			// before it is cached under that Id.
			settingCategory.Id = DALsettingCategory.SettingCategoryId;
			_cacheService.AddOrUpdateItem(CacheableItemKey, settingCategory.Id, settingCategory);
			}

		public void SaveList(IList<SettingCategory> settingCategorys)
			{ 
			// All items are validated before anything is saved, so one invalid item stops the
			// whole list from being written.
			foreach (var entity in settingCategorys)
				{
				var errorResults = ValidateBeforeSave(entity).ToList();
				if (errorResults.Any())
					{
					throw new DataValidationException(entity.PrintableIdentifier, "The object can't be saved with its current values", errorResults);
					}
				}

			var settingCategoryDAL = _mapper.ReverseMapList(settingCategorys);

			_repository.SaveList(settingCategoryDAL);

			// DAL and BLL items are paired by index, which relies on ReverseMapList and SaveList
			// keeping count and order. For example, a BLL Id of 5 with a returned key of 7 throws,
			// while a null BLL Id takes 7. A throw here comes after the repository write, and
			// earlier items are already updated and cached.
			for (int i = 0; i < settingCategoryDAL.Count; i++)
				{
				var settingCategory = settingCategorys[i];
				var settingCategoryDALItem = settingCategoryDAL[i];
				if (settingCategoryDALItem == null)
					{
					// This should not happen
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnknowError, "Null object returned from DAL after Save");
					}

				if (settingCategoryDALItem.SettingCategoryId == 0)
					{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnknowError, "Null id or default value id returned from DAL after Save");
					}

				if (settingCategory.Id != null && (long)settingCategory.Id != settingCategoryDALItem.SettingCategoryId)
					{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnknowError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
					}

				settingCategory.Id = settingCategoryDALItem.SettingCategoryId;
				_cacheService.AddOrUpdateItem(CacheableItemKey, settingCategory.Id, settingCategory);
				}
			}

		public IEnumerable<IEntityModelError> ValidateBeforeSave(SettingCategory settingCategory)
			{
			return settingCategory.Validate(_modelAnomalyFactory);
			}

		public void DeletePhysical(SettingCategory settingCategory)
			{ 
			if (settingCategory is null)
				{
				throw new ArgumentNullException(nameof(settingCategory));
				}

			Logger.Trace("Attempts to delete SettingCategory with id " + settingCategory.Id);

			if (settingCategory.Id == null)
				{
				throw new ArgumentException("Unable to delete SettingCategory object with primary key = null");
				}

			// The record is read back from the repository so the delete acts on the stored row; a
			// missing row raises ObjectDoesNotExist.
			SettingCategoriesRecord? DALsettingCategory = _repository.GetById((long)settingCategory.Id);
			 
			if (DALsettingCategory is null)
				{
				throw new TechnicalException(
					TechnicalExceptionCodesEnum.ObjectDoesNotExist,
					"The DAL object SettingCategory with Id " + settingCategory.Id + " does not exist"
					);
				}

			_repository.Delete(DALsettingCategory);

			_cacheService.RemoveItem<long?, SettingCategory>(CacheableItemKey, settingCategory.Id);
			// Setting Id to null after the delete marks the object as no longer stored.
			settingCategory.Id = null;
			}

		public void DeletePhysical(long settingCategoryId)
			{
			// Builds a stub with only the Id set, so this overload runs the same null-Id,
			// existence and cache checks.
			var settingCategory = new SettingCategory()
				{
				Id = settingCategoryId,
				};
			DeletePhysical(settingCategory);
			}

		public void DeleteListPhysical(IList<SettingCategory> settingCategorys)
			{
			if (settingCategorys is null)
				{
				throw new ArgumentNullException(nameof(settingCategorys));
				}

			// The null-Id check runs before the empty check. Unlike the single delete, the list is
			// mapped directly with no repository read, and an empty list returns without logging.
			if (settingCategorys.Any(e => (e.Id == null)))
				{
				throw new ArgumentException("Unable to delete SettingCategory object with primary key = null");
				}

			if (!settingCategorys.Any())
				return;

			Logger.Trace("Attempts to delete a list of " + settingCategorys.Count + " settingCategorys");
			var DALsettingCategories = _mapper.ReverseMapList(settingCategorys);
			_repository.DeleteList(DALsettingCategories);

			foreach (var settingCategory in settingCategorys)
				{
				_cacheService.RemoveItem<long?, SettingCategory>(CacheableItemKey, settingCategory.Id);
				settingCategory.Id = null;
				}
			}


		public SettingCategory? GetByName(string elementName)
			{
			return GetAll().FirstOrDefault(a => a.Is(elementName));
			}

		public IEnumerable<SettingCategory> GetByStartNameWithoutFilter(string elementName)
			{
			// Uses StartsWith without a comparison argument, so the match is culture-sensitive.
			// For example, the prefix "Net" matches "Network" but skips "Net_Filter".
			return GetAll().Where(a => a.InternalName.StartsWith(elementName) && !a.InternalName.EndsWith("Filter"));
			}

		public bool IsFilterCategoryExist(string technologyName)
        {
			// This is an exact, case-sensitive match on the name plus "_Filter", so "Net" looks
			// for "Net_Filter".
			return GetAll().Any(a => a.InternalName == technologyName + "_Filter");
		}


        public IEnumerable<SettingCategory> GetAllOrdered()
        {
            // Returns the GetAll sequence as it is; no ordering is applied here.
            return GetAll();
        }

		public bool Exists(string label, long? currentId)
		{
			// Matches the label case-insensitively against either InternalName or GetLabel(), and
			// ignores the record whose Id equals currentId. For example, "main" with currentId 3
			// is false when only record 3 is named "Main".
			return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
		}
		#region services

		/// <summary>
		/// One static logger is shared by every instance and is used by the save and delete traces.
		/// </summary>
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		#endregion
		}
    }
