/*
 * Builds a view model of field categories and their values for a metadata instance, a bare
 * metadata structure, or an association definition with an optional association instance. Each
 * Load overload records the entity kind, walks the structure's field categories, and lets a
 * FieldCategoryViewModel load each one. It then sets the reference-data, personal-data and KPI
 * flags through a LoadInternalFields overload. The instance-based Load first builds a parent
 * hierarchy and hands it to every category. MergeStructureWithUserValues runs on an already filled
 * model and overwrites category ids, labels, descriptions and field definitions with those of a
 * given structure, matched by id.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.BLL.FieldValues;
using CalreVik.BLL.Core.Entities.Associations.Fields;
using CalreVik.BLL.Core.Entities.Meta.Fields;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    public class FieldValuesInfoViewModel
    {
        /// <summary>
        /// Set to Metadata by the three metadata loaders and to Association by the association
        /// loader.
        /// </summary>
        public FieldValuesInfoEntityEnum FieldValuesInfoEntity { get; set; }

        public List<FieldCategoryViewModel> FieldCategories { get; set; }
        public bool HideEmptyFieldValues { get; set; }

        /// <summary>
        /// Copied from the metadata type's or association definition's IsReferenceData in
        /// LoadInternalFields; IsReferenceData is read from field values only when this is true,
        /// otherwise it keeps its default of false.
        /// </summary>
        public bool IsReferenceDataAvailable { get; set; }

        public bool IsReferenceData { get; set; }

        public long? MetadataId { get; set; }

        /// <summary>
        /// Set only when a metadata instance is given, from that instance's field values;
        /// association and structure-only loads leave both false.
        /// </summary>
        public bool IsPersonalData { get; set; }
        public bool IsKpiData { get; set; }

        #region Methods

        /// <summary>
        /// New FieldValuesInfoViewModel
        /// </summary>
        public FieldValuesInfoViewModel()
        {
            // Created up front so the loaders and merges can add and search without null checks;
            // each Load call appends to this same list rather than replacing it.
            FieldCategories = new List<FieldCategoryViewModel>();
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="metadataStructure"></param>
        /// <param name="translationContext"></param>
        /// <param name="fieldValueEvaluator"></param>
        /// <param name="navigationRights"></param>
        /// <param name="navigationContext"></param>
        /// <param name="metadataInstanceService"></param>
        /// <param name="metadataUrlProvider"></param>
        /// <param name="updateWorkflowService"></param>
        /// <param name="metadataInstanceHierarchyService"></param>
        /// <param name="workflowEngine"></param>
        /// <param name="hideEmptyFieldValues"></param>
        /// <returns></returns>
        public void Load(MetadataInstance metadataInstance, MetadataStructure metadataStructure, ITranslationContext translationContext, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, bool hideEmptyFieldValues = false)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;

            MetadataId = metadataInstance.Id;
            var user = navigationContext.User;

            var metadataInstanceParents = new List<MetadataInstance>();

            // Computed once before the loop so every category receives the same parent hierarchy.
            var metadataInstanceParentHierarchy = GetMetadataInstanceParents(metadataStructure, metadataInstance, navigationRights, navigationContext, metadataInstanceHierarchyService, workflowEngine, metadataInstanceParents, user);

            foreach (var fieldCategory in metadataStructure.FieldCategories)
            {
                // Internal categories are admitted whatever the user's read right; other
                // categories need AllowRead.
                if (fieldCategory.MetadataRights.AllowRead || fieldCategory.FieldCategory.IsInternalCategory)
                {
                    var fieldCategoryModel = new FieldCategoryViewModel();
                    fieldCategoryModel.Load(fieldCategory, metadataInstance, translationContext, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceParentHierarchy, hideEmptyFieldValues, metadataStructure.MetadataType.IsReferenceData);
                    // Categories that end up with no fields and values are dropped here, unlike
                    // the structure-only and association loaders, which add every category.
                    if (fieldCategoryModel.FieldsAndValues.Any())
                    {
                        FieldCategories.Add(fieldCategoryModel);
                    }
                }
            }

            LoadInternalFields(metadataStructure, metadataInstance);
        }

        /// <summary>
        /// Returns an empty dictionary, not null, when no visible field references a parent;
        /// otherwise returns the int-keyed lists produced by GetMetadataInstanceParentsWithLevel.
        /// </summary>
        private Dictionary<int, List<MetadataInstance>>? GetMetadataInstanceParents(MetadataStructure metadataStructure, MetadataInstance metadataInstance, INavigationRightsCache navigationRights, 
            INavigationContextManager navigationContext, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, List<MetadataInstance> metadataInstanceParents, IUserExtendedInfos user)
        {
            // Only readable, non-internal categories are checked, whereas Load also admits
            // internal ones, so a parent-reference field that sits only in an internal category
            // does not trigger the hierarchy lookup.
            var fieldCategories = metadataStructure.FieldCategories.Where(fc => fc.MetadataRights.AllowRead && !fc.FieldCategory.IsInternalCategory);
            var fields = fieldCategories.SelectMany(fc => fc.Fields);

            Dictionary<int, List<MetadataInstance>> metadataInstanceParentHierarchy = new Dictionary<int, List<MetadataInstance>>();

            // The hierarchy query is issued only when at least one such field exists; otherwise
            // the empty dictionary is returned as is.
            if (fields.Any(f => f.DataType.IsParentReferenceField()))
            {
                // Get parent of the current instance
                var nodeSearchCriteria = new MetadataInstanceHierarchyCriteria
                {
                    SearchDirection = AssociationHierarchySearchDirection.Descendants,
                    DomainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights
                };
                // The search is bounded by the user's domain-role metadata rights and by the
                // workflow states the engine allows for this user.
                nodeSearchCriteria.ActivateParentToChild();
                nodeSearchCriteria.AllowedStateIds = workflowEngine.GetAllowedState(user);
                var hierarchy = metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(nodeSearchCriteria, metadataInstance);
                // The hierarchy is narrowed to parents using all domains across domain groups, the
                // user's domain-role rights and the currently selected role ids.
                metadataInstanceParentHierarchy = metadataInstanceHierarchyService.GetMetadataInstanceParentsWithLevel(hierarchy, navigationRights.AllDomainsAcrossDomainGroups, navigationRights.AllUserDomainRoleMetadataRights, navigationContext.SelectedRoleIds.ToList());
            }

            return metadataInstanceParentHierarchy;
        }

        /// <summary>
        /// Sets the id and flags only; FieldCategories is left as it is, so no category or value is
        /// shown.
        /// </summary>
        public void LoadOnlyInternalFields(MetadataInstance metadataInstance, MetadataStructure metadataStructure)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;
            MetadataId = metadataInstance.Id;
            LoadInternalFields(metadataStructure, metadataInstance);
        }

        /// <summary>
        /// Loads field definitions without an instance, so MetadataId is not set; although typed as
        /// nullable, metadataStructure is dereferenced at once and must be supplied.
        /// </summary>
        public void Load(MetadataStructure? metadataStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache? navigationRightsCache, 
            IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, ILanguage language)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;

            foreach (var fieldCategory in metadataStructure.FieldCategories)
            {
                if (fieldCategory.MetadataRights.AllowRead || fieldCategory.FieldCategory.IsInternalCategory)
                {
                    var fieldCategoryModel = new FieldCategoryViewModel();
                    fieldCategoryModel.Load(fieldCategory, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, language);
                    // Every admitted category is added even if it has no fields, since there are
                    // no values to filter on.
                    FieldCategories.Add(fieldCategoryModel);
                }
            }
            // With no instance, only IsReferenceDataAvailable is set here.
            LoadInternalFields(metadataStructure);
        }

        /// <summary>
        /// MergeStructureWithUserValues
        /// </summary>
        /// <param name="structure"></param>
        /// <param name="navigationRights"></param>
        public void MergeStructureWithUserValues(MetadataStructure structure, INavigationRightsCache? navigationRights)
        {
            // Structure categories with no matching model are skipped, and models with no matching
            // structure category keep their current content.
            foreach (var fieldCategory in structure.FieldCategories)
            {
                FieldCategoryViewModel metadataFieldCategoryModel = FieldCategories.FirstOrDefault(m => m.Id == fieldCategory.FieldCategory.Id);
                if (metadataFieldCategoryModel != null)
                {
                    var id = fieldCategory.FieldCategory.Id;
                    var description = fieldCategory.FieldCategory.GetDescription();
                    var label = fieldCategory.FieldCategory.GetLabel();

                    MergeFieldCategory(metadataFieldCategoryModel, id, description, label, fieldCategory.Fields.ToList(), navigationRights);
                    // Rights are reloaded from the structure only in this metadata variant; the
                    // association merge leaves each category's Right untouched.
                    metadataFieldCategoryModel.Right.Load(fieldCategory.MetadataRights);
                }
            }
        }

        private void LoadInternalFields(MetadataStructure structure, MetadataInstance? metadataInstance = null)
        {
            IsReferenceDataAvailable = structure.MetadataType.IsReferenceData;

            if (metadataInstance is not null)
            {
                IsPersonalData = metadataInstance.FieldValues.GetPersonnelDataFieldValue();
                IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();

                // IsReferenceData is read only for reference-data types; for other types it keeps
                // its earlier value.
                if (structure.MetadataType.IsReferenceData)
                {
                    IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();
                }
            }
        }

        public void Load(AssociationDefinitionStructure associationDefinitionStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRightsCache, 
            IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, ITranslationContext translationContext, AssociationInstance? associationInstance = null)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Association;

            foreach (var fieldCategory in associationDefinitionStructure.FieldCategories)
            {
                // No read-right check and no empty filter: every association category becomes a
                // model.
                var fieldCategoryModel = new FieldCategoryViewModel();
                fieldCategoryModel.Load(fieldCategory, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, translationContext, associationInstance);
                FieldCategories.Add(fieldCategoryModel);
            }

            LoadInternalFields(associationDefinitionStructure, associationInstance);
        }

        private void LoadInternalFields(AssociationDefinitionStructure associationDefinitionStructure, AssociationInstance? associationInstance = null)
        {
            IsReferenceDataAvailable = associationDefinitionStructure.AssociationDefinition.IsReferenceData;

            // Both conditions are needed: without an instance there are no values, and without a
            // reference-data definition the flag is not read.
            if (associationInstance is not null && associationDefinitionStructure.AssociationDefinition.IsReferenceData)
            {
                IsReferenceData = associationInstance.FieldValues.GetReferenceDataFieldValue();
            }
        }

        /// <summary>
        /// MergeStructureWithUserValues
        /// </summary>
        /// <param name="associationDefinitionStructure"></param>
        /// <param name="navigationRights"></param>
        public void MergeStructureWithUserValues(AssociationDefinitionStructure associationDefinitionStructure, INavigationRightsCache? navigationRights)
        {
            foreach (var fieldCategory in associationDefinitionStructure.FieldCategories)
            {
                FieldCategoryViewModel fieldCategoryModel = FieldCategories.FirstOrDefault(m => m.Id == fieldCategory.FieldCategory.Id);
                if (fieldCategoryModel != null)
                {
                    var id = fieldCategory.FieldCategory.Id;
                    var description = fieldCategory.FieldCategory.GetDescription();
                    var label = fieldCategory.FieldCategory.GetLabel();

                    MergeFieldCategory(fieldCategoryModel, id, description, label, fieldCategory.Fields.ToList(), navigationRights);
                }
            }
        }

        /// <summary>
        /// Overwrites the category's id, description and label, then reloads each field view model
        /// whose Field.Id appears in fields. For example, a model holding fields 5 and 7 merged
        /// with structure fields 5 and 9 reloads only field 5; field 7 keeps its old definition and
        /// field 9 is not added.
        /// </summary>
        private void MergeFieldCategory(FieldCategoryViewModel fieldCategoryModel, long? fieldCategoryId, string? fieldCategoryDescription, string fieldCategoryLabel, List<Field> fields, INavigationRightsCache? navigationRights)
        {
            fieldCategoryModel.Id = fieldCategoryId;
            fieldCategoryModel.Description = fieldCategoryDescription;
            fieldCategoryModel.Label = fieldCategoryLabel;

            foreach (var fieldsAndValueViewModel in fieldCategoryModel.FieldsAndValues)
            {
                var field = fields.FirstOrDefault(f => f.Id == fieldsAndValueViewModel.Field.Id);
                if (field is not null)
                {
                    fieldsAndValueViewModel.Field.Load(field, navigationRights);
                }
            }
        }
        #endregion

        /// <summary>
        /// Flattens values across categories in list order; the query is deferred, so it reflects
        /// categories added after the call until it is enumerated.
        /// </summary>
        public IEnumerable<FieldAndFieldValueActionViewModel> GetAllFieldValues()
        {
            return FieldCategories.SelectMany(c => c.FieldsAndValues);
        }
    }
}
