/*
 * Contract giving the language and domain to translate into, plus the default application
 * language, each language also by id.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Authentication
{
    public interface ITranslationContext
    {
        ILanguage GetTranslationLanguage();
        long GetTranslationLanguageId();

        IDomain GetTranslationDomain();

        Language GetDefaultApplicationLanguage();
        long GetDefaultApplicationLanguageId();
    }
}
