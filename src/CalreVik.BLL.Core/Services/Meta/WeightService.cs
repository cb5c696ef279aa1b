using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Meta
{
	/// <summary>
	///     Service for weight management.
	/// </summary>
	public class WeightService : IWeightService
    {
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		///     Cache service to get the weight list from.
		/// </summary>
		private readonly CacheServiceIndexedList _cacheService;

		/// <summary>
		///     Validation rule set used to validate weights.
		/// </summary>
		private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        /// <summary>
        ///     Mapper to map back DAL results to BLL entities.
        /// </summary>
        private readonly WeightsRecordDALToBLLMapper _mapper;

		/// <summary>
		///     DAL repository to fetch and save weights to.
		/// </summary>
		private readonly IWeightsRecordRepository _repository;

		/// <summary>
		/// Cache key for cacheable item of weight list.
		/// </summary>
		private const string CacheableItemKey = "WeightsCollectionKey";

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="cacheService">Cache service holding the list of weights.</param>
		/// <param name="modelAnomalyFactory">The list with validations to validate the weights with.</param>
		/// <param name="repository">The weights DAL repository to fetch and save the weights to.</param>
		/// <param name="mapper">The mapper to map BLL entities to DAL models.</param>
		public WeightService(
			CacheServiceIndexedList cacheService, 
			IEntityModelErrorFactory modelAnomalyFactory, 
			IWeightsRecordRepository repository,
            WeightsRecordDALToBLLMapper mapper
            )
		{
			_cacheService = cacheService;
			_repository = repository;
			_mapper = mapper;
			_modelAnomalyFactory = modelAnomalyFactory;
		}

		/// <summary>
		///     Get all existing weights in the database.
		/// </summary>
		/// <returns>A collection containing all weights in the database.</returns>
		public IEnumerable<Weight> GetAll()
		{
			// The whole list is loaded through the repository the first time and cached under one
			// key, indexed by Id; later calls read the cache until ClearCache runs.
			return _cacheService.GetEnumerable(CacheableItemKey,
                () => _repository.GetAll(),
                _mapper, e => e.Id);
		}

		/// <summary>
		///     Retrieves the weight by its ID.
		/// </summary>
		/// <param name="id">The  weight's ID.</param>
		/// <param name="allowNonExisting">If false, will throw an exception when weight not found, else return null.</param>
		/// <param name="forceReload">If true, will reload the entity before retrieving it.</param>
		/// <returns>Returns the weight with the specified values, null if not found.</returns>
		/// <exception cref="EntityNotFoundTechnicalException">Thrown when the weight does not exist.</exception>
		public Weight GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			// A forced reload only patches an already cached list; if nothing is cached yet, the
			// GetItem call below loads everything fresh anyway.
			if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
			{
				WeightsRecord dalItem = _repository.GetById(id);
				// A record missing from the database is not removed from the cache here, so a
				// deleted weight can still be returned from a stale cache.
				if (dalItem != null)
				{
                    Weight weight = _mapper.Map(dalItem);
					_cacheService.AddOrUpdateItem(CacheableItemKey, weight.Id, weight);
				}
			}

			return _cacheService.GetItem(CacheableItemKey,
                () => _repository.GetAll(),
                _mapper, e => e.Id, id, allowNonExisting);
		}

		/// <summary>
		///     Forces a clear of the weights cache, the list will be retrieved again from the database the next time a weight is fetched.
		/// </summary>
		public void ClearCache()
		{
			_cacheService.Cleanup(CacheableItemKey);
		}

		#region Save

		/// <summary>
		///     Saves the weight.
		/// </summary>
		public void Save(Weight weight)
		{
			Logger.Trace("Attempts to save Weight with id " + weight.Id);

			// All rule errors are collected before throwing, so the caller gets every failing rule
			// at once, not just the first.
			IList<IEntityModelError> valerrors = ValidateBeforeSave(weight).ToList();
			if (valerrors.Any())
			{
				throw new DataValidationException(weight.PrintableIdentifier, "The object can't be saved with its current values",
					valerrors);
			}

            // The repository fills WeightingId on the record it saved, so the new Id is copied
            // back before caching; otherwise a new weight would be cached under a null key.
            WeightsRecord dalResult = _mapper.ReverseMap(weight);
            _repository.Save(dalResult);
			weight.Id = dalResult.WeightingId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, weight.Id, weight);
        }

		/// <summary>
		///     Saves the weights.
		/// </summary>
		public void SaveList(IList<Weight> weights)
		{
			// Every weight is validated before anything is written, so one invalid item means
			// nothing in the list is saved.
			foreach (Weight weight in weights)
			{
				IList<IEntityModelError> valerrors = ValidateBeforeSave(weight).ToList();
				if (valerrors.Any())
				{
					throw new DataValidationException(weight.PrintableIdentifier, "The object can't be saved with its current values",
						valerrors);
				}
			}

			List<WeightsRecord> dalResult = _mapper.ReverseMapList(weights);
            _repository.SaveList(dalResult);
            // Pairs by index, which relies on ReverseMapList and SaveList keeping the input order
            // and count. Weights that already had an Id must come back with the same Id; new ones
            // take the generated one.
            for (int iItem = 0; iItem < dalResult.Count; iItem++)
            {
                Weight weight = weights[iItem];
                WeightsRecord dal = dalResult[iItem];

                if (dal == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DalObjectNotSetAfterSave, "Null object returned from DAL after Save");
                }
                else if(dal.WeightingId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DalObjectNotSetAfterSave, "Null id or default value id returned from DAL after Save");
                }

                if (weight.Id.HasValue && dal.WeightingId != weight.Id)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DalObjectNotSetAfterSave, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                weight.Id = dal.WeightingId;

                _cacheService.AddOrUpdateItem(CacheableItemKey, weight.Id, weight);
            }
		}

		/// <summary>
		///     Validate a weight before saving, will check if the values will fit with at business logic level.
		/// </summary>
		/// <param name="weight">The weight to validate.</param>
		/// <returns>A collection of validation errors.</returns>
		public IEnumerable<IEntityModelError> ValidateBeforeSave(Weight weight)
		{
			return weight.Validate(_modelAnomalyFactory);
		}

		#endregion

		#region Delete

		/// <summary>
		///     Deletes permanently the weight.
		/// </summary>
		public void DeletePhysical(Weight weight)
		{
			// Null-conditional so the trace line runs before the null check below.
			Logger.Trace("Attempts to delete Weight with id " + weight?.Id);
			if (weight == null)
			{
				throw new ArgumentNullException(nameof(weight));
			}
			if (weight.Id == null)
			{
				throw new ArgumentException("Unable to delete Weight object with primary key = null");
			}
			// Deleting reloads the record from the repository rather than mapping the entity, so
			// only the Id needs to be set; this is why the overload taking a bare Id works.
			WeightsRecord weights = _repository.GetById(weight.Id.Value);
			if (weights == null)
			{
				throw new TechnicalException(TechnicalExceptionCodesEnum.FunctionalObjectNotFoundAfterModification,
					"The DAL object Weight with Id " + weight.Id + " does not exist");
			}

			_repository.Delete(weights);
			_cacheService.RemoveItem<long?, Weight>(CacheableItemKey, weight.Id);
			// Clearing the Id marks the instance as no longer persisted, so a later Save treats it
			// as new.
			weight.Id = null;
		}

		/// <summary>
		///     Deletes permanently the weight. (Primary key is id)
		/// </summary>
		/// <param name="weightId">The weightId to delete.</param>
		public void DeletePhysical(long weightId)
		{
			Weight weight = new Weight { Id = weightId };
			DeletePhysical(weight);
		}

		/// <summary>
		///     Deletes permanently the weight list.
		/// </summary>
		public void DeleteListPhysical(IList<Weight> weights)
		{
			if (weights == null)
			{
				throw new ArgumentNullException(nameof(weights));
			}

			// The Id check runs before the empty check, so an empty list passes both and returns
			// without touching the repository.
			if (weights.Any(e => !e.Id.HasValue))
			{
				throw new ArgumentException("Unable to delete Weight object with primary key = null");
			}

			if (!weights.Any())
            {
                return;
            }

			Logger.Trace("Attempts to delete a list of " + weights.Count + " weights");
			// Unlike the single delete, the list is mapped directly without checking that the
			// records exist.
			List<WeightsRecord> dalList = _mapper.ReverseMapList(weights);
            
			_repository.DeleteList(dalList);

            foreach (Weight weight in weights)
            {
                _cacheService.RemoveItem<long?, Weight>(CacheableItemKey, weight.Id);
                weight.Id = null;
            }
        }

		#endregion

		#region Extended queries
		/// <summary>
		///     Get a weight by its name.
		/// </summary>
		public Weight GetByName(string name)
		{
			return GetAll().FirstOrDefault(d => d.Is(name));
		}
       

		/// <summary>
		///     Gets an ordered list of all weights.
		/// </summary>
		public IEnumerable<Weight> GetAllOrdered()
		{
			return GetAll().OrderBy(DefaultOrderer.LabelOrderer<Weight>());
		}


        public bool Exists(string label, long? currentId)
		{
			// Matches either InternalName or label, ignoring case, and skips the item with
			// currentId, so an item being edited does not clash with itself. With currentId null,
			// every stored item with an Id is compared.
			return GetAll().Any(r => ( string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase) ) && r.Id != currentId);
		}
		#endregion
	}
}
