/*
 * Read-only startup domain and role ids; ResetStartUpRights is the sole mutating member.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.Users.UserSettings
{
    public interface IUserSettingObject
    {
        long? StartupDomain { get; }
        IEnumerable<long> StartupRoles { get;  }
        void ResetStartUpRights();
    }
}
