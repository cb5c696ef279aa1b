/*
 * Contract for the CSV import form state: the chosen metadata type, association definition,
 * language and uploaded file, the separator and mapping options, and the select lists the form
 * shows.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.BLL.ImportCsvModelService;

public interface IParameterFileViewModel
{
    /// <summary>
    /// Nullable, so that no selection stays null rather than 0.
    /// </summary>
    [LocalizedRequired("Metadata.Import.Errors", "MetadataTypeMandatory")]
    [LocalizedDisplayName("Metadata.Import", "FieldMetadataType")]
    long? MetadataTypeId { get; set; }
    /// <summary>
    /// Unlike MetadataTypeId and LanguageId, it has no validation attributes.
    /// </summary>
    long? AssociationDefinitionId { get; set; }
    List<SelectListItem> MetadataTypes { get; set; }
    CsvImportTypeEnum CsvImportType { get; set; }
    bool IsManualImport { get; set; }
    List<SelectListItem> Languages { get; set; }
    [LocalizedRequired("Metadata.Import.Errors", "LanguageMandatory")]
    [LocalizedDisplayName("Metadata.Import", "FieldLanguage")]
    long? LanguageId { get; set; }
    /// <summary>
    /// File holds the posted upload as an ASP.NET Core IFormFile; FileName and PathFileTemp are
    /// separate strings beside it.
    /// </summary>
    [LocalizedRequired("Metadata.Import.Errors", "FileMandatory")]
    IFormFile File { get; set; }
    string FileName { get; set; }
    string PathFileTemp { get; set; }
    bool ColumnHeader { get; set; }
    List<SelectListItem> Separator { get; set; }
    /// <summary>
    /// SeparatorSelected is a plain string, apart from the Separator item list; OtherSeparator is a
    /// further string of its own.
    /// </summary>
    string SeparatorSelected { get; set; }
    string OtherSeparator { get; set; }
    bool DisableAllElements { get; set; }
    bool AutoMapping { get; set; }
    string Message { get; set; }
    string LabelLanguageSelected { get; set; }
    string LabelMetadataTypeSelected { get; set; }
    bool CreateParentMetadataOption { get; set; }
    string MetadataTypeAncestrySelected { get; set; }
    string MetadataTypeAncestryLabelSelected { get; set; }
    /// <summary>
    /// Association elements live beside the flat fields, as their own list.
    /// </summary>
    List<ImportAssociationElementViewModel> AssociationElements { get; set; }
}
