using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    /// <summary>
    ///     Class representing the results of token checking
    /// </summary>
    public class CheckTokenResult : CheckElementResult
    {
        /// <summary>
        ///     Class constructor
        /// </summary>
        public CheckTokenResult()
        {
            // Messages is set here so the list is never null; UserId stays null until the token is
            // matched to a user.
            Messages = new List<string>();
        }

        /// <summary>
        ///     Id of the user using the token
        /// </summary>
        public long? UserId { set; get; }
    }
}
