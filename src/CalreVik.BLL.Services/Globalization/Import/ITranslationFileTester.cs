using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Globalization.Import
{
    /// <summary>
    /// Checks a translation import file before it is processed.
    /// </summary>
    public interface ITranslationFileTester : IImportFileTester
    {
    }
}
