/*
 * Four metadata permission flags copied from an IMetadataRight.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata
{
  using CalreVik.BLL.Core.Entities.Security.Associations;

  public class MetadataRightViewModel
  {
    public bool Read { get; set; }

    public bool Edit { get; set; }

    public bool EditExtended { get; set; }

    public bool Delete { get; set; }

    /// <summary>
    /// True only when Read, Edit, EditExtended and Delete are all false.
    /// </summary>
    public bool AllRightDisable => !this.Read && !this.EditExtended && !this.Edit && !this.Delete;

    public void Load(IMetadataRight metadataRights)
    {
      this.Read = metadataRights.AllowRead;
      this.Edit = metadataRights.AllowEdition;
      this.EditExtended = metadataRights.AllowExtendedEdition;
      this.Delete = metadataRights.AllowDelete;
    }
  }
}
