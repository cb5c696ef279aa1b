/*
 * Keeps a process-wide map from each user id to that user's latest SignalR connection id, with one
 * lock around every read and write. Registering overwrites any earlier connection for the user.
 * Disconnecting sets the value to null but keeps the key. A lookup returns null or empty when
 * nothing is stored. Errors while writing are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace CalreVik.BLL.Services.RealTimeNotifications
{
    public class UserConnectionManager : IUserConnectionManager
    {
        /// <summary>
        /// This map is static, so every instance the container creates reads and writes the same
        /// entries.
        /// </summary>
        private static readonly Dictionary<string, string> UserConnectionMap = new Dictionary<string, string>();
        private static readonly object UserConnectionMapLocker = new object();
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public void RegisterUserConnection(string userId, string connectionId)
        {
            try
            {
                lock (UserConnectionMapLocker)
                {
                    if (!UserConnectionMap.ContainsKey(userId))
                    {
                        UserConnectionMap[userId] = string.Empty;
                    }

                    UserConnectionMap[userId] = connectionId;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error when saving the connection ID for user {userId}");
            }
        }

        public void RemoveUserConnection(string connectionId)
        {
            try
            {
                lock (UserConnectionMapLocker)
                {
                    // Only the first user whose stored value contains the given connection id is
                    // cleared, and the loop stops right after that write.
                    foreach (var key in UserConnectionMap.Keys)
                    {
                        if (UserConnectionMap.ContainsKey(key) && UserConnectionMap[key] != null && UserConnectionMap[key].Contains(connectionId))
                        {
                            UserConnectionMap[key] = null;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error when deleting the connection ID  {connectionId}");
            }
        }

        public string GetUserConnections(string userId)
        {
            string connectionId;
            lock (UserConnectionMapLocker)
            {
                UserConnectionMap.TryGetValue(userId, out connectionId);
            }

            // The error is only logged; the null or empty value is still returned, and
            // RefreshPortal checks for it before sending.
            if (connectionId == null || !connectionId.Any())
            {
                Logger.Error($"Impossible to retrieve connectionId for user : {userId}");
            }
            return connectionId;
        }
    }
}
