/*
 * Asynchronous Azure.Search.Documents query over indexed field values, taking search text, a
 * language and a list of metadata type ids to restrict results.
 */
using Azure.Search.Documents.Models;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Framework.DAL.AISearch;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public interface IAiSearchRequestService
    {
        Task<SearchResults<IndexedFieldValue>> Search(string text, Language language, List<long> restrictedMetadataTypeIds);
    }
}
