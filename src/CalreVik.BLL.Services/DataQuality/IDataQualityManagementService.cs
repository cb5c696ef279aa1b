/*
 * Declares three operations: saving a quality entry (which returns a nullable long), updating a
 * nullable quality value for an association id with a user and language, and deleting by
 * association id.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.DataQuality;

public interface IDataQualityManagementService
{
    long? Save(DataQualityEntry entry, long? userId);
    void UpdateQualityValue(long associationId, double? qualityValue, IUserExtendedInfos user, ILanguage language);
    void DeleteEntry(long associationId);
}
