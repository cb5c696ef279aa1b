/*
 * Builds the view model behind a field-values sheet, for either a metadata instance, a bare
 * metadata structure or an association definition with an optional instance. Each Load overload
 * turns the structure's field categories into FieldCategoryViewModel entries, passing each
 * category's field loading on to that class. Each Load overload then calls a LoadInternalFields
 * variant that sets the reference-data flags and, for metadata, the ranking, personal-data and KPI
 * flags. The instance overload first builds a parent-hierarchy cache once and shares it with every
 * category. MergeStructureWithUserValues later matches existing categories and fields by Id and
 * refreshes their labels, descriptions and field definitions from a structure.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.FieldValues;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    public class FieldValuesInfoViewModel
    {
        /// <summary>
        /// The metadata loads set this to Metadata and the association load sets it to Association;
        /// the other enum values are never assigned in this class.
        /// </summary>
        public FieldValuesInfoEntityEnum FieldValuesInfoEntity { get; set; }

        /// <summary>
        /// True for Metadata, MetadataDetail and MetadataRelationship, so an Association sheet
        /// reports false.
        /// </summary>
        public bool IsMetadataSheet => FieldValuesInfoEntity == FieldValuesInfoEntityEnum.Metadata || FieldValuesInfoEntity == FieldValuesInfoEntityEnum.MetadataDetail || FieldValuesInfoEntity == FieldValuesInfoEntityEnum.MetadataRelationship;

        public List<FieldCategoryViewModel> FieldCategories { get; set; }

        public bool HideEmptyFieldValues { get; set; }

        /// <summary>
        /// Copied from the metadata type or association definition in LoadInternalFields;
        /// IsReferenceData is only read from instance values when this is true, so otherwise it
        /// keeps its default of false.
        /// </summary>
        public bool IsReferenceDataAvailable { get; set; }

        public bool RankingAvailable { get; set; }

        /// <summary>
        /// The icon is set only when ranking is enabled and an instance is given; label and display
        /// order are filled only if the icon is non-empty, and otherwise stay null.
        /// </summary>
        public string RankingIcon { get; set; }
        public string RankingLabel { get; set; }
        public int? RankingDisplayOrder { get; set; }

        public bool IsReferenceData { get; set; }
        /// <summary>
        /// Set only by the overloads that receive a MetadataInstance; the structure-only and
        /// association loads leave it unchanged.
        /// </summary>
        public long? MetadataId { get; set; }
        public bool IsPersonalData { get; set; }
        public bool IsKpiData { get; set; }
        /// <summary>
        /// Starting with an empty list lets the Load overloads call Add directly and makes
        /// GetAllFieldValues return an empty sequence before any load.
        /// </summary>
        public FieldValuesInfoViewModel()
        {
            FieldCategories = new List<FieldCategoryViewModel>();
        }

        /// <summary>
        /// FieldCategories is appended to and never cleared, so calling a Load overload twice on
        /// one object adds the categories a second time.
        /// </summary>
        public void Load(MetadataInstance metadataInstance, MetadataStructure metadataStructure, ITranslationContext translationContext, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, IValueListChoiceService valueListChoiceService, long? domainId, bool hideEmptyFieldValues = false)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;
            MetadataId = metadataInstance.Id;
            IUserExtendedInfos user = navigationContext.User;
            // Computed once before the loop so every category reuses the same hierarchy result
            // instead of querying per category.
            Dictionary<int, List<MetadataInstance>> metadataParentsCache = GetMetadataInstanceParents(metadataStructure, metadataInstance, navigationRights, navigationContext, metadataInstanceHierarchyService, workflowEngine, user);

            foreach (MetadataFieldCategoryStructure metadataFieldCategory in metadataStructure.FieldCategories)
            {
                // Internal categories are included even when the user lacks read rights on them,
                // which differs from the filter used to build the parent cache.
                if (metadataFieldCategory.MetadataRights.AllowRead || metadataFieldCategory.FieldCategory.IsInternalCategory)
                {
                    FieldCategoryViewModel fieldCategoryModel = new FieldCategoryViewModel();
                    fieldCategoryModel.Load(
                        metadataFieldCategory,
                        metadataInstance,
                        translationContext,
                        fieldValueEvaluator,
                        navigationRights,
                        metadataInstanceService,
                        metadataUrlProvider,
                        updateWorkflowService,
                        metadataParentsCache,
                        domainId,
                        hideEmptyFieldValues,
                        metadataStructure.MetadataType.IsReferenceData
                        );
                    // A category whose FieldsAndValues comes back empty is not added; the
                    // structure-only and association overloads have no such filter and add every
                    // category they load.
                    if(fieldCategoryModel.FieldsAndValues.Any())
                    { 
                        FieldCategories.Add(fieldCategoryModel);
                    }
                }
            }

            // Runs after the categories with the instance supplied, so the personal, KPI,
            // reference-data and ranking flags are read from that instance's own field values.
            LoadInternalFields(metadataStructure, valueListChoiceService, metadataInstance);
        }

        /// <summary>
        /// Returns an empty dictionary unless a readable, non-internal category holds a field whose
        /// data type is a parent reference; otherwise it builds the instance's hierarchy limited to
        /// the user's domain-role rights and allowed workflow states and returns its parents
        /// grouped under int keys by GetMetadataInstanceParentsWithLevel.
        /// </summary>
        private Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParents(MetadataStructure metadataStructure, MetadataInstance metadataInstance, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, IUserExtendedInfos user)
        {
            // Only categories that are readable and not internal count here, so a parent-reference
            // field inside an internal category never triggers the hierarchy query.
            IEnumerable<MetadataFieldCategoryStructure> readble = metadataStructure.FieldCategories.Where(fc => fc.MetadataRights.AllowRead && !fc.FieldCategory.IsInternalCategory);
            IEnumerable<Field> allFields = readble.SelectMany(fc => fc.Fields);

            Dictionary<int, List<MetadataInstance>> metadataParentsCache = new Dictionary<int, List<MetadataInstance>>();
            // Skips the hierarchy query entirely when no such field exists.
            if (allFields.Any(f => f.DataType.IsParentReferenceField()))
            {
                MetadataInstanceHierarchyCriteria hierarchyCriteria = new MetadataInstanceHierarchyCriteria
                {
                    SearchDirection = AssociationHierarchySearchDirection.TopToBottom,
                    DomainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights
                };
                hierarchyCriteria.ActivateParentToChild();
                // Restricts the hierarchy to instances in workflow states the current user is
                // allowed to see.
                hierarchyCriteria.AllowedStateIds = workflowEngine.GetAllowedState(user);
                MetadataInstanceHierarchyNode<AssociationInstance> mis = metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(hierarchyCriteria, metadataInstance, false);
                // The selected role ids are copied to a list because the service takes a List.
                metadataParentsCache = metadataInstanceHierarchyService.GetMetadataInstanceParentsWithLevel(mis, navigationRights.AllUserDomainRoleMetadataRights, navigationContext.SelectedRoleIds.ToList());
            }

            return metadataParentsCache;
        }

        /// <summary>
        /// Sets the entity kind, MetadataId and the internal flags only; FieldCategories is left as
        /// it was.
        /// </summary>
        public void LoadOnlyInternalFields(MetadataInstance metadataInstance, MetadataStructure metadataStructure, IFieldValueEvaluator fieldValueEvaluator, IValueListChoiceService valueListChoiceService)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;
            MetadataId = metadataInstance.Id;
            LoadInternalFields(metadataStructure, valueListChoiceService, metadataInstance);
        }

        /// <summary>
        /// Loads from the structure alone, with no instance, so every readable or internal category
        /// is added even if empty and no parent cache is built.
        /// </summary>
        public void Load(MetadataStructure metadataStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, IValueListChoiceService valueListChoiceService, ILanguage language, long? domainId)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Metadata;

            foreach (MetadataFieldCategoryStructure metadataFieldCategory in metadataStructure.FieldCategories)
            {
                if (metadataFieldCategory.MetadataRights.AllowRead || metadataFieldCategory.FieldCategory.IsInternalCategory)
                {
                    FieldCategoryViewModel fieldCategoryModel = new FieldCategoryViewModel();
                    fieldCategoryModel.Load(
                        metadataFieldCategory,
                        fieldValueEvaluator,
                        navigationRightsCache,
                        metadataInstanceService,
                        metadataUrlProvider,
                        updateWorkflowService,
                        language,
                        domainId
                        );
                    FieldCategories.Add(fieldCategoryModel);
                }
            }

            // With no instance, only IsReferenceDataAvailable and RankingAvailable are set; the
            // per-instance flags keep their current values.
            LoadInternalFields(metadataStructure, valueListChoiceService);
        }

        /// <summary>
        /// Only categories already present in FieldCategories are touched, matched by Id; structure
        /// categories with no match are ignored and unmatched model categories stay unchanged.
        /// Unlike the association version, this also reloads the category's rights.
        /// </summary>
        public void MergeStructureWithUserValues(MetadataStructure structure, INavigationRightsCache navigationRights, long? domainId)
        {
            foreach (MetadataFieldCategoryStructure fieldCategory in structure.FieldCategories)
            {
                FieldCategoryViewModel fieldCategoryModel = FieldCategories.FirstOrDefault(m => m.Id == fieldCategory.FieldCategory.Id);
                if (fieldCategoryModel != null)
                {
                    long? id = fieldCategory.FieldCategory.Id;
                    // The cast exposes GetDescription and GetLabel from ParameterElementBase.
                    string description = ((ParameterElementBase)fieldCategory.FieldCategory).GetDescription();
                    string label = ((ParameterElementBase)fieldCategory.FieldCategory).GetLabel();
                    // Materialized once so MergeFieldCategory's per-field lookups do not
                    // re-enumerate the structure's field sequence.
                    List<Field> enumerable = fieldCategory.Fields.ToList();
                    MergeFieldCategory(fieldCategoryModel, id, description, label, enumerable, navigationRights, domainId);
                    fieldCategoryModel.Right.Load(fieldCategory.MetadataRights);
                }
            }
        }

        private void LoadInternalFields(MetadataStructure structure, IValueListChoiceService valueListChoiceService, MetadataInstance metadataInstance = null)
        {
            IsReferenceDataAvailable = structure.MetadataType.IsReferenceData;
            RankingAvailable = structure.MetadataType.EnableRanking;
            if (metadataInstance != null)
            {
                // Each flag reader takes the instance's DeletionId alongside its field values.
                IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue(metadataInstance.DeletionId);
                IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue(metadataInstance.DeletionId);
                if (structure.MetadataType.IsReferenceData)
                {
                    IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue(metadataInstance.DeletionId);
                }
                if (structure.MetadataType.EnableRanking)
                {
                    RankingIcon = metadataInstance.FieldValues.GetRankingIcon(metadataInstance.DeletionId);
                    // The label lookup needs GetRankingId to return a value whenever an icon is
                    // present, because .Value on an empty nullable throws
                    // InvalidOperationException.
                    if (!string.IsNullOrEmpty(RankingIcon))
                    {
                        var rankingId = metadataInstance.FieldValues.GetRankingId(metadataInstance.DeletionId);
                        ValueListChoice valueListChoice = valueListChoiceService.GetById(rankingId.Value);
                        RankingLabel = valueListChoice.GetLabel();
                        RankingDisplayOrder = valueListChoice.DisplayOrder;
                    }
                }
            }
        }

        /// <summary>
        /// A null associationInstance loads only the definition; every category is added without a
        /// per-category rights check or empty filter.
        /// </summary>
        public void Load(AssociationDefinitionStructure associationDefinitionStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, ITranslationContext translationContext, long? domainId, AssociationInstance associationInstance = null)
        {
            FieldValuesInfoEntity = FieldValuesInfoEntityEnum.Association;

            foreach (AssociationDefinitionFieldCategoryStructure fieldCategory in associationDefinitionStructure.FieldCategories)
            {
                FieldCategoryViewModel fieldCategoryModel = new FieldCategoryViewModel();
                fieldCategoryModel.Load(
                    fieldCategory,
                    fieldValueEvaluator,
                    navigationRightsCache,
                    metadataInstanceService,
                    metadataUrlProvider,
                    updateWorkflowService,
                    translationContext,
                    domainId,
                    associationInstance
                    );
                FieldCategories.Add(fieldCategoryModel);
            }

            // IsReferenceData is read from the instance only when one is given and the definition
            // is marked as reference data.
            LoadInternalFields(associationDefinitionStructure, associationInstance);
        }

        private void LoadInternalFields(AssociationDefinitionStructure associationDefinitionStructure, AssociationInstance associationInstance = null)
        {
            IsReferenceDataAvailable = associationDefinitionStructure.AssociationDefinition.IsReferenceData;

            if (associationInstance != null && associationDefinitionStructure.AssociationDefinition.IsReferenceData)
            {
                IsReferenceData = associationInstance.FieldValues.GetReferenceDataFieldValue();
            }
        }

        public void MergeStructureWithUserValues(AssociationDefinitionStructure associationDefinitionStructure, INavigationRightsCache navigationRights, long? domainId)
        {
            foreach (AssociationDefinitionFieldCategoryStructure fieldCategory in associationDefinitionStructure.FieldCategories)
            {
                FieldCategoryViewModel fieldCategoryModel = FieldCategories.FirstOrDefault(m => m.Id == fieldCategory.FieldCategory.Id);
                if (fieldCategoryModel != null)
                {
                    long? id = fieldCategory.FieldCategory.Id;
                    string description = ((ParameterElementBase)fieldCategory.FieldCategory).GetDescription();
                    string label = ((ParameterElementBase)fieldCategory.FieldCategory).GetLabel();
                    List<Field> enumerable = fieldCategory.Fields.ToList();
                    MergeFieldCategory(fieldCategoryModel, id, description, label, enumerable, navigationRights, domainId);
                }
            }
        }

        /// <summary>
        /// Overwrites the category's Id, description and label, then reloads each field model whose
        /// Id matches a structure field. For example, with model fields 1, 2, 3 and structure
        /// fields 1 and 3, fields 1 and 3 are reloaded with the given rights and field 2 keeps what
        /// it already had.
        /// </summary>
        private void MergeFieldCategory(FieldCategoryViewModel fieldCategoryModel, long? fieldCategoryId, string fieldCategoryDescription, string fieldCategoryLabel, List<Field> fields, INavigationRightsCache navigationRights, long? domainId)
        {
            fieldCategoryModel.Id = fieldCategoryId;

            fieldCategoryModel.Description = fieldCategoryDescription;
            fieldCategoryModel.Label = fieldCategoryLabel;
            foreach (FieldAndFieldValueActionViewModel fieldsAndValueViewModel in fieldCategoryModel.FieldsAndValues)
            {
                Field field = fields.FirstOrDefault(f => f.Id == fieldsAndValueViewModel.Field.Id);
                if (field != null)
                {
                    fieldsAndValueViewModel.Field.Load(field, navigationRights);
                }
            }
        }

        /// <summary>
        /// Flattens categories in list order, then fields in each category's order; the query is
        /// deferred, so it reflects categories added after the call until it is enumerated.
        /// </summary>
        public IEnumerable<FieldAndFieldValueActionViewModel> GetAllFieldValues()
        {
            return FieldCategories.SelectMany(c => c.FieldsAndValues);
        }
    }
}
