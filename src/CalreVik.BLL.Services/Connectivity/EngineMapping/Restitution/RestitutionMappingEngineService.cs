/*
 * Links restitution cartography elements to metadata already in the database and queues the
 * resulting associations to be saved. SpecificMapping sends semantic-layer object elements to
 * LinkObjectIfExists. That method asks FindSemanticLayer for the layer mapping, picks a single
 * object by uid and qualification, and calls RegisterAssociationToBeSaved. Column, table or view
 * elements go through LinkColumnIfExists. Two dictionaries keyed by semantic layer uid cache the
 * found layer ids and the built layer mappings for the life of the service instance. Problems
 * become warnings in MappingEngineResult, and TreatedWarnings keeps each warning from being added
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Scheduler;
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
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Extensions;

using Newtonsoft.Json;

using NLog;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution
{
    public class RestitutionMappingEngineService : MappingEngineBaseService, IMappingEngineService
    {
        #region Fields

        /// <summary>
        /// Kept locally as well as passed to the base constructor, because FindSemanticLayer calls
        /// it directly.
        /// </summary>
        private readonly IFieldValueSearchService _fieldValueSearchService;

        /// <summary>
        /// Maps a semantic layer uid to the metadata ids whose uid field, or failing that name
        /// field, matched. An empty or multi-id list is cached too, so a layer that cannot be
        /// resolved is searched for only once per service instance.
        /// </summary>
        private readonly Dictionary<string, List<long>> _dicOfSemanticLayerId = new Dictionary<string, List<long>>();
        /// <summary>
        /// Maps a semantic layer uid to the built mapping of its child objects. It is filled only
        /// when exactly one layer id was found, and FindSemanticLayer checks it first.
        /// </summary>
        private readonly Dictionary<string, SemanticLayerForEngineMapping> _dicOfSemanticLayerForEngineMappings =
            new Dictionary<string, SemanticLayerForEngineMapping>();

        #endregion

        public RestitutionMappingEngineService(
            IMetadataTypeService metadataTypeService,
            IFieldService fieldService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleExecutionResultMessageService scheduleExecutionResultMessageService,
            IScheduleService scheduleService,
            IDomainService domainService,
            ILanguageService languageService,
            IUserService userService,
            IScheduleExecutionResultService scheduleExecutionResultService,
            ICompositeKeyComputationService compositeKeyComputationService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            ITranslationContext translationContext,
            IStateService stateService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationInstanceElementService associationInstanceElementService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IAssociationInstanceService associationInstanceService,
            IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService,
            IMetadataInstanceService metadataInstanceService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            IAssociationElementDefinitionService associationElementDefinitionService,
            ISqlParserService sqlParserService,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IFieldValueSearchService fieldValueSearchService,
            ICartographyElementRestitutionMapper cartographyElementRestitutionMapper,
            IDeletionManagementService deletionManagementService,
            IValueListChoiceService valueListChoiceService,
            IValueListService valueListService) :base(scheduleExecutionService,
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
    valueListService
    )
        {
            // Sets the engine type and the mapper used for restitution elements.
            mappingEngineType = MappingEngineType.Restitution;

            CartographyElementMapper = cartographyElementRestitutionMapper;
            _fieldValueSearchService = fieldValueSearchService;
        }

        /// <summary>
        /// Returns true only for semantic-layer object elements that carry a SemanticLayer, after
        /// trying to link them. A layer object without a layer, or any other element type, returns
        /// false without being touched.
        /// </summary>
        protected override bool
            SpecificMapping(ICartographyElement cartographyElement,
                MetadataInstance linkedMetadataInstance, AssociationLinkTermination linkTermination)
        {
            //Case for specific SemanticLayeredLinkedObject
            if (cartographyElement is SemanticLayerObjectElement semanticLayerObjectElement
                && semanticLayerObjectElement.SemanticLayer != null)
            {
                // Returns true even when no link could be made, because LinkObjectIfExists reports
                // its failures as warnings.
                LinkObjectIfExists(linkedMetadataInstance, cartographyElement);
                return true;
            }
            return false;
        }

        protected override void ColumnTableOrViewMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance, ICartographyElement cartographyElement)
        {
            // Links through the TargetLinkTermination property and records outcomes in
            // MappingEngineResult.
            LinkColumnIfExists(linkedMetadataInstance, TargetLinkTermination, cartographyElement, MappingEngineResult);
        }

        #region Specific functions

        /// <summary>
        /// Resolves the layer and then chooses the object. It takes the group whose qualification
        /// equals the element's if that group holds exactly one object; otherwise it takes the
        /// first other qualification group, in dictionary order, that holds exactly one. Example:
        /// with element qualification A, groups A with 2 objects and B with 1 link to B's object;
        /// groups A with 2 and B with 2 link nothing and log a multiple-match warning.
        /// </summary>
        private void LinkObjectIfExists(MetadataInstance sourceMetadataInstance,
                ICartographyElement cartographyElement)
        {
            SemanticLayerObjectElement semanticLayerObjectElement =
                                (cartographyElement as SemanticLayerObjectElement);
            try
            {
                // The default language id is used to read each object's qualification when the
                // layer mapping is first built.
                long currentLanguage = LanguageService.GetDefaultLanguageId();
                SemanticLayerForEngineMapping semanticLayerForEngineMapping = FindSemanticLayer(
                    sourceMetadataInstance, semanticLayerObjectElement, ObjectQualificationField, currentLanguage);

                // Null means FindSemanticLayer found zero or several layers and has already added
                // that warning, so nothing more is done.
                if (semanticLayerForEngineMapping != null)
                {
                    // The lookup upper-cases the uid, so objects whose uids differ only in case
                    // come back together.
                    List<SemanticLayerObjectForEngineMapping> instances = semanticLayerForEngineMapping
                        .GetSemanticLayerObject(semanticLayerObjectElement.Uid);

                    // Groups the same-uid candidates by qualification so that one qualification
                    // can be preferred over another.
                    Dictionary<string, List<SemanticLayerObjectForEngineMapping>> dico = instances
                        .GroupBy(om => om.Qualification)
                        .ToDictionary(elt => elt.Key, elt => elt.ToList());

                    if (dico.ContainsKey(semanticLayerObjectElement.Qualification))
                    {
                        instances = dico[semanticLayerObjectElement.Qualification];
                        if (instances.Count == 1)
                        {
                            // isChanged is true when this source id is already among the source
                            // ids stored for the object. A source without an Id always gives
                            // false.
                            bool isChanged = false;
                            if (sourceMetadataInstance.Id.HasValue)
                            {
                                isChanged = instances.First().SourceIds
                                    .Contains(sourceMetadataInstance.Id.Value);
                            }

                            RegisterAssociationToBeSaved(instances.First().Instance, sourceMetadataInstance,
                                SourceLinkTermination, isChanged);
                            // Returning after the first registration links one source to at most
                            // one object per element.
                            return;
                        }
                    }
                    // Fallback when the element's own qualification is absent or has several
                    // objects: the first other qualification holding a single object wins.
                    foreach (string key in dico.Keys)
                    {
                        if (key != semanticLayerObjectElement.Qualification)
                        {
                            instances = dico[key];
                            if (instances.Count == 1)
                            {
                                bool isChanged = false;
                                if (sourceMetadataInstance.Id.HasValue)
                                {
                                    isChanged = instances.First().SourceIds
                                        .Contains(sourceMetadataInstance.Id.Value);
                                }

                                RegisterAssociationToBeSaved(instances.First().Instance, sourceMetadataInstance,
                                    SourceLinkTermination, isChanged);
                                return;
                            }
                        }
                    }

                    // Reached when no qualification group has exactly one object. The count passed
                    // is that of all objects under the uid, and a nonzero count selects the
                    // multiple-match warning.
                    LogWarningForSemanticLayerObject(sourceMetadataInstance,
                        semanticLayerForEngineMapping.ChildElement[semanticLayerObjectElement.Uid].Count,
                        semanticLayerObjectElement);
                }
            }
            catch (Exception e)
            {
                // Any exception during lookup or registration is reported as a missing object with
                // count 0, and its message and stack trace are logged.
                LogWarningForSemanticLayerObject(sourceMetadataInstance,
                        0,
                        semanticLayerObjectElement);
                Logger.Warn(e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Returns the cached layer mapping if there is one. Otherwise it resolves the layer uid to
        /// metadata ids (uid field first, name field if the uid matches nothing), caches those ids,
        /// and builds the mapping only when exactly one id was found. Example: the uid matches
        /// nothing and the name matches ids 5 and 9, so [5, 9] is cached and a multiple-match
        /// warning is added; later calls for that uid skip the search but still return null.
        /// </summary>
        private SemanticLayerForEngineMapping FindSemanticLayer(MetadataInstance sourceMetadataInstance,
            SemanticLayerObjectElement objectElement, Field ObjectQualificationField, long currentLanguage)
        {
            string semanticLayerUid = objectElement.SemanticLayer.Uid;

            if (_dicOfSemanticLayerForEngineMappings.ContainsKey(semanticLayerUid))
            {
                return _dicOfSemanticLayerForEngineMappings[semanticLayerUid];
            }

            List<long> lstSemanticLayerIds;
            SemanticLayerForEngineMapping semanticLayerForEngineMapping = null;
            if (!_dicOfSemanticLayerId.ContainsKey(semanticLayerUid))
            {
                List<FieldValue> semanticLayerIds = _fieldValueSearchService
                    .GetAllForFieldsAndValue(new List<long> { SemanticLayerUidField.Id.Value },
                    objectElement.SemanticLayer.Uid);
                // Falls back to the layer name when no field value carries the uid.
                if (!semanticLayerIds.Any())
                {
                    semanticLayerIds = _fieldValueSearchService
                   .GetAllForFieldsAndValue(new List<long> { SemanticLayerNameField.Id.Value },
                   objectElement.SemanticLayer.Name);
                }
                // Cached even when empty, so an unresolved layer is not searched for again.
                _dicOfSemanticLayerId.Add(objectElement.SemanticLayer.Uid,
                    semanticLayerIds.Select(fv => fv.MetadataId.Value).ToList());
            }

            lstSemanticLayerIds = _dicOfSemanticLayerId[semanticLayerUid];

            if (lstSemanticLayerIds.Count == 1)
            {
                if (!_dicOfSemanticLayerForEngineMappings.ContainsKey(semanticLayerUid))
                {
                    // Loads the single layer and its children through ChildLinkTermination. For
                    // each child it also gets the source ids already stored, which later decide
                    // isChanged.
                    List<MetadataInstance> semanticLayers = GetMetadataInstances(lstSemanticLayerIds);

                    List<MetadataInstance> lstInstances = FindMetadataInDatabase(
                            semanticLayers[0], ChildLinkTermination).ToList();

                    Dictionary<string, List<long>> dicOfSourceIds =
                        FindAllSourceForSemanticLayerObjectInDatabase(lstInstances);
                    // Children are keyed by ObjectUidField read in DefaultLanguage, while
                    // qualifications are read in currentLanguage.
                    semanticLayerForEngineMapping =
                        new SemanticLayerForEngineMapping(semanticLayers[0], ObjectUidField);
                    semanticLayerForEngineMapping.AddSemanticLayerObject(lstInstances,
                        DefaultLanguage, dicOfSourceIds, ObjectQualificationField, currentLanguage);
                    _dicOfSemanticLayerForEngineMappings.Add(semanticLayerUid, semanticLayerForEngineMapping);
                }

                semanticLayerForEngineMapping = _dicOfSemanticLayerForEngineMappings[semanticLayerUid];

                return semanticLayerForEngineMapping;
            }
            else
            {
                // An empty list gives the missing-layer warning; more than one id gives the
                // multiple-match warning.
                LogWarningForSemanticLayer(sourceMetadataInstance, lstSemanticLayerIds, objectElement);
            }
            return null;
        }

        /// <summary>
        /// Handle errors in restitution concerning semantic layer like missing semantic layer in database or multiple semantic layer in database .
        /// </summary>
        /// <param name="sourceMetadataInstance"></param>
        /// <param name="semanticLayerInstanceIds"></param>
        /// <param name="objectElement"></param>
        private void LogWarningForSemanticLayer(MetadataInstance sourceMetadataInstance,
            List<long> semanticLayerInstanceIds, SemanticLayerObjectElement objectElement)
        {
            if (semanticLayerInstanceIds.Count == 0)
            {
                // The key joins source id, layer name, uid and message name, and TreatedWarnings
                // keeps each combination from being added twice. A source without an Id formats as
                // an empty string, so all such sources share one key per layer.
                string warning = @$"{sourceMetadataInstance.Id.ToString()}@{objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid})@{"MissingSemanticLayer"}";
                if (!TreatedWarnings.Contains(warning))
                {
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = sourceMetadataInstance,
                        MessageComplement = $"{objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid})",
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("MissingSemanticLayer").Id.GetValueOrThrow()
                    });
                    TreatedWarnings.Add(warning);

                    // Only the missing case writes to the log; the multiple case is recorded in
                    // the result alone.
                    Logger.Warn(
                        $"The metadata of type semantic layer {objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid}) was not found in the database, the specific alogorithm for object has been aborted ");
                }
            }
            else
            {
                string warning = @$"{sourceMetadataInstance.Id.ToString()}@{objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid})@{"MultipleMetadataFound"}";
                if (!TreatedWarnings.Contains(warning))
                {
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = sourceMetadataInstance,
                        MessageComplement = $"{objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid})",
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("MultipleMetadataFound").Id
                    });
                    TreatedWarnings.Add(warning);
                }
            }
        }

        /// <summary>
        /// Handle errors in restitution concerning object in semantic layer like missing/multiple object in semantic layer in database .
        /// </summary>
        /// <param name="sourceMetadataInstance"></param>
        /// <param name="nbInstanceFinded"></param>
        /// <param name="objectElement"></param>
        private void LogWarningForSemanticLayerObject(MetadataInstance sourceMetadataInstance,
            long nbInstanceFinded, SemanticLayerObjectElement objectElement)
        {
            // Zero covers nothing found, including the exception path in LinkObjectIfExists; any
            // other count is reported as multiple matches.
            if (nbInstanceFinded == 0)
            {
                // The key includes the object name and uid as well as the layer, so each object is
                // reported once per source and message.
                string warning = @$"{sourceMetadataInstance.Id.ToString()}@{objectElement.SemanticLayer.Name}.{objectElement.Name}(uid:{objectElement.Uid})@{"MissingMetadataObject"}";
                if (!TreatedWarnings.Contains(warning))
                {
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = sourceMetadataInstance,
                        MessageComplement = $"{objectElement.Name}(uid:{objectElement.Uid});{objectElement.SemanticLayer.Name}(uid:{objectElement.SemanticLayer.Uid})",
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("MissingMetadataObject").Id
                    });
                    TreatedWarnings.Add(warning);

                    // As with layers, only the missing case is also written to the log.
                    Logger.Warn(
                        $"The metadata of type object {objectElement.SemanticLayer.Name}.{objectElement.Name}(uid:{objectElement.Uid}) was not found in the database to create the query-oject or sheet-object association");
                }
            }
            else
            {
                string warning = @$"{sourceMetadataInstance.Id.ToString()}@{objectElement.SemanticLayer.Name}.{objectElement.Name}(uid:{objectElement.Uid})@{"MultipleMetadataFound"}";
                if (!TreatedWarnings.Contains(warning))
                {
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = sourceMetadataInstance,
                        MessageComplement = $"{objectElement.SemanticLayer.Name}.{objectElement.Name}(uid:{objectElement.Uid})",
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("MultipleMetadataFound").Id
                    });
                    TreatedWarnings.Add(warning);
                }
            }
        }

        #endregion
    }
}
