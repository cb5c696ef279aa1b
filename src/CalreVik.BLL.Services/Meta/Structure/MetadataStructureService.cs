/*
 * Assembles a metadata structure for one metadata type by walking every field category in the
 * order the category service supplies. For each category, it fetches the fields that match the
 * type, the category and the requested field visibility. The base-class category filter may then
 * drop the category. Field details are attached only on request. The two injected services are
 * required, and the constructor rejects null for either.
 */
using MoreLinq;
using NLog;
using System;
using System.Linq;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Common.Structure;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Logging;

namespace CalreVik.BLL.Services.Meta.Structure
{
    public class MetadataStructureService : StructureServiceBase, IMetadataStructureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IFieldService _fieldService;
        private readonly IFieldCategoryService _fieldCategoryService;

        public MetadataStructureService(IFieldService fieldService, IFieldCategoryService fieldCategoryService)
        {
            _fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
            _fieldCategoryService = fieldCategoryService ?? throw new ArgumentNullException(nameof(fieldCategoryService));
        }

        public MetadataStructure GetMetadataStructure(MetadataStructureParameters parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));
            if (parameters.Type == null)
                throw new ArgumentNullException(nameof(Type));

            Logger.Trace("Resolving structure for " + parameters.StringSummary());

            var metadataStructure = new MetadataStructure();
            metadataStructure.MetadataType = parameters.Type;

            // Category order is kept as given, so the resulting structure lists categories in the
            // same sequence.
            var categories = _fieldCategoryService.GetAllOrdered();
            foreach (var category in categories)
            {
                var fieldStructure = new MetadataFieldCategoryStructure();
                fieldStructure.FieldCategory = category;

                // Each category must carry an Id, because reading Value on an empty nullable id
                // throws. The fields are fetched even when details are not requested, because
                // FilterCategory receives them to decide whether to drop the category.
                var fields = _fieldService.GetByFilter(new FieldCriteria(parameters.Type, category.Id.Value, null, parameters.FieldVisibilityFilter)).ToList();

                // When FilterCategory returns true, the category is left out of the structure
                // entirely rather than added empty.
                if (FilterCategory(parameters, category, fields))
                    continue;                

                // Without LoadFieldDetails the category is still added, but with no fields
                // attached.
                if (parameters.LoadFieldDetails)
                {                                                                
                    foreach (var field in fields)
                    {
                        fieldStructure.AddField(field);
                    }
                }

                metadataStructure.AddCategory(fieldStructure);
            }

            Logger.Trace("End of resolving structure for " + parameters.StringSummary());
            return metadataStructure;
        }
    }
}
