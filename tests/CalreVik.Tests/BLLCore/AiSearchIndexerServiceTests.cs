/*
 * Checks how AiSearchIndexerService behaves when it is built on an AI search service whose
 * configuration is empty. With nothing to index, it succeeds. When a value needs the service, it
 * returns an error result and leaves that value's flag as it was. The values reach the indexer
 * only through the fake ValuesToIndex, which the test fills before each run.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.BLLToAISearch;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.Contracts.Constants.AISearch;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.AISearch;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    public class AiSearchIndexerServiceTests
    {
        /// <summary>
        /// Only GetAllValueToIndex is served, and it returns the list the test filled. Every other
        /// member throws NotSupportedException, so a test fails if the indexer reaches one of them.
        /// </summary>
        private class ValuesToIndex : IFieldValueSearchService
        {
            public List<FieldValue> Values = new();
            public List<FieldValue> GetAllValueToIndex() => Values;
            public List<FieldValue> GetAllForFieldsAndValue(List<long> fieldIds, string value) => throw new NotSupportedException();
            public IList<FieldValue> GetAllNonDeletedDomainFieldValueOptimized(long domainId) => throw new NotSupportedException();
            public IList<FieldValue> GetAllNonDeletedBeforeDateDomainFieldValue(long fieldDomainId, List<long> metadataIds, DateTime nonDeletedBeforeDate) => throw new NotSupportedException();
            public List<FieldValue> GetAllNonDeletedForMetadataIdsAndFieldIds(List<long> metadataIds, List<long> fieldIds) => throw new NotSupportedException();
            public List<string> GetDistinctValuesForFields(List<long> fieldIds) => throw new NotSupportedException();
            public List<FieldValue> GetFieldValuesForFields(List<long> fieldIds) => throw new NotSupportedException();
        }

        // AI search with no AiSearch section in the configuration.
        private static AiSearchIndexerService Indexer(ValuesToIndex values)
        {
            // The one unconfigured service instance is shared by the vectorization service, the
            // mapper and the indexer, so every path to search goes through it.
            var aiSearchService = new AiSearchService(Options.Create(new ApplicationConfigurationObject()));
            var mapper = new FieldValueBLLToAISearchMapper(aiSearchService, new VectorizationService(aiSearchService));
            return new AiSearchIndexerService(aiSearchService, mapper, values);
        }

        [Fact]
        public void Nothing_to_index_succeeds_without_calling_the_search_service()
        {
            var indexer = Indexer(new ValuesToIndex());

            var result = indexer.RunIndexer();
            // Both calls get empty lists, so the test passes only if they return without an
            // exception from the unconfigured service.
            indexer.UploadFieldValues(new List<FieldValue>());
            indexer.DeleteFieldValues(new List<FieldValue>());

            Assert.Equal(AiSearchIndexerResultEnum.OperationSuccess, result.Result);
            Assert.False(result.OperationInError);
        }

        [Fact]
        public void A_failing_search_service_gives_an_error_result_and_leaves_the_values_flagged_as_they_were()
        {
            // The value is flagged as indexed and has a delete time, so the indexer has work to do
            // for it and must reach the search service. The mapper gets null for its dependency.
            var deleted = new FieldValuesRecordDALToBLLMapper(null).Map(new FieldValuesRecord { FieldValueId = 7, FieldId = 4, MetadataId = 2, Value = "Customers", IsIndexed = true, DeleteTime = DateTime.UtcNow, CreationTime = DateTime.UtcNow });
            var indexer = Indexer(new ValuesToIndex { Values = { deleted } });

            var result = indexer.RunIndexer();

            Assert.True(result.OperationInError);
            // The failure is captured in the result instead of being thrown out of RunIndexer.
            Assert.IsType<InvalidOperationException>(result.Exception);
            // The fake hands out this same object, so any change the indexer made to its flag
            // would show here.
            Assert.True(deleted.IsIndexed);
        }
    }
}
