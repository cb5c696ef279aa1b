using CalreVik.Framework.Cache;

namespace CalreVik.BLL.Services.Globalization;

/// <summary>
/// Handles clearing the cache for the translation.
/// </summary>
public interface ITranslationCacheHelper
{
    /// <summary>
    /// Clears the translation cache completely.
    /// </summary>
    void ClearTranslationCache();
    /// <summary>
    /// Use this event if you want to know when the Translation Cache is updated.
    /// </summary>
    event EventHandler<CacheUpdateEventArgs> TranslationCacheUpdated;
}
