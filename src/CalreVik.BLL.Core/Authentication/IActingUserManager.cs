/*
 * Contract for finding the acting user or its id, and for naming that user directly.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Core.Authentication
{
    public interface IActingUserManager
    {
        IUserExtendedInfos GetCurrentlyActingUser();

        long? GetCurrentlyActingUserId(bool allowNull = true);

        void SetExplicitUser(IUserExtendedInfos user);
    }
}
