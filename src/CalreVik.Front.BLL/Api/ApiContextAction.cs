using System;

namespace CalreVik.Front.BLL.Api
{
    /// <summary>
    /// Action to verify provided in API, to control the right
    /// </summary>
    public enum ApiContextAction 
    {
        /// <summary>
        /// The declared order sets the integer values, from READ as 0 to ADMIN_WRITE as 3.
        /// </summary>
        READ,
        WRITE,
        ADMIN_READ,
        ADMIN_WRITE
    }
}
