/*
 * Declares activating a language, with a default-language flag, and disabling one, both by a
 * nullable id.
 */
namespace CalreVik.BLL.Services.Languages
{
    public interface ILanguageManagementService
    {
        LanguageManagementServiceResult ActivateLanguage(long? id, bool defaultLanguage);
        LanguageManagementServiceResult DisableLanguage(long? id);
    }
}
