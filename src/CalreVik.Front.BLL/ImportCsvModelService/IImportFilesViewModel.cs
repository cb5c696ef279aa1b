/*
 * Import view model adding column entries and an association label.
 */
namespace CalreVik.Front.BLL.ImportCsvModelService;

public interface IImportFilesViewModel : IParameterFileViewModel
{
    List<ImportFilesColumnsViewModel> Columns { get; }
    string AssociationDefinitionLabel { get; set; }
}
