/*
 * Declares one check of a UserRights value against a nullable domain id, returning a bool.
 */
using CalreVik.BLL.Services.Security;

namespace CalreVik.BLL.Services.DataQuality;

public interface IDataQualityRightService
{
    bool UserHasReadRightForDomain(UserRights userRights, long? domainId);
}
