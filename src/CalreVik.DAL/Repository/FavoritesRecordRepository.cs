/*
 * Looks up a favorite record by FavoriteId using a single-predicate GetFirst call on the shared
 * create/update repository base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class FavoritesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, FavoritesRecord>, IFavoritesRecordRepository
    {
        public FavoritesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public FavoritesRecord GetById(long id)
        {
            return GetFirst(e => e.FavoriteId == id);
        }
    }
}
