/*
 * Account states numbered explicitly from 1 to 3, so default(AccountStatesEnum) is 0, which names
 * no member.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Security.UserManagement;

public enum AccountStatesEnum
{
 [LocalizedDescription("Enum.UserAccountStates", "awaitingValidation")]
    AwaitingValidation = 1,
    [LocalizedDescription("Enum.UserAccountStates", "enabled")]
    Enabled = 2,
    [LocalizedDescription("Enum.UserAccountStates", "deleted")]
    Deleted = 3,
}
