using Autofac;
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.BLLToAISearch;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.Contracts.Constants.AISearch;
using CalreVik.Framework.DAL.AISearch;
using CalreVik.Framework.DependencyInjection;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.AISearch
{
    /// <summary>
    /// Keeps the AI-search index in step with the stored field values: values are embedded and
    /// uploaded, deleted values are removed, and IsIndexed tells which values the index holds.
    /// </summary>
    public class AiSearchIndexerService : IAiSearchIndexerService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Values embedded and sent in one request, so that each request stays under the size
        /// limits of the embedding and indexing services (3072 floats per document).
        /// </summary>
        private const int BatchSize = 100;

        private readonly IAiSearchService _aiSearchService;
        private readonly FieldValueBLLToAISearchMapper _mapper;
        private readonly IFieldValueSearchService _fieldValueSearchService;
        private readonly Lazy<IFieldValueService> _fieldValueService;

        public AiSearchIndexerService(IAiSearchService aiSearchService, FieldValueBLLToAISearchMapper mapper, IFieldValueSearchService fieldValueSearchService)
        {
            _aiSearchService = aiSearchService;
            _mapper = mapper;
            _fieldValueSearchService = fieldValueSearchService;
            _fieldValueService = new Lazy<IFieldValueService>(() => DependencyLocator.Container.Resolve<IFieldValueService>());
        }

        /// <summary>
        /// Values whose data type is not enabled for AI search are not sent; all given values are
        /// flagged as indexed.
        /// </summary>
        public void UploadFieldValues(List<FieldValue> fieldValues)
        {
            foreach (var batch in fieldValues.Chunk(BatchSize))
            {
                var documents = _mapper.MapList(batch.ToList());
                if (documents.Any())
                {
                    _aiSearchService.UploadDocuments(documents);
                }

                foreach (var fieldValue in batch)
                {
                    fieldValue.IsIndexed = true;
                }
            }
        }

        public void DeleteFieldValues(List<FieldValue> fieldValues)
        {
            foreach (var batch in fieldValues.Where(fv => fv.Id.HasValue).Chunk(BatchSize))
            {
                _aiSearchService.DeleteDocuments(batch.Select(fv => fv.Id.ToString()));

                foreach (var fieldValue in batch)
                {
                    fieldValue.IsIndexed = false;
                }
            }
        }

        /// <summary>
        /// Takes the values whose index state must change page by page until none is left: the
        /// unindexed ones are uploaded, the indexed ones (deleted, or whose metadata type left AI
        /// search) are removed, and the new IsIndexed is saved. After MaximumIndexationIteration
        /// pages the run stops with MaximumIterationThresholdReached.
        /// </summary>
        public AiSearchIndexerResult RunIndexer()
        {
            var result = new AiSearchIndexerResult { Result = AiSearchIndexerResultEnum.MaximumIterationThresholdReached };

            try
            {
                for (int iteration = 0; iteration < AiSearchConsts.MaximumIndexationIteration; iteration++)
                {
                    var fieldValues = _fieldValueSearchService.GetAllValueToIndex();
                    if (!fieldValues.Any())
                    {
                        result.Result = AiSearchIndexerResultEnum.OperationSuccess;
                        break;
                    }

                    var fieldValuesToDelete = fieldValues.Where(fv => fv.IsIndexed).ToList();
                    var fieldValuesToUpload = fieldValues.Where(fv => !fv.IsIndexed).ToList();
                    DeleteFieldValues(fieldValuesToDelete);
                    UploadFieldValues(fieldValuesToUpload);

                    _fieldValueService.Value.BulkSaveList(fieldValues, true, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error on indexing field values on AI Search");
                result.Result = AiSearchIndexerResultEnum.AzureError;
                result.Exception = ex;
            }

            return result;
        }
    }
}
