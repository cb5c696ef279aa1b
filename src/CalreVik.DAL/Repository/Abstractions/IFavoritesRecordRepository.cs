/*
 * Repository contract for favorite records: shared read and create/update operations plus lookup
 * by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFavoritesRecordRepository : IReadDataRepository<FavoritesRecord>, ICreateUpdateDataRepository<FavoritesRecord>
{
    FavoritesRecord GetById(long id);
}
