using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Tags.Results;

/// <summary>
/// The values are implicit, so member order sets the value of each.
/// </summary>
public enum TagAssignmentResultEnum
{
    /// <summary>
    /// Tag has been successfully restored
    /// </summary>
    [LocalizedDescription("Enum.EnumTagAssignmentManagementResult", "restoreSuccess")]
    RestoreSuccess,

    /// <summary>
    /// Tag has failed to be restored
    /// </summary>
    [LocalizedDescription("Enum.EnumTagAssignmentManagementResult", "restoreError")]
    RestoreError
}
