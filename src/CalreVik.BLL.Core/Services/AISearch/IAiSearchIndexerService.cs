/*
 * Synchronous AI search indexing: uploads or deletes lists of field values, and RunIndexer reports
 * the outcome as an AiSearchIndexerResult.
 */
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public interface IAiSearchIndexerService
    {
        void UploadFieldValues(List<FieldValue> fieldValues);

        void DeleteFieldValues(List<FieldValue> fieldValues);

        AiSearchIndexerResult RunIndexer();
    }
}
