namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Etl
{
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Meta;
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
    using CalreVik.BLL.Services.Connectivity.SqlParser;
    using CalreVik.BLL.Services.Meta.CompositeKey;
    using CalreVik.BLL.Services.Meta.InstanceSearch;
    using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
    using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
    using CalreVik.Connectivity.Models.Cartography.Elements;
    using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
    using CalreVik.BLL.Services.RecycleBin;

    /// <summary>
    /// Mapping Engine for ETL.
    /// </summary>
    public class EtlMappingEngineService : MappingEngineBaseService, IMappingEngineService
    {
        /// <summary> The lock object used to lock the access to the add success file column metadata function. </summary>
        protected readonly object LockAddSuccessFileColumnMetadataInstance = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="EtlMappingEngineService"/> class.
        /// </summary>
        /// <param name="metadataTypeService">The metadata type service.</param>
        /// <param name="compositeKeyComputationService">The composite key computation service.</param>
        /// <param name="fieldService">The field service.</param>
        /// <param name="scheduleExecutionResultMessageService">The schedule execution result message service.</param>
        /// <param name="translationContext">The translationContext.</param>
        /// <param name="stateService">The state service.</param>
        /// <param name="domainService">The domain service.</param>
        /// <param name="scheduleService">The schedule service.</param>
        /// <param name="languageService">The language service.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="metadataInstanceManagementService">The metadata instance management service.</param>
        /// <param name="associationInstanceManagementService">The association instance management service.</param>
        /// <param name="metadataInstanceSearchService">The metadata instance search service.</param>
        /// <param name="associationDefinitionSearchService">The association definition search service.</param>
        /// <param name="associationInstanceSearchService">The association instance search service.</param>
        /// <param name="associationInstanceElementService">The association instance element service.</param>
        /// <param name="associationLinkTerminationService">The association link termination service.</param>
        /// <param name="scheduleExecutionService">The schedule execution service.</param>
        /// <param name="scheduleExecutionResultService">Service provider for ScheduleExecutionResult entities.</param>
        /// <param name="scheduleExecutionResultsManagementService">The schedule execution results management service.</param>
        /// <param name="associationElementDefinitionService">Service provider for AssociationElementDefinition entities.</param>
        /// <param name="sqlParserService">Service provider for SQL parsing and cleaning.</param>
        /// <param name="scheduleExecutionStatusService">The schedule execution status service.</param>
        /// <param name="associationInstanceService">The association instance service.</param>
        /// <param name="scheduleExecutionHistoriesManagementService">Schedule execution history management service.</param>
        /// <param name="fieldValueSearchService">The field value search service.</param>
        /// <param name="cartographyElementEtlMapper">The cartography element mapper.</param>
        /// <param name="deletionManagementService">The deletion management service.</param>
        /// <param name="valueListChoiceService">The value list choice service.</param>
        /// <param name="valueListService">The value list service.</param>
        public EtlMappingEngineService(
            IMetadataTypeService metadataTypeService,
            ICompositeKeyComputationService compositeKeyComputationService,
            IFieldService fieldService,
            IScheduleExecutionResultMessageService scheduleExecutionResultMessageService,
            ITranslationContext translationContext,
            IStateService stateService,
            IDomainService domainService,
            IScheduleService scheduleService,
            ILanguageService languageService,
            IUserService userService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationInstanceElementService associationInstanceElementService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleExecutionResultService scheduleExecutionResultService,
            IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService,
            IAssociationElementDefinitionService associationElementDefinitionService,
            ISqlParserService sqlParserService,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IAssociationInstanceService associationInstanceService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IFieldValueSearchService fieldValueSearchService,
            ICartographyElementEtlMapper cartographyElementEtlMapper,
            IDeletionManagementService deletionManagementService,
            IValueListChoiceService valueListChoiceService,
            IValueListService valueListService)
            : base(
                scheduleExecutionService,
                scheduleService,
                domainService,
                languageService,
                userService,
                scheduleExecutionResultService,
                scheduleExecutionResultsManagementService,
                associationElementDefinitionService,
                compositeKeyComputationService,
                sqlParserService,
                scheduleExecutionResultMessageService,
                associationLinkTerminationService,
                metadataInstanceSearchService,
                associationDefinitionSearchService,
                associationInstanceSearchService,
                associationInstanceElementService,
                associationInstanceManagementService,
                metadataTypeService,
                fieldService,
                translationContext,
                stateService,
                metadataInstanceService,
                scheduleExecutionStatusService,
                associationInstanceService,
                scheduleExecutionHistoriesManagementService,
                metadataInstanceManagementService,
                fieldValueSearchService,
                deletionManagementService,
                valueListChoiceService,
                valueListService)
        {
            // Set before any mapping runs so the base class knows this instance handles ETL
            // sources.
            this.mappingEngineType = MappingEngineType.Etl;
            // The ETL-specific mapper replaces the base one; it decides how discovered ETL
            // structures become cartography elements for SpecificMapping and
            // ColumnTableOrViewMappingAction.
            this.CartographyElementMapper = cartographyElementEtlMapper;
        }

        /// <inheritdoc />
        protected override bool SpecificMapping(ICartographyElement cartographyElement, MetadataInstance linkedMetadataInstance, AssociationLinkTermination linkTermination)
        {
            // Only tables not flagged for forced creation are linked to an existing metadata
            // record here; a table with ForceCreation set falls through to false so the base
            // mapping handles it instead.
            if (cartographyElement is TableElement tableElement && !tableElement.ForceCreation)
            {
                // The last argument is passed as null on purpose for ETL; the value returned by
                // LinkTableIfExists is not inspected, so true is returned whether or not a
                // matching table was found.
                this.LinkTableIfExists(linkedMetadataInstance, linkTermination, tableElement, null);
                // Returning true tells the caller this element has been dealt with by the specific
                // mapping.
                return true;
            }
            else if (cartographyElement is ViewElement viewElement && !viewElement.ForceCreation)
            {
                // Views without ForceCreation are accepted as already mapped without any lookup or
                // link; a view with ForceCreation set returns false and goes through the base
                // mapping.
                return true;
            }
            else if (cartographyElement is SynonymElement)
            {
                // Synonyms are always accepted as mapped, whatever their creation flag, and are
                // never looked up or linked here.
                return true;
            }

            // Any other element kind, or a forced table or view, is left to the caller's general
            // mapping path.
            return false;
        }

        /// <inheritdoc />
        protected override void ColumnTableOrViewMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance, ICartographyElement cartographyElement)
        {
            // The termination the element arrived on picks the opposite one as the column link
            // target: a column seen on the source side is linked toward the target termination and
            // vice versa, so the data flow is joined across both ends. Swapping the two arguments
            // would link columns back onto their own side.
            if (linkTermination == this.SourceLinkTermination)
            {
                // linkOrphanSchemaItem is false on both sides, so a column whose owning schema
                // item is not already known is not linked from this engine.
                this.LinkColumnIfExists(linkedMetadataInstance, this.TargetLinkTermination, cartographyElement, this.MappingEngineResult, searchInScheduleLocalList: false);
            }
            else if (linkTermination == this.TargetLinkTermination)
            {
                // Mirror of the source branch. If linkTermination matches neither termination,
                // nothing is linked and the call ends quietly; equality here is the == of
                // AssociationLinkTermination, a reference comparison unless that type overloads
                // it.
                this.LinkColumnIfExists(linkedMetadataInstance, this.SourceLinkTermination, cartographyElement, this.MappingEngineResult, searchInScheduleLocalList: false);
            }
        }
    }
}
