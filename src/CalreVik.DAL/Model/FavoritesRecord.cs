/*
 * Links one user to one metadata item, both by id and by navigation; a FavoriteId of 0 makes
 * EntityId null and IsNew true.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System.Diagnostics;

[DebuggerDisplay("FavoritesRecord Id={FavoriteId}")]
public class FavoritesRecord : IKeyedEntity
{
    public long FavoriteId { get; set; }
    public long MetadataId { get; set; }
    public long UserId { get; set; }

    public virtual MetadataRecord Metadata { get; set; }
    public virtual UsersRecord Users { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FavoriteId != default ? FavoriteId : null;
}
