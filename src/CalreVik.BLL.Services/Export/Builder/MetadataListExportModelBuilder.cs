/*
 * Builds export rows for a list of metadata instances. Build loads field rights, domain labels,
 * the internal field category id, allowed workflow states and the field ids to export per metadata
 * type once, up front. It then walks the instances, skips those whose type has no rights entry,
 * and passes these shared lookups to the base class to produce each row's field values. Tracking
 * fields and the workflow state label are added only when the export parameter asks for them.
 * DefineFieldsToExportForAllMetadataInstances picks the field ids per type: either an explicit
 * list or the visible fields in category and display order.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;

namespace CalreVik.BLL.Services.Export.Builder
{
    public class MetadataListExportModelBuilder : ListExportModelBuilderBase, IMetadataListExportModelBuilder
    {
        /// <summary>
        /// Kept here as well as passed to the base class, for the per-type field lookups in
        /// DefineFieldsToExportForAllMetadataInstances.
        /// </summary>
        private readonly IFieldService _fieldService;

        public MetadataListExportModelBuilder(IFieldRightsService fieldRights,
            IFieldCategoryService fieldCategoryService,
            IFieldService fieldService,
            IUserService userService,
            IWorkflowEngine workflowEngine, 
            IValueListChoicesManagementService valueListChoicesManagementService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            ITranslationContext translationContext,
            IDomainService domainService) : base(fieldRights, fieldCategoryService, userService, workflowEngine, valueListChoicesManagementService,
            metadataInstanceHierarchyService, translationContext, domainService, fieldService)
        {
            _fieldService = fieldService; 
        }

        public List<MetadataExport> Build(List<MetadataInstance> metadataInstances, ExportParameter exportParameter)
        {
            var metadataExports = new List<MetadataExport>();
            // Passed by ref into every LoadFieldsAndFieldValuesFromRights call, so all instances
            // share this one dictionary.
            var allReferenceLabels = new Dictionary<long, string>();
            var allFieldRights = FieldRightsService.GetAllFieldsRightsForMetadataInstances(metadataInstances, exportParameter.Rights, exportParameter.RoleIds);
            var fieldCategoryInternalId = GetInternalFieldCategoryId();
            var allDomainLabels = LoadAllDomainLabels(allFieldRights);
            var fieldsToBeExportedPerMetadataType = DefineFieldsToExportForAllMetadataInstances(metadataInstances, fieldCategoryInternalId, exportParameter);
            var parentFieldsPerMetadataType = GetParentFields(allFieldRights, fieldsToBeExportedPerMetadataType);
            var allowedStateIds = GetAllowedStateIds(exportParameter.ActingUserId);

            // Flattens the per-type field id lists in dictionary order and numbers them. For
            // example, type 1 → [10, 11] and type 2 → [20] gives 10→0, 11→1, 20→2. ToDictionary
            // throws on a repeated key, so a field id must appear only once across all types.
            var fieldToIndexMapping = fieldsToBeExportedPerMetadataType.Values.ToList().SelectMany(list => list).Select((fieldId, index) => new { fieldId, index }).ToDictionary(x => x.fieldId, x => x.index);

            foreach (var metadataInstance in metadataInstances)
            {
                // An instance is exported only if at least one rights entry exists for its
                // metadata type.
                var hasRightsToView = allFieldRights.Any(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId);
                if (!hasRightsToView)
                    continue;

                var metadataExport = new MetadataExport { MetadataId = metadataInstance.Id.Value, MetadataTypeId = metadataInstance.MetadataTypeId.Value };
                var fieldValues = GetFieldValuesToExportForMetadataInstance(metadataInstance, exportParameter.ActiveLanguage.Id.Value, fieldsToBeExportedPerMetadataType);
                // Types with no parent fields get an empty list rather than a missing key.
                var parentFields = parentFieldsPerMetadataType.ContainsKey(metadataInstance.MetadataTypeId.Value)
                    ? parentFieldsPerMetadataType[metadataInstance.MetadataTypeId.Value] : new List<Field>();

                metadataExport.FieldsAndFieldValues = LoadFieldsAndFieldValuesFromRights(fieldValues, parentFields, allFieldRights, metadataInstance, 
                    fieldCategoryInternalId, allDomainLabels, exportParameter.FieldValueEvaluator, ref allReferenceLabels, exportParameter.Rights, exportParameter.RoleIds, 
                    allowedStateIds, exportParameter.ActiveLanguage, fieldToIndexMapping);

                //if we must export tracking fields, we also load these
                if (exportParameter.ExportTrackingFields)
                {
                    metadataExport.LoadTrackingFields(UserService, metadataInstance);
                }
                // The state label is set only when requested and the instance has a state.
                // Otherwise StateLabel keeps its default.
                if (exportParameter.ExportWorkflowState && metadataInstance.State != null)
                {
                    metadataExport.StateLabel = metadataInstance.State.GetLabel(null);
                }
                metadataExports.Add(metadataExport);
            }
            return metadataExports;
        }

        private Dictionary<long, List<long>> DefineFieldsToExportForAllMetadataInstances(List<MetadataInstance> metadataInstances, long fieldCategoryInternalId, ExportParameter exportParameter)
        {
            var fieldsToExportPerMetadataType = new Dictionary<long, List<long>>();
            var fieldCategoryIdsVisible = FieldCategoryService.GetAll().Where(fc => fc.IsVisible).Select(fc => fc.Id).ToList();
            var specificFieldIds = new List<long>();
            // The explicit list is used only when it is non-empty and ExportAllFields is false.
            if (exportParameter.FieldIdsToExport.Any() && !exportParameter.ExportAllFields)
            {
                // This aliases the caller's list, so the AddRange below appends to
                // exportParameter.FieldIdsToExport before Distinct makes a new list.
                specificFieldIds = exportParameter.FieldIdsToExport;
                //also load referenced fields
                if (exportParameter.IsMetadataTypeOrigin())
                {
                    if (exportParameter.OriginEntityId.HasValue)
                    {
                        var referenceFieldsForOriginMetadataType = _fieldService.GetAllForMetadataTypeId(exportParameter.OriginEntityId.Value)
                            .Where(f => f.FieldCategoryId == fieldCategoryInternalId).Select(f => f.Id.Value).ToList();
                        specificFieldIds.AddRange(referenceFieldsForOriginMetadataType);
                        specificFieldIds = specificFieldIds.Distinct().ToList();
                        // Only the origin type gets an entry here. If the origin is not a metadata
                        // type or has no id, the dictionary stays empty, because the non-empty
                        // specificFieldIds also skips the fallback below.
                        fieldsToExportPerMetadataType.Add(exportParameter.OriginEntityId.Value, specificFieldIds);
                    }
                }
            }


            // Fallback when no explicit field list applies. Every distinct metadata type among the
            // instances gets its own ordered list.
            if (!specificFieldIds.Any())
            {
                var allMetadataTypeIds = metadataInstances.Select(m => m.MetadataTypeId.Value).Distinct().ToList();
                var allFieldCategoriesOrdered = FieldCategoryService.GetAllOrdered().Select(fc => fc.Id).ToList();
                foreach (var metadataTypeId in allMetadataTypeIds)
                {
                    // Fields are sorted by their category's position in the ordered category list.
                    // A category missing from that list gets index -1 and sorts first. Within a
                    // category, fields without a DisplayOrder sort last via int.MaxValue.
                    var fieldIds = _fieldService.GetAllForMetadataTypeId(metadataTypeId).Where(f =>
                            {
                                if (fieldCategoryIdsVisible.Contains(f.FieldCategoryId))
                                {
                                    // A field must be in a visible category. With ExportAllFields
                                    // it is then always included; otherwise it needs DisplayInList
                                    // or the internal category.
                                    return exportParameter.ExportAllFields ? true : f.DisplayInList || f.FieldCategoryId == fieldCategoryInternalId;
                                }
                                return false;
                            })//order the fields by the field category of the field, then the display order of the fields
                        .OrderBy(f => allFieldCategoriesOrdered.IndexOf(f.FieldCategoryId)).ThenBy(f => f.DisplayOrder ?? int.MaxValue).Select(f => f.Id.Value).ToList();
                    // Add throws on a duplicate key, but the type ids were made distinct above, so
                    // each type is added once.
                    fieldsToExportPerMetadataType.Add(metadataTypeId, fieldIds);
                }
            }

            return fieldsToExportPerMetadataType;
        }
    }
}
