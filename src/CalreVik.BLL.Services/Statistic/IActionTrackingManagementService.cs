/*
 * Declares how ActionTracking records are saved and then read back by session, with an enum
 * listing the possible add and update outcomes.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Statistic;

public interface IActionTrackingManagementService 
{
    ActionTrackingResult Save(ActionTracking actionTracking);

    List<ActionTracking> GetActionTrackingForSession(long sessionId);

    List<ActionTracking> GetActionTrackingForSessions(List<long> sessionIds);

    /// <summary>
    /// Skip is nullable while take is required, and results are filtered by both session ids and
    /// context ids.
    /// </summary>
    List<ActionTracking> GetLastActionTrackingForSessionAndContextIds(int? skip, int take, List<long> sessionIds, List<long> contextIds);
}

/// <summary>
/// Members carry no explicit values, so they number 0 to 4 in declaration order.
/// </summary>
public enum StatisticManagmentResultEnum
{
    AddSuccess,

    UpdateSuccess,

    AddError,

    UpdateError,

    Error
}
