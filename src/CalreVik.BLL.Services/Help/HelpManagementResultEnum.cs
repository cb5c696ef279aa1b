/*
 * Result codes for help complement operations, each tagged with a LocalizedDescription naming the
 * UIHelpWindow group and a message key.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Help
{
    /// <summary>
    /// Values 0 and 1 are the successes and 2 and 3 the failures, so the numeric order separates
    /// the two groups.
    /// </summary>
    public enum HelpManagementResultEnum
    {
        // Success from
        [LocalizedDescription("UIHelpWindow", "messageAddHelpComplementSuccess")]
        AddSuccess = 0,
        [LocalizedDescription("UIHelpWindow", "messageUpdateHelpComplementSuccess")]
        UpdateSuccess = 1,

        // Failed for
        [LocalizedDescription("UIHelpWindow", "messageHelpComplementAlreadyExists")]
        AlreadyExists = 2,
        [LocalizedDescription("UIHelpWindow", "messageHelpComplementError")]
        Error = 3,
    }
}
