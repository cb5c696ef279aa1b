/*
 * Form model for creating or editing a field: plain properties with localized validation and
 * display attributes, filled from a Field entity by Load. The constructor resolves the tag and
 * reference-field transformation managers from the static DependencyLocator container, so that
 * container must be built before any instance is created. Load first copies the entity's settings
 * and converts the initial value to its client form. Only when the field's data type is loaded
 * does it add the extra details: the value list for predefined lists, or the parent field for
 * reference fields, together with whether the user may read that parent.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Framework.DependencyInjection;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Linq;
using Autofac;

namespace CalreVik.Front.UI.Models.Shared.Metadata
{
    public class FieldActionViewModel : IParameterElementModel
    {
        private ITagTransformationManager _tagTransformationManager;
        private IReferenceFieldTransformationManager _referenceFieldTransformationManager;

        public FieldActionViewModel()
        {
            // Resolved from the global container rather than passed in; Autofac's Resolve throws
            // if either service is not registered.
            _tagTransformationManager = DependencyLocator.Container.Resolve<ITagTransformationManager>();
            _referenceFieldTransformationManager = DependencyLocator.Container.Resolve<IReferenceFieldTransformationManager>();
            // Starts with an empty DataTypeViewModel so DataType has a value even when Load finds
            // no data type on the field.
            DataType = new DataTypeViewModel();
        }

        [ScaffoldColumn(false)]
        public long? Id { get; set; }

        public string InternalName { get; set; }

        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [Required]
        public string Label { get; set; }

        public string InternalDescription { get; set; }

        [ScaffoldColumn(false)]
        public DataTypeViewModel DataType { get; set; }

        [LocalizedDisplayName("Generic.Labels", "fieldType")]
        public long DataTypeId { get; set; }

        public string DataTypeLabelName { get; set; }

        public int? Order { get; set; }

        public bool InsertOnly { get; set; }

        public bool IsEditable { get; set; }

        public bool EnableInitialValueUsage { get; set; }

        [ScaffoldColumn(false)]
        public long? MetadataTypeId { get; set; }

        [ScaffoldColumn(false)]
        public long? AssociationDefinitionId { get; set; }

        public bool IsMandatory { get; set; }

        public bool RefreshInitialValueOnUpdate { get; set; }

        [LocalizedDisplayName("UI.Administration.RolesCreate", "gridRoleRightMetaDataHeaderFieldCategory")]
        public long FieldCategoryId { get; set; }

        [LocalizedDisplayName("UI.Administration.MetadataTypeAction", "initialValue")]
        public string InitialValue { get; set; }

        public bool IsTranslated { get; set; }

        public bool IsPartOfCompositeKey { get; set; }

        public bool InDeletion { get; set; }

        public bool RequireExtendedEdition { get; set; }

        public bool DisplayInList { get; set; }

        public bool DisplayInAssociation { get; set; }

        public bool ApplyAutoComplete { get; set; }

        public bool IsMainLabel { get; set; }

        [ScaffoldColumn(false)]
        [LocalizedDisplayName("Generic.Labels", "listsOfValues")]
        public long? SelectedValueListId { get; set; }

        public bool UserDeletable { get; set; }

        public FieldMultiSelectViewModel MultiSelectValues { get; set; }


        [LocalizedDisplayName("Generic.Labels", "metadataTypeParent")]
        public long? SelectedMetadataTypeParentId { get; set; }


        [LocalizedDisplayName("Generic.Labels", "referenceField")]
        public long? SelectedParentFieldId { get; set; }


        public bool ParentFieldRights { get; set; }

        /// <summary>
        /// A model without an Id stands for a field that is still to be created.
        /// </summary>
        public bool IsNew
        {
            get { return !Id.HasValue; }
        }

        /// <summary>
        /// navigationRights is used only for reference fields and domainId only for predefined
        /// lists, so either may be irrelevant for other data types.
        /// </summary>
        public void Load(Field field, INavigationRightsCache navigationRights, long? domainId)
        {
            // Id, DataTypeId and FieldCategoryId are read with .Value, so the entity must carry
            // all three.
            Id = field.Id.Value;
            InternalName = field.InternalName;
            Label = field.GetLabel();
            InternalDescription = field.GetDescription();
            InsertOnly = field.InsertOnly;
            // The stored initial value goes through the tag transformation manager for the
            // ManualAndAutomaticProcess usage before it reaches the form.
            InitialValue = _tagTransformationManager.ToClientValue(field.InitialValue, DataUsageEnum.ManualAndAutomaticProcess);
            DataTypeId = field.DataTypeId.Value;
            IsEditable = field.IsEditable;
            EnableInitialValueUsage = field.EnableInitialValueUsage;
            IsMandatory = field.IsMandatory;
            FieldCategoryId = field.FieldCategoryId.Value;
            IsPartOfCompositeKey = field.IsPartOfCompositeKey;
            MetadataTypeId = field.MetadataTypeId;
            AssociationDefinitionId = field.AssociationDefinitionId;
            IsTranslated = field.IsTranslated;
            Order = field.DisplayOrder;
            RequireExtendedEdition = field.RequireExtendedEdition;
            DisplayInList = field.DisplayInList;
            IsMainLabel = field.IsMainLabel;
            UserDeletable = field.UserDeletable;
            RefreshInitialValueOnUpdate = field.RefreshInitialValueOnUpdate;
            DisplayInAssociation = field.DisplayInAssociation;
            // The main label field never reports auto-complete: a stored ApplyAutoComplete of true
            // with IsMainLabel true gives false.
            ApplyAutoComplete = field.ApplyAutoComplete && !field.IsMainLabel;

            // Without a loaded DataType, the constructor's empty DataTypeViewModel stays in place,
            // and DataTypeLabelName, MultiSelectValues and the parent selections keep their
            // previous values.
            if (field.DataType != null)
            {
                var dataType = new DataTypeViewModel();
                dataType.Load(field.DataType);
                DataType = dataType;
                DataTypeLabelName = field.DataType.GetLabel();

                // The comparison on the data type's internal name is exact and case-sensitive. For
                // any other type, MultiSelectValues is not created here.
                if (DataType.InternalName == "PredefinedList")
                {
                    MultiSelectValues = new FieldMultiSelectViewModel();
                    MultiSelectValues.Load(field, domainId);
                    // SelectedValueListId mirrors the value list id that the multi-select model
                    // found for this field and domain.
                    SelectedValueListId = MultiSelectValues?.ValueListId;
                }

                if (DataType.InternalName == "ReferenceField")
                {

                    // Finds the field that this reference field points to. Its id and metadata
                    // type fill the two parent selections.
                    var parentField = _referenceFieldTransformationManager.GetParentFieldByReferenceField(field.ReferenceField);
                    SelectedParentFieldId = parentField.Id;
                    SelectedMetadataTypeParentId = parentField.MetadataTypeId;
                    // Records whether the current user may read the parent field's category.
                    ParentFieldRights = CheckIfUserHasRights(navigationRights, parentField);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one of the user's domain-role metadata rights matches the
        /// parent field's metadata type and field category, allows read, and lies in a domain from
        /// the accessible list. Example: a right for type 5, category 2, AllowRead true in domain
        /// 10 matches a parent of type 5, category 2 only if 10 is in AllDomainsAcrossDomainGroups.
        /// An empty rights list gives false.
        /// </summary>
        private static bool CheckIfUserHasRights(INavigationRightsCache navigationRights, Field parentField)
        {
            List<long> allAccessibleDomainsAcrossDomainGroups = navigationRights.AllDomainsAcrossDomainGroups;
            List<DomainRoleMetadataRights> allUserDomainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights;

            var parametersValidated = allUserDomainRoleMetadataRights.Any(drmr =>
                drmr.MetadataTypeId == parentField.MetadataTypeId
                && allAccessibleDomainsAcrossDomainGroups.Contains(drmr.DomainId.Value)
                && drmr.FieldCategoryId == parentField.FieldCategoryId
                && drmr.AllowRead);

            return parametersValidated;
        }
    }
}
