using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using CalreVik.BLL.Services.Globalization.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations
{
    /// <summary>
    /// View model for the translation export page.
    /// </summary>
    public class TranslationExportModel
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TranslationExportModel()
        {
            // Starts with empty collections so the view can render before the language list is
            // filled.
            Languages = new List<SelectListItem>();
            // The nested model is created here so its required TranslationType is validated on
            // post.
            TranslationTypeModel = new TranslationTypeSelectModel();
        }

        /// <summary>
        /// List of available languages.
        /// </summary>
        public IEnumerable<SelectListItem> Languages { get; set; }

        /// <summary>
        /// Reference Language
        /// </summary>
        [LocalizedRequired("Translations.Export.Errors", "LanguageMandatory")]
        [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldReferenceLanguage")]
        public long? ReferenceLanguageId { get; set; }

        /// <summary>
        /// Id of language to be exported.
        /// </summary>
        [LocalizedRequired("Translations.Export.Errors", "LanguageMandatory")]
        [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldTargetLanguage")]
        public long? TargetLanguageId { get; set; }

        /// <summary>
        /// Export translations already defined.
        /// </summary>
        [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldExportAlreadyDefinedValues")]
        public bool ExportAlreadyDefinedValues { get; set; }

        /// <summary>
        /// Translation type model
        /// </summary>
        public TranslationTypeSelectModel TranslationTypeModel { get; set; }
    }
}
