/*
 * Outcome codes for impact analysis operations, each mapped through LocalizedDescription to a key
 * in the UI.AdvancedModule.ImpactAnalysis translation group.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    /// <summary>
    /// Values 0 to 2 are the success outcomes and 3 to 5 the matching error outcomes, in the same
    /// add, update and delete order; Error, 6, is a separate generic value.
    /// </summary>
    public enum ImpactAnalysisInstanceResultEnum
    {
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "addSuccess")]
        AddSuccess = 0,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "updateSuccess")]
        UpdateSuccess = 1,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "deleteSuccess")]
        DeleteSuccess = 2,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "addError")]
        AddError = 3,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "updateError")]
        UpdateError = 4,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "deleteError")]
        DeleteError = 5,
        [LocalizedDescription("UI.AdvancedModule.ImpactAnalysis", "error")]
        Error = 6,
    }
}
