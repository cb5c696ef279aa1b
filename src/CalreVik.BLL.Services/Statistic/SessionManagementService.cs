/*
 * Reads a user's sessions through the session service, split by whether they are API sessions or
 * used the extension, and saves a session while reporting the outcome as a SessionResult rather
 * than throwing. A new session gets a UTC creation time before it is saved. Any failure, including
 * a null argument, is logged and mapped to an error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using NLog;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.Statistic
{
    /// <summary>
    /// Service allowing the management of session
    /// </summary>
    public class SessionManagementService : ISessionManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService _sessionService;

        public SessionManagementService(ISessionService sessionService)
        {
            _sessionService = sessionService;
        }

        /// <summary>
        /// Get the session by user id
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <returns></returns>
        public List<Session> GetAllSessionsForUser(long userId)
        {
            return _sessionService.GetByUserId(userId);
        }

        public List<Session> GetAllSessionsForUserWithApi(long userId)
        {
            // Loads all of the user's sessions and filters them in memory, so non-API sessions are
            // fetched too. The order is whatever GetByUserId returns.
            return GetAllSessionsForUser(userId).Where(s => s.IsApiSession).ToList();
        }

        
        public List<Session> GetAllOrderedDescSessionsForUserWithoutApi(long userId)
        {
            // Returns newest first by CreationTime and keeps only sessions whose API flag is
            // false.
            return _sessionService.GetListOrdered(s => s.UserId == userId && s.IsApiSession == false, u => u.CreationTime, ascending: false);
        }

        public List<Session> GetAllOrderedDescSessionsForUserWithExtension(long userId)
        {
            // Keeps the non-API sessions plus the API sessions whose ExtensionUsage is true,
            // newest first. An API session with ExtensionUsage not true is left out.
            return _sessionService.GetListOrdered(s => s.UserId == userId && (s.IsApiSession == false || s.ExtensionUsage == true), u => u.CreationTime, ascending: false).ToList();
        }

        /// <summary>
        /// Save the specified session
        /// </summary>
        /// <param name="session">The session to save</param>
        /// <returns></returns>
        public SessionResult SaveOrUpdate(Session session)
        {
            var result = new SessionResult();
            try
            {
                // Throwing here sends a null argument into the catch below, so the caller gets
                // Result Error instead of an exception.
                if (session is null)
                {
                    throw new ArgumentNullException(nameof(session));
                }

                if (session.IsNew)
                {
                    // Only new sessions are stamped here. An update keeps whatever CreationTime
                    // the object already carries.
                    session.CreationTime = DateTime.UtcNow;
                    result.Result = StatisticManagmentResultEnum.AddSuccess;
                }
                else
                {
                    result.Result = StatisticManagmentResultEnum.UpdateSuccess;
                }

                // Result already holds a success value at this point. If Save throws, the catch
                // replaces it with AddError or UpdateError, and SessionId and Session stay null.
                _sessionService.Save(session);
                // Read after Save so that, for a new session, any id set during the save is
                // returned.
                result.SessionId = session.Id;
                result.Session = session;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while saving the session");

                if (session is null)
                {
                    result.Result = StatisticManagmentResultEnum.Error;
                }
                else if (session.IsNew)
                {
                    result.Result = StatisticManagmentResultEnum.AddError;
                }
                else
                {
                    result.Result = StatisticManagmentResultEnum.UpdateError;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Result of a save action on Session
    /// </summary>
    public class SessionResult
    {
        /// <summary>
        /// The result of the Saved Action
        /// </summary>
        public StatisticManagmentResultEnum Result { get; set; }

        /// <summary>
        /// The id of the Session Saved
        /// </summary>
        public long? SessionId { get; set; }

        /// <summary>
        /// The Session Saved 
        /// </summary>
        public Session Session { get; set; }

        /// <summary>
        /// Is the Save success
        /// </summary>
        public bool IsSuccess => Result == StatisticManagmentResultEnum.AddSuccess || Result == StatisticManagmentResultEnum.UpdateSuccess;
    }
}
