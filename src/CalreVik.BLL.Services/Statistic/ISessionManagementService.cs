/*
 * Declares how Session records are saved or updated, along with four per-user session queries
 * whose variants are named for API use, extension use and descending order.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Services.Globalization.Attributes;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Statistic;

public interface ISessionManagementService
{
    SessionResult SaveOrUpdate(Session session);

    List<Session> GetAllSessionsForUser(long userId);

    List<Session> GetAllSessionsForUserWithApi(long userId);

    List<Session> GetAllOrderedDescSessionsForUserWithoutApi(long userId);

    List<Session> GetAllOrderedDescSessionsForUserWithExtension(long userId);
}
