using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem.FileImport.Service
{
    /// <summary>
    /// Imports a file; the services that preview a file first also read it
    /// </summary>
    public interface IFileImportService
    {
        ImportFileResult ImportFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings);

        ImportReadFileResult ReadFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings) =>
            throw new NotSupportedException($"{GetType().Name} imports the file without a preview reading");
    }
}
