/*
 * Registration-time settings carrying a settable nullable startup domain id.
 */
namespace CalreVik.BLL.Core.Entities.Users;

public interface IUserRegistrationSettings
{
    long? StartupDomain { get; set; }
}
