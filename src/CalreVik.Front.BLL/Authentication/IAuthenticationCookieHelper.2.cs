namespace CalreVik.Front.BLL.Authentication
{
    /// <summary>
    ///     Interface to help for authentication cookie retrieval
    /// </summary>
    public interface IAuthenticationCookieHelper
    {
        /// <summary>
        ///     Extraction User Id from cookie
        /// </summary>
        /// <returns>Identifier</returns>
        long? ExtractUserId();

        /// <summary>
        ///     Check if the cookie exists
        /// </summary>
        /// <returns>true / false</returns>
        bool VerifyCookieExistence();

        /// <summary>
        ///     Check if the cookie has persisted
        /// </summary>
        /// <returns>true / false</returns>
        bool IsPersistentAuthentication();
    }
}
