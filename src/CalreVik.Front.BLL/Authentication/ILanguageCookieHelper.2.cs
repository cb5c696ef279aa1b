using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.BLL.Authentication
{
    /// <summary>
    /// Language cookie helper
    /// </summary>
    public interface ILanguageCookieHelper
    {
        /// <summary>
        /// Set the given language
        /// </summary>
        /// <param name="language">Language</param>
        void SetLanguage(ILanguage language);
    }
}
