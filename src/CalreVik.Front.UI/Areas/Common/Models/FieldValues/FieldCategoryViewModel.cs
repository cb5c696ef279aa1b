/*
 * Builds the view model for one field category: its label and description, its rights, and one
 * line model per field it keeps. The first Load reads values from an existing metadata instance,
 * including deleted ones, and flags translations older than the default-language value. The second
 * Load builds empty lines for a creation form. The third Load builds lines for an association
 * definition. The overloads filter fields differently: domain-id fields are dropped by the first
 * two, the IsReferenceData field only by the first, and parent-reference fields the user may not
 * see by the first two. Every line built by the first two receives this category's Right object.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Common.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    /// <summary>
    /// Model that represents the display of a field category.
    /// </summary>
    public class FieldCategoryViewModel
    {
        /// <summary>
        /// Creates Right and the list so that Load can call Right.Load and Add without null checks.
        /// </summary>
        public FieldCategoryViewModel()
        {
            Right = new MetadataRightViewModel();
            FieldsAndValues = new List<FieldAndFieldValueActionViewModel>();
        }

        /// <summary>
        /// Gets or sets the rights.
        /// </summary>
        /// <value>
        /// The rights.
        /// </value>
        public MetadataRightViewModel Right { get; set; }
        
        /// <summary>
        /// Gets or sets the fields and values.
        /// </summary>
        /// <value>
        /// The fields and values.
        /// </value>
        public List<FieldAndFieldValueActionViewModel> FieldsAndValues { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the internal name.
        /// </summary>
        /// <value>
        /// The internal name.
        /// </value>
        public string InternalName { get; set; }

        /// <summary>
        /// Loads the specified field category structure.
        /// </summary>
        /// <param name="fieldCategoryStructure">The field category structure.</param>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="translationContext">The translation context.</param>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        /// <param name="navigationRights">The navigation rights.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="updateWorkflowService">The update workflow service.</param>
        /// <param name="hideEmptyFieldValues">if set to <c>true</c> [hide empty field values].</param>
        /// <param name="isReferenceDataAvailable">if set to <c>true</c> [is reference data available].</param>
        public void Load(MetadataFieldCategoryStructure fieldCategoryStructure, MetadataInstance metadataInstance, ITranslationContext translationContext,
            IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel,
            long? domainId, bool hideEmptyFieldValues = false, bool isReferenceDataAvailable = false)
        {
            Id = fieldCategoryStructure.FieldCategory.Id;
            Label = fieldCategoryStructure.FieldCategory.GetLabel();
            Description = fieldCategoryStructure.FieldCategory.GetDescription();
            InternalName = fieldCategoryStructure.FieldCategory.InternalName;
            
            // Right is filled before the loop because each line built below is handed this same
            // object.
            Right.Load(fieldCategoryStructure.MetadataRights);
            var language = translationContext.GetTranslationLanguage();
            // The default application language is the fallback wherever no value exists in the
            // translation language.
            long fallbackLanguageId = translationContext.GetDefaultApplicationLanguageId();
            foreach (Field field in fieldCategoryStructure.Fields)
            {
                // Domain-id fields are never shown; the IsReferenceData field is shown only when
                // isReferenceDataAvailable is true.
                if (!field.IsDomainIdField && (field.InternalName != "IsReferenceData" || isReferenceDataAvailable))
                {
                    var translationNeedUpdate = false;

                    // For a deleted instance, the value shown is the one active just before the
                    // deletion, which requires DeletionId to have a value; otherwise the current
                    // active value is taken, with language fallback.
                    FieldValue fieldValue = metadataInstance.IsDeleted
                        ? metadataInstance.FieldValues.GetActiveFieldValueBeforeDeletionWithFallbackLanguage(field, metadataInstance.DeletionId.Value, language.Id, fallbackLanguageId)
                        : metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(field, language.Id, fallbackLanguageId, true);
                    // Checks for a stale translation only on live instances with translatable
                    // fields, when the user's language is not the fallback and the value found is
                    // really in that language rather than a fallback. The LanguageId test also
                    // guarantees fieldValue is not null below.
                    if (!metadataInstance.IsDeleted && field.IsTranslatable() && (language.Id != fallbackLanguageId)
                        && fieldValue?.LanguageId == language.Id)
                    {
                        FieldValue defaultFieldValue = metadataInstance.FieldValues.GetActiveFieldValue(field, fallbackLanguageId);
                        // Flags the line when the translated value was created strictly before the
                        // current default-language value. Example: a translation created on day 3
                        // and a default value created on day 5 is flagged; equal creation times
                        // are not.
                        if (defaultFieldValue != null && fieldValue.CreationTime < defaultFieldValue.CreationTime)
                        {
                            translationNeedUpdate = true;
                        }
                    }

                    // With hideEmptyFieldValues, a line is kept only if its stored value is
                    // non-empty, or if the field is a parent reference, because && binds before
                    // ||. Parent references are checked after loading instead.
                    if (field.IsVisible &&
                        (!hideEmptyFieldValues || (fieldValue != null && !String.IsNullOrEmpty(fieldValue.Value) || field.DataType.IsParentReferenceField())))
                    {
                        var fieldAndFieldValue = new FieldAndFieldValueActionViewModel();
                        fieldAndFieldValue.Load(field, fieldValue, Right, fieldValueEvaluator, metadataInstance, navigationRights, metadataInstanceService, metadataUrlProvider
                            , updateWorkflowService, metadataInstanceParentsWithLevel, domainId, translationNeedUpdate, language);

                        FieldsAndValues.Add(fieldAndFieldValue);

                        // Whether a parent-reference line stays is only known after Load has run,
                        // which computes FieldValue.Value and ParentFieldRights. The line is
                        // removed when empties are hidden and it has no value, or when the user
                        // lacks ParentFieldRights.
                        if ((hideEmptyFieldValues && field.DataType.IsParentReferenceField() && fieldAndFieldValue.FieldValue.Value == null) ||
                            (field.DataType.IsParentReferenceField() && !fieldAndFieldValue.Field.ParentFieldRights))
                        {
                            FieldsAndValues.Remove(fieldAndFieldValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the specified field category structure.
        /// </summary>
        /// <param name="fieldCategoryStructure">The field category structure.</param>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        /// <param name="navigationRightsCache">The navigation rights cache.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="updateWorkflowService">The update workflow service.</param>
        /// <param name="language">The language.</param>
        /// <param name="domainId">The domain identifier.</param>
        public void Load(
            MetadataFieldCategoryStructure fieldCategoryStructure,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService, ILanguage language, long? domainId)
        {
            // Unlike the first overload, this one does not set InternalName and does not filter
            // the IsReferenceData field.
            Id = fieldCategoryStructure.FieldCategory.Id;
            Label = fieldCategoryStructure.FieldCategory.GetLabel();
            Description = fieldCategoryStructure.FieldCategory.GetDescription();

            Right.Load(fieldCategoryStructure.MetadataRights);
            foreach (Field field in fieldCategoryStructure.Fields)
            {
                // Only visible, non-domain-id fields get a line.
                if (field.IsVisible && !field.IsDomainIdField)
                {
                    var fieldAndFieldValue = new FieldAndFieldValueActionViewModel();
                    fieldAndFieldValue.Load(field, Right, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider
                        , updateWorkflowService, language, domainId);
                    // Parent-reference lines are kept only with ParentFieldRights, matching the
                    // case in which the line's own Load skipped its value.
                    if (!field.DataType.IsParentReferenceField() || fieldAndFieldValue.Field.ParentFieldRights) FieldsAndValues.Add(fieldAndFieldValue);
                }
            }
        }

        /// <summary>
        /// Adds a line for every field, with no visibility or domain-id filter. Right is not loaded
        /// and stays at its constructed default, because each line forces its own Edit right.
        /// </summary>
        public void Load(AssociationDefinitionFieldCategoryStructure associationDefinitionFieldCategoryStructure,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            ITranslationContext translationContext,
            long? domainId,
            AssociationInstance associationInstance = null)
        {
            Id = associationDefinitionFieldCategoryStructure.FieldCategory.Id;
            Label = associationDefinitionFieldCategoryStructure.FieldCategory.GetLabel();
            Description = associationDefinitionFieldCategoryStructure.FieldCategory.GetDescription();

            foreach (Field field in associationDefinitionFieldCategoryStructure.Fields)
            {
                var fieldAndFieldValue = new FieldAndFieldValueActionViewModel();
                // associationInstance is passed through; when it is null, every line shows no
                // value.
                fieldAndFieldValue.LoadForAssociation(field, fieldValueEvaluator, navigationRightsCache,metadataInstanceService, metadataUrlProvider
                    , updateWorkflowService, translationContext, domainId, associationInstance);
                FieldsAndValues.Add(fieldAndFieldValue);
            }
        }
    }
}
