/*
 * Builds the edit model for a single field and its value, pairing field metadata with the value
 * being edited and the user's category rights. It can be loaded from an existing metadata
 * instance, for creating a new value, or from an association instance. The two rights properties
 * turn the field's editability and the category rights into one flag for the view, and
 * IsValueValid checks mandatory fields once the form is posted back. Each Load first fills Field,
 * then fills FieldValue from the same domain field.
 */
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
    public class FieldAndFieldValueActionViewModel
    {
        #region Constructor

        /// <summary>
        /// Creates all three sub-models up front, so each Load can call Field.Load and
        /// FieldValue.Load without null checks, and a posted-back model always has objects to bind
        /// into.
        /// </summary>
        public FieldAndFieldValueActionViewModel()
        {
            Field = new FieldActionViewModel();
            FieldValue = new FieldValueActionViewModel();
            CategoryRights = new MetadataRightViewModel();
        }

        #endregion

        #region Propriétés

        public FieldActionViewModel Field { get; set; }

        public FieldValueActionViewModel FieldValue { get; set; }

        public MetadataRightViewModel CategoryRights { get; set; }

        public long MetadataInstanceId { get; set; }

        /// <summary>
        /// Set only by the first Load overload, from its caller's translationNeedUpdate argument.
        /// </summary>
        public bool TranslationNeedUpdate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// True only when the field is editable and the category grants either full edit, or
        /// extended edit for a field that requires extended edition. For example, IsEditable true,
        /// Edit false, EditExtended true and RequireExtendedEdition false gives false.
        /// </summary>
        public bool HaveEditionFieldValueRight
        {
            get
            {
                return (Field.IsEditable && (CategoryRights.Edit || (CategoryRights.EditExtended && Field.RequireExtendedEdition)));
            }
        }

        /// <summary>
        /// Evaluates the same condition as HaveEditionFieldValueRight, with the operands of the
        /// inner AND in the other order.
        /// </summary>
        public bool HaveCreationFieldValueRight
        {
            get
            {
                return (Field.IsEditable && (CategoryRights.Edit || (Field.RequireExtendedEdition && CategoryRights.EditExtended)));
            }
        }

        /// <summary>
        /// Loads from an existing instance. metadataInstance must be non-null with an Id, because
        /// its Id.Value is read after FieldValue.Load.
        /// </summary>
        public void Load(Field field,
            FieldValue fieldValue,
            MetadataRightViewModel categoryRights,
            IFieldValueEvaluator fieldValueEvaluator,
            MetadataInstance metadataInstance,
            INavigationRightsCache navigationRights,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel,
            bool translationNeedUpdate,
            ILanguage language)
        {
            this.Field.Load(field, navigationRights);
            this.CategoryRights = categoryRights;
            this.FieldValue.Load(field, fieldValue, field.DataType, metadataInstance, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceParentsWithLevel, language);
            this.MetadataInstanceId = metadataInstance.Id.Value;
            this.TranslationNeedUpdate = translationNeedUpdate;
        }

        /// <summary>
        /// Loads for creating a value, with no instance and no stored value, so FieldValue.Load
        /// gets nulls and an empty parent dictionary.
        /// </summary>
        public void Load(Field field,
            MetadataRightViewModel categoryRights,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            ILanguage language)
        {
            Field.Load(field, navigationRightsCache);

            // Parent-reference fields go on only if Field.Load set ParentFieldRights. Otherwise
            // CategoryRights and FieldValue keep their constructor defaults, which leaves both
            // rights flags depending on an empty MetadataRightViewModel.
            if (!field.DataType.IsParentReferenceField() || Field.ParentFieldRights)
            {
                CategoryRights = categoryRights;
                FieldValue.FieldId = field.Id.Value;

                FieldValue.Load(field, fieldValue: null, field.DataType, metadataInstance: null, fieldValueEvaluator, navigationRightsCache,
                metadataInstanceService, metadataUrlProvider, updateWorkflowService, new Dictionary<int, List<MetadataInstance>>(), language);
            }
        }

        /// <summary>
        /// Re-reads the field through fieldService using the posted Field.Id, so IsMandatory,
        /// IsEditable and the data type come from the service and not from the posted model. A
        /// field that is not mandatory is always valid.
        /// </summary>
        public bool IsValueValid(IFieldService fieldService)
        {
            var field = fieldService.GetById(Field.Id.Value);

            var dataTypeInternalName = field.DataType.InternalName;

            if (field.IsMandatory)
            {
                //Cas des DropDowns
                if (dataTypeInternalName == "PredefinedList")
                {
                    return (FieldValue.SelectedListChoices != null && (FieldValue.SelectedListChoices).Any());
                }
                else if (dataTypeInternalName == "FileAttachment" && field.IsEditable)
                {
                    // An editable mandatory attachment is valid if a new file is attached, or a
                    // previously uploaded file name is present and not marked deleted. A mandatory
                    // attachment that is not editable falls through to the generic string check
                    // below.
                    return ((FieldValue.AttachedFile).Any() || (!FieldValue.AttachedFileIsDeleted && !string.IsNullOrEmpty(FieldValue.AttachedFileUploaded)));
                }
                else
                {
                    // Every other type is valid when the value, read for its data type and
                    // converted to a string, is neither null nor empty.
                    return !string.IsNullOrEmpty(FieldValue.GetValue(field.DataType.InternalName)?.ToString());
                }
            }

            return true;
        }

        /// <summary>
        /// Loads a field value inside an association. The associationInstance parameter is
        /// optional: without it the value loads empty.
        /// </summary>
        public void LoadForAssociation(Field field,
            IFieldValueEvaluator fieldValueEvaluator,
            INavigationRightsCache navigationRightsCache,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            ITranslationContext translationContext,
            AssociationInstance associationInstance = null)
        {
            Field.Load(field, navigationRightsCache);

            // Forces full edit on the category, so both rights properties come down to
            // Field.IsEditable.
            CategoryRights.Edit = true;
            FieldValue.FieldId = field.Id.Value;

            FieldValue fieldValue = null;

            if (associationInstance != null)
            {
                // Picks the active value in the current translation language and falls back to the
                // default application language.
                fieldValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLangage(field,
                                                                                        translationContext.GetTranslationLanguageId(),
                                                                                        translationContext.GetDefaultApplicationLanguageId(),
                                                                                        searchDeleted: true);
            }

            FieldValue.Load(field, fieldValue, field.DataType, metadataInstance: null, fieldValueEvaluator, navigationRightsCache, metadataInstanceService,
                                    metadataUrlProvider, updateWorkflowService, new Dictionary<int, List<MetadataInstance>>(), translationContext.GetTranslationLanguage());


        }

        #endregion
    }

}
