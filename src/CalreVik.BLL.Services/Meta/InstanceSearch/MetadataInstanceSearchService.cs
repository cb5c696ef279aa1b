/*
 * Finds metadata instances by text, name, composite key or type, and builds the lists of
 * favorite-related events used for the dashboard and for notification mail. The simple searches
 * build a criteria object and delegate to the metadata instance service, and some of them then
 * narrow the result by the domains of a right filter. The event searches start from a set of
 * favorites. They expand each favorite into a one-level hierarchy with the metadata linked to it
 * through the Parent or Source link terminations. They then scan that hierarchy for items created,
 * updated or commented after a given date. These steps share state through instance fields that
 * each entry call resets, so GetByMetadataEventType relies on
 * GetFavoritesMetadataInstanceForDashboard or GetMetadataInstanceForMail having filled them first.
 */
using System.Collections.Concurrent;
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.Predicates;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Favorite;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Scheduling.Model;
using MoreLinq;
using NLog;

namespace CalreVik.BLL.Services.Meta.InstanceSearch;

/// <summary>
/// Keeps per-call working state in its fields, so two event searches running at the same time on
/// one instance would mix their data.
/// </summary>
public class MetadataInstanceSearchService
    : IMetadataInstanceSearchService
{
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
    private readonly PredicateRunner _predicateRunner;
    private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
    private readonly IFavoriteService _favoriteService;
    private readonly IUserCommentService _userCommentService;
    private readonly IAssociationLinkTerminationService _associationLinkTerminationService;

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Favorites that drive the current event search: the dashboard call takes them from its
    /// argument, the mail call from every stored favorite.
    /// </summary>
    private List<Core.Entities.Meta.Favorite> _favorites;
    /// <summary>
    /// Each favorite's metadata with its linked metadata, built by GetMetadataHierarchyForMail and
    /// scanned by the three per-event searches.
    /// </summary>
    private List<MetadataHierarchyForMail> _trackedMetadata;
    /// <summary>
    /// Filled only during the MetadataAdded search; it maps a favorite's metadata to the creation
    /// times of its newly created linked metadata, later turned into MetadataCardsAdded events.
    /// </summary>
    private Dictionary<MetadataInstance, List<DateTime>> _metadataHierarchyAdded;
    /// <summary>
    /// Filled during the comment search; it maps a metadata id to the creation time of its newest
    /// comment, and the first time stored for an id is kept.
    /// </summary>
    private Dictionary<long, DateTime> _dicLastCommentForMetadata;
        
    /// <summary>
    /// Only the metadata instance service and the predicate runner are checked for null; the other
    /// dependencies are stored as given.
    /// </summary>
    public MetadataInstanceSearchService(
        IMetadataInstanceService metadataInstanceService, 
        PredicateRunner predicateRunner,
        IAssociationDefinitionSearchService associationDefinitionSearchService,
        IAssociationInstanceSearchService associationInstanceSearchService,
        IFavoriteService favoriteService,
        IUserCommentService userCommentService,
        IAssociationLinkTerminationService associationLinkTerminationService,
        ILanguageService languageService)
    {
        _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
        _predicateRunner = predicateRunner ?? throw new ArgumentNullException(nameof(predicateRunner));
        _associationDefinitionSearchService = associationDefinitionSearchService;
        _associationInstanceSearchService = associationInstanceSearchService;
        _favoriteService = favoriteService;
        _userCommentService = userCommentService;
        _associationLinkTerminationService = associationLinkTerminationService;
    }

    /// <summary>
    /// Text search through the predicate-based GetAllFor, so matching runs in memory over every
    /// instance loaded by the service.
    /// </summary>
    public IEnumerable<MetadataInstance> GetByContent(string content, MetadataType metadataType = null,
        bool searchOnMainLabelOnly = true,
        MetadataRightFilter metadataRightFilter = null, MetadataCategory metadataCategory = null,
        MetadataFamily metadataFamily = null)
    {
        MetadataInstanceSearchCriteria criteria =
            new MetadataInstanceSearchCriteria(metadataType, metadataRightFilter)
            {
                StringContent = content,
                StringSearchOnMainLabelOnly = searchOnMainLabelOnly,
                MetadataCategory = metadataCategory,
                MetadataFamily = metadataFamily
            };

        return GetAllFor(criteria);
    }

    /// <summary>
    /// Works like GetByContent but sets Fields to limit the text match to the given field ids, and
    /// takes no family.
    /// </summary>
    public IEnumerable<MetadataInstance> GetByContentInSpecificFields(string content, List<long> fields,
        MetadataType metadataType = null, bool searchOnMainLabelOnly = true,
        MetadataRightFilter metadataRightFilter = null, MetadataCategory metadataCategory = null)
    {
        MetadataInstanceSearchCriteria criteria =
            new MetadataInstanceSearchCriteria(metadataType, metadataRightFilter)
            {
                StringContent = content,
                StringSearchOnMainLabelOnly = searchOnMainLabelOnly,
                MetadataCategory = metadataCategory,
                Fields = fields
            };

        return GetAllFor(criteria);
    }
    
    public IList<MetadataInstance> GetByName(string name, MetadataRightFilter metadataRightFilter = null,
        MetadataCategory metadataCategory = null, MetadataFamily metadataFamily = null,
        MetadataType metadataType = null)
    {
        // State ids come from the right filter when one is given; a null category, family or type
        // passes a null id to the criteria.
        CalreVik.DAL.Criteria.MetadataCriteria metadataCriteria = new(stateIds: metadataRightFilter?.StateIds.ToList())
        {
            MetadataCategoryId = metadataCategory?.Id,
            MetadataFamilyId = metadataFamily?.Id,
            MetadataTypeId = metadataType?.Id
        };
        // The database criteria narrow the candidates, then the main label must equal name with
        // ordinal, case-sensitive equality, so a name that differs only in case or spacing finds
        // nothing.
        return _metadataInstanceService
            .GetAllFor(
                metadataCriteria)
            .Where(m => m.GetMainLabel() == name)
            .ToList();
    }

    /// <summary>
    /// Builds dashboard events for the given favorites: one entry per metadata and event type for
    /// additions, updates and comments, plus one MetadataCardsAdded entry per favorite whose linked
    /// metadata gained new items. Every entry carries the date of its event.
    /// </summary>
    public List<FavoriteEventTime> GetFavoritesMetadataInstanceForDashboard(
        List<Core.Entities.Meta.Favorite> favorites, DateTime fromDate)
    {
        _favorites = favorites;

        // Must run before the event searches, which read this hierarchy rather than the favorites.
        _trackedMetadata = GetMetadataHierarchyForMail();

        // Fresh dictionaries, so results from an earlier call on this instance do not leak into
        // this one.
        _metadataHierarchyAdded = new Dictionary<MetadataInstance, List<DateTime>>();
        _dicLastCommentForMetadata = new Dictionary<long, DateTime>();

        List<FavoriteEventTime> metadataToNotify = new List<FavoriteEventTime>();

        // Order matters: the MetadataAdded pass fills _metadataHierarchyAdded, which the loop
        // below reads, and the comment pass fills _dicLastCommentForMetadata before its own dates
        // are looked up.
        SearchMetadataInstanceForEventTypeForDashboard(metadataToNotify, fromDate, MetadataEventType.MetadataAdded);
        SearchMetadataInstanceForEventTypeForDashboard(metadataToNotify, fromDate, MetadataEventType.MetadataUpdated);
        SearchMetadataInstanceForEventTypeForDashboard(metadataToNotify, fromDate, MetadataEventType.MetadataCommentsAdded);

        foreach (KeyValuePair<MetadataInstance, List<DateTime>> metadataHierarchy in _metadataHierarchyAdded)
        {
            if (metadataHierarchy.Value.Any())
            {
                // Takes the newest creation time among the favorite's new linked metadata; for
                // example, children created at t1 and a later t2 give one MetadataCardsAdded event
                // dated t2.
                DateTime lastDate =
                    metadataHierarchy.Value.OrderByDescending(x => x).FirstOrDefault();
                if (lastDate != default)
                {
                    metadataToNotify.Add(new FavoriteEventTime(metadataHierarchy.Key,
                        MetadataEventType.MetadataCardsAdded, lastDate));
                }
            }
            
        }
        
        return metadataToNotify;
    }
    
    /// <summary>
    /// Adds one FavoriteEventTime per metadata found for eventType, dated by its creation time, its
    /// update time, or its newest comment time, depending on the event type.
    /// </summary>
    private void SearchMetadataInstanceForEventTypeForDashboard(List<FavoriteEventTime> metadataWithEvent,
        DateTime fromDate, MetadataEventType eventType)
    {
        IEnumerable<MetadataInstance> metadataAdded = GetByMetadataEventType(eventType, fromDate);

        foreach (MetadataInstance metadataInstance in metadataAdded)
        {
            // Stays null for an event type not handled below, for a comment event with no stored
            // time, or when the chosen time is null, and such metadata are skipped.
            DateTime? dateMetadata = default;
            
            if (eventType == MetadataEventType.MetadataAdded)
            {
                dateMetadata = metadataInstance.CreationTime;
            }
            else if (eventType == MetadataEventType.MetadataUpdated)
            {
                dateMetadata = metadataInstance.UpdateTime;
            }
            else if (eventType == MetadataEventType.MetadataCommentsAdded)
            {
                // GetMetadataInstanceCommentedFrom builds its list eagerly, so it filled this
                // dictionary while GetByMetadataEventType ran above.
                if (_dicLastCommentForMetadata.ContainsKey(metadataInstance.Id.Value))
                {
                    dateMetadata = _dicLastCommentForMetadata[metadataInstance.Id.Value];
                }
            }
            
            
            if (dateMetadata.HasValue)
            {
                metadataWithEvent.Add(new FavoriteEventTime(metadataInstance, eventType, dateMetadata.Value));
            }
        }
    }

    /// <summary>
    /// Builds mail notifications over every stored favorite: for each event type whose setting is
    /// enabled, one pair per metadata found. Unlike the dashboard path, it yields no dates and no
    /// MetadataCardsAdded entries, although the added pass still fills _metadataHierarchyAdded.
    /// </summary>
    public List<KeyValuePair<MetadataEventType, MetadataInstance>> GetMetadataInstanceForMail(
        List<ApplicationSetting> notificationSettings, DateTime fromDate)
    {
        _favorites = _favoriteService.GetAll().ToList();

        _trackedMetadata = GetMetadataHierarchyForMail();

        _metadataHierarchyAdded = new Dictionary<MetadataInstance, List<DateTime>>();
        _dicLastCommentForMetadata = new Dictionary<long, DateTime>();

        List<KeyValuePair<MetadataEventType, MetadataInstance>> metadataToNotify =
            new List<KeyValuePair<MetadataEventType, MetadataInstance>>();

        // Each pass checks its own setting, so a disabled event type adds nothing to the list.
        SearchMetadataInstanceForEventType(metadataToNotify, fromDate, MetadataEventType.MetadataAdded, notificationSettings);
        SearchMetadataInstanceForEventType(metadataToNotify, fromDate, MetadataEventType.MetadataUpdated, notificationSettings);
        SearchMetadataInstanceForEventType(metadataToNotify, fromDate, MetadataEventType.MetadataCommentsAdded, notificationSettings);

        return metadataToNotify;
    }

    /// <summary>
    /// Turns each favorite into a hierarchy node holding its metadata and the metadata linked to
    /// it, loading all needed instances in one call by id. Each favorite must carry a MetadataId,
    /// since its Value is read directly.
    /// </summary>
    private List<MetadataHierarchyForMail> GetMetadataHierarchyForMail()
    {
        List<MetadataHierarchyForMail> metadataForMail = new List<MetadataHierarchyForMail>();

        // To avoid the lazy enumeration
        Dictionary<long, List<long>> underlyingMetadataIdsByMetadata = GetAllUnderlyingMetadataIdsByMetadata();
        // Favorite ids plus every linked id, possibly with repeats, all passed to the single load
        // below.
        List<long> allMetadataIds = GetAllMetadataIdsForFavorites(underlyingMetadataIdsByMetadata);

        List<MetadataInstance> allMetadata = _metadataInstanceService.GetByIdsFromDataBase(allMetadataIds);

        foreach (Core.Entities.Meta.Favorite favorite in _favorites)
        {
            // A null result means the load returned no instance with the favorite's id, so that
            // favorite is logged and skipped.
            MetadataInstance metadataInstance = allMetadata.Where(mi => mi.Id == favorite.MetadataId.Value).FirstOrDefault();
            if (metadataInstance == null)
            {
                Logger.Info("This metadata no longer exists, it has been removed from the repository.");
                continue;
            }

            MetadataHierarchyForMail hierarchyForMail = new MetadataHierarchyForMail()
            {
                MetadataInstance = metadataInstance
            };

            // The dictionary has a key for every distinct favorite id, so this branch runs for
            // every favorite that has a loaded instance.
            if (underlyingMetadataIdsByMetadata.ContainsKey(favorite.MetadataId.Value))
            {
                List<long> underlyingMetadataIds =
                    underlyingMetadataIdsByMetadata[favorite.MetadataId.Value];

                // Linked instances become leaf nodes; their own links are not followed, so the
                // hierarchy is one level deep.
                List<MetadataHierarchyForMail> underlyingMetadata = allMetadata
                    .Where(mi => underlyingMetadataIds.Contains(mi.Id.Value))
                    .Select(mi => new MetadataHierarchyForMail() { MetadataInstance = mi }).ToList();

                hierarchyForMail.UnderlyingMetadata = underlyingMetadata;
            }

            metadataForMail.Add(hierarchyForMail);
        }
        // Distinct relies on the equality defined by MetadataHierarchyForMail.
        return metadataForMail.Distinct().ToList();
    }

    /// <summary>
    /// Concatenates the favorite metadata ids with every linked id in the dictionary without
    /// removing repeats; for example, favorites 1 and 2 both linked to 7 give 1, 2, 7, 7.
    /// </summary>
    private List<long> GetAllMetadataIdsForFavorites(Dictionary<long, List<long>> underlyingMetadataIds)
    {
        List<long> allMetadataIds = _favorites.Select(ms => ms.MetadataId.Value).ToList();

        foreach (KeyValuePair<long, List<long>> metadata in underlyingMetadataIds)
        {
            allMetadataIds.AddRange(metadata.Value);
        }

        return allMetadataIds;
    }
    
    /// <summary>
    /// Retrieve all the metadata instance id that are linked with the metadata tracked by the users through
    /// specific definitions and over specific link terminations
    /// </summary>
    private Dictionary<long, List<long>> GetAllUnderlyingMetadataIdsByMetadata()
    {
        // The terminations are looked up by the names Parent and Source; each lookup must return
        // one with an id, since Id.Value is read directly.
        long parentLinkTerminationId =
            _associationLinkTerminationService.GetByName("Parent").Id.Value;

        long sourceLinkTerminationId =
            _associationLinkTerminationService.GetByName("Source").Id.Value;

        // Only associations whose definition is among those returned for favorites count as links.
        List<long> definitionLinkForNotificationIds =
            _associationDefinitionSearchService.GetAssociationDefinitionsForFavorites()
                .Select(ad => ad.Id.Value).ToList();

        List<long> linkTerminationForNotificationIds =
            new List<long>() { parentLinkTerminationId, sourceLinkTerminationId };
        
        // Distinct gives each favorite metadata a single entry, since Add throws on a repeated
        // key.
        IEnumerable<long> metadataIds =
            _favorites.Select(ms => ms.MetadataId.Value).Distinct();

        Dictionary<long, List<long>> dicMetadata = new Dictionary<long, List<long>>();

        foreach (long metadataId in metadataIds)
        {
            // ToList runs the lazy iterator at once, so each favorite's associations are queried
            // here, one time.
            dicMetadata.Add(metadataId,
                GetMetadataInstanceIdsLinked(metadataId, linkTerminationForNotificationIds, definitionLinkForNotificationIds)
                    .ToList());
        }

        return dicMetadata;
    }

    /// <summary>
    /// Lazy iterator over the associations of metadataId on the given terminations, limited to the
    /// authorized definitions, that yields the id of the first element pointing to another
    /// metadata. An association with elements for 5 and 9, queried with 5, yields 9; one whose
    /// elements all point to metadataId yields 0, the default of long.
    /// </summary>
    private IEnumerable<long> GetMetadataInstanceIdsLinked(long metadataId, List<long> linkTerminationIds,
        List<long> authorizedAssociationDefinitionIds)
    {
        IEnumerable<AssociationInstance> existingAssociations =
            _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminations(new List<long>(){metadataId}, linkTerminationIds)
            .Where(a => authorizedAssociationDefinitionIds.Contains(a.AssociationDefinitionId.Value));
        
        foreach (AssociationInstance existingAssociation in existingAssociations)
        {
            yield return existingAssociation.InstanceElements
                .Where(ie => ie.MetadataId != metadataId)
                .Select(ie => ie.MetadataId.Value)
                .FirstOrDefault();
        }
    }
    
    /// <summary>
    /// Adds a pair for every metadata with the event when a setting with the matching key exists
    /// and its boolean value is true; otherwise it only logs.
    /// </summary>
    private void SearchMetadataInstanceForEventType(
        List<KeyValuePair<MetadataEventType, MetadataInstance>> metadataToNotify, DateTime fromDate, 
        MetadataEventType eventType, List<ApplicationSetting> notificationSettings)
    {
        string requiredAppSetting = GetApplicationSettingForEventType(eventType);

        // The value check runs only for a setting whose key matches, and the nullable result of
        // GetValueAs is read through Value.
        if (notificationSettings.Any(s => s.SettingKey == requiredAppSetting && s.GetValueAs<bool>().Value))
        {
            Logger.Info($"Search for the metadata to be notified for the application setting : {requiredAppSetting}");

            IEnumerable<MetadataInstance> metadataAdded = GetByMetadataEventType(eventType, fromDate);
            // Count enumerates the result for the log, and ForEach enumerates it again to fill the
            // list.
            Logger.Info($"{metadataAdded.Count()} metadata founded.");

            metadataAdded.ForEach(mi => metadataToNotify.Add(new(eventType, mi)));
        }
        else
        {
            Logger.Info($"Notification for the application setting : {requiredAppSetting} are not required");
        }
    }

    /// <summary>
    /// Maps an event type to the key of the application setting that enables its mail. Any other
    /// type logs a warning and gives null, which then matches only a setting whose key is null.
    /// </summary>
    private string GetApplicationSettingForEventType(MetadataEventType eventType)
    {
        switch (eventType)
        {
            case MetadataEventType.MetadataAdded:
                return "Notification_Action_CreateMetadata";
            case MetadataEventType.MetadataUpdated:
                return "Notification_Action_UpdateMetadata";
            case MetadataEventType.MetadataCommentsAdded:
                return "Notification_Action_AddComments";
            default:
                Logger.Warn($"Unknown MetadataEventType : {eventType.ToString()}");
                break;
        }

        return null;
    }

    /// <summary>
    /// Sends each type to its own search and removes repeats by id. An unknown type gives an empty
    /// list after a warning.
    /// </summary>
    public IEnumerable<MetadataInstance> GetByMetadataEventType(MetadataEventType metadataEventType, DateTime fromTime)
    {
        switch (metadataEventType)
        {
            case MetadataEventType.MetadataAdded:
                return GetMetadataInstanceAddedFrom(fromTime).DistinctBy(m => m.Id);
            case MetadataEventType.MetadataUpdated:
                return GetMetadataInstanceUpdatedFrom(fromTime).DistinctBy(m => m.Id);
            case MetadataEventType.MetadataCommentsAdded:
                return GetMetadataInstanceCommentedFrom(fromTime).DistinctBy(m => m.Id);
            default:
                Logger.Warn($"The type of event was not recognized : {metadataEventType.ToString()}");
                return new List<MetadataInstance>();
        }
    }
    
    /// <summary>
    /// Collects tracked favorites and linked metadata created after fromDate. For each favorite
    /// with links, it also records the creation times of its new linked metadata in
    /// _metadataHierarchyAdded.
    /// </summary>
    private IEnumerable<MetadataInstance> GetMetadataInstanceAddedFrom(DateTime fromDate)
    {
        List<MetadataInstance> metadataToNotify = new List<MetadataInstance>();

        foreach (MetadataHierarchyForMail metadataHierarchy in _trackedMetadata)
        {
            // A null CreationTime never passes this test, as a lifted comparison with null is
            // false.
            if (metadataHierarchy.MetadataInstance.CreationTime > fromDate)
                metadataToNotify.Add(metadataHierarchy.MetadataInstance);

            if (metadataHierarchy.UnderlyingMetadata.Any())
            {
                // Add underlying and parent
                IEnumerable<MetadataInstance> underlyingMetadataToBeNotified = metadataHierarchy.UnderlyingMetadata
                    .Where(m => m.MetadataInstance.CreationTime > fromDate)
                    .Select(m => m.MetadataInstance);

                metadataToNotify.AddRange(underlyingMetadataToBeNotified);

                // A favorite with links gets an entry even when none of them is new, leaving an
                // empty list that the dashboard loop skips.
                if (!_metadataHierarchyAdded.ContainsKey(metadataHierarchy.MetadataInstance))
                {
                    _metadataHierarchyAdded.Add(metadataHierarchy.MetadataInstance, new List<DateTime>());
                }

                // The Where clause lets through only non-null creation times, so Value holds here;
                // the lazy query is evaluated again at this point.
                _metadataHierarchyAdded[metadataHierarchy.MetadataInstance].AddRange(underlyingMetadataToBeNotified.Select(um => um.CreationTime.Value));
            }
        }

        return metadataToNotify.AsReadOnly().Distinct();
    }

    /// <summary>
    /// Same scan as the added search but on UpdateTime, and it records no side data.
    /// </summary>
    private IEnumerable<MetadataInstance> GetMetadataInstanceUpdatedFrom(DateTime fromDate)
    {
        List<MetadataInstance> metadataToNotify = new List<MetadataInstance>();

        foreach (MetadataHierarchyForMail metadataHierarchy in _trackedMetadata)
        {
            if (metadataHierarchy.MetadataInstance.UpdateTime > fromDate)
                metadataToNotify.Add(metadataHierarchy.MetadataInstance);

            if (metadataHierarchy.UnderlyingMetadata.Any())
            {
                // Add underlying and parent
                metadataToNotify.AddRange(metadataHierarchy.UnderlyingMetadata
                    .Where(m => m.MetadataInstance.UpdateTime > fromDate)
                    .Select(m => m.MetadataInstance));
            }
        }

        return metadataToNotify.Distinct();
    }

    /// <summary>
    /// Finds tracked favorites and linked metadata that received a non-deleted comment after
    /// fromDate, and stores each one's newest comment time in _dicLastCommentForMetadata for the
    /// dashboard.
    /// </summary>
    private IEnumerable<MetadataInstance> GetMetadataInstanceCommentedFrom(DateTime fromDate)
    {
        List<MetadataInstance> metadataToNotify = new List<MetadataInstance>();

        // Loads every comment and filters in memory; a comment with a null creation time fails the
        // date test.
        List<UserComment> metadataComments = _userCommentService.GetAll()
                        .Where(uc => !uc.IsDeleted && uc.CreationTime > fromDate).ToList();

        // The ids stay nullable so they compare directly with MetadataInstance.Id.
        List<long?> commentedMetadataIds = metadataComments.Select(uc => uc.MetadataId).ToList();

        foreach (MetadataHierarchyForMail metadataHierarchy in _trackedMetadata)
        {
            if (commentedMetadataIds.Contains(metadataHierarchy.MetadataInstance.Id))
            {
                metadataToNotify.Add(metadataHierarchy.MetadataInstance);

                GetLastCommentAddedEventDateTimeForMetadata(metadataComments, metadataHierarchy.MetadataInstance.Id.Value);
            }
                
            if (metadataHierarchy.UnderlyingMetadata.Any())
            {
                IEnumerable<MetadataInstance> underlyingMetadataToBeNotified = metadataHierarchy.UnderlyingMetadata
                    .Where(m => commentedMetadataIds.Contains(m.MetadataInstance.Id))
                    .Select(m => m.MetadataInstance);

                // Add underlying and parent
                metadataToNotify.AddRange(underlyingMetadataToBeNotified);

                // Stores the newest comment time for each commented linked metadata; the Where
                // query is evaluated again here.
                underlyingMetadataToBeNotified.ForEach(um => 
                    GetLastCommentAddedEventDateTimeForMetadata(metadataComments, um.Id.Value));
            }
        }

        return metadataToNotify.Distinct();
    }

    /// <summary>
    /// Stores rather than returns: it finds the newest comment of metadataId and records its time
    /// unless the id already has one. A metadata reached both as a favorite and as a link gets the
    /// same newest time either way.
    /// </summary>
    private void GetLastCommentAddedEventDateTimeForMetadata(List<UserComment> comments, long metadataId)
    {
        UserComment lastComment = comments.Where(mc => mc.MetadataId == metadataId)
            .OrderByDescending(mc => mc.CreationTime).FirstOrDefault();

        if (lastComment != null)
        {
            if (lastComment.CreationTime.HasValue && !_dicLastCommentForMetadata.ContainsKey(metadataId))
                _dicLastCommentForMetadata.Add(metadataId, lastComment.CreationTime.Value);
        }
    }
    
    /// <summary>
    /// Finds by composite key through the database criteria, optionally including deleted
    /// instances. When the filter has domain ids, only instances whose domain is among them are
    /// kept, and instances without a domain are dropped; otherwise the list comes back unfiltered.
    /// </summary>
    public IList<MetadataInstance> GetByCompositeKey(string compositeKey, MetadataRightFilter metadataRightFilter = null, bool allowDeleted = false)
    {
        CalreVik.DAL.Criteria.MetadataCriteria metadataCriteria = new(stateIds: metadataRightFilter?.StateIds, allowDeleted: allowDeleted)
        {
            CompositeKey = compositeKey
        };
        IList<MetadataInstance> metadataInstances = _metadataInstanceService.GetAllFor(metadataCriteria);

        if (metadataRightFilter?.DomainIds != null && metadataRightFilter.DomainIds.Any())
        {
            // A SortedSet gives logarithmic lookups for the per-instance domain test.
            SortedSet<long> sortedDomainIds = new SortedSet<long>(metadataRightFilter.DomainIds!);

            return metadataInstances.Where(
                m => m.GetDomainId().HasValue && sortedDomainIds.Contains(m.GetDomainId().Value)).ToList();
        }

        return metadataInstances;
    }

    /// <summary>
    /// Same domain filtering as GetByCompositeKey, with the database criteria set from the type id,
    /// the state ids and allowDeleted; a null type passes a null id.
    /// </summary>
    public IList<MetadataInstance> GetAllFor(Core.Entities.Meta.MetadataType metadataType,
        bool allowDeleted = false, MetadataRightFilter metadataRightFilter = null)
    {
        CalreVik.DAL.Criteria.MetadataCriteria metadataCriteria = new(metadataType?.Id,
            metadataRightFilter?.StateIds, allowDeleted);
        IList<MetadataInstance> metadataInstances = _metadataInstanceService.GetAllFor(metadataCriteria);

        if (metadataRightFilter?.DomainIds != null && metadataRightFilter != null && metadataRightFilter.DomainIds.Any())
        {
            SortedSet<long> sortedDomainIds = new SortedSet<long>(metadataRightFilter?.DomainIds!);

            return metadataInstances.Where(
                m => m.GetDomainId().HasValue && sortedDomainIds.Contains(m.GetDomainId().Value)).ToList();
        }

        return metadataInstances;
    }

    /// <summary>
    /// Same as the overload above, but allowDeleted is left to the criteria's default.
    /// </summary>
    public IList<MetadataInstance> GetAllForMetadataType(MetadataType metadataType, MetadataRightFilter metadataRightFilter = null)
    {
        CalreVik.DAL.Criteria.MetadataCriteria metadataCriteria = new(metadataType?.Id,
            metadataRightFilter?.StateIds);
        IList<MetadataInstance> metadataInstances = _metadataInstanceService.GetAllFor(metadataCriteria);

        if (metadataRightFilter?.DomainIds != null && metadataRightFilter != null && metadataRightFilter.DomainIds.Any())
        {
            SortedSet<long> sortedDomainIds = new SortedSet<long>(metadataRightFilter?.DomainIds!);

            return metadataInstances.Where(
                m => m.GetDomainId().HasValue && sortedDomainIds.Contains(m.GetDomainId().Value)).ToList();
        }

        return metadataInstances;
    }
    
    /// <summary>
    /// Loads every instance as a list and applies the criteria's predicate in memory through
    /// PredicateRunner.SafeExecute. When main-label sorting is enabled, the sorted result is
    /// evaluated lazily each time it is enumerated.
    /// </summary>
    public IEnumerable<MetadataInstance> GetAllFor(MetadataInstanceSearchCriteria criteria)
    {
        IEnumerable<MetadataInstance> metadataInstances =
            _predicateRunner.SafeExecute(criteria.WherePredicate(), _metadataInstanceService.GetAllAsList());

        if (criteria.EnableMainLabelSorting)
        {
            metadataInstances = metadataInstances.OrderBy(m => m.GetMainLabel());
        }

        return metadataInstances;
    }

    /// <summary>
    /// Lazy iterator: for each parent-or-source definition of the instance's type, it searches the
    /// associations containing the instance under the right filter and yields the metadata of the
    /// elements that FindOtherMetadata returns. Elements with null metadata are skipped, and a
    /// metadata reached through several associations is yielded once for each.
    /// </summary>
    public IEnumerable<MetadataInstance> GetParentsOrSourcesOfMetadata(MetadataInstance initialMetadata,
        MetadataRightFilter filterRight = null)
    {
        IEnumerable<AssociationDefinition> associationDefinitions =
            _associationDefinitionSearchService.GetParentOrSourceAssociationDefinitions(
                initialMetadata.MetadataType);

        foreach (AssociationDefinition associationDefinition in associationDefinitions)
        {
            // A new criteria for each definition, so each search is limited to that one
            // definition.
            AssociationInstanceSearchCriteria criteria = new();
            criteria.AddAssociationDefinition(associationDefinition);
            criteria.RightFilter = filterRight;
            criteria.AddMetadataInstance(initialMetadata);

            IList<AssociationInstance>
                foundAssociationInstance = _associationInstanceSearchService.GetAllForCriteria(criteria);
            foreach (AssociationInstance foundInstance in foundAssociationInstance)
            {
                List<AssociationInstanceElement> foundInstanceElements =
                    foundInstance.InstanceElements.FindOtherMetadata(initialMetadata).ToList();
                foreach (AssociationInstanceElement foundInstanceElement in foundInstanceElements)
                {
                    MetadataInstance foundMetadataInstance = foundInstanceElement.Metadata;

                    if (foundMetadataInstance != null)
                        yield return foundMetadataInstance;
                }
            }
        }
    }


}
