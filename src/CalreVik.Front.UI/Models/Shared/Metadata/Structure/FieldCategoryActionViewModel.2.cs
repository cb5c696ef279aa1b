/*
 * Model of a field category together with its fields. Load copies only the category's own id,
 * label, description and update flag, and it never fills Fields.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
  using CalreVik.BLL.Core.Entities.Meta;
  using System.Collections.Generic;

  public class FieldCategoryActionViewModel
  {
    public FieldCategoryActionViewModel()
    {
      // Starts with an empty list so callers can add fields without a null check.
      this.Fields = new List<FieldActionViewModel>();
    }

    public long Id { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public bool UserUpdate { get; set; }

    public List<FieldActionViewModel> Fields { get; set; }
    public void Load(FieldCategory fieldCategory)
    {
      this.Id = fieldCategory.Id.Value;
      this.InternalName = fieldCategory.GetLabel();
      this.InternalDescription = fieldCategory.GetDescription();
      this.UserUpdate = fieldCategory.UserUpdatable;
    }

  }
}
