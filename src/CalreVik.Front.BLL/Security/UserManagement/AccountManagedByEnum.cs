/*
 * Two values: ByFinalUser (0, the default) and ByAnotherUser (1).
 */
namespace CalreVik.Front.BLL.Security.UserManagement;

public enum AccountManagedByEnum
{
    ByFinalUser,
    ByAnotherUser
}
