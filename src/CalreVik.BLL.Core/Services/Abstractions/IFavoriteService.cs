/*
 * Favorites pair a user id with a metadata id. The service offers CRUD, a database fetch by
 * favorite ids, an existence test and lookup on that pair, and listings by metadata or by user.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IFavoriteService
    {
        IEnumerable<Favorite> GetAll();
        Favorite? GetById(long id, bool allowNonExisting = true);
        List<Favorite> GetByIdsFromDataBase(IEnumerable<long> favoriteIds);
        bool Exists(long userId, long metadataId);
        void Save(Favorite favorite);
        void SaveList(IList<Favorite> favorites);
        void DeletePhysical(Favorite favorite);
        void DeletePhysical(long favoriteId);
        void DeleteListPhysical(IList<Favorite> favorites);
        Favorite? GetByValues(long userId, long metadataId);
        IEnumerable<Favorite> GetByMetadata(long metadataId);
        /// <summary>
        /// This overload takes a HashSet, so duplicate metadata ids are already collapsed before
        /// the lookup.
        /// </summary>
        IEnumerable<Favorite> GetByMetadata(HashSet<long> metadataIds);
        IEnumerable<Favorite> GetForUser(long userId);
    }
}
