/*
 * Holds the shared fields of a CSV import form: the chosen metadata type, association definition
 * and language, the uploaded file and its temporary path, the separator choice, the mapping
 * options and the select lists shown to the user. MetadataTypeId, LanguageId and File carry
 * localized required attributes, and two of them also carry localized display names.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.ImportCsvModelService
{
    public interface IParameterFileViewModel
    {
        [LocalizedRequired("Metadata.Import.Errors", "MetadataTypeMandatory")]
        [LocalizedDisplayName("Metadata.Import", "FieldMetadataType")]
        long? MetadataTypeId { get; set; }

        /// <summary>
        /// Unlike MetadataTypeId and LanguageId, this id has no required attribute, so it may stay
        /// null.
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
        /// The upload arrives as an ASP.NET Core IFormFile, while FileName and PathFileTemp are
        /// separate plain strings.
        /// </summary>
        [LocalizedRequired("Metadata.Import.Errors", "FileMandatory")]
        IFormFile File { get; set; }

        string FileName { get; set; }
        string PathFileTemp { get; set; }
        bool ColumnHeader { get; set; }
        /// <summary>
        /// Separator holds the offered choices, while SeparatorSelected and OtherSeparator hold
        /// what the user picked or typed.
        /// </summary>
        List<SelectListItem> Separator { get; set; }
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
        List<ImportAssociationElementViewModel> AssociationElements { get; set; }
    }
}
