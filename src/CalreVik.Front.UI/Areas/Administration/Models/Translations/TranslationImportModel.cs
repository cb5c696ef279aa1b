/*
 * Form model for importing a translation file into one language, optionally as a simulation, where
 * both the language and the file are required. Unlike the export model, the constructor does not
 * create TranslationTypeModel, so it stays null until it is set or bound.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations;

public class TranslationImportModel
{
    public TranslationImportModel()
    {
        Languages = new List<SelectListItem>();
    }

    public IEnumerable<SelectListItem> Languages { get; set; }

    [LocalizedRequired("Translations.Import.Errors", "LanguageMandatory")]
    [LocalizedDisplayName("Translations.Import", "FieldLanguage")]
    public long? LanguageId { get; set; }

    [LocalizedDisplayName("Translations.Import", "FieldSimulate")]
    public bool SimulationMode { get; set; }

    [LocalizedRequired("Translations.Import.Errors", "FileMandatory")]
    public IFormFile File { get; set; }

    public TranslationTypeSelectModel TranslationTypeModel { get; set; }
}
