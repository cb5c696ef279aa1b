/*
 * Maps each TranslationLabelTypes value to the matching property of any ITranslationValues for
 * reading and writing. This lets callers loop over label types instead of naming properties.
 * TranslationLabel and TranslationLabelValueHolder both call these methods.
 */
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using System;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    /// <summary>
    /// Some static methods to manipulate basics classes implementing ITranslationValues
    /// </summary>
    public static class TranslationValuesTools
    {
        /// <summary>
        /// For example, Tooltip returns values.Tooltip, and a null values argument throws
        /// NullReferenceException on the property read.
        /// </summary>
        public static string GetLabelValue(ITranslationValues values, TranslationLabelTypes labelType)
        {
            switch (labelType)
            {
                case TranslationLabelTypes.LongLabel: return values.LongLabel;
                case TranslationLabelTypes.MainLabel: return values.MainLabel;
                case TranslationLabelTypes.Tooltip: return values.Tooltip;
                case TranslationLabelTypes.Description: return values.Description;
                case TranslationLabelTypes.Abbreviation: return values.Abbreviation;
                // Any value outside the five cases, such as an integer cast to the enum, throws
                // here.
                default: throw new InvalidOperationException("Unknown translation label type : " + labelType);
            }
        }

        public static void SetLabelValue(ITranslationValues values, TranslationLabelTypes labelType, string value)
        {
            switch (labelType)
            {
                case TranslationLabelTypes.LongLabel: values.LongLabel = value; break;
                case TranslationLabelTypes.MainLabel: values.MainLabel = value; break;
                case TranslationLabelTypes.Tooltip: values.Tooltip = value; break;
                case TranslationLabelTypes.Description: values.Description = value; break;
                case TranslationLabelTypes.Abbreviation: values.Abbreviation = value; break;
                // Nothing is assigned before the throw, so an unknown type leaves values
                // unchanged.
                default: throw new InvalidOperationException("Unknown translation label type : " + labelType);
            }
        }
    }
}
