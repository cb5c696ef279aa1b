/*
 * Fills the CSV import screens: the service loads view models by import type, language scope,
 * association needs or a stored schedule, and the view model adds column mappings to the parameter
 * file fields.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.ImportCsvModelService
{
    public interface IImportCsvModelService
    {
        /// <summary>
        /// onlyDefaultLanguage defaults to false and forceLoadAssociation defaults to true when a
        /// caller leaves them out.
        /// </summary>
        void LoadModel(IImportFilesViewModel inputModel, CsvImportTypeEnum csvImportType, bool onlyDefaultLanguage = false,
            bool forceLoadAssociation = true);
        void LoadModelForMetadataTranslations(IImportFilesViewModel inputModel);
        void SetDefaultSettings(IParameterFileViewModel model);
        void LoadModelForAssociation(IImportFilesViewModel inputModel);
        void LoadModelWithScheduleSetting(IImportFilesViewModel importFilesViewModel, long? scheduleId, CsvImportTypeEnum csvImportType);
        string LoadingSelectedAncestryLabel(IImportFilesViewModel inputModel);
    }

    public interface IImportFilesViewModel : IParameterFileViewModel
    {
        List<ImportFilesColumnsViewModel> Columns { get; }
        string AssociationDefinitionLabel { get; set; }
    }
}
