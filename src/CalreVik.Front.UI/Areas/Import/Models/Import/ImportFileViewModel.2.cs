using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;

namespace CalreVik.Front.UI.Areas.Import.Models.Import
{
    /// <summary>
    /// Form model for uploading a CSV file and choosing its separator, column mapping, language and
    /// target type.
    /// </summary>
    public class ImportFileViewModel : CalreVikViewModelBase, IImportFilesViewModel, IParameterFileViewModel
    {
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Contains the id of the selected AssociationDefinition (if the csv is an association import)
        /// </summary>
        public long? AssociationDefinitionId { get; set; }

        public string AssociationDefinitionLabel { get; set; }

        /// <summary>
        /// The first row is treated as column headers unless the user unticks it.
        /// </summary>
        public bool ColumnHeader { get; set; } = true;

        public CsvImportTypeEnum CsvImportType { get; set; }

        public bool IsManualImport { get; set; }

        public List<SelectListItem> MetadataTypes { get; set; }

        public List<SelectListItem> Languages { get; set; }

        public long? LanguageId { get; set; }

        public IFormFile File { get; set; }

        public string FileName { get; set; }

        public string PathFileTemp { get; set; }

        public List<SelectListItem> Separator { get; set; }

        public string SeparatorSelected { get; set; }

        public string OtherSeparator { get; set; }

        public bool DisableAllElements { get; set; }

        public bool AutoMapping { get; set; }

        public string Message { get; set; }

        public string LabelLanguageSelected { get; set; }

        public string LabelMetadataTypeSelected { get; set; }

        public List<ImportFilesColumnsViewModel> Columns { get; set; }

        public List<SelectListItem> Fields { get; set; }

        /// <summary>
        /// CheckBox to declare if the metadata in Csv file have to be automaticaly been created (with the correct metadata type, link to the language)
        /// if no metadata exist.
        /// </summary>
        public bool CreateParentMetadataOption { get; set; }

        /// <summary>
        /// Id of the metadata type selected par l'utilisateur pour la création des métadata parent
        /// </summary>
        public string MetadataTypeAncestrySelected { get; set; }

        /// <summary>
        /// Label de metadata type selected par l'utilisateur pour la création des métadata parent
        /// </summary>
        public string MetadataTypeAncestryLabelSelected { get; set; }

        /// <summary>
        /// ViewModels necesary for Association Csv formulaire inputs
        /// </summary>
        public List<ImportAssociationElementViewModel> AssociationElements { get; set; }

        /// <summary>
        /// All lists start empty so the form renders and binds without null checks; a new instance
        /// counts as a manual import.
        /// </summary>
        public ImportFileViewModel()
        {
            MetadataTypes = new List<SelectListItem>();
            Languages = new List<SelectListItem>();
            Columns = new List<ImportFilesColumnsViewModel>();
            Separator = new List<SelectListItem>();
            AssociationElements = new List<ImportAssociationElementViewModel>();
            Fields = new List<SelectListItem>();
            IsManualImport = true;
        }
    }
}
