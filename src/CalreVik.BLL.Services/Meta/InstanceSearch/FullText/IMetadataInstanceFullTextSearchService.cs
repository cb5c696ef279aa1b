using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FullTextSearch;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.FullText
{
    /// <summary>
    /// Full-text search backed by Azure Search. Rights are applied through rolesByDomain and
    /// allowedStateIds.
    /// </summary>
    public interface IMetadataInstanceFullTextSearchService
    {
        /// <summary>
        /// Gets the metadata by content using Azure Search
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="languageId">The language id</param>
        /// <param name="rolesByDomain">The user's roles filtered by domain for the given search on the current domain</param>
        /// <param name="searchKey">The search key for visitor and anonymous user, string Identifier from cookie in browser or from user Id for registered user</param>
        /// <param name="allowedStateIds">Information about rights at domain type and state level</param>
        /// <param name="searchMode">The search mode: grouping of metadata instances on their metadata types to dispolay</param>
        /// <param name="exactPhraseMode">the option selected to search full entry or composed expressions</param>
        /// <param name="inclusiveSearchMode">the option selected to search with composed expression or with single words</param>
        /// <param name="metadataTypes">metadatatype filters</param>
        /// <param name="workflowStates">workflow state filters</param>
        /// <param name="checkCaseSensitive">check if search must be case-sensitive option</param>
        /// <param name="metadataIds">metadata ids filter to use - added for bookmarks</param>
        /// <param name="forDataMarketplace">search for data marketplace metadata</param>
        /// <param name="typedText"> text typed by user to reboundaries</param>
        /// <returns>List of SearchMetadataInstancesList model</returns>
        SearchMetadataInstancesList GetByContent(string content, long languageId, List<RoleAndDomain> rolesByDomain, string searchKey, List<long> allowedStateIds, SearchModeEnum searchMode = SearchModeEnum.SearchByMetadataInstances, ExactPhraseModeEnum exactPhraseMode = ExactPhraseModeEnum.NoSelection,
            InclusiveSearchModeEnum inclusiveSearchMode = InclusiveSearchModeEnum.NoSelection, Dictionary<long, List<long>> metadataTypes = null, Dictionary<long, List<long>> workflowStates = null, bool checkCaseSensitive = false, List<long> metadataIds = null, bool forDataMarketplace = false, string typedText = null);

        /// <summary>
        /// Gets a list of metadata instances by content using Azure Search for autocomplete features.
        /// </summary>
        /// <param name="content">The content to search.</param>
        /// <param name="languageId">The language id</param>
        /// <param name="rolesByDomain">The user's roles filtered by domain for the given search on the current domain</param>
        /// <param name="originRequestEnum">The source of the autocomplete origin request</param>
        /// <param name="allowedStateIds">Information about rights at domain type and state level</param>
        /// <returns>A list of MetadataInstances that match the content.</returns>
        List<MetadataInstance> GetByContentForAutoComplete(string content, long languageId, List<RoleAndDomain> rolesByDomain, AutoCompleteOriginRequestEnum originRequestEnum, List<long> allowedStateIds);

        /// <summary>
        /// Defines a dictionnary with information about metadata types.
        /// </summary>
        /// <param name="metadataTypes">The content.</param>
        /// <param name="isSearchMore">The indication that the search must be a wildcard for search more.</param>
        /// <returns>list of metadata id and list of fields id</returns>
        Dictionary<long, List<long>> DefineMetadataFilterContentForField(List<MetadataType> metadataTypes, bool isSearchMore = false, bool forMarketplace = false);


        /// <summary>
        /// Defines a dictionnary with information about metadata types.
        /// </summary>
        /// <param name="metadataTypes">The content.</param>
        /// <returns>list of metadata id and list of fields id that are urls</returns>
        Dictionary<long, List<long>> DefineMetadataFilterContentForUrlField(List<MetadataType> metadataTypes);
    }
}
