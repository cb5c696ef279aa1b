/*
 * Base class for mapping engines that turn a cartography result from a schedule execution into
 * metadata instances and associations, and then save them. MapAndSave drives a fixed order:
 * Prepare with the execution id and technology key, count the elements, map them, run the SQL
 * analysis when the engine type is Bdd, exclude undeletable elements from the save lists, copy
 * global error and warning messages into MappingEngineResult, and finally call Save. Many instance
 * fields hold per-run context such as metadata types, fields, lookup dictionaries and result
 * lists, so one run's steps share state on the object. Derived engines supply SpecificMapping and
 * ColumnTableOrViewMappingAction. Ids to delete are the schedule's metadata ids minus those the
 * run marked as updated, unchanged or undeletable.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Timers;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Engine kind for this instance; it appears in every debug log of MapAndSave and decides
        /// whether the Bdd SQL analysis runs after mapping.
        /// </summary>
        protected MappingEngineType mappingEngineType;
        protected Schedule Schedule;
        protected Domain CurrentDomain;
        protected ILanguage DefaultLanguage;
        protected IUserExtendedInfos ActingUser;
        protected ScheduleExecutionHistory ScheduleExecution;
        /// <summary>
        /// Ids that the deletion list starts from; an id here that never shows up among the
        /// updated, unchanged or undeletable instances of MappingEngineResult is left in
        /// MetadataInstancesToDelete.
        /// </summary>
        protected List<long> ScheduleMetadataInstanceId;
        protected List<AssociationInstance> ScheduleAssociationInstances;
        /// <summary>
        /// Passed, together with CartographyElementForAnalyze and MappingEngineResult, to the Bdd
        /// SQL analysis that runs once mapping has finished.
        /// </summary>
        protected DatabaseElement DatabasElementUsedForAnalyzeSql;
        /// <summary>
        /// Lookup from an element's CLR type to its MetadataType.
        /// </summary>
        protected Dictionary<Type, MetadataType> CommonElementTypeByMetadataType;
        /// <summary>
        /// Two-level lookup: first by a nullable id, then by a string key, down to a single
        /// MetadataInstance.
        /// </summary>
        protected Dictionary<long?, Dictionary<string, MetadataInstance>> MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary;
        /// <summary>
        /// Same two-level shape as the dictionary above, but it ends in an AssociationInstance.
        /// </summary>
        protected Dictionary<long?, Dictionary<string, AssociationInstance>> AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary;
        protected readonly Core.Services.Scheduler.IScheduleExecutionService ScheduleExecutionService;
        protected readonly IScheduleService ScheduleService;
        protected readonly IDomainService DomainService;
        protected readonly ILanguageService LanguageService;
        protected readonly IUserService UserService;
        protected readonly IScheduleExecutionResultService ScheduleExecutionResultService;
        private readonly IScheduleExecutionStatusService ScheduleExecutionStatusService;
        protected readonly IScheduleExecutionResultsManagementService ScheduleExecutionResultsManagementService;
        protected readonly IAssociationElementDefinitionService AssociationElementDefinitionService;
        protected readonly IScheduleExecutionHistoriesManagementService ScheduleExecutionHistoriesManagementService;
        protected readonly ICompositeKeyComputationService CompositeKeyComputationService;
        protected readonly ISqlParserService SqlParserService;
        protected readonly IScheduleExecutionResultMessageService ScheduleExecutionResultMessageService;
        protected readonly IAssociationLinkTerminationService AssociationLinkTerminationService;
        protected readonly IMetadataInstanceSearchService MetadataInstanceSearchService;
        private readonly IMetadataInstanceManagementService MetadataInstanceManagementService;
        private readonly IFieldValueSearchService _fieldValueSearchService;
        private readonly IDeletionManagementService _deletionManagementService;
        protected readonly IValueListChoiceService ValueListChoiceService;
        private readonly IValueListService _valueListService;
        protected readonly IAssociationDefinitionSearchService AssociationDefinitionSearchService;
        protected readonly IAssociationInstanceSearchService AssociationInstanceSearchService;
        protected readonly IAssociationInstanceElementService AssociationInstanceElementService;
        protected readonly IAssociationInstanceManagementService AssociationInstanceManagementService;
        protected readonly IMetadataTypeService MetadataTypeService;
        protected ICartographyElementMapper CartographyElementMapper;
        protected readonly IFieldService FieldService;
        protected readonly ITranslationContext TranslationContext;
        protected readonly IStateService StateService;
        protected readonly IMetadataInstanceService MetadataInstanceService;
        protected readonly IAssociationInstanceService AssociationInstanceService;
        /// <summary>
        /// The four link terminations below are held on the instance so that every mapping step
        /// within a run reads the same objects.
        /// </summary>
        protected AssociationLinkTermination TargetLinkTermination;
        protected AssociationLinkTermination SourceLinkTermination;
        protected AssociationLinkTermination ParentLinkTermination;
        protected AssociationLinkTermination ChildLinkTermination;
        protected MetadataType MetadataTypeSynonym;
        protected MetadataType MetadataTypeView;
        protected MetadataType MetadataTypeTable;
        protected string ScheduleTechnologyKey;
        protected MetadataType MetadataTypeColumn;
        protected MetadataType MetadataTypeSchema;
        protected MetadataType MetadataTypeFunction;
        protected MetadataType MetadataTypeStoredProcedure;
        protected MetadataType MetadataTypeStreams;
        protected MetadataType MetadataTypeTasks;
        protected MetadataType MetadataTypeDatabase;
        protected Field DatabaseNameField;
        protected Field DatabaseTechnologyField;
        protected Field DatabaseToolsTechnologyField;
        protected Dictionary<long, Field> ToolTechnologyFieldsDictionary;
        protected long? TechnologyValueListChoiceId;
        protected Field DatabaseUserField;
        protected Field SchemaNameField;
        protected Field TableNameField;
        protected Field ViewNameField;
        protected Field SynonymNameField;
        protected Field ColumnNameField;
        protected MetadataType MetadataTypeFile;
        protected MetadataType MetadataTypeProject;
        protected MetadataType MetadataTypePackage;
        protected MetadataType MetadataTypeTreatment;
        protected MetadataType MetadataTypeTranformation;
        protected MetadataType MetadataTypeObject;
        protected MetadataType MetadataTypeSemanticLayer;
        protected Field ObjectUidField;
        protected Field ObjectQualificationField;
        protected Field SemanticLayerUidField;
        protected Field SemanticLayerNameField;
        /// <summary>
        /// Public result shared with the caller and returned by MapAndSave. The constructor does
        /// not create it, so it must already be assigned when MapAndSave adds global messages to
        /// it. The same is true when MetadataInstancesToDelete reads its
        /// UpdateSuccessMetadataInstance, NotChangeMetadata and UndeletableMetadataInstance lists,
        /// and every instance in those lists must have an Id because Id.Value is read.
        /// </summary>
        public MappingEngineResult MappingEngineResult;
        /// <summary>
        /// Element and instance pairs handed to the Bdd SQL analysis; plain Dictionary, so each
        /// element appears at most once as a key.
        /// </summary>
        protected Dictionary<ICartographyElement, MetadataInstance> CartographyElementForAnalyze;
        /// <summary>
        /// LightInject's thread-safe dictionary keyed by string, unlike the plain dictionaries
        /// beside it.
        /// </summary>
        protected LightInject.ThreadSafeDictionary<string, AssociationDefinition> tsdAssociationDefinition;
        /// <summary>
        /// Created in the constructor, unlike the three dictionaries that follow, which are keyed
        /// by nullable ids or strings and must be assigned elsewhere before use.
        /// </summary>
        protected Dictionary<string, List<MetadataInstance>> _metadataInstanceByTypeAndValue;
        protected Dictionary<long?, MetadataInstance> _updatedMetadataInstances;
        protected Dictionary<long?, MetadataInstance> _notChangedMetadataInstances;
        protected Dictionary<string, AssociationDefinition> _parentChildAssociationDefinitions;
        /// <summary>
        /// Two plain int counters: the number of elements found and the number analysed so far.
        /// </summary>
        protected int _cartographyElementCount;
        protected int _cartographyElementAnalysedCount;
        public AssociationDefinition AssociationDefinitionSemanticLayerToSemanticLayerObject;

        /// <summary>
        /// Thread-safe list created once in the constructor and cleared at each MapAndSave, so it
        /// holds only the current run's treated elements.
        /// </summary>
        public ThreadSafeList<ICartographyElement> TreatedCartographyElement { get; set; }
        /// <summary>
        /// Thread-safe list of warning texts, also created once in the constructor; MapAndSave
        /// clears it first, before any other work.
        /// </summary>
        public ThreadSafeList<string> TreatedWarnings { get; set; }

        /// <summary>
        /// Id des métadonnées qui appartiennent à l'exécution de la planification, l'exécution de la cartographie (Analyse) a parcourru les elements et il sont devenu "OBSOLESCENT".
        /// La liste des metadonnées à supprimer est dynamique basée sur l'existence des metadonnées dans les listes des 
        /// métadonnées MISES à JOUR, pas de CHANGEMENT, des metadonnées qui ne peuvent pas être supprimmés puisqu'elles ont des dépendances.
        /// Ainsi on enlève à notre liste des ScheduleMetadataInstanceId celle qui existent déjà dans ces liste (MISE à JOUR, pas de CHANGEMENT, INDELETABLE) 
        /// que nous gardons comme métadonnées qui ont été modifiées par l'analyse bien que donnée devenue obsolète dans notre liste donc
        /// des Id qui resterons.
        /// De même il peut arriver que certaines métadonnées (par exemple des objets de bdd ayant été 'ajoutées' dynamiquement) seront présentent
        /// dans les listes (MISE à JOUR, pas de CHANGEMENT) sans pour autant faire parti de 'ScheduleMetadataInstanceId', il seront donc exclus par cet enlèvement.
        /// </summary>
        private IEnumerable<long> MetadataInstancesToDelete =>
            ScheduleMetadataInstanceId.ExceptBy(
                    MappingEngineResult.UpdateSuccessMetadataInstance.Select(m => m.Id.Value), m => m)
                .ExceptBy(MappingEngineResult.NotChangeMetadata.Select(m => m.Id.Value), m => m)
                .ExceptBy(MappingEngineResult.UndeletableMetadataInstance.Select(m => m.Id.Value), m => m);

        public List<string> DatabaseNeededForSchedule { get; set; }
        /// <summary>
        /// These two dictionaries are created with the object and keyed by string.
        /// </summary>
        protected Dictionary<string, MetadataInstance> DictionnaryOfFile = new Dictionary<string, MetadataInstance>();
        protected Dictionary<string, MetadataInstance> DictionnaryOfFileColumn = new Dictionary<string, MetadataInstance>();

        /// <summary>
        /// Readonly, so every lock taken on it uses the same monitor for the lifetime of the
        /// object.
        /// </summary>
        protected readonly object LockAddSuccessFileMetadataInstance = new object();
        private Dictionary<string, List<ICartographyElement>> dicResultOfSqlalacarte = new Dictionary<string, List<ICartographyElement>>();
        /// <summary>
        /// String-keyed lists of database ids and of database elements for engine mapping.
        /// </summary>
        protected Dictionary<string, List<long>> _dicOfDatabaseIds = new Dictionary<string, List<long>>();
        protected Dictionary<string, List<DatabaseElementForEngineMapping>> _dicOfDatabasesOfEngineMapping = new Dictionary<string, List<DatabaseElementForEngineMapping>>();

        /// <summary>
        /// Only stores the injected services and creates the two thread-safe lists and
        /// _metadataInstanceByTypeAndValue. Schedule, domain, language, user, metadata types and
        /// fields stay at their default values here. MapAndSave calls Prepare before it reads any
        /// of them.
        /// </summary>
        protected MappingEngineBaseService(Core.Services.Scheduler.IScheduleExecutionService scheduleExecutionService, 
            IScheduleService scheduleService, IDomainService domainService, ILanguageService languageService, IUserService userService,
            IScheduleExecutionResultService scheduleExecutionResultService, 
            IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService,
            IAssociationElementDefinitionService associationElementDefinitionService, ICompositeKeyComputationService compositeKeyComputationService,
            ISqlParserService sqlParserService, IScheduleExecutionResultMessageService scheduleExecutionResultMessageService,
            IAssociationLinkTerminationService associationLinkTerminationService, 
            IMetadataInstanceSearchService metadataInstanceSearchService, IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationInstanceElementService associationInstanceElementService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IMetadataTypeService metadataTypeService,
            IFieldService fieldService,
            ITranslationContext translationContext,
            IStateService stateService,
            IMetadataInstanceService metadataInstanceService,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IAssociationInstanceService associationInstanceService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            IFieldValueSearchService fieldValueSearchService,
            IDeletionManagementService deletionManagementService,
            IValueListChoiceService valueListChoiceService,
            IValueListService valueListService)
        {
            ScheduleExecutionService = scheduleExecutionService;
            ScheduleService = scheduleService;
            DomainService = domainService;
            LanguageService = languageService;
            UserService = userService;
            ScheduleExecutionResultService = scheduleExecutionResultService;
            ScheduleExecutionResultsManagementService = scheduleExecutionResultsManagementService;
            AssociationElementDefinitionService = associationElementDefinitionService;
            CompositeKeyComputationService = compositeKeyComputationService;
            SqlParserService = sqlParserService;
            ScheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            AssociationLinkTerminationService = associationLinkTerminationService;
            MetadataInstanceSearchService = metadataInstanceSearchService;
            AssociationDefinitionSearchService = associationDefinitionSearchService;
            AssociationInstanceSearchService = associationInstanceSearchService;
            AssociationInstanceElementService = associationInstanceElementService;
            AssociationInstanceManagementService = associationInstanceManagementService;
            MetadataTypeService = metadataTypeService;
            FieldService = fieldService;
            TranslationContext = translationContext;
            StateService = stateService;
            MetadataInstanceService = metadataInstanceService;
            ScheduleExecutionStatusService = scheduleExecutionStatusService;
            AssociationInstanceService = associationInstanceService;
            ScheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            MetadataInstanceManagementService = metadataInstanceManagementService;
            _fieldValueSearchService = fieldValueSearchService;
            _deletionManagementService = deletionManagementService;
            ValueListChoiceService = valueListChoiceService;
            _valueListService = valueListService;
            // The lists are created here and only cleared later, so references handed out through
            // the public properties stay the same for the object's lifetime.
            TreatedWarnings = new ThreadSafeList<string>();
            TreatedCartographyElement = new ThreadSafeList<ICartographyElement>();
            _metadataInstanceByTypeAndValue = new Dictionary<string, List<MetadataInstance>>();
        }
        
        /// <summary>
        /// Runs one full mapping pass for a schedule execution and returns the shared
        /// MappingEngineResult. Save is reached even when mapping is skipped, so messages and
        /// deletions are still handled when no elements arrive. Example: an empty
        /// CartographyElements list skips mapping and undeletable handling. It still copies global
        /// messages and calls Save.
        /// </summary>
        public virtual MappingEngineResult MapAndSave(ICartographyResult cartographyResult,
            long? scheduleExecutionId, CancellationToken cancellationToken, long? triggerUserId, string scheduleTechnologyKey)
        {
            // Checked before any state is touched, so a missing id leaves the previous run's
            // warnings and lists as they were.
            if (!scheduleExecutionId.HasValue)
                throw new ArgumentNullException(nameof(scheduleExecutionId));

            TreatedWarnings.Clear();

            Logger.Debug("Loading of schedule local lists and preparing some elements for " + mappingEngineType.ToString());
            // The same measurement object is stopped twice with different messages. The second
            // stop is reached only when mapping runs.
            var initTimerAndContext = new PerformanceMeasurement();
            // Load some data and define some context variables for the execution of this method
            Prepare(scheduleExecutionId.Value, scheduleTechnologyKey);

            // Counted before TreatedCartographyElement is cleared, so the count comes from the
            // incoming elements rather than from anything treated earlier.
            CartographyElementCount(cartographyResult.CartographyElements);
            
            TreatedCartographyElement.Clear();
            initTimerAndContext.Stop("Preparing elements (schedule local lists ...) lasted in {0}");

            // The mapper receives ActingUser as it stands after Prepare, so any user change made
            // during Prepare is what the mapper sees.
            CartographyElementMapper.SetContext(ActingUser);

            Logger.Debug("Mapping of cartography elements for " + mappingEngineType.ToString());
            Logger.Info($"The mapping timer of the schedule exection having the id {scheduleExecutionId} is about to start.");
            // Mapping runs only when there is at least one element and the first one has a name. A
            // list whose first element has a null or empty name is treated like an empty result,
            // even if later elements have names.
            if(cartographyResult.CartographyElements.Any() && !string.IsNullOrEmpty(cartographyResult.CartographyElements[0].Name))
            {
                // Restarted just before Map and stopped right after it, so the logged time
                // excludes the Bdd SQL analysis. With the hh:mm:ss format, 3,725 seconds logs as
                // 01:02:05.
                EngineMappingTimer.Restart();
                Map(cartographyResult.CartographyElements.ToList(), cancellationToken, scheduleTechnologyKey);
                EngineMappingTimer.Stop();
                Logger.Info($"The elapsed time during the mapping operation of the schedule execution having the id {scheduleExecutionId} was : {EngineMappingTimer.Elapsed:hh\\:mm\\:ss}");
                // Si c'est une analyse BDD, lancement de l'analyse SQL à la carte contre le service CartographyTechnology
                // Ceci est effectué en fin de mapping pour bien avoir mappé toutes les bases et leurs objets au préalable
                if (mappingEngineType == MappingEngineType.Bdd)
                    LaunchCartographyElementsAnalyzeForBddEngine(CartographyElementForAnalyze, DatabasElementUsedForAnalyzeSql, MappingEngineResult);

                // Forcer les Elements qui ont l'attribut IsUndeletableMetaDataAndAssociation à ne pas être supprimés
                //Ne jamais supprimer (logiquement ou physiquement) les elements qui ont l'attribut IsUndeletableMetaDataAndAssociation
                var undeletableCartographyElements = cartographyResult.CartographyElements.Where(c => c.UndeletableMetaDataAndAssociation);
                // Runs after mapping and the Bdd analysis, so the instances found are the ones
                // those steps produced. This lets the undeletable flag override their results.
                if (undeletableCartographyElements.Any())
                {
                    foreach (ICartographyElement undeletableCartographyElement in undeletableCartographyElements)
                    {
                        // Elements whose instance cannot be found in the save lists are skipped
                        // without error, and nothing is excluded for them.
                        MetadataInstance undeletableMetadataInstanceForCurrentCartographyElement =
                            FindMetadataInstanceInScheduleMetadataInstancesToBeSaved(undeletableCartographyElement);
                        if (undeletableMetadataInstanceForCurrentCartographyElement != null)
                            ExcludeMetaAndAssociationInSaveList(
                                undeletableMetadataInstanceForCurrentCartographyElement);
                    }
                }
                

                initTimerAndContext.Stop("Cartography elements mapping lasted in {0}");
                Logger.Debug("Saving mapping results in database for " + mappingEngineType.ToString());
            }

            // A null or empty message list skips this block. Messages whose status is neither
            // InError nor InWarning are dropped.
            if (cartographyResult.GlobalConnectivityMessages != null && cartographyResult.GlobalConnectivityMessages.Count > 0)
            {
                // Both filters are materialised with ToList before the loops, so each list is
                // built once from the current message collection.
                var globalErrorConnectivityMessages = cartographyResult.GlobalConnectivityMessages.Where(m => m.StatusMessage == ScheduleExecutionResultStatusEnum.InError).ToList();
                var globalWarningConnectivityMessages = cartographyResult.GlobalConnectivityMessages.Where(m => m.StatusMessage == ScheduleExecutionResultStatusEnum.InWarning).ToList();

                foreach (var globalErrorConnectivityMessage in globalErrorConnectivityMessages)
                {
                    // Only ComplementMessage is copied; other fields of the connectivity message
                    // do not reach the saved result.
                    ScheduleExecutionResultBase scheduleExecutionResultBase = new ScheduleExecutionResultBase();
                    scheduleExecutionResultBase.MessageComplement = globalErrorConnectivityMessage.ComplementMessage;

                    // Global errors go into the same ErrorMessages list that mapping may already
                    // have filled, so Save sees both kinds together.
                    MappingEngineResult.ErrorMessages.Add(scheduleExecutionResultBase);
                }

                foreach (var globalWarningConnectivityMessage in globalWarningConnectivityMessages)
                {
                    ScheduleExecutionResultBase scheduleExecutionResultBase = new ScheduleExecutionResultBase();
                    scheduleExecutionResultBase.MessageComplement = globalWarningConnectivityMessage.ComplementMessage;

                    MappingEngineResult.WarningMessages.Add(scheduleExecutionResultBase);
                }
            }

            Logger.Info($"The saving timer of the schedule exection having the id {scheduleExecutionId} is about to start.");
            // The saving timer covers only Save. Its elapsed time is logged with the default
            // TimeSpan text rather than hh:mm:ss.
            EngineSavingTimer.Restart();
            // Receives triggerUserId as given, which may be null, and the execution id already
            // checked above.
            Save(triggerUserId, scheduleExecutionId.Value);
            EngineSavingTimer.Stop();
            Logger.Info($"The elapsed time during the saving operation of the schedule execution having the id {scheduleExecutionId} was : {EngineSavingTimer.Elapsed.ToString()}");

            Logger.Debug("End of mapping engine execution for " + mappingEngineType.ToString());

            // Returns the same object held in the public field, so later changes through either
            // reference are seen by both.
            return MappingEngineResult;
        }

        /// <summary>
        /// Derived engines map one element against an already linked instance and link termination,
        /// and report the outcome as a bool.
        /// </summary>
        protected abstract bool SpecificMapping(ICartographyElement cartographyElement, MetadataInstance linkedMetadataInstance, AssociationLinkTermination linkTermination);

        /// <summary>
        /// Derived engines supply the action taken for a column, table or view element, given the
        /// link termination and the linked instance.
        /// </summary>
        protected abstract void ColumnTableOrViewMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance,
            ICartographyElement cartographyElement);
    }
}
