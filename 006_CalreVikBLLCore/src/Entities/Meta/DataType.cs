using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;
using System;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Represents the DataType entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("DataType Id={Id}")]
    public  class DataType : ParameterElementBase
    {
        /// <summary>
        /// Includes InternalName, so a null name prints as an empty key.
        /// </summary>
        public override string PrintableIdentifier => "DataType:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
        #region ITranslatableEntity

        public override string TranslationGroupKey => "Entities.DataTypes";

        #endregion
        public bool InternalDataType { get; set; }

        /// <summary>
        /// Each predicate compares by the constant's identifier name through nameof, so renaming a
        /// constant changes the matched internal name.
        /// </summary>
        public bool IsNumeric()
        {
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Decimal)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.LongInteger));
        }
        public bool IsClearString()
        {
            // There are three plain-text kinds; ProtectedString is deliberately kept apart and
            // checked by IsProtectedString.
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.String))  || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.MultilineText)) || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.RichMultilineText));
        }
        public bool IsTemporal()
        {
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.DateTime)) || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Date)) || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Time));
        }

        public bool IsPredefinedList()
        {
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.PredefinedList));
        }

        public bool IsParentReferenceField()
        {
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.ReferenceField));
        }
        public bool IsProtectedString()
        {
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.ProtectedString));
        }
        public bool IsEnableForAiSearch()
        {
            // This is the same set as IsClearString plus FileAttachment, but it is listed
            // separately, so the two sets can drift apart.
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.String)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.MultilineText))
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.RichMultilineText)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.FileAttachment));
        }
        public bool IsEnableForFullTextSearch()
        {
            // Full-text search covers the AI search set plus Url and PredefinedList.
            return IsClearString() 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.FileAttachment)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Url))
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.PredefinedList));
        }

        public bool IsEnableToBeDisplayedForImpactAnalysisForAssociation()
        {
            // Numeric, String, PredefinedList and Boolean qualify here. Temporal and multiline
            // types do not.
            return Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Decimal)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.LongInteger)) 
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.String))
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.PredefinedList))
                || Is(nameof(CalreVik.Contracts.Constants.DBValues.DataType.Boolean));
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
