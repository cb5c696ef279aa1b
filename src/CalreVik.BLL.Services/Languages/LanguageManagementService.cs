/*
 * Shows or hides languages and moves the default flag between languages, loading and saving them
 * through the language service. Each public method builds a result object and returns early with a
 * refusal code when a request would wrongly touch the default language. Any exception inside the
 * try block is logged and turned into an error code, so callers read outcomes from ResultEnum
 * rather than catching exceptions. Changing the default is allowed only when the metadata instance
 * service reports a count of zero.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;
using System;

namespace CalreVik.BLL.Services.Languages
{
    public class LanguageManagementService : ILanguageManagementService
    {
        #region FIELDS

        private readonly ILanguageService _languageService;
        /// <summary>
        /// Used only for its metadata count, which decides whether the default language may change.
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
        /// <summary>
        /// Static, so every instance of this class shares one logger; it is used only in the catch
        /// blocks.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion FIELDS

        #region CONSTRUCTOR

        public LanguageManagementService(ILanguageService languageService, IMetadataInstanceService metadataInstanceService)
        {
            _languageService = languageService;
            _metadataInstanceService = metadataInstanceService;
        }
        #endregion CONSTRUCTOR

        #region METHODS

        /// <summary>
        /// Makes a language visible, and also the default when defaultLanguage is true. A null or
        /// unknown id, or any exception, gives ActivateError. A language that is already the
        /// default gives NotPossibleEditDefaultLanguage, and existing metadata gives
        /// NotPossibleChangeDefaultLanguageWithContent.
        /// </summary>
        public LanguageManagementServiceResult ActivateLanguage(long? id, bool defaultLanguage)
        {
            var result = new LanguageManagementServiceResult();

            try
            {

                if (!id.HasValue)
                {
                    // The catch block sets this again; the throw sends this case through the
                    // shared logging path.
                    result.ResultEnum = LanguageManagementServiceResultEnum.ActivateError;

                    throw new ArgumentException("missing id language");
                }


                var selectedLanguage = _languageService.GetById(id.Value, true);

                if (selectedLanguage != null)
                {
                    // This is set before the default check, but the early return below skips Save.
                    selectedLanguage.IsVisible = true;

                    var selectedDefaultLang = this._languageService.GetDefaultLanguage();

                    if (selectedLanguage.Id == selectedDefaultLang.Id)
                    {
                        result.ResultEnum = LanguageManagementServiceResultEnum.NotPossibleEditDefaultLanguage;
                        return result;
                    }

                    var numberMetadata = this._metadataInstanceService.GetNumberOfMetadata();

                    if (defaultLanguage)
                    {

                        // Any count of 1 or more blocks the switch; only a count of 0 lets it go
                        // ahead.
                        if (numberMetadata > 0)
                        {
                            result.ResultEnum = LanguageManagementServiceResultEnum.NotPossibleChangeDefaultLanguageWithContent;
                            return result;
                        }

                        // The new default is saved before the old one is cleared. If the second
                        // Save throws, the first has already run and the catch reports
                        // ActivateError.
                        selectedLanguage.IsDefault = defaultLanguage;
                        _languageService.Save(selectedLanguage);

                        selectedDefaultLang.IsDefault = false;
                        _languageService.Save(selectedDefaultLang);
                        result.ResultEnum = LanguageManagementServiceResultEnum.ChangeDefaultLanguageSuccess;
                    }
                    else
                    {
                        // Plain activation never assigns ResultEnum, so it keeps the enum's
                        // default value; LanguageId being set marks this outcome.
                        _languageService.Save(selectedLanguage);
                    }

                    result.LanguageId = selectedLanguage.Id.Value;
                }
                else
                {
                    result.ResultEnum = LanguageManagementServiceResultEnum.ActivateError;

                    throw new Exception("Not find language");
                }


            }
            catch (Exception ex)
            {
                result.ResultEnum = LanguageManagementServiceResultEnum.ActivateError;

                Logger.Error(ex, "Error for activate language");
            }

            return result;
        }



        /// <summary>
        /// Hides a language that is not the default. Null or unknown ids and exceptions give
        /// DisableError with LanguageId left null, and the default language is refused without
        /// saving.
        /// </summary>
        public LanguageManagementServiceResult DisableLanguage(long? id)
        {
            var result = new LanguageManagementServiceResult();

            try
            {

                if (!id.HasValue)
                {
                    throw new ArgumentException("id is missing for deletion language");
                }


                var selectedLanguage = _languageService.GetById(id.Value, true);
                if (selectedLanguage != null)
                {

                    if (selectedLanguage.IsDefault)
                    {
                        result.LanguageId = selectedLanguage.Id;
                        result.ResultEnum = LanguageManagementServiceResultEnum.NotPossibleDisableDefaultLanguage;
                    }
                    else
                    {
                        selectedLanguage.IsVisible = false;
                        _languageService.Save(selectedLanguage);
                        // LanguageId is assigned only after Save returns, so a failing Save leaves
                        // it null alongside DisableError.
                        result.LanguageId = id;
                        result.ResultEnum = LanguageManagementServiceResultEnum.DisableSuccess;
                    }

                }
                else
                {
                    throw new Exception("Not find language for deletion");
                }

            }
            catch (Exception e)
            {
                result.ResultEnum = LanguageManagementServiceResultEnum.DisableError;

                Logger.Error(e, "Error for deletion language");
            }

            return result;
        }
        #endregion METHODS

    }
}
