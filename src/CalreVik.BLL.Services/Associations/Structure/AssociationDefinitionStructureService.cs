/*
 * Builds an AssociationDefinitionStructure for one association definition by walking each field
 * category in the order the category service returns them. For each category it asks the field
 * service for the definition's fields under the caller's field visibility filter. It then lets the
 * base class's FilterCategory decide whether to drop the category, and attaches fields only when
 * details are requested. Kept categories are added in the same order, empty when field details are
 * off.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Common.Structure;
using NLog;

namespace CalreVik.BLL.Services.Associations.Structure
{
    public class AssociationDefinitionStructureService : StructureServiceBase, IAssociationDefinitionStructureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IFieldService _fieldService;

        private readonly IFieldCategoryService _fieldCategoryService;

        public AssociationDefinitionStructureService(IFieldService fieldService, IFieldCategoryService fieldCategoryService)
        {
            // Both dependencies are required; a null one fails at construction instead of on the
            // first structure request.
            _fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
            _fieldCategoryService = fieldCategoryService ?? throw new ArgumentNullException(nameof(fieldCategoryService));
        }

        public AssociationDefinitionStructure GetAssociationDefinitionStructure(AssociationDefinitionStructureParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            if (parameters.Definition == null)
            {
                throw new ArgumentNullException(nameof(parameters.Definition));
            }

			Logger.Trace($"Resolving structure for {parameters.StringSummary()}");

			var metadataStructure = new AssociationDefinitionStructure
            {
                AssociationDefinition = parameters.Definition
            };


			foreach (var category in _fieldCategoryService.GetAllOrdered())
            {
                var categoryStructure = new AssociationDefinitionFieldCategoryStructure
                {
                    FieldCategory = category
                };


				// The criteria always pass ShowOnlyVisible as the category filter, while the
				// caller's CategoryVisibilityFilter reaches FilterCategory through the parameters.
				// category.Id.Value throws if a category has no Id.
				var fields = _fieldService.GetByFilter(new FieldCriteria(parameters.Definition, category.Id.Value, null, parameters.FieldVisibilityFilter, CategoryVisibilityFilter.ShowOnlyVisible), true).ToList();

				// Fields are fetched even when LoadFieldDetails is false because FilterCategory
				// receives them when deciding whether to skip the category.
				if (FilterCategory(parameters, category, fields))
                {
                    continue;
                }

				// Without field details the category is still added, just with no fields.
				if (parameters.LoadFieldDetails)
                {
                    foreach (var fieldDefinition in fields)
                    {
                        categoryStructure.AddField(fieldDefinition);
                    }
                }

                metadataStructure.AddCategory(categoryStructure);
            }

			Logger.Trace($"End of resolving structure for {parameters.StringSummary()}");

			return metadataStructure;
        }
    }
}
