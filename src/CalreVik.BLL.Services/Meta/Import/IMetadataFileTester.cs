using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Meta.Import
{
    /// <summary>
    /// Checks a metadata import file before it is processed.
    /// </summary>
    public interface IMetadataFileTester : IImportFileTester
    {
    }
}
