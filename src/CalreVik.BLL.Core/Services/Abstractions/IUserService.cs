/*
 * Contract for User entities. It offers cached reads, saves, physical deletion by entity, id or
 * list, nullable lookups by login, login with email or email alone, active and non-deleted
 * listings, a Reload by id, and an update of the last connection time.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserService
    {
        IEnumerable<User> GetAll();
        User GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();

        void Save(User user);
        void SaveList(IList<User> users);

        void DeletePhysical(User user);
        void DeletePhysical(long userId);
        void DeleteListPhysical(IList<User> users);

        /// <summary>
        /// The result is nullable, so callers must handle a null user.
        /// </summary>
        User? GetByLogin(string login);
        User? GetByLoginAndEmail(string login, string email);

        /// <summary>
        /// time is optional and defaults to null, so a call with only the user passes null.
        /// </summary>
        void UpdateLastConnectionTime(User user, DateTime? time = null);

        IEnumerable<User> GetAllActiveUsers();
        IEnumerable<User> GetAllNonDeleted();

        User? GetByEmail(string email);
        void Reload(long userId);
    }
}
