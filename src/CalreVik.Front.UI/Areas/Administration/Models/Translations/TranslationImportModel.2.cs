using System.Collections.Generic;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations
{
    /// <summary>
    /// Import model Translations
    /// </summary>
    public class TranslationImportModel
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TranslationImportModel()
        {
            // Only the language list is set up; TranslationTypeModel stays null until the caller
            // assigns it.
            Languages = new List<SelectListItem>();
        }

        /// <summary>
        /// list of defined languages.
        /// </summary>
        public IEnumerable<SelectListItem> Languages { get; set; }

        /// <summary>
        /// Language of the translations
        /// </summary>
        [LocalizedRequired("Translations.Import.Errors", "LanguageMandatory")]
        [LocalizedDisplayName("Translations.Import", "FieldLanguage")]
        public long? LanguageId { get; set; }

        /// <summary>
        /// If true, the file won't be read and no translations will be stored in database.
        /// </summary>
        [LocalizedDisplayName("Translations.Import", "FieldSimulate")]
        public bool SimulationMode { get; set; }

        /// <summary>
        /// file to import.
        /// </summary>
        [LocalizedRequired("Translations.Import.Errors", "FileMandatory")]
        public IFormFile File { get; set; }

        /// <summary>
        /// Translation type model
        /// </summary>
        public TranslationTypeSelectModel TranslationTypeModel { get; set; }
    }
}
