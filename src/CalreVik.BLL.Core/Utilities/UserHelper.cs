/*
 * Builds "First Last", trimmed so a missing part leaves no stray space, optionally followed by "
 * (login)". A null user throws.
 */
using CalreVik.BLL.Core.Entities.Users;
using System;

namespace CalreVik.BLL.Core.Utilities
{
    public static class UserHelper
    {
        public static string GetFullName(this IUserInfos user, bool includeLogin = false)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            var fullName = (user.FirstName + " " + user.LastName).Trim();

            if (!includeLogin)
                return fullName;

            return fullName + " (" + user.Login + ")";
        }
    }
}
