/*
 * Contract for setting the active language from a given language object.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.BLL.Authentication
{
    public interface ILanguageCookieHelper
    {
        void SetLanguage(ILanguage language);
    }
}
