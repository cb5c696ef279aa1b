/*
 * Contract for getting the ASP.NET Core session, with a faultTolerant flag that defaults to false.
 */
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Session
{
    public interface IUserSessionAccessProvider
    {
        ISession GetSession(bool faultTolerant = false);
    }
}
