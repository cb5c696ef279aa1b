/*
 * Builds the structure page model of a metadata type. It loads the type, then adds a category
 * model for each field category that is visible or holds fields. The delete and edit rights begin
 * as granted, and any included category whose rights deny them clears them. Categories left out,
 * and those with null rights, do not affect these rights. Portal display is allowed only for types
 * whose family's internal name is "Functional".
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
  using CalreVik.BLL.Services.Meta.Structure;
  using CalreVik.BLL.Services.NavigationContext;
  using CalreVik.Front.UI.Models.Shared.Abstraction;
  using Microsoft.AspNetCore.Http;
  using System.Collections.Generic;
  using System.Linq;

  public class MetadataStructureViewModel : StructureWithFieldCategories
  {
    #region Properties

    public MetadataStructureViewModel()
    {
      this.MetadataType = new MetadataTypeViewModel();
    }

    public MetadataTypeViewModel MetadataType { get; set; }
    public IEnumerable<IFormFile> IconPicture { get; set; }
    public bool RefreshIcon { get; set; }
    public string Color { get; set; }
    public bool HaveDeleteRight { get; private set; }
    public bool HaveEditionRight { get; private set; }
    public bool CanBeDisplayedInPortal { get; set; }
    public bool CanBrowseCustomAssociation { get; set; }
    #endregion Properties

    #region Methods

    /// <summary>
    /// Reads MetadataCategory and MetadataFamily without null checks, so the structure must carry
    /// them.
    /// </summary>
    public void Load(MetadataStructure metadataStructure, INavigationRightsCache navigationRights)
    {
      // For a type without an Id, the inherited EntityId keeps its previous value.
      if (metadataStructure.MetadataType.Id.HasValue)
      {
        this.EntityId = metadataStructure.MetadataType.Id.Value;
      }
      // nameof produces the string "MetadataType".
      this.EntityType = nameof(MetadataStructureViewModel.MetadataType);

      MetadataType.Load(metadataStructure.MetadataType);
      CanBeDisplayedInPortal = metadataStructure.MetadataType.MetadataCategory.MetadataFamily.InternalName == "Functional";

      // Both rights start true and can only be turned off below, so they hold only when no
      // included category denies them.
      this.HaveDeleteRight = true;
      this.HaveEditionRight = true;

      foreach (var sbrdFieldCategory in metadataStructure.FieldCategories)
      {
        // Hidden categories that contain no fields are skipped entirely.
        if (sbrdFieldCategory.FieldCategory.IsVisible || sbrdFieldCategory.Fields.Any())
        {
          FieldCategoryStructureViewModel viewModel = new FieldCategoryStructureViewModel();
          viewModel.Load(sbrdFieldCategory, navigationRights);
          this.FieldCategories.Add(viewModel);

          if (sbrdFieldCategory.MetadataRights != null)
          {
            if (!sbrdFieldCategory.MetadataRights.AllowDelete)
            {
              this.HaveDeleteRight = false;
            }

            if (!sbrdFieldCategory.MetadataRights.AllowEdition)
            {
              this.HaveEditionRight = false;
            }
          }
        }
      }
    }
    #endregion Methods
  }
}
