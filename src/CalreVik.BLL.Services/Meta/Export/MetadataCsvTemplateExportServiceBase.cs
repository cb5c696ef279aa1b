/*
 * Builds the header row of a semicolon-separated CSV import template for one metadata type,
 * filtered by the rights of the given roles. GenerateFile checks the required settings, then
 * GenerateFileContent writes the columns in a fixed order. Key columns of each parent type come
 * first, ordered from the top-most parent down. Next come the mandatory fields of the parent-child
 * association that links the nearest parent to the exported type. The type's own columns come last
 * and are chosen by the subclass through LoadFields. Subclass constructors fill the protected
 * services, and GetHeaderSuffix lets a subclass change the parent and association column names.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.Meta.Export
{
    public abstract class MetadataCsvTemplateExportServiceBase : CsvExportServiceBase, IMetadataCsvTemplateExportService
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These services are filled by subclass constructors. AssociationDefinitionSearchService
        /// may be left null, and then no association columns are written.
        /// </summary>
        protected IMetadataStructureWithRightsService StructureService;
        protected IAssociationDefinitionStructureService AssociationDefinitionStructureService;
        protected IAssociationLinkTypeService AssociationLinkTypeService;
        protected IAssociationDefinitionSearchService AssociationDefinitionSearchService;
        public MetadataType MetadataType { get; set; }
        public IEnumerable<long> Roles { get; set; }
        /// <summary>
        /// When set, parent columns also include mandatory fields, and association columns are
        /// written between consecutive parents as well.
        /// </summary>
        public bool CreateParentOption { get; set; }
        public List<MetadataType> Parents { get; set; } = new List<MetadataType>();
        /// <summary>
        /// Receives the category index and the full category list so an implementation can tell
        /// whether it is writing the final column of the row.
        /// </summary>
        protected abstract void LoadFields(
            MetadataFieldCategoryStructure category,
            int categoryIndex,
            List<MetadataFieldCategoryStructure> fieldCategories,
            StringBuilder stringBuilder,
            string fieldPrefix);
        public override IGenerateFileResult GenerateFile()
        {
            if (MetadataType == null)
            {
                throw new InvalidOperationException("The mandatory property MetadataType is not set.");
            }

            if (Roles == null)
            {
                throw new InvalidOperationException("The mandatory property Roles is not set.");
            }

            // Clearing first keeps messages from an earlier export out of this result's status.
            MessageList.Clear();


            Logger.Info("Exporting metadata CSV template for " + MetadataType.GetLabel());

            var stringBuilder = GenerateFileContent();
            var memoryFile = GetFile(stringBuilder);
            return new GenerateFileResult(GenerateFileResult.GetStatusFromMessage(MessageList), memoryFile, MessageList);

        }
        private StringBuilder GenerateFileContent()
        {
            var metadataStructureParameters = new MetadataStructureParameters(
                MetadataType,
                true,
                Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyNotDeleted,
                Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyNotDeleted);
            var metadataStructure = StructureService.GetMetadataStructureForRights(metadataStructureParameters, Roles, true);
            var stringBuilder = new StringBuilder();
            

            // The exported type is dropped from Parents and the rest is reversed, so the last
            // element of the reversed list is the first remaining element of Parents. For example,
            // Parents [B, A] becomes [A, B], columns for A are written before those for B, and B
            // is the parent whose association to MetadataType is written next.
            var parentsFromTopMost = Parents.Where(mt=>mt.Id != MetadataType.Id).Reverse().ToList();
            LoadParentFields(stringBuilder, parentsFromTopMost);
            if (parentsFromTopMost.Count > 0)
            {
                var parent = parentsFromTopMost.Last();
                // This association is written whether or not CreateParentOption is set, unlike the
                // ones between parents.
                LoadAssociationFieldForAncestry(parent, MetadataType, stringBuilder);
            }

            // For example, an internal name of Room gives columns named Room->FieldName.
            var fieldPrefix = MetadataType.InternalName + "->";
            var accessibleCategories = GetAccessibleCategories(metadataStructure);
            for (var index = 0; index < accessibleCategories.Count(); index++)
            {
                var category = accessibleCategories[index];
                LoadFields(category, index, accessibleCategories, stringBuilder, fieldPrefix);
            }
            return stringBuilder;
        }
        protected void LoadParentFields(StringBuilder stringBuilder, List<MetadataType> parents)
        {
            MetadataStructureParameters metadataStructureParameters;
            MetadataType previousParent = null;
            foreach (var parent in parents)
            {
                // On the first parent, previousParent is still null, so no association columns are
                // written before it.
                if (CreateParentOption)
                {
                    LoadAssociationFieldForAncestry(previousParent, parent, stringBuilder);
                }

                metadataStructureParameters = new MetadataStructureParameters(
                    parent,
                    true,
                    Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyNotDeleted,
                    Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyNotDeleted);
                var metadataStructure = StructureService.GetMetadataStructureForRights(metadataStructureParameters, Roles, true);
                var fieldPrefix = parent.InternalName + "->";
                foreach (var category in GetAccessibleCategories(metadataStructure))
                {
                    // Domain id fields are taken even when they are hidden. Other fields must be
                    // visible and either part of the composite key or, when CreateParentOption is
                    // set, mandatory.
                    var fields = category.Fields.Where(f => (f.IsVisible && (f.IsPartOfCompositeKey || (f.IsMandatory && CreateParentOption))) || f.IsDomainIdField).ToList();


                    for (var fieldIndex = 0; fieldIndex < fields.Count; fieldIndex++)
                    {
                        var field = fields[fieldIndex];

                        // Passes false as the last-value flag, because the type's own columns
                        // always follow the parent columns.
                        CsvTools.AppendValue(stringBuilder, fieldPrefix + field.InternalName + GetHeaderSuffix(false), ";", false);
                    }
                }
                previousParent = parent;
            }
        }
        protected void LoadAssociationFieldForAncestry(MetadataType parentOfParent, MetadataType currentParent, StringBuilder stringBuilder)
        {
            // Nothing is written for the top-most parent, which has no parentOfParent, or when no
            // search service was supplied.
            if (parentOfParent != null && AssociationDefinitionSearchService != null)
            {
                // The association is looked up by the link type named ParentChild between the two
                // metadata types.
                var associationLinkType = AssociationLinkTypeService.GetByName("ParentChild");
                var association = AssociationDefinitionSearchService.FindAssociationDefinitionByMetadataTypesAndLinkType(parentOfParent, currentParent, associationLinkType);

                if (association != null)
                {
                    var associationDefinitionStructureParameters = new AssociationDefinitionStructureParameters(
                        association,
                        true,
                        Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyNotDeleted,
                        Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyNotDeleted);
                    var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(associationDefinitionStructureParameters);
                    // For example, parent Site and child Room give the prefix Site_Room->.
                    var fieldPrefix = parentOfParent.InternalName + "_" + currentParent.InternalName + "->";
                    foreach (var category in associationDefinitionStructure.FieldCategories)
                    {
                        // Only the mandatory flag is checked here; no visibility or rights filter
                        // is applied to association fields.
                        var mandatoryFields = category.Fields.Where(f => f.IsMandatory);
                        foreach (var field in mandatoryFields)
                        {
                            CsvTools.AppendValue(stringBuilder, fieldPrefix + field.InternalName + GetHeaderSuffix(false), ";", false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// First keeps categories that are visible or named Internal. It then keeps a category only
        /// if the roles' rights cover it. A category with any field that needs extended edition
        /// requires AllowExtendedEdition, and any other category requires AllowEdition. The
        /// Internal category passes whatever its rights.
        /// </summary>
        protected List<MetadataFieldCategoryStructure> GetAccessibleCategories(MetadataStructure structure)
        {
            return structure.FieldCategories
                .Where(fc => fc.FieldCategory.IsVisible || fc.FieldCategory.InternalName == "Internal")
                .ToList()
                .Where(fc =>
                {
                    return fc.Fields.Any(f => f.RequireExtendedEdition) && fc.MetadataRights.AllowExtendedEdition ||
                      fc.Fields.All(f => !f.RequireExtendedEdition) && fc.MetadataRights.AllowEdition ||
                      fc.FieldCategory.InternalName == "Internal";
                })
                .ToList();
        }
        /// <summary>
        /// The base suffix is empty, so parent and association column names end with the field
        /// name.
        /// </summary>
        protected virtual string GetHeaderSuffix(bool forTranslation)
        {
            return "";
        }
        protected override string SuggestFileName()
        {
            // The name embeds the cleaned type label and the current local time, formatted as day,
            // month and year, then hours and minutes in 24-hour form.
            return $"metadata_{FileTools.GetCleanedFilename(MetadataType.GetLabel())}_{DateTime.Now:ddMMyyyy_HHmm}.csv";
        }
    }
}
