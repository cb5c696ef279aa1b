/*
 * Holds the chosen translation type, which validation requires to be present. The parameterless
 * constructor allows model binding, and the other constructor presets the value.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations;

public class TranslationTypeSelectModel
{
    public TranslationTypeSelectModel()
    {
    }

    public TranslationTypeSelectModel(string translationType)
    {
        TranslationType = translationType;
    }

    [LocalizedRequired("Generic.Errors", "FieldMandatory")]
    public string TranslationType { get; set; }
}
