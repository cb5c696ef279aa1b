using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using System.Linq;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Domains
{
    /// <summary>
    /// Keeps every non-deleted domain in one cached collection keyed by id, and updates or removes
    /// entries after each write so reads need no database trip.
    /// </summary>
    public class DomainService : IDomainService
    {
        #region Cache related members

        /// <summary>
        /// Key corresponding to the whole collection (to pass to CacheService)
        /// </summary>
        private const string CacheableItemKey = "DomainsCollectionKey";

        #endregion

        #region Instance members

        /// <summary>
        /// The cache service
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// The validation factory
        /// </summary>
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        /// <summary>
        /// The mapper
        /// </summary>
        private readonly DomainsRecordDALToBLLMapper _mapper;

        /// <summary>
        /// The repository
        /// </summary>
        private readonly IDomainsRecordRepository _repository;

        #endregion

        #region Instance constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainService" /> class.
        /// </summary>
        public DomainService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IDomainsRecordRepository repository, DomainsRecordDALToBLLMapper mapper)
        {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion

        #region Instance public methods

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Domain> GetAll()
        {
            // Loads and maps all non-deleted records only when the collection is not cached yet;
            // later calls are served from the cache, keyed by Id.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () =>
                {
                    return _repository.GetAllNonDeleted();
                },
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// Gets all by ids.
        /// </summary>
        /// <param name="domainIds"></param>
        /// <returns></returns>
        public List<Domain> GetByIds(List<long> domainIds)
        {
            // Reads the whole cached set and filters it, so ids that are absent or deleted are
            // silently dropped; d.Id.Value assumes every cached domain has an id.
            return GetAll().Where(d => domainIds.Contains(d.Id.Value)).ToList();
        }

        /// <summary>
        /// Gets an entity of type Domain by its unique id
        /// </summary>
        /// <param name="id">The primary key of the record to retrieve</param>
        /// <param name="allowNonExisting">Controls whether an error is returned if the element is not found (only techical)</param>
        /// <param name="forceReload">if set to <c>true</c> [force reload].</param>
        /// <returns>An existing item or null if it does not exist, eventually throws MissingElementException</returns>
        public Domain GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // Refreshing is only worth doing when the collection is already cached; otherwise the
            // GetItem call below loads it fresh anyway.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                DomainsRecord foundRecord = _repository.GetById(id);
                if (foundRecord != null)
                {
                    Domain entity = _mapper.Map(foundRecord);
                    // A record that is logically deleted must not go back into the cache, so null
                    // is returned at once instead of the stale cached copy.
                    if (!entity.IsDeleted)
                    {
                        _cacheService.AddOrUpdateItem(CacheableItemKey, entity.Id, entity);
                    }
                    else
                    {
                        _cacheService.RemoveItem<long?, Domain>(CacheableItemKey, entity.Id);
                        return null;
                    }
                }
            }

            // If the record was not found in the database during a forced reload, this still
            // returns whatever the cache holds for the id.
            return _cacheService.GetItem(
                    CacheableItemKey,
                    () =>
                    {
                        return _repository.GetAllNonDeleted();
                    },
                    _mapper,
                    e => e.Id,
                    id,
                    allowNonExisting);
        }

        /// <summary>
        /// Gets an entity of type Domain by its unique id directly from database
        /// </summary>
        /// <param name="id">The primary key of the record to retrieve</param>
        /// <param name="allowNonExisting">Controls whether an error is returned if the element is not found (only techical)</param>
        /// <param name="forceReload">if set to <c>true</c> [force reload].</param>
        /// <returns>An existing item or null if it does not exist, eventually throws MissingElementException</returns>
        public Domain GetByIdFromDatabase(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // Bypasses the cache and the deleted filter, so a logically deleted domain is returned
            // too; forceReload has no effect here.
            DomainsRecord foundRecord = _repository.GetById(id);
            if (foundRecord != null)
            {
                return _mapper.Map(foundRecord);
            }
            else
            {
                if (allowNonExisting)
                {
                    return null;
                }
                else
                {
                    throw new MissingElementException(id.ToString(), typeof(Domain), "Unable to retrieve requested object from the database ");
                }
            }
        }


        #endregion

        #region IDomainService Members

        ///<inheritdoc/>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        #endregion

        #region IDataService<Domain> Members

        /// <summary>
        /// Save on physical support; BLL object is logically deleted when flagged for deletion
        /// </summary>
        /// <param name="domain">The object to save</param>
        public void Save(Domain domain)
        {
            //Check consistency of data
            if (!domain.DeleteAtNextSave)
            {
                // Only domains that stay alive are validated; a domain flagged for deletion is
                // written without validation.
                Logger.Trace("Attempts to save Domain with id " + domain.Id);

                var validationResult = ValidateBeforeSave(domain).ToList();
                if (validationResult.Any())
                {
                    throw new DataValidationException(domain.PrintableIdentifier, "The object can't be saved with its current values", validationResult);
                }
            }
            else
            {
                Logger.Trace("Attempts to logical delete Domain with id " + domain.Id);
            }

            //No check on children constraints as validation has happened before
            DomainsRecord record = _mapper.ReverseMap(domain);
            // The repository is expected to fill in DomainId on the record, which is copied back
            // below for new domains.
            _repository.Save(record);

            //Update BLL object if needed (Id only at this time)
            if (domain.DeleteAtNextSave)
            {
                // The cache entry is removed before the id is cleared, since the id is the cache
                // key; the domain then reads as unsaved and unflagged.
                _cacheService.RemoveItem<long?, Domain>(CacheableItemKey, domain.Id);
                domain.Id = null;
                domain.DeleteAtNextSave = false;
            }
            else
            {
                // Copies the generated key so a newly created domain gets its id before it is
                // cached under it.
                domain.Id = record.DomainId;
                //Okay the data have been persisted in the database
                _cacheService.AddOrUpdateItem(CacheableItemKey, domain.Id, domain);
            }
        }

        /// <summary>
        /// Saves the list.
        /// </summary>
        /// <param name="domains">The domains.</param>
        public void SaveList(IList<Domain> domains)
        {
            //Check consistency of data
            foreach (Domain domain in domains.Where(u => !u.DeleteAtNextSave))
            {
                // Every live domain is validated before anything is written, so one invalid item
                // stops the whole batch with no partial save.
                var validationResult = ValidateBeforeSave(domain).ToList();
                if (validationResult.Any())
                {
                    throw new DataValidationException(domain.PrintableIdentifier, "The object can't be saved with its current values", validationResult);
                }
            }

            //Manage deletion & save at once
            List<DomainsRecord> dalObjects = _mapper.ReverseMapList(domains);
            // Deletions and saves go through in one call; the loop below relies on the returned
            // list keeping the same order and count as domains.
            _repository.SaveList(dalObjects);


            //Update BLL object if needed (primary key)
            for (int i = 0; i < dalObjects.Count; i++)
            {
                Domain domain = domains[i];
                DomainsRecord dal = dalObjects[i];

                // The DAL list is matched to the BLL list by position, so a missing, zero or
                // different id means the pairing can't be trusted.
                if (dal == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.GeneralTechnicalError, "Null object returned from DAL after Save");
                }

                if (dal.DomainId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.GeneralTechnicalError, "Null id or default value id returned from DAL after Save");
                }
                else
                {
                    // A domain that already had an id must keep it; only new domains (no id) take
                    // the generated one.
                    if (domain.Id.HasValue && dal.DomainId != domain.Id)
                    {
                        throw new TechnicalException(TechnicalExceptionCodesEnum.GeneralTechnicalError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                    }
                }

                // Same cache handling as Save: remove under the old id, then reset the domain to
                // an unsaved state.
                if (domain.DeleteAtNextSave)
                {
                    _cacheService.RemoveItem<long?, Domain>(CacheableItemKey, domain.Id);
                    domain.Id = null;
                    domain.DeleteAtNextSave = false;
                }
                else
                {
                    domain.Id = dal.DomainId;
                    //Okay the data have been persisted in the database
                    _cacheService.AddOrUpdateItem(CacheableItemKey, domain.Id, domain);
                }
            }
        }


        public IEnumerable<IEntityModelError> ValidateBeforeSave(Domain domain)
        {
            // Validation rules live on the entity; the factory only builds the error objects.
            return domain.Validate(_modelAnomalyFactory);
        }

        #region Physical delete management

        /// <summary>
        /// Deletes the physical.
        /// </summary>
        /// <param name="domain">The domain.</param>
        public void DeletePhysical(Domain domain)
        {
            if (domain == null)
            {
                throw new ArgumentNullException("domain");
            }

            // Logged before the null-id check, so a failing call still leaves a trace entry.
            Logger.Trace("Attempts to delete Domain with id " + domain.Id);

            if (domain.Id == null)
            {
                throw new ArgumentException("Unable to delete Domain object with primary key = null");
            }

            //Check existence in Database
            DomainsRecord dal = _repository.GetById(domain.Id.Value);
            // The record is read first so a missing row raises MissingElementException instead of
            // a failed delete.
            if (dal == null)
            {
                throw new MissingElementException(domain.Id, typeof(DomainsRecord), "The DAL object Domain with Id " + domain.Id + " does not exist");
            }

            //Attempts to delete item in database
            _repository.Delete(dal);

            //Delete in cache
            _cacheService.RemoveItem<long?, Domain>(CacheableItemKey, domain.Id);
            // Cleared after the cache removal, which still needs the id as its key.
            domain.Id = null;
        }

        /// <summary>
        /// Deletes the list physical.
        /// </summary>
        /// <param name="domains">The domains.</param>
        public void DeleteListPhysical(IList<Domain> domains)
        {
            if (domains == null)
            {
                throw new ArgumentNullException("domains");
            }

            // Checked before the empty case; an empty list passes this check and returns with no
            // repository call.
            if (domains.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Domain object with primary key = null");
            }
            else if (!domains.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + domains.Count() + " domains");

            //Map to DAL
            List<DomainsRecord> dalObjects = _mapper.ReverseMapList(domains);
            // No existence check here, unlike DeletePhysical; the mapped records are handed
            // straight to the repository.
            _repository.DeleteList(dalObjects);
            foreach (Domain domain in domains)
            {
                _cacheService.RemoveItem<long?, Domain>(CacheableItemKey, domain.Id);
                domain.Id = null;
            }
        }

        #endregion
        #endregion

        ///<inheritdoc/>
        public Domain GetCommonDomain()
        { 
            // If several domains are flagged common, the first in cache order wins.
            return GetAll().FirstOrDefault(d => d.IsCommon);
        }

        ///<inheritdoc/>
        public Domain GetByName(string domainName)
        {
            return GetAll().FirstOrDefault(d => d.Is(domainName));
        }

        #region IParameterElementService<Domain> Members

        ///<inheritdoc/>
        public IEnumerable<Domain> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<Domain>());
        }


        ///<inheritdoc/>
        public bool Exists(string label, long? currentId)
        {
            // A label clashes if it equals another domain's internal name or label, ignoring case;
            // excluding currentId lets an edited domain keep its own label. A null currentId
            // compares against every domain.
            return GetAll().Any(d =>
               (string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(d.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && d.Id != currentId);
        }

        ///<inheritdoc/>
        public IEnumerable<Domain> GetByLabel(string label, ILanguage language)
        {
            // Only the label in the given language is compared, ignoring case; several domains can
            // match.
            return GetAll().Where(d => string.Equals(d.GetLabel(language), label, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region Static readonly fields

        /// <summary>
        /// The logger to use
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
