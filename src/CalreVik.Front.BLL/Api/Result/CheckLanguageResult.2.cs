using CalreVik.BLL.Core.Entities.Globalization;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    /// <summary>
    ///     Class representing the results of language token checking
    /// </summary>
	public class CheckLanguageResult : CheckElementResult
    {
        /// <summary>
        ///     Class constructor
        /// </summary>
        public CheckLanguageResult()
        {
            // Each result type sets Messages itself, so a fresh result never carries a null list
            // and callers can append without checking.
            Messages = new List<string>();
        }

        /// <summary>
        ///     Language of the language token
        /// </summary>
        public Language Language { set; get; }

        /// <summary>
        ///     Id of the language token
        /// </summary>
        public long? LanguageId { set; get; }
    }
}
