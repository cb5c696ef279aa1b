/*
 * Reads data-quality measurements, which are stored as association instances of definitions
 * flagged for data quality, and turns them into per-association histories, flat entry lists or one
 * aggregate quality state. Most reads follow the same path: find the qualifying definitions, load
 * their instances, bulk-load every metadata instance the elements point to, wrap each instance in
 * a DataQualityAssociationInstance, and group the wrappers by the set of metadata ids they
 * connect. Each group is then mapped by the shared _qualityEntryMapper, which must receive
 * InitializeDefinition for the group's definition before LoadQualityEntry is called on it.
 * Campaign reads also filter by domain groups and user rights, and they add empty placeholder
 * entries for control/observed pairs that have no stored value. State evaluation compares the
 * newest entries against thresholds and folds the per-entry results into one enum value.
 */
using Autofac;
using LinqKit;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.DataQuality;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.DataQuality
{
    /// <summary>
    /// Holds no per-call state of its own apart from what the injected mapper keeps between
    /// InitializeDefinition and LoadQualityEntry, so calls on one instance must not interleave
    /// those two steps for different definitions.
    /// </summary>
    public class DataQualityReadoutService : IDataQualityReadoutService
    {
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IDataQualityEntryMapper _qualityEntryMapper;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IDataQualityResultMapper _dataQualityResultMapper;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        /// <summary>
        /// Static and shared by every instance of the service, so its output is not tied to one
        /// request.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMetadataRecordRepository _metadataRecordRepository;
        private readonly MetadataRecordDALToBLLMapper _metadataMapper;
        private readonly IDomainService _domainService;

        /// <summary>
        /// All dependencies are injected; the first eleven are guarded with ArgumentNullException,
        /// so construction fails early if any of them is missing.
        /// </summary>
        public DataQualityReadoutService(IAssociationDefinitionSearchService associationDefinitionSearchService,
                                         IAssociationInstanceSearchService associationInstanceSearchService,
                                         IDataQualityEntryMapper qualityEntryMapper,
                                         IMetadataInstanceService metadataInstanceService,
                                         IMetadataInstanceSearchService metadataInstanceSearchService,
                                         IMetadataTypeService metadataTypeService,
                                         IDataQualityResultMapper dataQualityResultMapper,
                                         INavigationContextManager navigationContextManager,
                                         IWorkflowEngine workflowEngine,
                                         IAssociationInstanceService associationInstanceService,
                                         IDomainInDomainGroupService domainInDomainGroupService,
                                         IMetadataRecordRepository metadataRecordRepository,
                                         MetadataRecordDALToBLLMapper metadataMapper,
                                         IDomainService domainService,
                                         IAssociationLinkTerminationService associationLinkTerminationService)
        {
            _associationDefinitionSearchService = associationDefinitionSearchService ?? throw new ArgumentNullException(nameof(associationDefinitionSearchService));
            _associationInstanceSearchService = associationInstanceSearchService ?? throw new ArgumentNullException(nameof(associationInstanceSearchService));
            _qualityEntryMapper = qualityEntryMapper ?? throw new ArgumentNullException(nameof(qualityEntryMapper));
            _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
            _metadataInstanceSearchService = metadataInstanceSearchService ?? throw new ArgumentNullException(nameof(metadataInstanceSearchService));
            _metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(metadataTypeService));
            _dataQualityResultMapper = dataQualityResultMapper ?? throw new ArgumentNullException(nameof(dataQualityResultMapper));
            _navigationContextManager = navigationContextManager ?? throw new ArgumentNullException(nameof(navigationContextManager));
            _workflowEngine = workflowEngine ?? throw new ArgumentNullException(nameof(workflowEngine));
            _associationInstanceService = associationInstanceService ?? throw new ArgumentNullException(nameof(associationInstanceService));
            _domainInDomainGroupService = domainInDomainGroupService ?? throw new ArgumentNullException(nameof(domainInDomainGroupService));
            // From here on the arguments are assigned exactly as passed, without the null guard
            // used above; they are only dereferenced by the record-loading, domain and
            // right-filter paths.
            _metadataRecordRepository = metadataRecordRepository;
            _metadataMapper = metadataMapper;
            _domainService = domainService;
            _associationLinkTerminationService = associationLinkTerminationService;
        }

        /// <summary>
        /// Answers whether a metadata type takes part in at least one non-deleted, visible
        /// data-quality association definition, by adding a single element criterion for the type
        /// and checking whether the search returns anything.
        /// </summary>
        public bool DataQualityDefinitionExistForMetadataType(MetadataType metadataType)
        {
            // Campaign and control types are answered false without any query, even if a
            // definition lists them as elements, so callers never treat them as observed metadata.
            if (metadataType.Is("Campaigns") || metadataType.Is("Controls"))
            {
                return false;
            }

            var searchCriteria = new AssociationDefinitionCriteria()
            {
                DataQualityAssociationsOnly = true,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true
            };
            searchCriteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, null, null));
            return _associationDefinitionSearchService.FindAssociationDefinitions(searchCriteria).Any();
        }

        /// <summary>
        /// Iterator method: nothing is queried until the result is enumerated, and enumerating it a
        /// second time repeats every definition and instance lookup.
        /// </summary>
        public IEnumerable<DataQualityHistory> GetAllDataQualitySets()
        {
            var qualityAssociationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsForDataQuality();

            // Each definition is expanded into its own histories, so two definitions that link the
            // same metadata produce separate histories rather than one merged history.
            foreach (var associationDefinition in qualityAssociationDefinitions)
            {
                var qualitySets = GetAllSetsForDefinition(associationDefinition);

                foreach (var qualitySet in qualitySets)
                {
                    yield return qualitySet;
                }
            }
        }

        /// <summary>
        /// Also lazy, but once enumeration starts the definition list is materialized with ToList,
        /// so the definition search runs only once per enumeration.
        /// </summary>
        public IEnumerable<DataQualityEntry> GetDataQualitySetsForType(MetadataType metadataType)
        {
            var qualityAssociationDefinitions = _associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).ToList();
            foreach (var associationDefinition in qualityAssociationDefinitions)
            {
                // Uses the database-backed instance search and yields flat entries, not histories;
                // no grouping by control survives past each definition.
                var qualitySets = GetAllSetsForDefinitionFromDb(associationDefinition);

                foreach (var qualitySet in qualitySets)
                {
                    yield return qualitySet;
                }
            }
        }

        /// <summary>
        /// Returns only the campaigns the user may see in the given domain, as restricted by the
        /// domain and the workflow states returned by GetMetadataRightFilter.
        /// </summary>
        public IEnumerable<MetadataInstance> GetAllCampaigns(IUserExtendedInfos user, long activeDomainId)
        {
            var campaignType = _metadataTypeService.GetByName("Campaigns");

            return _metadataInstanceSearchService.GetAllFor(campaignType, false, GetMetadataRightFilter(user, activeDomainId));
        }

        /// <summary>
        /// Lists the distinct measurement timestamps of one campaign's data-quality entries,
        /// resolving rights and domain groups against the campaign's own domain rather than the
        /// caller's active domain.
        /// </summary>
        public IEnumerable<DateTime> GetAllDistinctDatesWithQualityValueForCampaignId(long? campaignId, List<DomainRoleMetadataRights> userRights)
        {
            if (campaignId.HasValue)
            {
                var campaignMetadata = GetCampaignInstance(campaignId.Value);
                var allCampaingSetForCampaignMetadata = GetAllDataQualitySetsForMetadata(campaignMetadata, userRights, campaignMetadata.GetDomainId().GetValueOrThrow($"Unable to resolve active domain"));
                // Distinct compares full DateTime values, so two entries on the same day at
                // different times come back as two dates.
                return allCampaingSetForCampaignMetadata.SelectMany(d => d.Entries).Select(e => e.QualityDate).Distinct();
            }
            Logger.Debug("campaign id was null");
            // A missing campaign id yields null, not an empty sequence, so callers have to test
            // for null before enumerating.
            return null;
        }

        /// <summary>
        /// Two-stage pipeline: the optimized instance lookup applies the control, domain-group and
        /// rights filters, then GetAllSetsForAssociations groups the surviving instances into
        /// histories.
        /// </summary>
        public IList<DataQualityHistory> GetAllDataQualitySetsForMetadata(MetadataInstance metadata, List<DomainRoleMetadataRights> userRights, long activeDomainId)
        {
            var associationsInstances = GetAllDataQualityAssociationInstancesForMetadata(metadata, userRights, activeDomainId);
            return GetAllSetsForAssociations(associationsInstances);
        }

        /// <summary>
        /// Builds the full grid for one campaign and day: the stored entries of that day, plus
        /// placeholder entries with a null QualityValue for each allowed control/observed pair that
        /// has nothing stored.
        /// </summary>
        public IEnumerable<DataQualityEntry> GetAllDataQualityEntriesForCampaignIdAndQualityDate(long campaignId, DateTime qualityDate, List<DomainRoleMetadataRights> userRights, IUserExtendedInfos user)
        {
            var campaignMetadata = GetCampaignInstance(campaignId);
            // Throws if the campaign has no resolvable domain, because both the rights filtering
            // and the placeholder filtering are scoped to that domain.
            var campaignMetadataDomainId = campaignMetadata.GetDomainId().GetValueOrThrow($"Unable to resolve campaign domain");
            var dataQualityHistoriesForMetadata = GetAllDataQualitySetsForMetadata(campaignMetadata, userRights, campaignMetadataDomainId).ToList();
            var dataQualityEntriesForMetadata = GetPreloadedDataQualityEntries(campaignMetadata, qualityDate, user).ToList();
            // The day is matched by comparing .Date on both sides, so any time of day counts; an
            // entry at 18:30 matches a qualityDate of 09:00 on the same day.
            var allEntriesForCampaignMetadataAndQualityDate = dataQualityHistoriesForMetadata.SelectMany(d => d.Entries).Where(d => DateTime.Compare(d.QualityDate.Date, qualityDate.Date) == 0).ToList();

            // A placeholder is kept only when no stored entry has the same control id and
            // observed-metadata id. If control 5/observed 9 is stored, the placeholder for 5/9 is
            // dropped, but one for 5/10 is added.
            foreach (var entry in dataQualityEntriesForMetadata)
            {
                // The null-conditional ids make two entries whose Control (or ObservedMetadata) is
                // null count as the same pair.
                if (!allEntriesForCampaignMetadataAndQualityDate.Any(p => p.Control?.Id == entry.Control?.Id && p.ObservedMetadata?.Id == entry.ObservedMetadata?.Id))
                {
                    allEntriesForCampaignMetadataAndQualityDate.Add(entry);
                }
            }

            return allEntriesForCampaignMetadataAndQualityDate;
        }

        /// <summary>
        /// Loads every instance of one data-quality definition and groups them into histories; the
        /// true flag is passed to the instance search as given.
        /// </summary>
        public IEnumerable<DataQualityHistory> GetAllSetsForDefinition(AssociationDefinition qualityAssociationDefinition)
        {
            var associationInstances = _associationInstanceSearchService.GetAllForDefinition(qualityAssociationDefinition, true).ToList();
            return GetAllSetsForAssociations(associationInstances);
        }

        /// <summary>
        /// Database-backed variant of GetAllSetsForDefinition that returns flat entries instead of
        /// histories.
        /// </summary>
        public IList<DataQualityEntry> GetAllSetsForDefinitionFromDb(AssociationDefinition qualityAssociationDefinition)
        {
            var associationInstances = _associationInstanceSearchService.GetAllForDefinitionFromDb(qualityAssociationDefinition.SingleItemAsList());
            return GetAllDataQualityEntries(associationInstances).ToList();
        }

        /// <summary>
        /// First merges histories that observe the same non-campaign metadata, then takes the entry
        /// left at the end of each merged history after SortEntries; a history with no entries
        /// contributes a null element.
        /// </summary>
        public IList<DataQualityEntry> GetLastEntryByControl(IList<DataQualityHistory> dataQualityHistories)
        {
            return MergeDifferentCampaigns(dataQualityHistories).Select(dataQualityHistory => dataQualityHistory.Entries.LastOrDefault()).ToList();
        }

        /// <summary>
        /// Returns an empty list without querying when the metadata's type has no data-quality
        /// definition, which also covers Campaigns and Controls.
        /// </summary>
        private IList<DataQualityEntry> GetLastEntriesForMetadataInstance(MetadataInstance metadataInstance, List<DomainRoleMetadataRights> userRights)
        {
            if (!DataQualityDefinitionExistForMetadataType(metadataInstance.MetadataType))
            {
                return new List<DataQualityEntry>();
            }

            // Uses the metadata instance's own domain as the active domain, and throws if that
            // domain cannot be resolved.
            var dataQualityHistories = GetAllDataQualitySetsForMetadata(metadataInstance, userRights, metadataInstance.GetDomainId().GetValueOrThrow($"Unable to resolve active domain"));
            return GetLastEntryByControl(dataQualityHistories);
        }

        /// <summary>
        /// Collapses histories that differ only in their campaign. The group key is the set of ids
        /// of all non-campaign metadata, so {campaign 1, control 5, info 9} and {campaign 2,
        /// control 5, info 9} both key to {5, 9} and become one history.
        /// </summary>
        public IEnumerable<DataQualityHistory> MergeDifferentCampaigns(IEnumerable<DataQualityHistory> items)
        {
            // HashSet.CreateSetComparer compares the sets by content and ignores element order; a
            // metadata item with no Id makes GetValueOrThrow throw here.
            var sameItems = items
               .GroupBy(
                   i => new HashSet<long>(i.Metadata.Where(m => !m.MetadataType.Is("Campaigns")).Select(m => m.Id.GetValueOrThrow())),
                   i => i, 
                   HashSet<long>.CreateSetComparer())
               .ToList();

            // Lazy: the grouping runs on the first MoveNext, and each group is merged only when
            // its turn comes.
            foreach (var group in sameItems.ToList())
            {
                yield return Merge(group.ToList());
            }
        }

        /// <summary>
        /// Finds the associations between the given type and the Controls type that involve any of
        /// the given metadata instances; these carry the thresholds used by the grouped-entries
        /// overload of GetDataQualityStateForMetadata.
        /// </summary>
        public IList<AssociationInstance> GetAllThresholdAssociation(MetadataType metadataType, List<MetadataInstance> metadataInstancesWithEntries)
        {
            var controlType = _metadataTypeService.GetByName("Controls");
            var allDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsBetweenMetadataTypes(
                new List<MetadataType>
                {
                    metadataType,
                    controlType
                });

            var instanceSearchCriteria = new AssociationInstanceSearchCriteria
            {
                AssociationDefinitions = allDefinitions,
                MetadataInstances = metadataInstancesWithEntries,
                ExcludeDeletedInstances = true
            };

            return _associationInstanceSearchService.GetAllForCriteria(instanceSearchCriteria);
        }

        /// <summary>
        /// Any exception from the threshold lookup is logged and turned into null, so callers
        /// continue with a missing threshold instead of failing.
        /// </summary>
        public DataQualityThresholdEntry GetThresholdForControlAndInformation(MetadataInstance control, MetadataInstance information)
        {
            try
            {
                return _qualityEntryMapper.LoadQualityThreshold(control, information);
            }
            catch(Exception e)
            {
                Logger.Error(e, "exception occured during quality threshold search");
                return null;
            }
        }

        /// <summary>
        /// Lists every metadata instance that appears in an instance of a definition related to the
        /// Controls type, apart from controls and campaigns themselves, that the user can read in
        /// that instance's own domain.
        /// </summary>
        public IEnumerable<MetadataInstance> FindAllMetadataInstancesWithDataQuality(List<DomainRoleMetadataRights> userRights)
        {
            var controlType = _metadataTypeService.GetByName("Controls");
            var campaignType = _metadataTypeService.GetByName("Campaigns");
            var dataQualityDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(controlType, true, true, false).ToList();
            // Id.Value is read on each definition, so every definition returned by the search must
            // have an id.
            var dataQualityAssociations = _associationInstanceService.GetForMultipleAssociationDefinition(dataQualityDefinitions.Select(a => a.Id.Value).ToList());
            var metadataIds = dataQualityAssociations.Select(a => a.InstanceElements.Select(ie => ie.MetadataId.Value)).SelectMany(m => m).Distinct().ToList();
            var metadata = _metadataInstanceService.GetByIdsFromDataBase(metadataIds);
            // The Where is deferred; the rights list is checked when the caller enumerates the
            // result, and a readable right must match both the metadata type and the domain.
            return metadata.Where(m => m.MetadataTypeId != controlType.Id && m.MetadataTypeId != campaignType.Id && userRights.Any(drmr => drmr.AllowRead && drmr.MetadataTypeId == m.MetadataTypeId && drmr.DomainId == m.GetDomainId()));
        }

        /// <summary>
        /// Produces placeholder entries for a campaign: one per control linked to the campaign and
        /// per observed metadata linked to that control, for each data-quality definition of the
        /// campaign's type.
        /// </summary>
        private IEnumerable<DataQualityEntry> GetPreloadedDataQualityEntries(MetadataInstance campaignMetadata, DateTime qualityDate, IUserExtendedInfos user)
        {
            //On récupère les types d'association entre les types campagnes et les types de controles
            var controlMetadataType = _metadataTypeService.GetByName("Controls");
            var campaignMetadataType = _metadataTypeService.GetByName("Campaigns");
            var qualityAssociationDefinitions = _associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(campaignMetadata.MetadataType);
            // Materialized once because it is checked for every control and every observed item
            // below.
            var allowedStates = _workflowEngine.GetAllowedState(user).ToList();

            //On filtre les métadonnées trouvées pour filter en fonction des droits de l'utilisateur puis on stock dans une liste de métadonnée de type contrôle
            var activeDomainId = campaignMetadata.GetDomainId().GetValueOrThrow($"Unable to resolve campaign domain");
            // Controls are reached through ordinary (non-data-quality) associations and kept only
            // when they are in the campaign's domain and either have no workflow state or sit in a
            // state the user is allowed to see.
            var controlsForCampaign =
                GetRelatedMetadataInstances(campaignMetadata.SingleItemAsEnumerable(), controlMetadataType)
               .Where(c => c.GetDomainId() == activeDomainId && (!c.StateId.HasValue || allowedStates.Any(s => s == c.StateId.GetValueOrDefault())))
               .ToList();

            //On sort chaque association entre une campagne et des contrôles
            foreach (var associationDefinition in qualityAssociationDefinitions)
            {
                //On récupère les opérandes de l'association (on exclu le type expérimentation afin de garder on métadonnées observée)
                var observedMetadataType = associationDefinition.ElementDefinitions.FirstOrDefault(e => (e.MetadataTypeId.Value != controlMetadataType.Id.Value) && (e.MetadataTypeId.Value != campaignMetadataType.Id.Value))?.MetadataType;

                // A definition with no element outside the control and campaign types has no
                // observed side, so it adds no entries.
                if (observedMetadataType == null)
                    continue;

                //On sort uniquement les associations qui son en faite reliées d'une part aux métadonnées contrôle et d'autre part au métadonnée qui sont les métadonnées observées
                //A ce niveau il est important de regrouper les associations en fonction de leur métadonnées control, mais aussi en fonction des métadonnées observées (car rien ne dit que les métadonnées observées sont uniques)
                var observedMetadataForControl = GetAssociationInstances(controlsForCampaign, observedMetadataType)
                    .GroupBy(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.MetadataTypeId == controlMetadataType.Id)?.MetadataId)
                    .ToDictionary(g => g.Key,
                                g => g.Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.MetadataTypeId == observedMetadataType.Id)?.Metadata)
                                    .ToList());

                //On boucle sur chaque métadonnée contrôle pour récupérer les métadonnées observées qui y sont rattachées (via les métadonnées observées remontées ci-dessus)
                foreach (var control in controlsForCampaign)
                {
                    //Si les métadonnées observées sont trouvées pour une métadonnée contrôle, on les compare avec celles que l'on attend
                    if (observedMetadataForControl.ContainsKey(new long?(control.Id.Value)))
                    {
                        // The lookup is keyed by a nullable control id, so the key is rebuilt as
                        // long? to match the grouping key; controls with no matching association
                        // are skipped.
                        foreach (var information in observedMetadataForControl[new long?(control.Id.Value)])
                        {
                            // The same state rule as for controls: observed metadata without a
                            // workflow state always passes, and otherwise its state must be one
                            // the user is allowed to see.
                            if (!information.StateId.HasValue || allowedStates.Any(s => information.StateId == s))
                            {
                                // QualityValue stays null; this is what separates a placeholder
                                // from a stored measurement in the list returned by
                                // GetAllDataQualityEntriesForCampaignIdAndQualityDate.
                                yield return new DataQualityEntry
                                {
                                    Campaign = campaignMetadata,
                                    Control = control,
                                    ObservedMetadata = information,
                                    AssociationDefinition = associationDefinition,
                                    QualityDate = qualityDate,
                                    QualityValue = null
                                };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Permet de retourner l'ensemble des métadonnées liée à une liste de métadonnées en fonction d'un type souhaité 
        /// </summary>
        private IEnumerable<MetadataInstance> GetRelatedMetadataInstances(IEnumerable<MetadataInstance> initialMetadataInstances, MetadataType metadataTypeToFind)
        {
            // The definition search has no element criterion, so every non-deleted, visible,
            // non-data-quality definition is a candidate, and the instance search narrows it to
            // those that touch the initial metadata.
            var associationDefinition = _associationDefinitionSearchService.FindAssociationDefinitions(new AssociationDefinitionCriteria
            {
                ExcludeDataQuality = true,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true
            });

            //On récupère l'ensemble des associations qui relie notre métadonnée à une association d'une définition d'association possible (tous sauf la data quality)
            var associationsInstances = _associationInstanceSearchService.GetAllForCriteria(new AssociationInstanceSearchCriteria
            {
                MetadataInstances = initialMetadataInstances,
                AssociationDefinitions = associationDefinition,
                ExcludeDeletedInstances = true
            });

            //On récupère l'ensemble des métadonnées du type recherché
            return associationsInstances.SelectMany(c => c.InstanceElements).FindByMetadataType(metadataTypeToFind).Select(i => i.Metadata).DistinctBy(m => m.Id);
        }

        /// <summary>
        /// Permet de retourner l'ensemble des associations instances liées à une liste des métadonnées entièrement préchargées
        /// </summary>
        private IEnumerable<AssociationInstance> GetAssociationInstances(IEnumerable<MetadataInstance> initialMetadataInstances, MetadataType metadataTypeToFind)
        {
            // The input is listed once because it is read twice, for the type and for the instance
            // criteria. The type comes from the first item, so all items are assumed to share one
            // type, and an empty input passes a null type to the second element criterion.
            var initialMetadataInstancesList = initialMetadataInstances.ToList();
            var initialMetadataType = initialMetadataInstancesList.FirstOrDefault()?.MetadataType;
            var associationDefinitionCriteria = new AssociationDefinitionCriteria
            {
                ExcludeDataQuality = true,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true
            };

            // Two element criteria, one for the wanted type and one for the initial type, restrict
            // the search to definitions that link the two.
            var elementCriteria = new AssociationDefinitionElementCriteria(metadataTypeToFind);
            associationDefinitionCriteria.AddElement(elementCriteria);

            elementCriteria = new AssociationDefinitionElementCriteria(initialMetadataType);
            associationDefinitionCriteria.AddElement(elementCriteria);

            var associationDefinition = _associationDefinitionSearchService.FindAssociationDefinitions(associationDefinitionCriteria);

            // The results are filtered again to instances that really contain an element of the
            // wanted type, and are listed so the caller's grouping does not repeat the search.
            return _associationInstanceSearchService.GetAllForCriteria(new AssociationInstanceSearchCriteria
            {
                MetadataInstances = initialMetadataInstancesList,
                AssociationDefinitions = associationDefinition,
                ExcludeDeletedInstances = true
            }).Where(a => a.InstanceElements.FindByMetadataType(metadataTypeToFind).Any()).ToList();
        }

        #region GetAllDataQualityOptimized

        /// <summary>
        /// The order of the steps matters: definitions are narrowed to the metadata's type,
        /// instances to those that also hold a control already linked to the metadata, then all
        /// element metadata are loaded once so both filters can look them up by id.
        /// </summary>
        private IList<AssociationInstance> GetAllDataQualityAssociationInstancesForMetadata(MetadataInstance metadata, List<DomainRoleMetadataRights> userRights, long activeDomainId)
        {
            var associationDefinition = _associationDefinitionSearchService.FindAssociationDefinitionsForDataQuality()
                .Where(ad => ad.ElementDefinitions.Any(ed => metadata.MetadataTypeId.Value == ed.MetadataTypeId.Value))
                .ToList();

            // Id.Value is read on each definition, so every data-quality definition must carry an
            // id.
            var dataQualityAssociationIds = associationDefinition.Select(a => a.Id.Value).ToList();
            var controlIdsAssociated = GetAllControlsForDataQualityFromMetadata(metadata);

            // Only instances in which the metadata sits at the "Neutral" link termination are
            // requested; when no control is linked, controlIdsAssociated is empty and no instance
            // passes the Where.
            IList<AssociationInstance> associationMetadataAssociation = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(
                     new List<long> { metadata.Id.Value }, new List<string> { "Neutral" })
                .Where(ai => dataQualityAssociationIds.Contains(ai.AssociationDefinitionId.Value) && ai.InstanceElements.Any(ie => controlIdsAssociated.Contains(ie.MetadataId.Value)))
                .ToList();

            var metadataOfAssociations = associationMetadataAssociation.SelectMany(a => a.InstanceElements.Select(i => i.MetadataId.Value)).ToList();
            // The dictionary is keyed by metadata id and indexed directly by both filters below,
            // so an element whose record is not returned here raises KeyNotFoundException there.
            var allMetadata = _metadataMapper.MapList(_metadataRecordRepository.GetList(m => metadataOfAssociations.Contains(m.MetadataId))).Select(p => new { id = p.Id.Value, metadata = p }).ToDictionary(x => x.id, x => x.metadata);
            associationMetadataAssociation = FilterAssociationsWithDomainGroups(associationMetadataAssociation, allMetadata, activeDomainId);
            associationMetadataAssociation = FilterAssociationsWithUserRights(userRights, associationMetadataAssociation, allMetadata);
            return associationMetadataAssociation;
        }

        /// <summary>
        /// Collects the ids of controls joined to the metadata through non-data-quality
        /// associations; campaigns are looked up at the "Source" termination and every other type
        /// at "Neutral".
        /// </summary>
        private List<long> GetAllControlsForDataQualityFromMetadata(MetadataInstance metadata)
        {
            var metadataTypeControl = _metadataTypeService.GetByName("Controls");
            var linkTerminatioName = metadata.MetadataType.InternalName == "Campaigns" ? "Source" : "Neutral";

            var associationMetadataAssociation = _associationInstanceSearchService
                .GetAssociationsFromMetadataAndLinkTerminationNames(new List<long> {metadata.Id.Value}, new List<string>{linkTerminatioName})
                .Where(ai => !ai.AssociationDefinition.IsDataQuality &&
                            ai.AssociationDefinition.ElementDefinitions.Any(ed => ed.MetadataTypeId == metadataTypeControl.Id))
                .ToList();

            if (associationMetadataAssociation.Any())
            {
                // For each matching instance, only the first element whose metadata is of the
                // Controls type is taken; instances without one yield null and are dropped below.
                var controlMetadata = associationMetadataAssociation
                    .Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.Metadata.MetadataTypeId == metadataTypeControl.Id))
                    .ToList();

                if (controlMetadata.Any(m => m != null))
                {
                    return controlMetadata.Where(m => m != null).Select(m => m.MetadataId.Value).ToList();
                }
            }
            // An empty list tells the caller that no control is linked, which empties the
            // data-quality instance list built in
            // GetAllDataQualityAssociationInstancesForMetadata.
            return new List<long>();
        }

        /// <summary>
        /// Keeps an association only when every one of its elements is readable. Rights are first
        /// narrowed to read rights of the roles active in the current navigation context; each
        /// element then needs a right that matches both its metadata type and its domain.
        /// </summary>
        private IList<AssociationInstance> FilterAssociationsWithUserRights(List<DomainRoleMetadataRights> userRights, IList<AssociationInstance> associationsInstances, Dictionary<long, MetadataInstance> metadataInstancesRelatedToAssociations)
        {
            var roleIds = _navigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // A right without a RoleId makes GetValueOrThrow throw instead of being skipped.
            userRights = userRights.Where(drmr => drmr.AllowRead && roleIds.Contains(drmr.RoleId.GetValueOrThrow("Impossible to retrieve RoleId on metadata user rights"))).ToList();
            associationsInstances = associationsInstances.Where(ai => ai.InstanceElements.All(ie => userRights.Any(ur => ur.MetadataTypeId == metadataInstancesRelatedToAssociations[ie.MetadataId.Value].MetadataTypeId && ur.DomainId == metadataInstancesRelatedToAssociations[ie.MetadataId.Value].GetDomainId()))).ToList();
            return associationsInstances;
        }

        /// <summary>Permet de filtrer les associations obtenues pour exclure les groupes de domaines qui ne sont pas accessibles (les campagnes implique qu'il ne peut pas y avoir 2 domaines distincts pour les points d'une même instance association)</summary>
        private IList<AssociationInstance> FilterAssociationsWithDomainGroups(IList<AssociationInstance> associationsInstances, Dictionary<long, MetadataInstance> metadataInstancesRelatedToAssociations, long activeDomainId)
        {
            // An association is kept if all its elements share one domain, even if that domain is
            // not the active one, or if some group containing the active domain lists every
            // element's domain. Elements in domains 3 and 3 pass; elements in 3 and 4 pass only
            // when such a group holds both 3 and 4.
            var domainGroupsForDomain = _domainInDomainGroupService.GetDomainGroupsWithDomainForDomain(activeDomainId);

            associationsInstances = associationsInstances
                .Where(ai => ai.InstanceElements.Select(ie => metadataInstancesRelatedToAssociations[ie.MetadataId.Value].GetDomainId()).Distinct().Count() == 1 ||
                            domainGroupsForDomain.Any(dg => ai.InstanceElements.All(ie => dg.Value.Contains(metadataInstancesRelatedToAssociations[ie.MetadataId.Value].GetDomain()))))
                .ToList();

            return associationsInstances;
        }

        /// <summary>
        /// Instances are grouped by the set of metadata ids they connect, so the dated measurements
        /// for one control/observed combination end up in one history.
        /// </summary>
        private IList<DataQualityHistory> GetAllSetsForAssociations(IList<AssociationInstance> associationsInstances)
        {
            var dataQualityAssociations = GetIntermediateStructureForDataQualityAssociations(associationsInstances);
            var histories = new List<DataQualityHistory>();

            foreach (var group in dataQualityAssociations.GroupBy(
                                                            a => new HashSet<long>(a.Association.InstanceElements.Select(ae => ae.MetadataId.Value)),
                                                            HashSet<long>.CreateSetComparer())
                                                            .ToList())
            {
                // Only a group whose first wrapper has a definition produces a history; a group
                // without one is skipped without a message.
                var definition = group.FirstOrDefault()?.AssociationDefinition;

                if (definition != null)
                {
                    // The mapper keeps per-definition state, so it is initialized with this
                    // group's definition right before any entry of the group is loaded.
                    _qualityEntryMapper.InitializeDefinition(definition);
                    histories.Add(LoadSetValues(group));
                }
            }

            return histories;
        }

        /// <summary>
        /// Same grouping and mapper initialization as GetAllSetsForAssociations, but the entries of
        /// all groups are concatenated into one flat list.
        /// </summary>
        private IList<DataQualityEntry> GetAllDataQualityEntries(IList<AssociationInstance> associationsInstances)
        {
            var dataQualityAssociations = GetIntermediateStructureForDataQualityAssociations(associationsInstances);
            var entries = new List<DataQualityEntry>();

            foreach (var group in dataQualityAssociations.GroupBy(
                                                            a => new HashSet<long>(a.Association.InstanceElements.Select(ae => ae.MetadataId.Value)),
                                                            HashSet<long>.CreateSetComparer()).ToList())
            {
                // First() is safe because GroupBy never produces an empty group.
                _qualityEntryMapper.InitializeDefinition(group.First().AssociationDefinition);
                var entry = LoadDataQualityEntries(group);
                entries.AddRange(entry);
            }

            return entries;
        }

        /// <summary>
        /// Loads every referenced metadata instance in one database call; the wrappers themselves
        /// are built lazily, when the caller's GroupBy enumerates them.
        /// </summary>
        private IEnumerable<DataQualityAssociationInstance> GetIntermediateStructureForDataQualityAssociations(IList<AssociationInstance> associationsInstances)
        {
            var aim = associationsInstances.SelectMany(ai => ai.InstanceElements.Select(ie => ie.MetadataId.Value)).Distinct().ToList();
            // Keyed by Id, so each element id must be present in the result or the indexing below
            // throws KeyNotFoundException.
            var allMetadata = _metadataInstanceService.GetByIdsFromDataBase(aim).ToDictionary(m => m.Id);

            return associationsInstances.Select(ai => new DataQualityAssociationInstance
            {
                Association = ai,
                AssociationDefinition = ai.AssociationDefinition,
                AssociationMetadata = ai.InstanceElements.Select(ie => allMetadata[ie.MetadataId.Value]).ToList()
            });
        }

        /// <summary>
        /// Every wrapper in a group connects the same set of metadata ids, so the first wrapper's
        /// metadata list describes the whole history, possibly in a different order than in the
        /// other wrappers.
        /// </summary>
        private DataQualityHistory LoadSetValues(IGrouping<HashSet<long>, DataQualityAssociationInstance> group)
        {
            var metadata = group.FirstOrDefault()?.AssociationMetadata;

            var dataQualityHistory = new DataQualityHistory
            {
                Metadata = metadata
            };

            foreach (var entry in group.ToList())
                dataQualityHistory.AddEntry(_qualityEntryMapper.LoadQualityEntry(entry));

            // Sorting happens once, after all entries are added, so the entries are in SortEntries
            // order before GetLastEntryByControl reads the last one.
            dataQualityHistory.SortEntries();

            return dataQualityHistory;
        }

        private List<DataQualityEntry> LoadDataQualityEntries(IGrouping<HashSet<long>, DataQualityAssociationInstance> group)
        {
            var entries = new List<DataQualityEntry>();
            foreach (var entry in group.ToList())
                entries.Add(_qualityEntryMapper.LoadQualityEntry(entry));

            return entries;
        }

        #endregion

        /// <summary>
        /// A group of one is returned as it is. Otherwise the metadata lists are unioned by Id and
        /// the entries concatenated, so merging {campaign 1, 5, 9} with {campaign 2, 5, 9} gives
        /// metadata {1, 5, 9, 2} and the entries of both, sorted together.
        /// </summary>
        private DataQualityHistory Merge(IEnumerable<DataQualityHistory> dataQualities)
        {
            var dataQualitiesList = dataQualities.ToList();
            if (dataQualitiesList.Count == 1)
                return dataQualitiesList.Single();

            //Avec un merge des listes de controles distincts
            var qualityHistory = new DataQualityHistory();
            var metadata = dataQualitiesList.SelectMany(m => m.Metadata).DistinctBy(m => m.Id);
            qualityHistory.Metadata.AddRange(metadata);

            foreach (var d in dataQualitiesList)
                qualityHistory.AddEntries(d.Entries);

            qualityHistory.SortEntries();
            return qualityHistory;
        }

        private MetadataInstance GetCampaignInstance(long campaignId)
        {
            return _metadataInstanceService.GetById(campaignId);
        }

        /// <summary>
        /// Uses the last entry of each merged history of the metadata as input for
        /// GetDataQualityStateFromLastEntries.
        /// </summary>
        public DataQualityStateEnum GetDataQualityStateForMetadata(MetadataInstance metadataInstance, List<DomainRoleMetadataRights> userRights)
        {
            var lastEntries = GetLastEntriesForMetadataInstance(metadataInstance, userRights);
            return GetDataQualityStateFromLastEntries(lastEntries.ToList());
        }

        /// <summary>
        /// Expects at most one entry per control; each entry is paired with its threshold, mapped
        /// to a result, and the results are folded into a single state.
        /// </summary>
        public DataQualityStateEnum GetDataQualityStateFromLastEntries(List<DataQualityEntry> lastEntries)
        {
            if (lastEntries == null || !lastEntries.Any()) return DataQualityStateEnum.Undefined;

            // If two entries share a control id, for example controls 5, 5 and 7, the input is not
            // a latest-per-control list and the state is Undefined.
            if (lastEntries.GroupBy(e => e.Control.Id).Where(g => g.Count() > 1).Select(e => e.Key).ToList().Any())
            {
                Logger.Warn("Unable to define the data quality state cause these are not the latest entries");
                return DataQualityStateEnum.Undefined;
            }

            var results = new List<DataQualityResult>();
            foreach (var entry in lastEntries)
            {
                // A failed threshold lookup arrives here as null and is passed to the result
                // mapper unchanged.
                var thresholdEntry = GetThresholdForControlAndInformation(entry.Control, entry.ObservedMetadata);
                results.Add(_dataQualityResultMapper.LoadDataQualityResult(entry, thresholdEntry));

            }
            return GetDataQualityStateForResults(results);
        }

        /// <summary>
        /// Overload for callers that have already grouped the entries and loaded the threshold
        /// associations, so no threshold is looked up one entry at a time.
        /// </summary>
        public DataQualityStateEnum GetDataQualityStateForMetadata(IEnumerable<IGrouping<long?, DataQualityEntry>> dataQualityEntriesForMetadataAndControl, List<AssociationInstance> thresholdAssociationsForMetadata)
        {
            var results = new List<DataQualityResult>();
            foreach (var dataQualityEntryGroup in dataQualityEntriesForMetadataAndControl)
            {
                // First() is safe because GroupBy never produces an empty group; the entry with
                // the latest QualityDate represents the group.
                var entry = dataQualityEntryGroup.OrderByDescending(dqe => dqe.QualityDate).First();
                var correspondingAssociationForDataQualityEntry = thresholdAssociationsForMetadata.FirstOrDefault(ai =>
                                                                    ai.InstanceElements.Any(ie => ie.MetadataId == entry.Control.Id) &&
                                                                    ai.InstanceElements.Any(ie => ie.MetadataId == entry.ObservedMetadata.Id));

                // If any group has no threshold association linking both its control and its
                // observed metadata, the whole result becomes Undefined at once, and the other
                // groups are not evaluated.
                if (correspondingAssociationForDataQualityEntry == null) return DataQualityStateEnum.Undefined; //On ne devrait pas arriver dans cette situation

                var thresholdForDataQualityEntry = _qualityEntryMapper.LoadQualityThresholdFromAssociation(correspondingAssociationForDataQualityEntry);
                results.Add(_dataQualityResultMapper.LoadDataQualityResult(entry, thresholdForDataQualityEntry));
            }

            return GetDataQualityStateForResults(results);
        }

        /// <summary>
        /// Undefined results are ignored, and an empty remainder is Undefined. Worked cases: Good,
        /// Good gives Good; Good, Warning gives Warning; Bad, Bad gives Bad; Good, Bad gives
        /// Warning because the set is mixed.
        /// </summary>
        private static DataQualityStateEnum GetDataQualityStateForResults(List<DataQualityResult> results)
        {
            results = results.Where(r => r.QualityState != DataQualityStateEnum.Undefined).ToList();
            if (!results.Any()) return DataQualityStateEnum.Undefined;

            // The checks run from the most specific rule to the broadest, and the first match
            // wins. Warning is the fallback when none of the earlier "all" rules holds, so reordering
            // these branches changes the result.
            if (results.All(r => r.QualityState == DataQualityStateEnum.Good))
                return DataQualityStateEnum.Good;

            if (results.All(r => r.QualityState == DataQualityStateEnum.Good || r.QualityState == DataQualityStateEnum.Warning))
                return DataQualityStateEnum.Warning;

            if (results.All(r => r.QualityState == DataQualityStateEnum.Bad))
                return DataQualityStateEnum.Bad;

            return DataQualityStateEnum.Warning;
        }

        /// <summary>
        /// The filter covers a single domain, the active one, together with the workflow states the
        /// user is allowed to see.
        /// </summary>
        private MetadataRightFilter GetMetadataRightFilter(IUserExtendedInfos user, long activeDomainId)
        {
            var domain = _domainService.GetById(activeDomainId);
            var allowedStates = _workflowEngine.GetAllowedState(user);
            return new MetadataRightFilter(domain.SingleItemAsEnumerable(), allowedStates);
        }
    }
}
