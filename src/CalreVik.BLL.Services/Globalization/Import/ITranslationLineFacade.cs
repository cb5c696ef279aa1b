/*
 * Exposes an ITranslationCsvLine through TranslationFileLine, alongside read-only views of its
 * group key, label and label type. It also exposes a parsed label type, a TranslationType and a
 * duplicate flag, on top of IFlatFileLine.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;

namespace CalreVik.BLL.Services.Globalization.Import
{
    public interface ITranslationLineFacade : IFlatFileLine
    {
        ITranslationCsvLine TranslationFileLine { get; }

        string TranslationGroupKey { get; }
        string TranslationLabel { get; }
        string LabelType { get; }
        /// <summary>
        /// Nullable, so consumers must handle the case where no parsed TranslationLabelTypes value
        /// is present.
        /// </summary>
        TranslationLabelTypes? ParsedLabelType { get; }
        /// <summary>
        /// The only settable member, so the duplicate state can be assigned from outside the line
        /// object.
        /// </summary>
        bool IsDuplicate { get; set; }
        TranslationType TranslationType { get; }
        bool IsFirstLine { get; }
        bool IsDataLine { get; }
    }
}
