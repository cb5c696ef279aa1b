namespace CalreVik.BLL.Services.RealTimeNotifications
{
    public interface IUserConnectionManager
    {
        /// <summary>
        /// Registers an user id to a connection id.
        /// </summary>
        void RegisterUserConnection(string userId, string connectionId);

        /// <summary>
        /// Removes an user id to a connection id.
        /// </summary>
        void RemoveUserConnection(string connectionId);

        /// <summary>
        /// Get the connection ID related to desired user
        /// </summary>
        string GetUserConnections(string userId);
    }
}
