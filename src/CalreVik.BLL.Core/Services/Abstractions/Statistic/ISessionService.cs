using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Model;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CalreVik.BLL.Core.Services.Abstractions.Statistic
{
    /// <summary>
    /// Session service.
    /// </summary>
    public interface ISessionService : IDataReadService<Session>, IDataSaveService<Session>
    {
        /// <summary>
        /// Gets by ids from data base.
        /// </summary>
        /// <param name="sessionIds">The session ids.</param>
        /// <returns>A list of sessions.</returns>
        List<Session> GetByIdsFromDataBase(List<long> sessionIds);

        /// <summary>
        /// Gets by user id.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <returns>A list of sessions for the specified user.</returns>
        List<Session> GetByUserId(long userId);

        /// <summary>
        /// Gets list ordered.
        /// </summary>
        /// <param name="where">Where clause.</param>
        /// <param name="orderBy">Order by property.</param>
        /// <param name="ascending">Indication if we order descending or ascending.</param>
        /// <returns>An ordered list of sessions.</returns>
        List<Session> GetListOrdered(Expression<Func<SessionsRecord, bool>> where, Expression<Func<SessionsRecord, DateTime>> orderBy, bool ascending);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="session">Session.</param>
        void DeletePhysical(Session session);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="sessions">The session list.</param>
        void DeleteListPhysical(List<Session> sessions);
    }
}
