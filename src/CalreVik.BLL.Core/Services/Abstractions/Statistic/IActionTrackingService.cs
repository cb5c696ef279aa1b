using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Statistic
{
    /// <summary>
    /// ActionTracking service.
    /// </summary>
    public interface IActionTrackingService : IDataReadService<ActionTracking>, IDataSaveService<ActionTracking>
    {
        /// <summary>
        /// Gets by ids from data base.
        /// </summary>
        /// <param name="actionIds">The action ids.</param>
        /// <returns>A list of action trackings.</returns>
        List<ActionTracking> GetByIdsFromDataBase(List<long> actionIds);

        /// <summary>
        /// Gets by session id.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <returns>A list of action trackings.</returns>
        List<ActionTracking> GetBySessionId(long sessionId);

        /// <summary>
        /// Gets by session ids.
        /// </summary>
        /// <param name="sessionIds">The session ids.</param>
        /// <returns>A list of action trackings.</returns>
        List<ActionTracking> GetBySessionIds(List<long> sessionIds);

        /// <summary>
        /// Gets last action tracking for session id and context id.
        /// </summary>
        /// <param name="skip">The skip.</param>
        /// <param name="take">The take.</param>
        /// <param name="sessionIds">The session ids.</param>
        /// <param name="contextIds">The context ids.</param>
        /// <returns>A list of action trackings.</returns>
        List<ActionTracking> GetLastActionTrackingForSessionAndContextIds(int? skip, int take, List<long> sessionIds, List<long> contextIds);

        /// <summary>
        /// Gets by context id.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <returns>A list of action trackings.</returns>
        List<ActionTracking> GetByContextId(long contextId);

        /// <summary>
        /// Gets count for metadata id.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <param name="contextIds">The context ids.</param>
        /// <param name="fromDateTime">DateTime from which number of unique sessions should be counted.</param>
        /// <returns>A count of action tracking for metadata id.</returns>
        int GetCountForMetadataIdAndContextIds(long metadataId, List<long> contextIds, DateTime? fromDateTime = null);

        /// <summary>
        /// Gets number of unique sessions for metadataIds.
        /// </summary>
        /// <param name="metadataIds">List of metadataIds.</param>
        /// <param name="contextIds">List of contextIds.</param>
        /// <param name="fromDateTime">DateTime from which number of unique sessions should be counted.</param>
        /// <returns>Dictionary metadataId => number of unique sessions.</returns>
        Dictionary<long, int> GetCountForMetadataIdsAndContextIds(List<long> metadataIds, List<long> contextIds, DateTime? fromDateTime = null);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="action">Action tracking.</param>
        void DeletePhysical(ActionTracking action);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="actions">List of action trackings.</param>
        void DeleteListPhysical(List<ActionTracking> actions);
    }
}
