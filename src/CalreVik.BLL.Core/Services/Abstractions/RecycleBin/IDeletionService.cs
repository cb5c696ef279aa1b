using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.RecycleBin
{
    /// <summary>
    /// Specific service which handles current operations on deletion entity.
    /// </summary>
    public interface IDeletionService : IDataReadService<Deletion>, IDataSaveService<Deletion>
    {
        /// <summary>
        /// Returns deletions by list of ids.
        /// </summary>
        /// <param name="deletionIds">List of deletion ids</param>
        /// <returns>List of deletions</returns>
        List<Deletion> GetByIds(List<long> deletionIds);

        /// <summary>
        /// Gets by schedule execution ids.
        /// </summary>
        /// <param name="scheduleExecutionIds">Schedule Execution ids.</param>
        /// <returns>A list of deletions for schedule executions ids.</returns>
        List<Deletion> GetByScheduleExecutionIds(List<long> scheduleExecutionIds);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="deletion">The deletion.</param>
        void DeletePhysical(Deletion deletion);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="deletions">List of deletions.</param>
        void DeleteListPhysical(List<Deletion> deletions);
    }
}
