/*
 * Extends IFlatFileLine with four settable string columns for a translation row, plus two
 * read-only flags that classify the row as the first line or a data line.
 */
using CalreVik.Framework.FileSystem.FileImport.FlatFile;

namespace CalreVik.BLL.Services.Globalization.Formats
{
    public interface ITranslationCsvLine : IFlatFileLine
    {
        string TranslationGroupKey { get; set; }
        string LabelType { get; set; }
        string ReferenceString { get; set; }
        string TranslatedString { get; set; }
        bool IsFirstLine { get; }
        bool IsDataLine { get; }
    }
}
