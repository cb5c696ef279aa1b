/*
 * Loads, validates, saves and physically deletes export files, converting between the ExportFile
 * business object and the ExportFilesRecord data row through the mapper and repository. Saves
 * validate first and throw DataValidationException listing every validation error. After the
 * repository stores the records, the ExportFileId it sets is copied back onto the business
 * object's Id. Deletes require a non-null Id and set Id to null once the repository call returns.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Mapping.DALToBLL.Export;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.Criteria.Criteria;

namespace CalreVik.BLL.Core.Services.Export
{
    public class ExportFileService : IExportFileService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ExportFilesRecordDALToBLLMapper _mapper;
        private readonly IExportFilesRecordRepository _repository;

        public ExportFileService(IEntityModelErrorFactory entityModelErrorFactory, IExportFilesRecordRepository repository, ExportFilesRecordDALToBLLMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = entityModelErrorFactory;
        }

        public IEnumerable<ExportFile> GetAll()
        {
            IList<ExportFilesRecord> exports = _repository.GetAll();
            return _mapper.MapList(exports);
        }

        public ExportFile GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // When the export is found, the mapped object is returned. When it is missing, null is
            // returned only if allowNonExisting is true; otherwise MissingElementException is
            // thrown with the id.
            var export = _repository.GetById(id);

            if (export != null)
            {
                return _mapper.Map(export);
            }
            else if (allowNonExisting)
            {
                return null;
            }
            else
            {
                throw new MissingElementException(id.ToString(), typeof(ExportFile), "Unable to retrieve requested object from the database ");
            }
        }

        public List<ExportFile> GetByUserId(long userId)
        {
            // Filters on CreationUserId with no pagination criteria. A null result from the
            // repository is passed on as null, not as an empty list.
            var exportsFiles = _repository.GetList(ef => ef.CreationUserId == userId, (PaginationCriteria)null);
            if (exportsFiles == null)
            {
                return null;
            }

            return _mapper.MapList(exportsFiles);
        }

        /// <summary>
        /// Validation runs on the business object itself, using the injected error factory. Save
        /// and SaveList both go through this method.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ExportFile export) => export.Validate(_modelAnomalyFactory);

        public void Save(ExportFile export)
        {
            Logger.Trace($"Attempts to save ExportFile with id {export.Id}");

            // All errors are gathered before the check, so the exception carries every problem and
            // not only the first.
            List<IEntityModelError> errors = [.. ValidateBeforeSave(export)];

            if (errors.Any())
            {
                throw new DataValidationException(export.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            var exportRecord = _mapper.ReverseMap(export);
            _repository.Save(exportRecord);
            // Copies the id set by the repository onto the business object, so a newly inserted
            // export gets its database id.
            export.Id = exportRecord.ExportFileId;
        }

        public void SaveList(IList<ExportFile> exports)
        {
            // Every export is validated before anything is saved, so one invalid item stops the
            // whole batch with nothing written.
            foreach (var exportFile in exports)
            {
                var errors = ValidateBeforeSave(exportFile).ToList();

                if (errors.Any())
                {
                    throw new DataValidationException(exportFile.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }

            var exportDataModelList = _mapper.ReverseMapList(exports);
            _repository.SaveList(exportDataModelList);

            // Ids are matched back by position, which relies on the mapped list keeping the input
            // order. A null record, a default id, or an existing Id that differs from the stored
            // one throws TechnicalException. For example, an input with Id 7 whose record comes
            // back with id 8 throws.
            for (var i = 0; i < exportDataModelList.Count; i++)
            {
                var exportFile = exports[i];
                var exportRecord = exportDataModelList[i];
                if (exportRecord == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                        $"Null object returned from DAL after Save");
                if (exportRecord.ExportFileId == default)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                        $"Null id or default value id returned from DAL after Save");
                if (exportFile.Id != null && exportFile.Id != exportRecord.ExportFileId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                        $"Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                exportFile.Id = exportRecord.ExportFileId;
            }
        }

        public void DeleteListPhysical(List<ExportFile> exports)
        {
            if (exports == null)
                throw new ArgumentNullException(nameof(exports));
            // Null ids are checked before the empty-list return. An empty list makes no repository
            // call and logs nothing.
            if (exports.Any(e => e.Id == null))
                throw new ArgumentException(
                    "Unable to delete Impact analysis instance object with primary key = null");

            if (!exports.Any()) return;

            Logger.Trace($"Attempts to delete a list of {exports.Count} impact analysis instances");
            var impactAnalysisInstanceList = _mapper.ReverseMapList(exports);
            _repository.DeleteList(impactAnalysisInstanceList);
            // Clearing each Id marks the deleted exports as no longer stored, so saving one again
            // would need a new id from the repository.
            foreach (var exportFile in exports)
                exportFile.Id = null;
        }

        public void DeletePhysical(ExportFile export)
        {
            // Logs before the null check, using ?. so that a null export logs an empty id and then
            // throws ArgumentNullException.
            Logger.Trace($"Attempts to delete export with id {export?.Id}");

            if (export is null)
                throw new ArgumentNullException(nameof(export));
            if (export.Id is null)
                throw new ArgumentException(
                    "Unable to delete impactAnalysisInstance object with primary key = null");

            var exportRecord = _mapper.ReverseMap(export);
            _repository.Delete(exportRecord);
            export.Id = null;
        }
    }
}
