/*
 * View models for the AI search administration page. One carries indexing progress counters and
 * indexer flags and folds them into a single status. The other holds a synonym map's name, copied
 * from the search SDK's SynonymMap.
 */
using Azure.Search.Documents.Indexes.Models;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models.AISearchManagement;

public class AiSearchAdministrationViewModel : CalreVikViewModelBase
{
    #region Properties

    public int IndexedFieldValues { get; set; }

    public int TotalFieldValuesToIndex { get; set; }

    public bool MissingIndexedFieldValues => IndexedFieldValues < TotalFieldValuesToIndex;

    public bool IndexerError { get; set; }

    /// <summary>
    /// Checks in a fixed priority: an error wins over running, and running wins over missing data.
    /// For example, IndexerError false, IndexerIsRunning true and 5 of 8 values indexed gives
    /// InProgress, not MissingData.
    /// </summary>
    public AiSearchIndexerStatusEnum Status 
    { 
        get 
        { 
            if (IndexerError) { return AiSearchIndexerStatusEnum.Error; }
            if (IndexerIsRunning) { return AiSearchIndexerStatusEnum.InProgress; }
            if (MissingIndexedFieldValues) { return AiSearchIndexerStatusEnum.MissingData; }

            return AiSearchIndexerStatusEnum.Ok; 
        } 
    }

    public bool IndexerIsRunning { get; set; }

    public string? IndexName { get; set; }

    public bool IndexIsInitialized { get; set; }

    #endregion

    public AiSearchAdministrationViewModel(IHttpContextAccessor httpContextAccessor) 
        : base(httpContextAccessor)
    {
    }
}


public class SynonymsMapGridViewModel
{
    #region Properties

    public string Name { get; set; }

    #endregion

    #region Load methods

    public void Load(SynonymMap synonymMap)
    {
        Name = synonymMap.Name;
    }

    #endregion
}
