/*
 * Links a stored procedure's metadata instance to the catalogued tables its SQL reads and writes.
 * StoredProcedureMappingAction parses the procedure SQL against the current database element. It
 * then hands the same element to CreateAssociationAfterAnalyzeForStoredProcedure, which finds the
 * database node through the base FindInstance and resolves each parsed table with
 * FindInstanceFromElement. That lookup walks the database, schema and name tree through
 * FindInstanceElementFromElementForEngine and stores each hit in a dictionary that later calls on
 * the same instance share. A failed lookup is logged with a reason code, and no association is
 * registered for that table.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Bdd
{
    /// <summary>
    /// This mapping engine links stored procedures to the catalogued tables they read and write. It
    /// also caches resolved table instances for the life of the service.
    /// </summary>
    public class BddMappingEngineService : MappingEngineBaseService, IMappingEngineService
    {
        private readonly IValueListService _valueListService;
        private Dictionary<string, MetadataInstance> _dicElementToMetadataInstance = new Dictionary<string, MetadataInstance>();
        #region Constructors

        /// <summary>
        /// Every dependency except cartographyElementBddMapper is forwarded to the base
        /// constructor. That mapper is kept separately as the element mapper for this engine.
        /// </summary>
        public BddMappingEngineService(
            IMetadataTypeService metadataTypeService
            , IFieldService fieldService
            , IScheduleExecutionService scheduleExecutionService
            , IScheduleService scheduleService
            , IDomainService domainService
            , ILanguageService languageService
            , IUserService userService
            , IScheduleExecutionResultService scheduleExecutionResultService
            , ICompositeKeyComputationService compositeKeyComputationService
            , IMetadataInstanceSearchService metadataInstanceSearchService
            , ITranslationContext translationContext
            , IStateService stateService
            , IAssociationDefinitionSearchService associationDefinitionSearchService
            , IAssociationLinkTerminationService associationLinkTerminationService
            , IAssociationInstanceService associationInstanceService
            , IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService
            , IMetadataInstanceService metadataInstanceService
            , IAssociationInstanceManagementService associationInstanceManagementService
            , IMetadataInstanceManagementService metadataInstanceManagementService
            , IAssociationElementDefinitionService associationElementDefinitionService
            , ISqlParserService sqlParserService
            , IScheduleExecutionResultMessageService scheduleExecutionResultMessageService
            , IScheduleExecutionStatusService scheduleExecutionStatusService
            , IAssociationInstanceSearchService associationInstanceSearchService
            , IAssociationInstanceElementService associationInstanceElementService
            , IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService
            , IFieldValueSearchService fieldValueSearchService
            , ICartographyElementBddMapper cartographyElementBddMapper
            , IDeletionManagementService deletionManagementService
            , IValueListChoiceService valueListChoiceService
                , IValueListService valueListService)
            : base(scheduleExecutionService, scheduleService, domainService, languageService, userService, scheduleExecutionResultService, scheduleExecutionResultsManagementService, associationElementDefinitionService, compositeKeyComputationService, sqlParserService, scheduleExecutionResultMessageService, associationLinkTerminationService, metadataInstanceSearchService, associationDefinitionSearchService, associationInstanceSearchService, associationInstanceElementService, associationInstanceManagementService, metadataTypeService, fieldService, translationContext, stateService, metadataInstanceService, scheduleExecutionStatusService, associationInstanceService, scheduleExecutionHistoriesManagementService, metadataInstanceManagementService, fieldValueSearchService, deletionManagementService, valueListChoiceService, valueListService)
        {
            _valueListService = valueListService;
            // Tags this engine as the Bdd kind of mapping engine.
            mappingEngineType = MappingEngineType.Bdd;
            CartographyElementMapper = cartographyElementBddMapper;
        }


        protected override void ColumnTableOrViewMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance, ICartographyElement cartographyElement)
        {
        }

        /// <summary>
        /// This parses the procedure SQL against the current database, then registers links for the
        /// tables it found. Any failure is only logged at debug level, and that procedure gets no
        /// links.
        /// </summary>
        protected override void StoredProcedureMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance, ICartographyElement cartographyElement)
        {
            try
            {
                // Elements that are not stored procedures give null here and pass through without
                // any action or log entry.
                StoredProcedureElement storedProcedureElement = cartographyElement as StoredProcedureElement;
                if (storedProcedureElement != null)
                {
                    // The parse runs first and is given the same element whose source and target
                    // elements the next call reads.
                    SqlParserService.ParsingStoredProcedureSql(storedProcedureElement.SQLDefinition, storedProcedureElement, DatabasElementUsedForAnalyzeSql);
                    CreateAssociationAfterAnalyzeForStoredProcedure(linkedMetadataInstance, storedProcedureElement);
                }
            }
            catch (System.Exception exception)
            {
                // The handler covers the parse, the database lookup and the registrations alike. A
                // throw part way through the loops therefore ends mapping for this procedure with
                // only a debug log entry.
                Logger.Debug(exception.ToString());
            }
        }

        private void CreateAssociationAfterAnalyzeForStoredProcedure(MetadataInstance metadataInstance, StoredProcedureElement storedProcedureElement)
        {
            // The key has the form "Name@TechKey", for example "Sales@SqlServer". With no current
            // database it begins with "@".
            string key = DatabasElementUsedForAnalyzeSql?.Name + "@" + ScheduleTechnologyKey;
            // Only the first database node returned is used. When there is none, no table is
            // resolved, and one MissingDatabase entry is logged for the whole procedure.
            var databaseElementForEngineMapping = FindInstance(DatabaseNameField, DatabasElementUsedForAnalyzeSql).FirstOrDefault();
            if (databaseElementForEngineMapping != null)
            {
                // For tables the procedure reads from, the table is registered first and the
                // procedure second.
                foreach (ICartographyElement sourceElement in storedProcedureElement.GetSourceElements())
                {
                    // Parsed source elements that are not TableElementBase are skipped.
                    TableElementBase table = sourceElement as TableElementBase;
                    if (table != null)
                    {
                        // This is null when the parsed table carried no schema qualifier.
                        string? schemaName = table.Schema?.Name;
                        // An unqualified table name falls back to the dbo schema. Here the check
                        // uses the schedule technology key.
                        if (ScheduleTechnologyKey == "SqlServer")
                        {
                            if (string.IsNullOrEmpty(schemaName))
                            {
                                schemaName = "dbo";
                            }
                        }

                        MetadataInstance instance = FindInstanceFromElement(table, key, schemaName, databaseElementForEngineMapping, metadataInstance);
                        // A null result means the miss has already been logged inside
                        // FindInstanceFromElement, so nothing more is done for this table.
                        if (instance != null)
                        {
                            RegisterAssociationToBeSaved(instance, metadataInstance, SourceLinkTermination);
                        }
                    }
                }

                // For tables the procedure writes to, the procedure is registered first and the
                // table second, which is the reverse of the order used for source tables.
                foreach (ICartographyElement sourceElement in storedProcedureElement.GetTargetElements())
                {
                    // Target elements that are not tables are skipped in the same way as in the
                    // source loop.
                    TableElementBase table = sourceElement as TableElementBase;
                    if (table != null)
                    {
                        // When the Technology check below does not match, a null or empty schema
                        // is passed on unchanged and looked up as an empty schema name.
                        string? schemaName = table.Schema?.Name;
                        // This check tests the database Technology string with a space, not
                        // ScheduleTechnologyKey as the source loop does. The two checks can
                        // therefore disagree.
                        if (DatabasElementUsedForAnalyzeSql?.Technology == "Sql Server")
                        {
                            if (string.IsNullOrEmpty(schemaName))
                            {
                                schemaName = "dbo";
                            }
                        }

                        MetadataInstance instance = FindInstanceFromElement(table, key, schemaName, databaseElementForEngineMapping, metadataInstance);
                        // As in the source loop, an unresolved target table leaves no association
                        // and is only logged.
                        if (instance != null)
                        {
                            RegisterAssociationToBeSaved(metadataInstance, instance, SourceLinkTermination);
                        }
                    }
                }
            }
            else
            {
                // The logged key here is the "Name@TechKey" string, not a schema-qualified path.
                LogOtherResult(MappingEngineBaseService.FoundResult.NotFoundInstance, metadataInstance, key, "MissingDatabase");
            }
        }

        /// <summary>
        /// Returns false for every element passed in.
        /// </summary>
        protected override bool SpecificMapping(ICartographyElement cartographyElement, MetadataInstance linkedMetadataInstance, AssociationLinkTermination linkTermination)
        {
            return false;
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// This resolves an element by walking the database node, then the schema, then the name,
        /// with each step case-insensitive. It returns null and logs which level was missing when a
        /// step fails.
        /// </summary>
        private MetadataInstance FindInstanceFromElement(ICartographyElement element, string databaseKey, string schemaName, Common.ElementForEngineMapping.ElementForEngineMapping dataBaseElementForEngineMapping, MetadataInstance metadataInstance)
        {
            schemaName ??= string.Empty;
            string key = $"{databaseKey.ToUpper()}.{schemaName.ToUpper()}.{element.Name.ToUpper()}";
            // A null schemaName is treated as empty. The dbo fallback only applies to one technology, so
            // other technologies can pass null.
            string lookingKey = databaseKey.ToUpper() + "." + schemaName.ToUpper();
            // A cache hit skips the tree walk and also skips any logging.
            if (_dicElementToMetadataInstance.ContainsKey(key))
            {
                return _dicElementToMetadataInstance[key];
                
            }

            // The schema is looked up under the database node. An empty schema name only matches a
            // child whose key is empty.
            Common.ElementForEngineMapping.ElementForEngineMapping? schemaElementForEngineMapping = FindInstanceElementFromElementForEngine(schemaName, dataBaseElementForEngineMapping);
            if (schemaElementForEngineMapping != null)
            {
                lookingKey = lookingKey + "." + element.Name.ToUpper();
                Common.ElementForEngineMapping.ElementForEngineMapping? elementForEngineMapping = FindInstanceElementFromElementForEngine(element.Name, schemaElementForEngineMapping);
                if (elementForEngineMapping != null)
                {
                    // Add cannot meet an existing key here, because any cached key already
                    // returned earlier in this method.
                    _dicElementToMetadataInstance.Add(key, elementForEngineMapping.Instance);
                    return elementForEngineMapping.Instance;
                }

                // The reason code is chosen by the element's runtime type. Anything other than a
                // stored procedure is reported as a missing table, view or synonym.
                if (element is StoredProcedureElement)
                {
                    LogOtherResult(MappingEngineBaseService.FoundResult.NotFoundInstance, metadataInstance, lookingKey, "MissingStoredProcedure");
                }
                else
                {
                    LogOtherResult(MappingEngineBaseService.FoundResult.NotFoundInstance, metadataInstance, lookingKey, "MissingTableViewSynonym");
                }
            }
            else
            {
                LogOtherResult(MappingEngineBaseService.FoundResult.NotFoundInstance, metadataInstance, lookingKey, "MissingSchema");
            }

            return null;
        }

        /// <summary>
        /// This scans the children linearly, comparing upper-cased names, and returns the first
        /// instance under the match. It returns null if nothing matches.
        /// </summary>
        private Common.ElementForEngineMapping.ElementForEngineMapping? FindInstanceElementFromElementForEngine(string name, Common.ElementForEngineMapping.ElementForEngineMapping elementForEngineMapping)
        {
            // Keys are compared after upper-casing both sides, so a match does not depend on how
            // the keys were cased when stored.
            foreach (KeyValuePair<string, List<Common.ElementForEngineMapping.ElementForEngineMapping>> instanceForEngineMapping in elementForEngineMapping.ChildElement)
            {
                if (instanceForEngineMapping.Key.ToUpper() == name.ToUpper())
                {
                    // A matching key whose list is empty also yields null, because FirstOrDefault
                    // returns null for an empty list.
                    return instanceForEngineMapping.Value.FirstOrDefault();
                }
            }

            return null;
        }
        #endregion
    }
}
