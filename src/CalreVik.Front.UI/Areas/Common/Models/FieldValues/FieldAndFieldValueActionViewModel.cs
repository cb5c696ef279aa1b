/*
 * Builds the view model for one line of an information block: the field's display data, its value,
 * and the category rights that decide whether the line can be edited or filled in. Load fills the
 * line from an existing metadata instance, the second Load overload fills a blank line for a
 * creation form with no instance, and LoadForAssociation fills a line for an association, where
 * editing is always allowed by the category. Each of these calls Field.Load first, because the
 * later steps read what it sets. IsValueValid is a separate check: it rereads the field from the
 * field service and tests whether a mandatory value has been supplied.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.UI.Models.Shared.Metadata;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    /// <summary>
    /// Model that represents a single line in an information bloc.
    /// </summary>
    public class FieldAndFieldValueActionViewModel
    {
        /// <summary>
        /// Creates the three sub-models up front so the rights getters and HasWarningIndicator can
        /// read them before any Load has run.
        /// </summary>
        public FieldAndFieldValueActionViewModel()
        {
            Field = new FieldActionViewModel();
            FieldValue = new FieldValueActionViewModel();
            CategoryRights = new MetadataRightViewModel();
        }

        /// <summary>
        /// Gets or sets the field.
        /// </summary>
        /// <value>
        /// The field.
        /// </value>
        public FieldActionViewModel Field { get; set; }

        /// <summary>
        /// Gets or sets the field value.
        /// </summary>
        /// <value>
        /// The field value.
        /// </value>
        public FieldValueActionViewModel FieldValue { get; set; }

        /// <summary>
        /// Gets or sets the category rights.
        /// </summary>
        /// <value>
        /// The category rights.
        /// </value>
        public MetadataRightViewModel CategoryRights { get; set; }
        
        /// <summary>
        /// Gets or sets the metadata instance id.
        /// </summary>
        /// <value>
        /// The metadata instance id.
        /// </value>
        public long? MetadataInstanceId { get; set; }

        /// <summary>
        /// Gets or sets translation need update.
        /// </summary>
        /// <value>
        /// The info translation need update.
        /// </value>
        public bool TranslationNeedUpdate { get; set; }

        /// <summary>
        /// The line warns when its value must be validated or its translation needs updating.
        /// </summary>
        public bool HasWarningIndicator => FieldValue.MustBeValidated || TranslationNeedUpdate;

        /// <summary>
        /// True only for an editable field whose category grants full edit, or grants extended edit
        /// on a field that requires extended edition; because &amp;&amp; binds tighter than ||,
        /// this gives the same result as HaveCreationFieldValueRight. Example: Edit false,
        /// EditExtended true, RequireExtendedEdition false gives false.
        /// </summary>
        public bool HaveEditionFieldValueRight
        {
            get { return Field.IsEditable && (CategoryRights.Edit || CategoryRights.EditExtended && Field.RequireExtendedEdition); }
        }

        public bool HaveCreationFieldValueRight
        {
            get
            {
                return Field.IsEditable && (CategoryRights.Edit || (Field.RequireExtendedEdition && CategoryRights.EditExtended));
            }
        }

        /// <summary>
        /// Loads a line for an existing instance; metadataInstance must have an Id, since its Value
        /// is read unconditionally further down.
        /// </summary>
        public void Load(
        Field field,
        FieldValue fieldValue,
        MetadataRightViewModel categoryRights,
        IFieldValueEvaluator fieldValueEvaluator,
        MetadataInstance metadataInstance,
        INavigationRightsCache navigationRights,
        IMetadataInstanceService metadataInstanceService,
        IMetadataUrlProvider metadataUrlProvider,
        IUpdateWorkflowService updateWorkflowService,
        Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel,
        long? domainId,
        bool translationNeedUpdate,
        ILanguage language)
        {
            Field.Load(field, navigationRights);
            // The caller's rights object is kept as given, so every line of a category can hold
            // the same rights object.
            CategoryRights = categoryRights;
            FieldValue.Load(field, fieldValue, field.DataType, metadataInstance, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, updateWorkflowService,
                metadataInstanceParentsWithLevel, language);
            // Throws if the instance Id is null.
            MetadataInstanceId = metadataInstance.Id.Value;
            TranslationNeedUpdate = translationNeedUpdate;
        }

        /// <summary>
        /// Loads a blank line for a creation form: no instance and no stored value. A
        /// parent-reference field the user has no ParentFieldRights on skips the rest and keeps the
        /// default rights and value built by the constructor.
        /// </summary>
        public void Load(
            Field field,
            MetadataRightViewModel categoryRights,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService, ILanguage language, long? domainId)
        {
            Field.Load(field, navigationRightsCache);
            // Field.Load above must run first because ParentFieldRights is read here.
            if (!field.DataType.IsParentReferenceField() || Field.ParentFieldRights)
            {
                CategoryRights = categoryRights;
                // The field id is set by hand because no FieldValue entity is passed that could
                // supply it.
                FieldValue.FieldId = field.Id.Value;
                // Null value and null instance, with an empty parent dictionary, since there is
                // nothing stored yet.
                FieldValue.Load(field, null, field.DataType, null, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, new Dictionary<int, List<MetadataInstance>>(), language );
            }
        }

        /// <summary>
        /// Determines whether [is value valid] [the specified metadata instance ].
        /// </summary>
        /// <param name="fieldService">The field service.</param>
        /// <returns>
        ///   <c>true</c> if [is value valid] [the specified metadata instance]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValueValid(IFieldService fieldService)
        {
            // The field is reread by id, so IsMandatory and IsEditable come from the service and
            // not from the posted model; Field.Id must be set.
            Field FieldOfFieldValue = fieldService.GetById(Field.Id.Value);
            string dataTypeName = FieldOfFieldValue.DataType.InternalName;
            if (FieldOfFieldValue.IsMandatory)
            {
                // A predefined list counts as filled only when at least one choice is selected; a
                // null selection counts as empty.
                if (dataTypeName == "PredefinedList")
                {
                    return FieldValue.SelectedListChoices != null && FieldValue.SelectedListChoices.Any();
                }
                else if (dataTypeName == "FileAttachment" && FieldOfFieldValue.IsEditable)
                {
                    // An editable attachment field is filled when new files are attached, or when
                    // an earlier upload is still named and not marked deleted. A non-editable
                    // attachment falls through to the generic branch below.
                    return FieldValue.AttachedFile.Any() || (!FieldValue.AttachedFileIsDeleted && !string.IsNullOrEmpty(FieldValue.AttachedFileUploaded));
                }
                else
                {
                    // Any other type is filled when GetValue, called with the data type's internal
                    // name, returns something whose string form is non-empty.
                    return !string.IsNullOrEmpty(FieldValue.GetValue(FieldOfFieldValue.DataType.InternalName)?.ToString());
                }
            }
            else 
            { 
                // Non-mandatory fields are always valid, whatever their value.
                return true; 
            }
        }

        /// <summary>
        /// Loads a line for an association; without associationInstance the value stays null and
        /// the line is shown empty.
        /// </summary>
        public void LoadForAssociation(Field field,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            ITranslationContext translationContext,
            long? domainId,
            AssociationInstance associationInstance = null)
        {
            Field.Load(field, navigationRightsCache);
            // Only Edit is forced on, so HaveEditionFieldValueRight here comes down to
            // Field.IsEditable.
            CategoryRights.Edit = true;
            FieldValue.FieldId = field.Id.Value;
            FieldValue fieldValue = null;
            if (associationInstance != null)
            {
                // Takes the active value in the translation language, falling back to the default
                // application language.
                fieldValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(field,
                                                                                                      translationContext.GetTranslationLanguageId(), translationContext.GetDefaultApplicationLanguageId(), true);
            }

            FieldValue.Load(field, fieldValue, field.DataType, null, fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService,
                            new Dictionary<int, List<MetadataInstance>>(), translationContext.GetTranslationLanguage());
        }
    }
}
