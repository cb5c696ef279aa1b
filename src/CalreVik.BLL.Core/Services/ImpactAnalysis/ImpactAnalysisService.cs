/*
 * Reads and writes impact analysis diagrams straight through the repository without caching.
 * Records are mapped to business entities on the way out and back to records on the way in. A
 * single save validates, persists and copies back the assigned id. The list versions of save and
 * delete call the single versions one element at a time, so a failure part way leaves the earlier
 * elements already processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.ImpactAnalysis
{
    /// <summary>
    /// Saved impact analysis diagrams. They are user data, read from the database on each call.
    /// </summary>
    public class ImpactAnalysisService : IImpactAnalysisService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IImpactAnalysisRecordRepository _repository;
        private readonly ImpactAnalysisRecordDALToBLLMapper _mapper;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        public ImpactAnalysisService(IImpactAnalysisRecordRepository repository, ImpactAnalysisRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<ImpactAnalysisInstance> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        public ImpactAnalysisInstance GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A single repository read by id; a null record returns null only when
            // allowNonExisting is true, otherwise it raises MissingElementException.
            var record = _repository.GetById(id);
            if (record == null)
            {
                if (allowNonExisting) return null;
                throw new MissingElementException(id, typeof(ImpactAnalysisInstance), "Unable to find impact analysis " + id);
            }

            return _mapper.Map(record);
        }

        public IList<ImpactAnalysisInstance> GetAllFor(ImpactAnalysisCriteria impactAnalysisCriteria)
        {
            // The criteria object supplies the filter as a predicate, so the repository does the
            // filtering and only matching records are mapped.
            return _mapper.MapList(_repository.GetList(impactAnalysisCriteria.WherePredicate()));
        }

        public List<ImpactAnalysisInstance> GetByIdsFromDataBase(List<long> impactAnalysisIds)
        {
            // Each record is kept when its ImpactAnalysisId is in the given list; an empty list
            // matches no record and gives an empty result.
            return _mapper.MapList(_repository.GetList(r => impactAnalysisIds.Contains(r.ImpactAnalysisId))).ToList();
        }

        /// <summary>
        /// The diagrams saved for a metadata instance that are not deleted; with allowNonExisting
        /// false, none found throws.
        /// </summary>
        public IList<ImpactAnalysisInstance> GetByMetadataId(long metadataId, bool allowNonExisting = true)
        {
            var result = _mapper.MapList(_repository.GetList(r => r.MetadataId == metadataId && r.DeleteTime == null));
            // With the default allowNonExisting true, metadata with no live diagrams gives an
            // empty list rather than an exception.
            if (!result.Any() && !allowNonExisting)
            {
                throw new MissingElementException(metadataId, typeof(ImpactAnalysisInstance), "No impact analysis for metadata " + metadataId);
            }

            return result;
        }

        public void Save(ImpactAnalysisInstance impactAnalysisInstance)
        {
            Logger.Trace("Attempts to save ImpactAnalysisInstance with id " + impactAnalysisInstance.Id);
            // Validation comes before mapping, so an invalid diagram never reaches the repository
            // and keeps its current Id.
            var modelErrors = impactAnalysisInstance.Validate(_modelAnomalyFactory).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(impactAnalysisInstance.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var record = _mapper.ReverseMap(impactAnalysisInstance);
            _repository.Save(record);
            // Copies the id the repository set on the saved record, so a new diagram holds its
            // stored id after this call.
            impactAnalysisInstance.Id = record.ImpactAnalysisId;
        }

        public void SaveList(IList<ImpactAnalysisInstance> impactAnalysisInstances)
        {
            // Saves one diagram at a time; if the third one fails validation, the first two stay
            // saved and the rest are not tried.
            foreach (var impactAnalysisInstance in impactAnalysisInstances)
            {
                Save(impactAnalysisInstance);
            }
        }

        public void DeletePhysical(ImpactAnalysisInstance impactAnalysisInstance)
        {
            // The null-conditional makes a null diagram and a diagram with a null Id raise the
            // same ArgumentException.
            if (impactAnalysisInstance?.Id == null)
            {
                throw new ArgumentException("Unable to delete ImpactAnalysisInstance object with primary key = null");
            }

            // Re-reads the record by id, so a diagram already removed raises DoesNotExist instead
            // of calling Delete.
            var record = _repository.GetById(impactAnalysisInstance.Id.Value);
            if (record == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object ImpactAnalysis with Id " + impactAnalysisInstance.Id + " does not exist");
            }

            _repository.Delete(record);
            // Clearing Id after the delete marks the diagram object as no longer stored.
            impactAnalysisInstance.Id = null;
        }

        public void DeleteListPhysical(IList<ImpactAnalysisInstance> impactAnalysisInstances)
        {
            // Deletes one diagram at a time through DeletePhysical, so a failure stops the loop
            // with the earlier diagrams already deleted.
            foreach (var impactAnalysisInstance in impactAnalysisInstances)
            {
                DeletePhysical(impactAnalysisInstance);
            }
        }
    }
}
