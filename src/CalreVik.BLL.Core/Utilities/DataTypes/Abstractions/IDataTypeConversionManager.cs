/*
 * Declares conversions between typed values and stored strings for a given DataType, plus checks
 * and comparisons of values against a reference string.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System;

namespace CalreVik.BLL.Core.Utilities.DataTypes.Abstractions
{
	public interface IDataTypeConversionManager
	{
		string ConvertTypedValueToStorableString(DataType dataType, object value);
		bool VerifyValueForStringConversion(DataType dataType, object value);
		/// <summary>
		/// TOut must be a value type, so a Nullable result is possible; both flags default to true
		/// when omitted.
		/// </summary>
		Nullable<TOut> GetValueAs<TOut>(DataType dataType, string value, bool allowNullValues = true, bool throwExceptionOnFailure = true)
		   where TOut : struct;
		string GetStringValue(DataType dataType, string rawValue);
		bool CompareValues(DataType dataType, object value, string referenceValue);
		bool CompareStringValues(DataType dataType, string value, string referenceValue);
	}
}
