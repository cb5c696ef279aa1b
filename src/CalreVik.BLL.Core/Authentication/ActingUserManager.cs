/*
 * Resolves the user whose actions are being carried out. A user set through SetExplicitUser takes
 * priority, and the navigation context's user is used otherwise.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Core.Authentication
{
    public class ActingUserManager : IActingUserManager
    {
        private readonly INavigationContextManager _navigationContextManager;
        /// <summary>
        /// Stays null until SetExplicitUser runs. While it is null, both lookups fall through to
        /// the navigation context.
        /// </summary>
        private IUserExtendedInfos _user;

        public ActingUserManager(INavigationContextManager navigationContextManager)
        {
            _navigationContextManager = navigationContextManager;
        }

        public void SetExplicitUser(IUserExtendedInfos user)
        {
            _user = user;
        }

        public IUserExtendedInfos GetCurrentlyActingUser()
        {
            return _user ?? _navigationContextManager.User;
        }

        public long? GetCurrentlyActingUserId(bool allowNull = true)
        {
            // An explicit user whose Id is null also falls back to the context's UserId.
            // GetCurrentlyActingUser would still return that explicit user.
            long? userId = _user?.Id ?? _navigationContextManager.UserId;
            // Throws only when allowNull is false and neither source yields an id.
            if (!userId.HasValue && !allowNull)
                throw new UnknownUserContextException("Unable to resolve currently connected user.", null);

            return userId;
        }
    }
}
