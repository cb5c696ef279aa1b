/*
 * Contract for signing a user in, optionally persistently, for reading the logged user or its id,
 * and for signing out.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Core.Authentication
{
    public interface IAuthenticationManager
    {
        bool LogUser(User user, bool persistent = false);
        IUserInfos GetCurrentlyLoggedUser();

        long? GetCurrentlyLoggedUserId();

        void SignOut();
    }
}
