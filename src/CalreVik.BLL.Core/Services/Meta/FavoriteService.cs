/*
 * Manages favorite records keyed by user id and metadata id, using the repository for storage and
 * the mapper to convert between DAL FavoritesRecord objects and BLL Favorite objects. Reads map
 * repository results to Favorite objects. GetByMetadata with a set and GetForUser load every
 * favorite and filter in memory. Saves validate each Favorite through the model error factory,
 * reverse-map it, store it, and copy the stored FavoriteId back onto the BLL object. Deletes
 * remove the stored record and then set the Id of the passed Favorite to null.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class FavoriteService : BLL.Core.Services.Abstractions.IFavoriteService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly FavoritesRecordDALToBLLMapper _mapper;
        private readonly IFavoritesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        public FavoriteService(
            IFavoritesRecordRepository repository,
            FavoritesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<Favorite> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        /// <summary>
        /// With allowNonExisting left at its default of true, a missing id returns null; passing
        /// false turns a missing id into a TechnicalException.
        /// </summary>
        public Favorite GetById(long id, bool allowNonExisting = true)
        {
            var daoModel = _repository.GetById(id);

            if (daoModel == null)
            {
                if (!allowNonExisting)
                {
                    throw new TechnicalException(
                         TechnicalExceptionCodesEnum.DAOObjectDoesNotExist,
                         "The Favorite entity with id " + id + " does not exists");
                }

                return null;
            }

            return _mapper.Map(daoModel);
        }

        public List<Favorite> GetByIdsFromDataBase(IEnumerable<long> favoriteIds)
        {
            List<FavoritesRecord> records = new List<FavoritesRecord>();
            // Distinct ensures each id is queried only once. Each batch produced by SplitList runs
            // as its own repository query, and its results are appended to the combined list.
            var ids = favoriteIds.Distinct().ToList();

            foreach (var idsList in IEnumerableTools.SplitList(ids, SettingConsts.MaximumElementsForCriteria))
            {
                records.AddRange(this._repository.GetList(e => idsList.Contains(e.FavoriteId)));
            }

            return _mapper.MapList(records);
        }

        public bool Exists(long userId, long metadataId)
        {
            return _repository.Any(e => e.MetadataId == metadataId && e.UserId == userId);
        }

        public Favorite GetByValues(long userId, long metadataId)
        {
            // Returns the first record matching both ids, or null when no such record exists.
            var daoModel = _repository.GetFirst(e => e.MetadataId == metadataId && e.UserId == userId);

            if (daoModel == null)
            {
                return null;
            }

            return _mapper.Map(daoModel);
        }

        public IEnumerable<Favorite> GetByMetadata(long metadataId)
        {
            var daoList = _repository.GetList(e => e.MetadataId == metadataId);
            return _mapper.MapList(daoList);
        }

        public IEnumerable<Favorite> GetByMetadata(HashSet<long> metadataIds)
        {
            // Loads all favorites and filters them in memory. A favorite whose MetadataId is null
            // makes .Value throw an InvalidOperationException during enumeration.
            return GetAll().Where(m => metadataIds.Contains(m.MetadataId.Value));
        }

        public IEnumerable<Favorite> GetForUser(long userId)
        {
            // Runs an in-memory filter over the full favorite list rather than a repository query
            // by user.
            return GetAll().Where(ms => ms.UserId == userId);
        }

        public void Save(Favorite favorite)
        {
            Logger.Trace("Attempts to save Favorite with id " + favorite.Id);

            // ToList runs validation once. Any error aborts the save before mapping, so nothing
            // reaches the repository.
            var errorList = ValidateBeforeSave(favorite).ToList();

            if (errorList.Any())
            {
                throw new DataValidationException(
                     favorite.PrintableIdentifier,
                     "The object can't be saved with its current values",
                     errorList);
            }

            var daoModel = _mapper.ReverseMap(favorite);

            _repository.Save(daoModel);

            // Copies the id from the saved DAL object, which is how a new favorite receives its
            // generated key.
            favorite.Id = daoModel.FavoriteId;
        }

        public void SaveList(IList<Favorite> favorites)
        {
            // Every item is validated before any mapping happens, so a single invalid favorite
            // means none of the list is saved.
            foreach (var favorite in favorites)
            {
                var errorList = ValidateBeforeSave(favorite).ToList();

                if (errorList.Any())
                {
                    throw new DataValidationException(
                         favorite.PrintableIdentifier,
                         "The object can't be saved with its current values",
                         errorList);
                }
            }

            var daoList = _mapper.ReverseMapList(favorites);
            _repository.SaveList(daoList);

            // Pairs items by index, so daoList must come back from SaveList in the same order as
            // favorites. These checks run after SaveList has already stored the data, so a failure
            // at index i leaves earlier items with their ids already assigned.
            for (int i = 0; i < daoList.Count; i++)
            {
                if (daoList[i] == null)
                {
                    throw new TechnicalException(
                         TechnicalExceptionCodesEnum.DALObjectIsNull,
                         "Null object returned from DAL after Save");
                }

                if (daoList[i].FavoriteId == default(long))
                {
                    throw new TechnicalException(
                         TechnicalExceptionCodesEnum.DALObjectIsNull,
                         "Null id or default value id returned from DAL after Save");
                }

                // An item that had no Id takes the new one. An item with Id 5 whose DAL record
                // reports 7 throws instead of being overwritten.
                if (favorites[i].Id != null && favorites[i].Id != daoList[i].FavoriteId)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.DALObjectIsNull,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                favorites[i].Id = daoList[i].FavoriteId;
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(Favorite favorite)
        {
            return favorite.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(Favorite favorite)
        {
            // The null-conditional lets the trace run before the null check below.
            Logger.Trace("Attempts to delete Favorite with id " + favorite?.Id);

            if (favorite == null)
            {
                throw new ArgumentNullException(nameof(favorite));
            }

            if (!favorite.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete Favorite object with primary key = null");
            }

            // Loads the stored record so a missing id fails with a TechnicalException, and passes
            // that loaded record to Delete rather than a mapped copy.
            var daoObject = _repository.GetById(favorite.Id.Value);

            if (daoObject == null)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.DAOObjectDoesNotExist,
                    "The DAL object Favorite with Id " + favorite.Id + " does not exist");
            }

            _repository.Delete(daoObject);
            // Clearing the Id marks the BLL object as no longer stored.
            favorite.Id = null;
        }

        public void DeletePhysical(long favoriteId)
        {
            // A stub carrying only the id is enough, because the overload it calls uses only Id.
            var favorite = new Favorite { Id = favoriteId };
            DeletePhysical(favorite);
        }

        public void DeleteListPhysical(IList<Favorite> favorites)
        {
            if (favorites == null)
            {
                throw new ArgumentNullException(nameof(favorites));
            }

            // The id check runs before the empty check. An empty list passes this check and then
            // returns without any repository call.
            if (favorites.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Favorite object with primary key = null");
            }

            if (!favorites.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + favorites.Count + " favorites");

            // Unlike the single delete, this path does no existence lookup and hands
            // reverse-mapped objects straight to DeleteList.
            var daoObjects = _mapper.ReverseMapList(favorites);

            _repository.DeleteList(daoObjects);

            // Ids are cleared only after DeleteList returns, so if it throws, the passed objects
            // keep their ids.
            foreach (var favorite in favorites)
            {
                favorite.Id = null;
            }
        }
    }
}
