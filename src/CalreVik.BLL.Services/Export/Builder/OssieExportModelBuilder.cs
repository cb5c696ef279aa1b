using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Entities.Yaml;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using NLog;
using System.Linq;
using CalreVik.BLL.Services.ValueLists.Choices;

namespace CalreVik.BLL.Services.Export.Builder
{
    /// <summary>
    /// Builder of the semantic layer to be exported
    /// </summary>
    public class OssieExportModelBuilder : ExportModelBuilder, IOssieExportModelBuilder
    {
        #region Fields

        private readonly IUserService _userService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IFieldService _fieldService;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IMetadataTypeService _metadataTypeService;
        /// <summary>
        /// The five source types are looked up once and cached on the instance, so they stay null
        /// until Build has run InitializeSourceMetadataTypes.
        /// </summary>
        private MetadataType _databaseType;
        private MetadataType _schemaType;
        private MetadataType _tableType;
        private MetadataType _viewType;
        private MetadataType _synonymType;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OssieExportModelBuilder"/> class
        /// </summary>
        /// <param name="userService">The user service</param>
        /// <param name="workflowEngine">The workflow engine</param>
        /// <param name="fieldService">The field service</param>
        /// <param name="metadataInstanceHierarchyService">The metadata instance hierarchy service</param>
        /// <param name="metadataTypeService">The metadata type service</param>
        /// <param name="valueListChoicesManagementService">The value list choices management service</param>
        /// <param name="translationContext">the translation context</param>
        public OssieExportModelBuilder(
            IUserService userService,
            IWorkflowEngine workflowEngine,
            IFieldService fieldService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IMetadataTypeService metadataTypeService,
            IValueListChoicesManagementService valueListChoicesManagementService,
            ITranslationContext translationContext)
            : base(valueListChoicesManagementService, fieldService, translationContext)
        {
            _userService = userService;
            _workflowEngine = workflowEngine;
            _fieldService = fieldService;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _metadataTypeService = metadataTypeService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds the semantic layer
        /// </summary>
        /// <param name="metadataInstance">The metadata instance</param>
        /// <param name="exportParameter">The export parameter</param>
        /// <returns></returns>
        public OssieSemanticLayer Build(MetadataInstance metadataInstance, ExportParameter exportParameter)
        {
            var dictValueListChoicesLabels = new Dictionary<long, string>();
            // Allowed states are computed once per build and reused for both the child search and
            // every upward source search, so datasets and their sources are filtered by the same
            // workflow rights.
            List<long> allowedStateIds = GetAllowedStateIdsForExportUser(exportParameter.ActingUserId);
            // Must run before any dataset is processed, because GetSourceFromHierarchy puts these
            // types in its filter and its level queue.
            InitializeSourceMetadataTypes();

            // The label dictionary is passed by reference through the whole build, so every field
            // value read during one export shares a single label cache.
            return CreateSemanticLayer(metadataInstance, exportParameter, allowedStateIds, ref dictValueListChoicesLabels);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the semantic layer datasets
        /// </summary>
        /// <param name="metadataInstance">The metadata instance</param>
        /// <param name="exportParameter">The export parameter</param>
        /// <param name="allowedStateIds">The allowed state ids</param>
        /// <param name="dictValueListChoicesLabels">The dictionary of value list choices labels</param>
        /// <returns></returns>
        private List<OssieDataset> LoadSemanticLayerDatasets(
            MetadataInstance metadataInstance,
            ExportParameter exportParameter,
            List<long> allowedStateIds,
            ref Dictionary<long, string> dictValueListChoicesLabels)
        {
            MetadataType datasetMetadataType = _metadataTypeService.GetByName("Dataset");

            // The filter lists the parent's own type as well as Dataset, so the search can keep
            // the root node and still return only direct Dataset children.
            List<MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance>> datasetNodes = GetMetadataInstanceChild(
                metadataInstance,
                new List<MetadataType>()
                {
                    metadataInstance.MetadataType,
                    datasetMetadataType
                },
                exportParameter.Rights,
                exportParameter.RoleIds,
                allowedStateIds);

            // If a dataset has no value for this field, or an empty one, its source is taken from
            // the hierarchy instead.
            Field sqlQueryFieldForDataset = _fieldService.GetFieldByName("FormuleSelect", datasetMetadataType);
            Field descriptionFieldForDataset = _fieldService.GetFieldByName("Description", datasetMetadataType);

            List<OssieDataset> datasets = CreateDatasets(
                datasetNodes,
                sqlQueryFieldForDataset,
                descriptionFieldForDataset,
                exportParameter,
                ref dictValueListChoicesLabels,
                allowedStateIds);
            return datasets;
        }

        /// <summary>
        /// Creates the datasets
        /// </summary>
        /// <param name="datasetNodes">The dataset nodes</param>
        /// <param name="sqlQueryFieldForDataset">The SQL query field for the dataset</param>
        /// <param name="descriptionFieldForDataset">The description field for the dataset</param>
        /// <param name="exportParameter">The export parameter</param>
        /// <param name="dictValueListChoicesLabels">The dictionary of value list choices labels</param>
        /// <param name="allowedStateIds">The allowed state ids</param>
        /// <returns></returns>
        private List<OssieDataset> CreateDatasets(
            List<MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance>> datasetNodes,
            Field sqlQueryFieldForDataset,
            Field descriptionFieldForDataset,
            ExportParameter exportParameter,
            ref Dictionary<long, string> dictValueListChoicesLabels,
            List<long> allowedStateIds)
        {
            List<OssieDataset> datasets = [];
            foreach (MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance> datasetNode in datasetNodes)
            {
                MetadataInstance datasetMetadataInstance = datasetNode.MetadataInstance;
                // The source is resolved before the description, so a dataset with no resolvable
                // source aborts the whole export before it is added.
                string datasetSource = GetDatasetSource(sqlQueryFieldForDataset, exportParameter, ref dictValueListChoicesLabels, allowedStateIds, datasetMetadataInstance, datasetNode);
                string datasetDescription = GetReadableFieldValue(datasetMetadataInstance, descriptionFieldForDataset, exportParameter, ref dictValueListChoicesLabels);

                datasets.Add(new OssieDataset
                {
                    Name = datasetMetadataInstance.GetName(exportParameter.ActiveLanguage.Id),
                    Description = datasetDescription,
                    Source = datasetSource
                });
            }

            return datasets;
        }

        /// <summary>
        /// Gets the dataset source
        /// </summary>
        /// <param name="sqlQueryFieldForDataset">The SQL query field for the dataset</param>
        /// <param name="exportParameter">The export parameter</param>
        /// <param name="dictValueListChoicesLabels">The dictionary of value list choices labels</param>
        /// <param name="allowedStateIds">The allowed state ids</param>
        /// <param name="datasetMetadataInstance">The dataset metadata instance</param>
        /// <param name="datasetNode">The dataset node</param>
        /// <returns></returns>
        private string GetDatasetSource(
            Field sqlQueryFieldForDataset,
            ExportParameter exportParameter,
            ref Dictionary<long, string> dictValueListChoicesLabels,
            List<long> allowedStateIds,
            MetadataInstance datasetMetadataInstance,
            MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance> datasetNode)
        {
            string source = GetReadableFieldValue(datasetMetadataInstance, sqlQueryFieldForDataset, exportParameter, ref dictValueListChoicesLabels);

            // Both null and empty count as missing here, so an empty query stored with
            // IncludeEmptyValues set still falls back to the hierarchy.
            if (string.IsNullOrEmpty(source))
            {
                try
                { 
                    source = GetSourceFromHierarchy(datasetMetadataInstance, exportParameter, allowedStateIds);
                }
                catch (Exception)
                { 
                    // The dataset name and ID are logged here because the rethrown message only
                    // names the missing or duplicated type, not the dataset.
                    Logger.Error($"No source has been defined for the dataset: {datasetNode.MetadataInstance.GetName(exportParameter.ActiveLanguage.Id)} (ID:{datasetNode.MetadataInstance.Id})");
                    // Rethrowing keeps the original stack trace; one dataset without a source
                    // fails the whole build rather than being skipped.
                    throw;
                }
            }

            return source;
        }

        /// <summary>
        /// Retrieves the id of metadata state which the given export user is allowed to see through authorization level
        /// </summary>
        /// <param name="actingUserId">Given export user id</param>
        /// <returns>List of allowed state ids</returns>
        private List<long> GetAllowedStateIdsForExportUser(long actingUserId)
        {
            User user = _userService.GetById(actingUserId);
            List<long> allowedStateIds = _workflowEngine.GetAllowedState(user).ToList();
            return allowedStateIds;
        }

        /// <summary>
        /// Creates the semantic layer
        /// </summary>
        /// <returns></returns>
        private OssieSemanticLayer CreateSemanticLayer(
            MetadataInstance metadataInstance,
            ExportParameter exportParameter,
            List<long> allowedStateIds,
            ref Dictionary<long, string> dictValueListChoicesLabels)
        {
            Field descriptionField = _fieldService.GetFieldByName("Description", metadataInstance.MetadataType);
            string description = GetReadableFieldValue(metadataInstance, descriptionField, exportParameter, ref dictValueListChoicesLabels);

            OssieSemanticLayer semanticLayer = new OssieSemanticLayer
            {
                Name = metadataInstance.GetName(exportParameter.ActiveLanguage.Id),
                Description = description
            };

            List<OssieDataset> datasets = LoadSemanticLayerDatasets(
                metadataInstance,
                exportParameter,
                allowedStateIds,
                ref dictValueListChoicesLabels);

            semanticLayer.Datasets.AddRange(datasets);
            
            return semanticLayer;
        }

        /// <summary>
        /// Gets the readable field value from the given metadata instance base and field
        /// </summary>
        /// <param name="metadataInstance">The metadata instance</param>
        /// <param name="field">the field to return</param>
        /// <param name="exportParameter">The export parameters</param>
        /// <param name="dictValueListChoicesLabels">The dictionary of value list choices</param>
        /// <returns>The readable field value from the given metadata instance and field</returns>
        private string GetReadableFieldValue(
            MetadataInstance metadataInstance,
            Field field,
            ExportParameter exportParameter,
            ref Dictionary<long, string> dictValueListChoicesLabels)
        {
            // Returns null when the instance has no active value for the field in the active
            // language.
            FieldValue fv = metadataInstance.FieldValues.GetActiveFieldValue(field, exportParameter.ActiveLanguage.Id, true);

            if (fv != null)
            {
                string value = GetFieldValueString(fv, exportParameter.FieldValueEvaluator, ref dictValueListChoicesLabels, metadataInstance.GetDomainId());

                // When empty values are excluded, an empty string becomes null, so callers see one
                // value for both missing and blank.
                if (!exportParameter.IncludeEmptyValues && string.IsNullOrEmpty(value))
                {
                    return null;
                }

                return value;
            }

            return null;
        }

        /// <summary>
        /// Gets a list of metadata instance child
        /// for the given metadata instance base with the specified metadata library type
        /// </summary>
        /// <param name="metadataInstance">The metadata instance</param>
        /// <param name="exclusiveMetadataTypes">The exclusive authorized metadata types</param>
        /// <param name="rights">Navigation rights of the acting user.</param>
        /// <param name="roleIds">The role ids</param>
        /// <param name="allowedStateIds">The id of metadata state which the connected user is allowed to see through authorization level</param>
        /// <remarks>spliter yaml export</remarks>
        private List<MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance>> GetMetadataInstanceChild(
            MetadataInstance metadataInstance,
            List<MetadataType> exclusiveMetadataTypes,
            CalreVik.BLL.Services.NavigationContext.INavigationRightsCache rights,
            List<long> roleIds,
            List<long> allowedStateIds)

        {
            // Searches parent to child from the given instance; with a depth of 1 only direct
            // children are returned.
            MetadataInstanceHierarchyCriteria criteria = new() { SearchDirection = CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection.TopToBottom, DomainRoleMetadataRights = rights.AllUserDomainRoleMetadataRights };
            criteria.ActivateParentToChild();
            criteria.AllowedStateIds = allowedStateIds;
            criteria.ExclusiveMetadataTypes = exclusiveMetadataTypes;
            criteria.MaxDeepness = 1;
            criteria.Roles = roleIds;
            // Only the subnodes are returned, so the root instance itself never appears among the
            // datasets.
            return _metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance).Subnodes;
        }

        /// <summary>
        /// Gets the source from hierarchy
        /// </summary>
        /// <param name="metadataInstance">The metadata instance</param>
        /// <param name="exportParameter">The export parameters</param>
        /// <param name="allowedStateIds">The allowed state ids</param>
        /// <returns>The source from the hierarchy</returns>
        private string GetSourceFromHierarchy(MetadataInstance metadataInstance, ExportParameter exportParameter, List<long> allowedStateIds)
        {
            // Searches upward from the dataset through every association type except the neutral
            // one, across at most three levels: table, schema, database.
            MetadataInstanceHierarchyCriteria criteria = new() { SearchDirection = CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection.BottomToTop, DomainRoleMetadataRights = exportParameter.Rights.AllUserDomainRoleMetadataRights };
            criteria.ActivateAllAssociationsTypes();
            criteria.DisableNeutralAssociationType();
            criteria.AllowedStateIds = allowedStateIds;
            criteria.ExclusiveMetadataTypes = new List<MetadataType>()
            {
                metadataInstance.MetadataType,
                _databaseType,
                _schemaType,
                _tableType,
                _viewType,
                _synonymType
            };
            criteria.MaxDeepness = 3;
            criteria.Roles = exportParameter.RoleIds;

            MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance> rootNode = _metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance);

            // The queue order is the upward path, nearest parent first; GetHierarchicalName
            // consumes one level per step.
            Queue<List<MetadataType>> parentMetadataTypes = new([
                [_tableType, _viewType, _synonymType],
                [_schemaType],
                [_databaseType]
            ]);

            // For a dataset under table T, schema S and database D, this yields "D.S.T".
            return GetHierarchicalName(exportParameter, rootNode, parentMetadataTypes);
        }

