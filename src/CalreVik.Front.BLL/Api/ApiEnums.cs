namespace CalreVik.Front.BLL.Api
{
    /// <summary>
    ///     Class constants used for API
    /// </summary>
    public static class ApiConstants
    {
        /// <summary>
        ///     Number of items per page
        /// </summary>
        public const int NumberItemsPerPage = 50;

        /// <summary>
        ///     Name of HTTP Header holding the token's name
        /// </summary>
        public const string ApiTokenNameHeader = "ApiTokenName";

        /// <summary>
        ///     Name of HTTP Header holding the token's value
        /// </summary>
        public const string ApiTokenValueHeader = "ApiToken";
    }

    /// <summary>
    ///     Enum representing the allowed context actions for API
    /// </summary>
    public enum ApiContextAction
    {
        //Simple rights
        /// <summary>
        ///     READ ONLY mode for API
        /// </summary>
        READ = 0,

        /// <summary>
        ///     WRITE ONLY mode for API
        /// </summary>
        WRITE = 1,

        // Admin rights
        /// <summary>
        ///     READ ONLY ADMIN mode for API
        /// </summary>
        ADMIN_READ = 2,

        /// <summary>
        ///     WRITE ONLY ADMIN mode for API
        /// </summary>
        ADMIN_WRITE = 3
    }

    /// <summary>
    ///     Enum representing the serialisation's mode for API
    /// </summary>
    public enum ApiSerializePropertyModeEnum
    { 
        /// <summary>
        ///     Complete serialisation
        /// </summary>
        COMPLETE = 0,

        /// <summary>
        ///     Simple serialisation
        /// </summary>
        SIMPLE = 1,

        /// <summary>
        ///     Specific serialisation
        /// </summary>
        SPECIFIC = 2,
    }
}
