/*
 * Editable form model of a metadata field. Load copies the field entity's settings. Depending on
 * the data type's internal name, it also loads the predefined value list or resolves the parent
 * field of a reference field and checks whether the user may read it. Services are taken from the
 * global dependency container in the constructor, so the container must be built before an
 * instance is created, including instances created by model binding. Data annotation attributes
 * drive the localized labels and required checks on the form.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata
{
  using Autofac;
  using System.ComponentModel.DataAnnotations;
  using System.Linq;
  using CalreVik.BLL.Core.Entities.Globalization;
  using CalreVik.BLL.Core.Entities.Meta;
  using CalreVik.BLL.Services.Abstractions;
  using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
  using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
  using CalreVik.BLL.Services.Globalization.DataAnnotations;
  using CalreVik.BLL.Services.NavigationContext;
  using CalreVik.Framework.DependencyInjection;
  using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

  public class FieldActionViewModel : IParameterElementModel
  {
    #region properties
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

    //For Advanced Fields. Implicit Association MetadataType
    [ScaffoldColumn(false)]
    public long? MetadataTypeId { get; set; }

    //For Reference Fields. Implicit Association Definition
    [ScaffoldColumn(false)]
    public long? AssociationDefinitionId { get; set; }

    public bool IsMandatory { get; set; }
    //To re-evaluate the value each time an instance is updated.
    public bool RefreshInitialValueOnUpdate { get; set; }

    [LocalizedDisplayName("UI.Administration.RolesCreate", "gridRoleRightMetaDataHeaderFieldCategory")]
    public long FieldCategoryId { get; set; }

    [LocalizedDisplayName("UI.Administration.MetadataTypeAction", "initialValue")]
    public string InitialValue { get; set; }

    public bool IsTranslated { get; set; }

    /// <summary>
    /// If at true, this field is part of the composite key of the metadata type containing it.
    /// This implies that the type containing this field must be a reference metadata type.
    /// A metadata type can have only one field of his type defined as part of the composite key.
    /// </summary>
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
    /// A field with no Id has not been saved yet.
    /// </summary>
    public bool IsNew { get => !Id.HasValue; }

    #endregion

    private ITagTransformationManager _tagTransformationManager;
    private IReferenceFieldTransformationManager _referenceFieldTransformationManager;

    /// <summary>
    /// Resolves both managers through the static container, because model binding constructs this
    /// type without arguments.
    /// </summary>
    public FieldActionViewModel()
    {
      _tagTransformationManager = DependencyLocator.Container.Resolve<ITagTransformationManager>();
      _referenceFieldTransformationManager = DependencyLocator.Container.Resolve<IReferenceFieldTransformationManager>();

      // Gives DataType a default so it is not null when Load never runs or the field has no data
      // type.
      this.DataType = new DataTypeViewModel();
    }

    /// <summary>
    /// Reads .Value on Id, DataTypeId and FieldCategoryId, so these must be set on the entity. The
    /// initial value is converted with ForEditor, because the form edits it rather than only
    /// displaying it.
    /// </summary>
    public void Load(Field field, INavigationRightsCache navigationRights)
    {
      this.Id = field.Id.Value;
      this.InternalName = field.InternalName;
      this.Label = field.GetLabel();
      this.InternalDescription = field.GetDescription();

      this.InsertOnly = field.InsertOnly;
      this.InitialValue = this._tagTransformationManager.ToClientValue(field.InitialValue, DataUsageEnum.ForEditor);
      this.DataTypeId = field.DataTypeId.Value;
      this.IsEditable = field.IsEditable;
      this.EnableInitialValueUsage = field.EnableInitialValueUsage;
      this.IsMandatory = field.IsMandatory;
      this.FieldCategoryId = field.FieldCategoryId.Value;

      this.IsPartOfCompositeKey = field.IsPartOfCompositeKey;
      this.MetadataTypeId = field.MetadataTypeId;
      this.AssociationDefinitionId = field.AssociationDefinitionId;

      this.IsTranslated = field.IsTranslated;
      this.Order = field.DisplayOrder;
      this.RequireExtendedEdition = field.RequireExtendedEdition;
      this.DisplayInList = field.DisplayInList;
      this.IsMainLabel = field.IsMainLabel;
      this.UserDeletable = field.UserDeletable;
      this.RefreshInitialValueOnUpdate = field.RefreshInitialValueOnUpdate;
      this.DisplayInAssociation = field.DisplayInAssociation;
      // Autocomplete is always turned off for the main label field, even when the entity enables
      // it.
      this.ApplyAutoComplete = field.ApplyAutoComplete && !field.IsMainLabel;

      // When the entity has no data type, DataType keeps its empty default and DataTypeLabelName
      // stays null.
      if (field.DataType != null)
      {
        DataTypeViewModel dataTypeViewModel = new DataTypeViewModel();
        dataTypeViewModel.Load(field.DataType);

        this.DataType = dataTypeViewModel;
        this.DataTypeLabelName = field.DataType.GetLabel();

        // The branches below are selected by the loaded data type's InternalName, so a renamed
        // data type falls through both.
        if (this.DataType.InternalName == "PredefinedList")
        {
          this.MultiSelectValues = new FieldMultiSelectViewModel();
          this.MultiSelectValues.Load(field);
          this.SelectedValueListId = this.MultiSelectValues?.ValueListId;
        }

        // For a reference field, the parent field's Id and metadata type preselect the form's
        // dropdowns.
        if (this.DataType.InternalName == "ReferenceField")
        {
          Field parentField = this._referenceFieldTransformationManager.GetParentFieldByReferenceField(field.ReferenceField);

          this.SelectedParentFieldId = parentField.Id;
          this.SelectedMetadataTypeParentId = parentField.MetadataTypeId;
          this.ParentFieldRights = CheckIfUserHasRights(navigationRights, parentField);
        }
      }
    }

    /// <summary>
    /// Returns true when any of the user's domain role rights matches the parent field's metadata
    /// type and field category, grants read, and belongs to a domain the user can reach. Example: a
    /// read right with the same type and category but a domain outside AllDomainsAcrossDomainGroups
    /// does not count. An empty rights list gives false.
    /// </summary>
    private static bool CheckIfUserHasRights(INavigationRightsCache navigationRights, Field parentField)
    {
      var dommainAccess = navigationRights.AllDomainsAcrossDomainGroups;

      var groupRights = navigationRights.AllUserDomainRoleMetadataRights;
      var result = groupRights.Any(
                                      (drmr) => drmr.MetadataTypeId == parentField.MetadataTypeId
                                                  && dommainAccess.Contains(drmr.DomainId.Value)
                                                  && drmr.FieldCategoryId == parentField.FieldCategoryId
                                                  && drmr.AllowRead);
      return result;
    }
  }
}
