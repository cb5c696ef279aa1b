/*
 * Writes translation-template columns for a metadata type's own fields. Only the structure service
 * is supplied, so the base class writes no association columns. Key and domain id fields get a
 * DefaultLanguage column. Translatable fields that are translated get a Translation column.
 * Overriding GetHeaderSuffix gives the parent columns the DefaultLanguage ending too.
 */
using CalreVik.BLL.Services.Meta.Structure;
using NLog;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalreVik.BLL.Services.Meta.Export
{
    public class MetadataTranslationsCsvTemplateExportService : MetadataCsvTemplateExportServiceBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public MetadataTranslationsCsvTemplateExportService(IMetadataStructureWithRightsService structureService)
        {
            StructureService = structureService;
        }
        protected override void LoadFields(
            MetadataFieldCategoryStructure category,
            int categoryIndex,
            List<MetadataFieldCategoryStructure> fieldCategories,
            StringBuilder stringBuilder,
            string fieldPrefix)
        {
            // Domain id fields are taken regardless of visibility or importability. Other fields
            // must be visible, importable, and either translatable or part of the composite key.
            var fields = category.Fields.Where(f => (f.IsVisible && f.CanBeImported() && (f.IsDataTypeTranslatable() || f.IsPartOfCompositeKey)) || f.IsDomainIdField).ToList();
            for (var index = 0; index < fields.Count; index++)
            {
                var field = fields[index];
                var isLastField = (index == fields.Count - 1) && (categoryIndex == fieldCategories.Count - 1);
                if (field.IsPartOfCompositeKey || field.IsDomainIdField)
                {
                    // A translatable field may still get a Translation column after this one, so
                    // the DefaultLanguage column is flagged last only when the field is not
                    // translatable.
                    CsvTools.AppendValue(stringBuilder, fieldPrefix + field.InternalName + "->DefaultLanguage", ";", isLastField && !field.IsDataTypeTranslatable());
                }
                // A translatable field that is not translated, and is neither a key nor a domain
                // id field, yields no column at all.
                if (field.IsDataTypeTranslatable() && field.IsTranslated)
                {
                    CsvTools.AppendValue(stringBuilder, fieldPrefix + field.InternalName + "->Translation", ";", isLastField);
                }
            }
        }
        /// <summary>
        /// The base class always passes false, so every parent and association column in this
        /// template ends with -&gt;DefaultLanguage.
        /// </summary>
        protected override string GetHeaderSuffix(bool forTranslation)
        {
            if (forTranslation)
            {
                return "->Translation";
            }
            return "->DefaultLanguage";
        }
    }
}
