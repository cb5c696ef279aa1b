/*
 * Declares saving a user's grid option parameters for a metadata type, and deleting them by user
 * or by metadata type ids.
 */
namespace CalreVik.BLL.Services.UserGridOptions;

public interface IUserGridOptionManagementService
{
    UserGridOptionManagementServiceResult Save(long metadataTypeId, long userId, string parameters, long languageId, long? domainId = default);
    UserGridOptionManagementServiceResult DeleteByUserId(long userId);
    UserGridOptionManagementServiceResult DeleteByMetadataTypeIds(List<long> metadataTypeIds);
}
