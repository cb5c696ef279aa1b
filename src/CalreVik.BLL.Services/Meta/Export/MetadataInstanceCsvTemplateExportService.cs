/*
 * Writes the metadata type's own columns for an instance import template, while the base class
 * supplies the parent and association columns. The constructor fills all four base services, so
 * this template can include association columns. For each accessible category, LoadFields emits
 * one column per importable field. It flags only the final field of the final category as the last
 * value of the row.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.Structure;
using NLog;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Services.Abstractions.Associations;

namespace CalreVik.BLL.Services.Meta.Export
{
    public class MetadataInstanceCsvTemplateExportService : MetadataCsvTemplateExportServiceBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public MetadataInstanceCsvTemplateExportService(
            IMetadataStructureWithRightsService structureService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IAssociationLinkTypeService associationLinkTypeService,
            IAssociationDefinitionSearchService associationDefinitionSearchService)
        {
            StructureService = structureService;
            AssociationDefinitionStructureService = associationDefinitionStructureService;
            AssociationLinkTypeService = associationLinkTypeService;
            AssociationDefinitionSearchService = associationDefinitionSearchService;
        }

        protected override void LoadFields(
            MetadataFieldCategoryStructure category,
            int categoryIndex,
            List<MetadataFieldCategoryStructure> fieldCategories,
            StringBuilder stringBuilder,
            string fieldPrefix)
        {
            // Domain id fields are included even when hidden, but every field must also pass
            // CanBeImported.
            var fields = category.Fields.Where(f => (f.IsVisible || f.IsDomainIdField) && f.CanBeImported()).ToList();
            for (var index = 0; index < fields.Count; index++)
            {
                var field = fields[index];
                // Example: with two categories of 3 and 2 fields, only the second field of
                // category index 1 is flagged. If the last category yields no fields, no column is
                // flagged.
                var isLastField = (index == fields.Count - 1) && (categoryIndex == fieldCategories.Count - 1);
                CsvTools.AppendValue(stringBuilder, fieldPrefix + field.InternalName, ";", isLastField);
            }
        }
    }
}
