/*
 * Defines the base cache key name used for browser extension search results.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.BLL.Api.Cache
{
    public static class ApiCacheKeys
    {
        public const string BrowserExtensionSearchResults = "BrowserExtensionSearchResults";
    }
}
