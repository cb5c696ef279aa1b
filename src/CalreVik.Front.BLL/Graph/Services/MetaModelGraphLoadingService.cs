using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Graph.Mapping.MetaModel;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.BLL.Graph.Services
{
    /// <summary>
    /// The service that handle the meta model
    /// </summary>
    public class MetaModelGraphLoadingService : IMetaModelGraphLoadingService
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IMetaModelNodesMapping _metaModelNodesMapping;
        private readonly IMetaModelLinksMapping _metaModelLinksMapping;
        private readonly IMetaModelLegendMapping _metaModelLegendMapping;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaModelGraphLoadingService"/> class.
        /// </summary>
        /// <param name="metadataTypeService"></param>
        /// <param name="metadataCategoryService"></param>
        /// <param name="associationDefinitionSearchService"></param>
        /// <param name="metaModelNodesMapping"></param>
        /// <param name="metaModelLinksMapping"></param>
        /// <param name="metaModelLegendMapping"></param>
        /// <param name="activeUserRightsProvider"></param>
        /// <param name="metadataTypeManagementService"></param>
        public MetaModelGraphLoadingService(IMetadataTypeService metadataTypeService, IMetadataCategoryService metadataCategoryService, IAssociationDefinitionSearchService associationDefinitionSearchService, IMetaModelNodesMapping metaModelNodesMapping, IMetaModelLinksMapping metaModelLinksMapping, IMetaModelLegendMapping metaModelLegendMapping, IActiveUserRightsProvider activeUserRightsProvider, IMetadataTypeManagementService metadataTypeManagementService)
        {
            this._metadataTypeService = metadataTypeService;
            this._metadataCategoryService = metadataCategoryService;
            this._associationDefinitionSearchService = associationDefinitionSearchService;
            this._metaModelNodesMapping = metaModelNodesMapping;
            this._metaModelLinksMapping = metaModelLinksMapping;
            this._metaModelLegendMapping = metaModelLegendMapping;
            this._activeUserRightsProvider = activeUserRightsProvider;
            this._metadataTypeManagementService = metadataTypeManagementService;
        }

        /// <summary>
        /// Return the meta model graph (all metadata types)
        /// </summary>
        /// <returns></returns>
        public GraphModel GetGraph()
        {
            //Get all the metadata types allowed by the licensing
            IEnumerable<long?> idsAllowedByLicensing =
                _metadataTypeManagementService.GetAllForLicensing().Select(mt => mt.Id);

            //get the meta types that has READ right in the current domain and role
            IEnumerable<long?> idsAllowedByRight = _activeUserRightsProvider.GetNavigationRights()
                .AllUserDomainRoleMetadataRights.Where(drmr => drmr.AllowRead)
                .Select(drmr => drmr.MetadataTypeId);
            
            //Find metadataTypes that pass all filters
            List<MetadataType> metadataTypes = idsAllowedByLicensing
                .Intersect(idsAllowedByRight)
                .Select(id => _metadataTypeService.GetById(id.GetValueOrThrow())).ToList();

            //call load graph
            return LoadGraph(metadataTypes);
        }

        /// <summary>
        /// Return the meta model graph containing only selected metadata type
        /// </summary>
        /// <returns></returns>
        public GraphModel GetGraph(List<long> metadataTypeIds)
        {
            // Each id is resolved as given, so duplicates in the list produce duplicate nodes, and
            // no licence or read-right filter is applied here, unlike the parameterless overload.
            List<MetadataType> metadataTypes =
                metadataTypeIds.Select(mt => _metadataTypeService.GetById(mt)).ToList();
            // An empty list still yields a graph with the legend and no nodes.
            return LoadGraph(metadataTypes);
        }

        /// <summary>
        /// Build the graph from the metadata types list
        /// </summary>
        /// <param name="metadataTypes"></param>
        /// <returns></returns>
        private GraphModel LoadGraph(List<MetadataType> metadataTypes)
        {
            //Find all association definitions between metadata types
            IEnumerable<AssociationDefinition> associationDefinitions =
                _associationDefinitionSearchService.FindAssociationDefinitionsBetweenMetadataTypes(metadataTypes);
            //Find metadata categories link to metadata types
            var metadataCategories = metadataTypes.Select(mt =>
                _metadataCategoryService.GetById(mt.MetadataCategoryId.GetValueOrThrow())).Distinct().ToList();
            // Only definitions with exactly two element definitions become links, since a link
            // needs one source and one target; links the mapping returns as null are dropped
            // rather than drawn with a missing end.
            return new GraphModel
            {
                Nodes = metadataTypes.Select(mt => _metaModelNodesMapping.GetMetadataTypeNode(mt)),
                Links = associationDefinitions.Where(ad => ad.ElementDefinitions.Count == 2)
                    .Select(ad => _metaModelLinksMapping.GetAssociationDefinitionLink(ad)).Where(l => l != null),
                Legend = _metaModelLegendMapping.GetMetaModelLegend(metadataCategories)
            };
        }
    }
}
