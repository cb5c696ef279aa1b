/*
 * Contract for preparing a user's context and for reloading that user's role rights for a given
 * set of active role ids.
 */
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Authentication
{
    public interface IUserContextManager
    {
        void InitializeContextForUser(IUserExtendedInfos user);

        void ReloadRoleRightForUser(IUserExtendedInfos user, IEnumerable<long> activeRoles);
    }
}
