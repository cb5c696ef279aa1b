/*
 * Copies a user's favorite link to a metadata item between FavoritesRecord and Favorite. The
 * entity takes no services, so both directions are plain field copies.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FavoritesRecordDALToBLLMapper : BaseMapper<FavoritesRecord, Favorite>
{
    public override Favorite Map(FavoritesRecord source)
    {
        Favorite instance = new Favorite();
        MapToInstance(source, instance);
        return instance;
    }

    public override FavoritesRecord ReverseMap(Favorite source)
    {
        FavoritesRecord instance = new FavoritesRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FavoritesRecord source, Favorite target)
    {
        target.Id = source.FavoriteId;
        target.MetadataId = source.MetadataId;
        target.UserId = source.UserId;
    }

    public override void ReverseMapToInstance(Favorite source, FavoritesRecord target)
    {
        // Id is optional, so a new favorite can be mapped before it has a key. MetadataId and
        // UserId, however, are unwrapped through GetValueOrThrow and must be set.
        if (source.Id.HasValue)
            target.FavoriteId = source.Id.Value;
        target.MetadataId = source.MetadataId.GetValueOrThrow("Unable to resolve MetadataId");
        target.UserId = source.UserId.GetValueOrThrow("Unable to resolve UserId");
    }
}
