using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Associations.Import
{
    /// <summary>
    /// Checks a association import file before it is processed.
    /// </summary>
    public interface IAssociationFileTester : IImportFileTester
    {
    }
}
