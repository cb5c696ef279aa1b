using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Menu
{
    /// <summary>
    /// Language select model
    /// </summary>
    public class LanguageSelectModel
    {
        /// <summary>
        /// List of supported languages
        /// </summary>
        public IEnumerable<LanguageViewModel> SupportedLanguages { get; set; }
    }
}
