/*
 * Adds a settable target Language and a Simulate flag to the IFileImportService contract.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Globalization.Import
{
    public interface ITranslationImportService : IFileImportService
    {
        Language TargetLanguage { get; set; }

        bool Simulate { get; set; }
    }
}
