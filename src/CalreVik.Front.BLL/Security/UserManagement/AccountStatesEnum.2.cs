/*
 * Lists user account states with localized descriptions.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    /// <summary>
    /// User account states
    /// </summary>
    public enum AccountStatesEnum
    {
        /// <summary>
        /// Numbering starts at 1, so Enabled is 2 and Deleted is 3, and 0 names no state.
        /// </summary>
        [LocalizedDescription("Enum.UserAccountStates", "awaitingValidation")]
        AwaitingValidation = 1,
        [LocalizedDescription("Enum.UserAccountStates", "enabled")]
        Enabled,
        [LocalizedDescription("Enum.UserAccountStates", "deleted")]
        Deleted

    }
}
