using CalreVik.Framework.FileSystem.FileExport.Result;

namespace CalreVik.Framework.FileSystem.FileExport.Service
{
    /// <summary>
    /// Generates an export file
    /// </summary>
    public interface IExportService
    {
        IGenerateFileResult GenerateFile();
    }
}
