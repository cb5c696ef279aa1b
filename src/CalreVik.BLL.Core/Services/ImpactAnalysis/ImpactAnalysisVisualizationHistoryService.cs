/*
 * Reads and writes the records of who viewed a saved impact analysis, mapping each repository
 * record to its business object and back through the DAL-to-BLL mapper. Nothing is cached, so
 * every read goes to the repository. Saves validate the object first, then write it and copy the
 * generated key back onto the caller's object. Deletes reload the record by id, remove it, and
 * clear the object's Id so it reads as unsaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.ImpactAnalysis
{
    /// <summary>
    /// Who looked at a saved impact analysis, and when. Read from the database on each call.
    /// </summary>
    public class ImpactAnalysisVisualizationHistoryService : IImpactAnalysisVisualizationHistoryService
    {
        /// <summary>
        /// Source of the stored visualization records, queried fresh on every read.
        /// </summary>
        private readonly IImpactAnalysisVisualizationHistoriesRecordRepository _repository;
        private readonly ImpactAnalysisVisualizationHistoryDALToBLLMapper _mapper;
        /// <summary>
        /// Passed to each entity's Validate call to build the errors that block a save.
        /// </summary>
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        public ImpactAnalysisVisualizationHistoryService(IImpactAnalysisVisualizationHistoriesRecordRepository repository,
            ImpactAnalysisVisualizationHistoryDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// Maps the whole table on each call; no filtering or ordering is applied here.
        /// </summary>
        public IEnumerable<ImpactAnalysisVisualizationHistory> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        /// <summary>
        /// Only allowNonExisting changes the outcome: a missing record becomes null when it is true
        /// and a MissingElementException when it is false.
        /// </summary>
        public ImpactAnalysisVisualizationHistory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            var record = _repository.GetById(id);
            if (record == null)
            {
                if (allowNonExisting) return null;
                throw new MissingElementException(id, typeof(ImpactAnalysisVisualizationHistory), "Unable to find impact analysis visualization " + id);
            }

            return _mapper.Map(record);
        }

        public IList<ImpactAnalysisVisualizationHistory> GetByImpactAnalysisId(long impactAnalysisId, bool allowNonExisting = true)
        {
            // The filter goes to the repository as a predicate, so only the rows of this impact
            // analysis are mapped.
            var result = _mapper.MapList(_repository.GetList(r => r.ImpactAnalysisId == impactAnalysisId));
            // The default allowNonExisting of true returns an empty list; with false, an analysis
            // that has never been viewed throws instead.
            if (!result.Any() && !allowNonExisting)
            {
                throw new MissingElementException(impactAnalysisId, typeof(ImpactAnalysisVisualizationHistory), "No visualization for impact analysis " + impactAnalysisId);
            }

            return result;
        }

        /// <summary>
        /// The object must pass its own validation before anything reaches the repository; on
        /// failure nothing is written.
        /// </summary>
        public void Save(ImpactAnalysisVisualizationHistory impactAnalysisVisualization)
        {
            var modelErrors = impactAnalysisVisualization.Validate(_modelAnomalyFactory).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(impactAnalysisVisualization.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            // Reverse-maps to a record, saves it, then copies the key the repository set back into
            // Id, so a new object gets its database id here.
            var record = _mapper.ReverseMap(impactAnalysisVisualization);
            _repository.Save(record);
            impactAnalysisVisualization.Id = record.VisualizationId;
        }

        /// <summary>
        /// Saves one item at a time, so items before one that fails validation are already stored
        /// when the exception is thrown.
        /// </summary>
        public void SaveList(IList<ImpactAnalysisVisualizationHistory> impactAnalysisVisualizations)
        {
            foreach (var impactAnalysisVisualization in impactAnalysisVisualizations)
            {
                Save(impactAnalysisVisualization);
            }
        }

        public void DeletePhysical(ImpactAnalysisVisualizationHistory impactAnalysisVisualization)
        {
            // A null object and an object with no Id both end here with an ArgumentException.
            if (impactAnalysisVisualization?.Id == null)
            {
                throw new ArgumentException("Unable to delete ImpactAnalysisVisualizationHistory object with primary key = null");
            }

            // Reloads the record by key, so an object deleted elsewhere fails with DoesNotExist
            // instead of a silent no-op.
            var record = _repository.GetById(impactAnalysisVisualization.Id.Value);
            if (record == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object ImpactAnalysisVisualizationHistory with Id " + impactAnalysisVisualization.Id + " does not exist");
            }

            _repository.Delete(record);
            // Clearing Id after the delete marks the caller's object as unsaved; a later Save
            // would insert it again.
            impactAnalysisVisualization.Id = null;
        }

        /// <summary>
        /// Deletes one by one; a failure stops the loop with earlier items already removed and
        /// their Ids already null.
        /// </summary>
        public void DeleteListPhysical(IList<ImpactAnalysisVisualizationHistory> impactAnalysisVisualizations)
        {
            foreach (var impactAnalysisVisualization in impactAnalysisVisualizations)
            {
                DeletePhysical(impactAnalysisVisualization);
            }
        }
    }
}
