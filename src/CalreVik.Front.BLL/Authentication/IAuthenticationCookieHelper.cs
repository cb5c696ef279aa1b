/*
 * Contract for reading the authentication cookie: whether it exists, whether it is persistent, and
 * the user id it holds, if any.
 */
using System.Security.Claims;
using CalreVik.BLL.Core.Entities.Users;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace CalreVik.Front.BLL.Authentication
{
    public interface IAuthenticationCookieHelper
    {
        long? ExtractUserId();
        bool VerifyCookieExistence();
        bool IsPersistentAuthentication();

    }
}
