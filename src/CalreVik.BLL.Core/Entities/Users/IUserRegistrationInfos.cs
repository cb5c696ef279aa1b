/*
 * Registration data: user info plus identity, a settable ClearPassword string and replaceable
 * registration settings.
 */
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Entities.Users
{
    public interface IUserRegistrationInfos : IUserInfos, IIdentifiable
    {
        string ClearPassword { get; set; }
        IUserRegistrationSettings UserSettings { get; set; }
    }
}
