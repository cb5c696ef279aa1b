/*
 * Form model of a metadata type. Load copies the entity's settings, fills InternalName from the
 * label, maps ShowInPortalMenu to ShowInPortal and loads the category model when the entity has
 * one. Load does not set ActivateDataQuality or MetadataCategories, so the caller fills the
 * category choices, and a new instance holds an empty list. The localized attributes on
 * InternalName make the name required on the form.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
  using CalreVik.BLL.Core.Entities.Meta;
  using CalreVik.BLL.Services.Abstractions;
  using CalreVik.BLL.Services.Globalization.DataAnnotations;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;

  public class MetadataTypeViewModel : IParameterElementModel
  {

    #region properties

    public long? Id { get; set; }
    [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
    [LocalizedRequired("Generic.Errors", "FieldMandatory")]
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public long MetadataCategoryId { get; set; }
    public MetadataCategoryViewModel MetadataCategory { get; set; }
    public long? PortalMenuAssociationLinkTypeId { get; set; }
    public bool ActivateDataQuality { get; set; }
    public bool ShowInPortal { get; set; }
    public bool AllowComments { get; set; }
    public bool IsVisible { get; set; }
    public bool ShowCreationUserInList { get; set; }
    public bool ShowCreationTimeInList { get; set; }
    public bool ShowUpdateUserInList { get; set; }
    public bool ShowUpdateTimeInList { get; set; }
    public bool IsReferenceData { get; set; }

    public List<MetadataCategoryViewModel> MetadataCategories { get; set; }

    /// <summary>
    /// A type with no Id is treated as new.
    /// </summary>
    public bool IsNew => !this.Id.HasValue;
    #endregion

    public MetadataTypeViewModel()
    {
      MetadataCategories = new List<MetadataCategoryViewModel>();
    }

    public void Load(MetadataType metadataType)
    {
      this.Id = metadataType.Id.Value;
      this.InternalName = metadataType.GetLabel();
      this.InternalDescription = metadataType.GetDescription();
      // .Value requires the entity to have a category id, even though the category object itself
      // may be absent.
      this.MetadataCategoryId = metadataType.MetadataCategoryId.Value;
      this.PortalMenuAssociationLinkTypeId = metadataType.PortalMenuAssociationLinkTypeId;
      this.AllowComments = metadataType.AllowComments;
      this.ShowInPortal = metadataType.ShowInPortalMenu;
      this.IsVisible = metadataType.IsVisible;
      this.ShowCreationUserInList = metadataType.ShowCreationUserInList;
      this.ShowCreationTimeInList = metadataType.ShowCreationTimeInList;
      this.ShowUpdateUserInList = metadataType.ShowUpdateUserInList;
      this.ShowUpdateTimeInList = metadataType.ShowUpdateTimeInList;
      this.IsReferenceData = metadataType.IsReferenceData;

      // Without a loaded category, MetadataCategory stays null while MetadataCategoryId is still
      // set.
      if (metadataType.MetadataCategory != null)
      {
        var metadataCategoryModel = new MetadataCategoryViewModel();
        metadataCategoryModel.Load(metadataType.MetadataCategory);

        this.MetadataCategory = metadataCategoryModel;
      }
    }

  }
}
