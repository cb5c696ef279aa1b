/*
 * Relays cache change notifications to translation consumers and clears the three translation
 * caches on demand. The constructor subscribes to the static CacheEventsHub.CacheModified event.
 * The handler drops read events and re-raises clears and changes to the translation label and item
 * collections as TranslationCacheUpdated, passing the original arguments on.
 * TranslationLabelResult carries the outcome of a translation update.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Cache;
using NLog;

namespace CalreVik.BLL.Services.Globalization;

/// <inheritdoc cref="ITranslationCacheHelper"/>
public class TranslationCacheHelper : ITranslationCacheHelper
{
    private static readonly ILogger Logger = LogManager.GetLogger("TranslationSystem");

    private readonly ITranslationGroupService _translationGroupService;
    private readonly ITranslationItemService _translationItemService;
    private readonly ITranslationLabelService _translationLabelService;

    public TranslationCacheHelper(ITranslationGroupService translationGroupService, ITranslationItemService translationItemService, ITranslationLabelService translationLabelService)
    {
        _translationGroupService = translationGroupService;
        _translationItemService = translationItemService;
        _translationLabelService = translationLabelService;
        // The static hub keeps a reference to this instance through the handler, and every helper
        // that is constructed adds its own subscription.
        CacheEventsHub.CacheModified += OnCacheServiceCacheUpdated;
    }
    /// <summary>
    /// Clears the group, item and label service caches one after another.
    /// </summary>
    public void ClearTranslationCache()
    {
        _translationGroupService.ClearCache();
        _translationItemService.ClearCache();
        _translationLabelService.ClearCache();
    }
    /// <inheritdoc cref="ITranslationCacheHelper.TranslationCacheUpdated"/>
    public event EventHandler<CacheUpdateEventArgs>? TranslationCacheUpdated;

    private void OnCacheServiceCacheUpdated(object? sender, CacheUpdateEventArgs args)
    {
        // Ignore cache read Events
        if (args.CacheEvent == CacheEventsEnum.CacheRead)
        {
            return;
        }

        // A clear is forwarded whatever collection key it carries; other writes are forwarded only
        // for the two translation collection keys named here.
        if (args.CacheEvent == CacheEventsEnum.CacheClear || args.ItemCollectionKey == "TranslationLabelsCollectionKey" || args.ItemCollectionKey == "TranslationItemsCollectionKey")
        {
            Logger.Debug($"Raising TranslationCacheUpdated event for {args.CacheEvent} occured on {args.ItemCollectionKey}");
            TranslationCacheUpdated?.Invoke(this, args);
        }
    }
}

public class TranslationLabelResult
{
    public TranslationResultEnum TranslationResultEnum { get; set; }
    public Core.Entities.Globalization.TranslationLabel? TranslationLabel { get; set; }
    public List<Contracts.Constants.Globalization.TranslationLabelTypes> ChangeLabels { get; set; }

    public TranslationLabelResult()
    {
        // Starts empty so callers can add changed label types without a null check.
        ChangeLabels = new List<Contracts.Constants.Globalization.TranslationLabelTypes>();
    }
}
