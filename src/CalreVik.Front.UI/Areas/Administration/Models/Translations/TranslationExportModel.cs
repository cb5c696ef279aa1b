/*
 * Form model for exporting translations. It needs both a reference language and a target language
 * chosen from Languages, plus a flag to include values already defined and a translation type
 * choice. The constructor creates empty Languages and a TranslationTypeModel, so the view can
 * render before either is filled.
 */
using System.Collections.Generic;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations;

public class TranslationExportModel
{
    public TranslationExportModel()
    {
        Languages = new List<SelectListItem>();
        TranslationTypeModel = new TranslationTypeSelectModel();
    }

    public IEnumerable<SelectListItem> Languages { get; set; }

    /// <summary>
    /// The id is nullable so that an unselected dropdown binds as null and LocalizedRequired
    /// reports it.
    /// </summary>
    [LocalizedRequired("Translations.Export.Errors", "LanguageMandatory")]
    [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldReferenceLanguage")]
    public long? ReferenceLanguageId { get; set; }

    [LocalizedRequired("Translations.Export.Errors", "LanguageMandatory")]
    [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldTargetLanguage")]
    public long? TargetLanguageId { get; set; }

    [LocalizedDisplayName("UI.Administration.Translations.Export", "FieldExportAlreadyDefinedValues")]
    public bool ExportAlreadyDefinedValues { get; set; }

    public TranslationTypeSelectModel TranslationTypeModel { get; set; }
}
