/*
 * Builds the display model for one field category: it copies the category's id, label and
 * description, loads the category rights into Right, then turns each field into a
 * FieldAndFieldValueActionViewModel appended to FieldsAndValues. Three Load overloads cover
 * different sources. The first uses a category together with a metadata instance's values. The
 * second has no instance and is given a language directly. The third uses an association
 * definition's category with an optional association instance. The constructor creates Right and
 * FieldsAndValues, and Load never clears the list, so calling Load twice appends the fields again.
 */
using System.Collections.Generic;

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;

using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.UI.Models.Shared.Metadata;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    public class FieldCategoryViewModel
    {
        #region Constructors

        public FieldCategoryViewModel()
        {
            Right = new MetadataRightViewModel();
            FieldsAndValues = new List<FieldAndFieldValueActionViewModel>();
        }

        #endregion

        #region Properties

        public MetadataRightViewModel Right { get; set; }

        public List<FieldAndFieldValueActionViewModel> FieldsAndValues { get; set; }

        public long? Id { get; set; }
        public string Description { get; set; }
        public string Label { get; set; }
        public string InternalName { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the model from a category structure and a metadata instance. hideEmptyFieldValues
        /// drops fields that have no non-empty value, and isReferenceDataAvailable decides whether
        /// the IsReferenceData field is shown.
        /// </summary>
        public void Load(MetadataFieldCategoryStructure fieldCategoryStructure, MetadataInstance metadataInstance, ITranslationContext translationContext, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, bool hideEmptyFieldValues = false, bool isReferenceDataAvailable = false)
        {
            Id = fieldCategoryStructure.FieldCategory.Id;
            Label = fieldCategoryStructure.FieldCategory.GetLabel();
            Description = fieldCategoryStructure.FieldCategory.GetDescription();
            InternalName = fieldCategoryStructure.FieldCategory.InternalName;

            // Loaded before the loop because every child model below receives these category
            // rights.
            Right.Load(fieldCategoryStructure.MetadataRights);
            var translationLanguage = translationContext.GetTranslationLanguage();
            var defaultApplicationLanguageId = translationContext.GetDefaultApplicationLanguageId();

            foreach (var field in fieldCategoryStructure.Fields)
            {
                // Domain id fields are skipped here and in the second overload, but not for
                // associations.
                if (field.IsDomainIdField)
                    continue;

                if (field.InternalName == "IsReferenceData" && !isReferenceDataAvailable)
                    continue;

                // Takes the active value in the translation language, falling back to the default
                // application language; fieldValue may be null.
                var fieldValue = metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLangage(field, translationLanguage.Id, defaultApplicationLanguageId);
                var useFallbackLangage = false;

                // Ages are compared only when the value found is a real translation, meaning its
                // language is the current one and that language is not the default. For example, a
                // translation created at time 1 and a default value created at time 5 make the
                // translation older, so useFallbackLangage becomes true. If either creation time
                // is null, the lifted < yields false and the flag stays false.
                if (field.IsTranslatable() && translationLanguage.Id != defaultApplicationLanguageId && fieldValue?.LanguageId == translationLanguage.Id)
                {
                    var defaultLanguageValue = metadataInstance.FieldValues.GetActiveFieldValue(field, defaultApplicationLanguageId);

                    if (fieldValue?.CreationTime < defaultLanguageValue?.CreationTime)
                        useFallbackLangage = true;
                }

                // With hideEmptyFieldValues false every field passes. Otherwise a field needs a
                // non-empty value, except parent reference fields, whose value is only known after
                // the child model is loaded.
                if (!hideEmptyFieldValues || (fieldValue != null && !string.IsNullOrEmpty(fieldValue.Value)) || field.DataType.IsParentReferenceField())
                {
                    var fieldAndValueViewModel = new FieldAndFieldValueActionViewModel();
                    fieldAndValueViewModel.Load(field, fieldValue, Right, fieldValueEvaluator, metadataInstance, navigationRights, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceParentsWithLevel, useFallbackLangage, translationLanguage);

                    FieldsAndValues.Add(fieldAndValueViewModel);

                    // && binds tighter than ||, so the entry is removed in two cases. The first is
                    // when empties are hidden and a parent reference field ended with a null
                    // value. The second, whatever hideEmptyFieldValues says, is when a parent
                    // reference field lacks ParentFieldRights.
                    if (hideEmptyFieldValues && field.DataType.IsParentReferenceField() && fieldAndValueViewModel.FieldValue.Value == null || (field.DataType.IsParentReferenceField() && !fieldAndValueViewModel.Field.ParentFieldRights))
                    {
                        FieldsAndValues.Remove(fieldAndValueViewModel);
                    }
                }
            }


        }

        /// <summary>
        /// Fills the model for a category without a metadata instance. No empty-value hiding or
        /// IsReferenceData filter applies, and InternalName is left unset.
        /// </summary>
        public void Load(MetadataFieldCategoryStructure fieldCategoryStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, ILanguage language)
        {
            Id = fieldCategoryStructure.FieldCategory.Id;
            Label = fieldCategoryStructure.FieldCategory.GetLabel();
            Description = fieldCategoryStructure.FieldCategory.GetDescription();

            Right.Load(fieldCategoryStructure.MetadataRights);


            foreach (var field in fieldCategoryStructure.Fields)
            {
                if (field.IsDomainIdField)
                    continue;

                var fieldAndValueViewModel = new FieldAndFieldValueActionViewModel();
                fieldAndValueViewModel.Load(field, Right, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, language);

                // The child is loaded first because ParentFieldRights is read from it; parent
                // reference fields without that right are left out.
                if (!field.DataType.IsParentReferenceField() || fieldAndValueViewModel.Field.ParentFieldRights)
                {
                    FieldsAndValues.Add(fieldAndValueViewModel);
                }
            }
        }

        /// <summary>
        /// Right and InternalName are not loaded here, and every field is added without filtering;
        /// associationInstance may be null and is passed to each child.
        /// </summary>
        public void Load(AssociationDefinitionFieldCategoryStructure associationDefinitionFieldCategoryStructure, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, ITranslationContext translationContext, AssociationInstance associationInstance = null)
        {
            Id = associationDefinitionFieldCategoryStructure.FieldCategory.Id;
            Label = associationDefinitionFieldCategoryStructure.FieldCategory.GetLabel();
            Description = associationDefinitionFieldCategoryStructure.FieldCategory.GetDescription();


            foreach (var field in associationDefinitionFieldCategoryStructure.Fields)
            {
                var fieldAndValueViewModel = new FieldAndFieldValueActionViewModel();
                fieldAndValueViewModel.LoadForAssociation(field, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, translationContext, associationInstance);

                FieldsAndValues.Add(fieldAndValueViewModel);
            }
        }

        #endregion
    }
}
