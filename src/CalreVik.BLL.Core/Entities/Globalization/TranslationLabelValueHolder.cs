/*
 * Holds the five label texts with no identity or language, so it can act as the source passed to
 * TranslationLabel.SetTranslationValues or GetModifyLabelType.
 */
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    /// <summary>
    /// Dirty class to allow easy upsert on database
    /// </summary>
    public class TranslationLabelValueHolder : ITranslationValues
    {
        public string MainLabel { get; set; }
        public string LongLabel { get; set; }
        public string Tooltip { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }

        /// <summary>
        /// Goes through the shared switch, so a label type it does not know throws
        /// InvalidOperationException.
        /// </summary>
        public string GetLabelValue(TranslationLabelTypes labelType)
        {
            return TranslationValuesTools.GetLabelValue(this, labelType);
        }
    }
}
