/*
 * Declares saving a value list entry and logically deleting one or several value lists for a user
 * in a given language.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.ValueLists;

public interface IValueListsManagementService
{
    ValueListsResult Save(ValueListsEntry entry);

    ValueListsResult DeleteLogical(long valueListId, IUserExtendedInfos user, long languageId, bool refreshUncrossedTable = false);

    IEnumerable<ValueListsResult> DeleteValueListsLogical(List<long> valueListIds, IUserExtendedInfos user, long languageId);
}
