/*
 * Model of a field category placed in a structure. Load copies the id, the label into
 * InternalName, the description, and the update and visibility flags.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
  using CalreVik.BLL.Core.Entities.Meta;

  public class FieldCategoryInStructureViewModel
  {
    public long Id { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public bool UserUpdate { get; set; }
    public bool IsVisible { get; set; }

    public void Load(FieldCategory fieldCategory)
    {
      this.Id = fieldCategory.Id.Value;
      this.InternalName = fieldCategory.GetLabel();
      this.InternalDescription = fieldCategory.GetDescription();
      this.UserUpdate = fieldCategory.UserUpdatable;
      this.IsVisible = fieldCategory.IsVisible;
    }
  }
}
