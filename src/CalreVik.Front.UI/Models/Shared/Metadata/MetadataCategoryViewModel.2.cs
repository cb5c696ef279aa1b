/*
 * Display model of a metadata category. InternalName is filled from the category's label, not from
 * its internal name.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata
{
  using CalreVik.BLL.Core.Entities.Meta;

  public class MetadataCategoryViewModel 
  {
    public long Id { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }

    public void Load(MetadataCategory metadataCategory)
    {
      this.Id = metadataCategory.Id.Value;
      this.InternalName = metadataCategory.GetLabel();
      this.InternalDescription = metadataCategory.GetDescription();
    }
  }
}
