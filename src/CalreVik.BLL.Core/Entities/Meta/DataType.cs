/*
 * Describes a field data type and sorts its keys into families. These families cover numeric,
 * text, temporal, list, reference and protected handling, and they decide which types take part in
 * full-text search, AI search and association impact analysis. Each predicate only combines calls
 * to the inherited Is check against key constants, so adding a new key means choosing which of
 * these groups should include it.
 */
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
        /// Includes InternalName as well as the Id, so log lines show which key the type carries.
        /// </summary>
        public override string PrintableIdentifier => "DataType:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
        #region ITranslatableEntity

        public override string TranslationGroupKey => "Entities.DataTypes";

        #endregion
        public bool InternalDataType { get; set; }

        public bool IsNumeric()
        {
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Decimal) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.LongInteger);
        }
        public bool IsClearString()
        {
            // ProtectedString is not in this set, so it is also left out of full-text search,
            // which builds on this check.
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.String)  || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.MultilineText) || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.RichMultilineText);
        }
        public bool IsTemporal()
        {
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.DateTime) || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Date) || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Time);
        }

        public bool IsPredefinedList()
        {
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.PredefinedList);
        }

        public bool IsParentReferenceField()
        {
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.ReferenceField);
        }
        public bool IsProtectedString()
        {
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.ProtectedString);
        }
        public bool IsEnableForAiSearch()
        {
            // Lists the three text keys itself instead of calling IsClearString, so changing that
            // method does not change which types are offered for AI search.
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.String) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.MultilineText)
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.RichMultilineText) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.FileAttachment);
        }
        public bool IsEnableForFullTextSearch()
        {
            // Full-text search takes every clear string type plus attachments, URLs and predefined
            // lists; Boolean, numeric and temporal types are not included.
            return IsClearString() 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.FileAttachment) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Url)
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.PredefinedList);
        }

        public bool IsEnableToBeDisplayedForImpactAnalysisForAssociation()
        {
            // Among the text keys only single-line String is included; multiline and rich text
            // types are not shown for association impact analysis.
            return Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Decimal) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.LongInteger) 
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.String)
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.PredefinedList)
                || Is(CalreVik.Contracts.Constants.Fields.DataTypeKeys.Boolean);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
