/*
 * Contract that fills CSV import view models, with variants for translations, associations and
 * schedule settings, plus default settings and an ancestry label. LoadModel has
 * onlyDefaultLanguage false and forceLoadAssociation true unless the caller passes otherwise.
 */
namespace CalreVik.Front.BLL.ImportCsvModelService;

public interface IImportCsvModelService
{
    void LoadModel(
        IImportFilesViewModel inputModel,
        CsvImportTypeEnum csvImportType,
        bool onlyDefaultLanguage = false,
        bool forceLoadAssociation = true
        );
    void LoadModelForMetadataTranslations(IImportFilesViewModel inputModel);
    void SetDefaultSettings(IParameterFileViewModel model);
    void LoadModelForAssociation(IImportFilesViewModel inputModel);
    void LoadModelWithScheduleSetting(IImportFilesViewModel importFilesViewModel, long? scheduleId, CsvImportTypeEnum csvImportType);
    string LoadingSelectedAncestryLabel(IImportFilesViewModel inputModel);
}
