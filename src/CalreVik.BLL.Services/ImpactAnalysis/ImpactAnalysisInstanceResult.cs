/*
 * Carries the outcome of saving or deleting one impact analysis instance: a result code, and after
 * a successful save the instance and its id.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    public class ImpactAnalysisInstanceResult
    {
        public ImpactAnalysisInstanceResultEnum Result { get; set; }

        public long? ImpactAnalysisInstanceId { get; set; }

        public ImpactAnalysisInstance ImpactAnalysisInstance { get; set; }

        /// <summary>
        /// True for AddError, DeleteError, UpdateError and the generic Error, and false for any
        /// success code.
        /// </summary>
        public bool IsError => Result == ImpactAnalysisInstanceResultEnum.AddError || Result == ImpactAnalysisInstanceResultEnum.DeleteError || Result == ImpactAnalysisInstanceResultEnum.UpdateError || Result == ImpactAnalysisInstanceResultEnum.Error;
    }
}
