/*
 * Load copies a favourite's id and metadata id, returns early on null, and ignores fromRecapPage.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Common.Models.Favorite;

public class FavoriteActionViewModel
{
    public long? Id { get; set; }
    public long MetadataId { get; set; }

    public void Load(CalreVik.BLL.Core.Entities.Meta.Favorite favorite, bool fromRecapPage)
    { 
        if (favorite == null) {  return; }

        this.MetadataId = favorite.MetadataId.Value;

        this.Id = favorite.Id;
    }
}
