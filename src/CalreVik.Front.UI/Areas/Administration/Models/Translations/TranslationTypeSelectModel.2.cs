using CalreVik.BLL.Services.Globalization.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations
{
    /// <summary>
    /// Translation type select model for import and export translation
    /// </summary>
    public class TranslationTypeSelectModel
    {
        /// <summary>
        /// Base constructor
        /// </summary>
        public TranslationTypeSelectModel() { }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TranslationTypeSelectModel(string translationType)
        {
            // Validation requires the type to be non-empty when the form is posted.
            TranslationType = translationType;
        }

        /// <summary>
        /// Translation type
        /// </summary>
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string TranslationType { get; set; }
    }
}
