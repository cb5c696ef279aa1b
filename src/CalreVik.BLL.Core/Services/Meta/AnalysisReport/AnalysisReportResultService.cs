/*
 * Reads, saves and deletes analysis report results by calling the repository on every request and
 * mapping between DAL records and business objects, with no caching. Saving validates first, then
 * copies the repository's AnalysisReportResultId back onto the business object; deleting clears
 * the object's Id to null. A list is validated in full before any write, and its stored ids are
 * matched back to the inputs by position.
 */
using NLog;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Meta.AnalysisReport
{
    public sealed class AnalysisReportResultService : IAnalysisReportResultService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly AnalysisReportResultsRecordDALToBLLMapper _mapper;
        private readonly IAnalysisReportResultsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        public AnalysisReportResultService(IAnalysisReportResultsRecordRepository repository,
                                        AnalysisReportResultsRecordDALToBLLMapper mapper,
                                        IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// Explicit interface implementation: this GetAll can only be called through an
        /// IAnalysisReportResultService reference, not on the class type. It reads and maps every
        /// row on each call.
        /// </summary>
        IList<AnalysisReportResult> IAnalysisReportResultService.GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        /// <summary>
        /// allowNonExisting defaults to true, so a missing id returns null unless the caller passes
        /// false, in which case a TechnicalException is thrown.
        /// </summary>
        public AnalysisReportResult GetById(long id, bool allowNonExisting = true)
        {
            var entityDal = _repository.GetById(id);
            if (entityDal == null && !allowNonExisting)
            {
                throw new TechnicalException(string.Format("The AnalysisReportResult entity with id {0} does not exists", id));
            }
            if (entityDal == null) return null;
            return _mapper.Map(entityDal);
        }

        public AnalysisReportResult? GetByMetadataId(long metadataId)
        {
            // Only the first row matching the metadata id is mapped; null is returned when no row
            // matches.
            var entityDal = _repository.GetFirst(r => r.MetadataId == metadataId);
            if (entityDal == null) return null;
            return _mapper.Map(entityDal);
        }

        public void Save(AnalysisReportResult analysisReportResult)
        {
            Logger.Trace("Attempts to save AnalysisReportResult with id " + analysisReportResult.Id);
            // Validation runs before mapping, so an object with any anomaly is never written, and
            // all its anomalies are reported together in one exception.
            var anomalies = ValidateBeforeSave(analysisReportResult).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(analysisReportResult.PrintableIdentifier, "The object can't be saved with its current values",
                                                    anomalies);
            }

            var result = _mapper.ReverseMap(analysisReportResult);
            _repository.Save(result);
            // The stored AnalysisReportResultId is copied back, so a new object with Id null
            // leaves this method carrying its repository id.
            analysisReportResult.Id = result.AnalysisReportResultId;
        }

        public void SaveList(IList<AnalysisReportResult> analysisReportResults)
        {
            foreach (var analysisReportResult in analysisReportResults)
            {
                var anomalies = ValidateBeforeSave(analysisReportResult).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(analysisReportResult.PrintableIdentifier, "The object can't be saved with its current values",
                                                    anomalies);
                }
            }

            // Mapping only happens after every item passed validation, so one invalid item stops
            // the whole list from being saved.
            var targets = _mapper.ReverseMapList(analysisReportResults);
            _repository.SaveList(targets);

            // Results are paired with inputs by index, which needs ReverseMapList to return one
            // entry per input in the same order. A null result, an id of 0 or an input id
            // differing from the stored one throws; for example, input Id 3 against stored 4
            // throws, while input Id null takes 4. Items before a failing check keep the ids
            // already assigned.
            for (var i = 0; i < targets.Count; i++)
            {
                var entityDal = targets[i];
                if (entityDal == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                            "Null object returned from DAL after Save");
                }
                if (entityDal.AnalysisReportResultId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                            "Null id or default value id returned from DAL after Save");
                }
                if (analysisReportResults[i].Id != null && analysisReportResults[i].Id != entityDal.AnalysisReportResultId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                analysisReportResults[i].Id = entityDal.AnalysisReportResultId;
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(AnalysisReportResult analysisReportResult)
        {
            return analysisReportResult.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(AnalysisReportResult analysisReportResult)
        {
            Logger.Trace("Attempts to delete AnalysisReportResult with id " + analysisReportResult?.Id);
            if (analysisReportResult == null)
            {
                throw new ArgumentNullException("analysisReportResult");
            }
            else if (analysisReportResult.Id == null)
            {
                throw new ArgumentException("Unable to delete AnalysisReportResult object with primary key = null");
            }
            // The row is re-read and that instance deleted, so a missing row throws before the
            // object's Id is cleared.
            var target = _repository.GetById(analysisReportResult.Id.Value);
            if (target == null)
            {
                throw new TechnicalException("The DAL object AnalysisReportResult with Id " + analysisReportResult.Id + " does not exist");
            }
            _repository.Delete(target);
            analysisReportResult.Id = null;
        }

        public void DeletePhysical(long analysisReportResultId)
        {
            // A stub carrying only the id lets deletion by id share the null check, existence
            // check and logging above.
            var analysisReportResult = new AnalysisReportResult { Id = analysisReportResultId };
            DeletePhysical(analysisReportResult);
        }

        public void DeleteListPhysical(IList<AnalysisReportResult> analysisReportResults)
        {
            if (analysisReportResults == null)
            {
                throw new ArgumentNullException("analysisReportResults");
            }
            else if (analysisReportResults.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete AnalysisReportResult object with primary key = null");
            }
            if (!analysisReportResults.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + analysisReportResults.Count + " analysisReportResults");
            // No per-item existence check is made here: mapped copies go straight to DeleteList,
            // and every input's Id is then cleared.
            var targets = _mapper.ReverseMapList(analysisReportResults);
            _repository.DeleteList(targets);
            foreach (var analysisReportResult in analysisReportResults)
            {
                analysisReportResult.Id = null;
            }
        }
    }
}