        /// <summary>
        /// Initializes all the source metadata types if not already done
        /// </summary>
        private void InitializeSourceMetadataTypes()
        {
            _databaseType ??= _metadataTypeService.GetByName("Bases");
            _schemaType ??= _metadataTypeService.GetByName("Schema");
            _tableType ??= _metadataTypeService.GetByName("Tables");
            _viewType ??= _metadataTypeService.GetByName("View");
            _synonymType ??= _metadataTypeService.GetByName("Synonyms");
        }

        /// <summary>
        /// Gets the hierarchical name from the given full hierarchy and a list of parent metadata types
        /// </summary>
        /// <param name="exportParameter">The export parameters.</param>
        /// <param name="instanceHierarchyNode">Given view's database hierarchy</param>
        /// <param name="parentMetadataTypes">Given metadata types hierarchical path as labels</param>
        private string GetHierarchicalName(ExportParameter exportParameter, MetadataInstanceHierarchyNode<CalreVik.BLL.Core.Entities.Associations.AssociationInstance> instanceHierarchyNode, Queue<List<MetadataType>> parentMetadataTypes)
        {
            // An empty queue means there is no path to build and gives an empty name rather than
            // an error.
            if (parentMetadataTypes is null || parentMetadataTypes.Count == 0)
            {
                return string.Empty;
            }

            List<MetadataType> parentMetadataTypesAtLevel = parentMetadataTypes.Peek();
            var matchingNodes = instanceHierarchyNode.Subnodes
                .Where(node => parentMetadataTypesAtLevel.Any(type => node.MetadataInstance.MetadataTypeId == type.Id))
                .ToList();

            // Each level needs exactly one matching parent; none and several both throw, so an
            // ambiguous source is never guessed.
            if (matchingNodes.Count == 1)
            {
                // The level is dequeued before the dot is chosen, so the last level, the database,
                // gets no leading dot and ends up first in the name.
                parentMetadataTypes.Dequeue();
                var matchingNode = matchingNodes.First();
                string nodeName = $"{(parentMetadataTypes.Count == 0 ? "" : ".")}{matchingNode.MetadataInstance.GetName(exportParameter.ActiveLanguage.Id)}"; // If it's the root node, we don't want to display the first dot
                if (parentMetadataTypes.Count > 0)
                {
                    // A matching node with no subnodes while levels remain means a higher level is
                    // missing or hidden by rights, so this throws.
                    if (matchingNode.Subnodes.Any())
                    {
                        // The recursion result is placed in front of this node's name, so the
                        // outermost level ends up leftmost.
                        return $"{GetHierarchicalName(exportParameter, matchingNode, parentMetadataTypes)}{nodeName}";
                    }
                    // The message names the next expected level, since that is the one that could
                    // not be reached.
                    throw new Exception("No " + GetMetadataTypeLabels(parentMetadataTypes.Peek()) + " was found for your permissions.");
                }
                return nodeName;
            }
            if (matchingNodes.Count == 0)
            {
                throw new Exception("No " + GetMetadataTypeLabels(parentMetadataTypesAtLevel) + " was found for your permissions.");
            }
            if (matchingNodes.Count > 1)
            {
                throw new Exception($"Several source " +  GetMetadataTypeLabels(parentMetadataTypesAtLevel) +  $" were found : {string.Join(", ", matchingNodes.Select(t => $"{t.MetadataInstance.GetMainLabel()} (ID:{t.MetadataInstance.Id})"))}.");
            }
            // Unreachable after the three count checks; it exists only so every path returns a
            // value.
            return string.Empty;
        }

        private string GetMetadataTypeLabels(IEnumerable<MetadataType> metadataTypes)
        {
            // With several types at one level, the message reads like "Tables or View or
            // Synonyms".
            return string.Join(" or ", metadataTypes.Select(type => type.GetLabel()));
        }
        #endregion
    }
}
