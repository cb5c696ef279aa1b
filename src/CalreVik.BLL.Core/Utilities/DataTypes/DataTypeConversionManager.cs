using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Core.Utilities.Predicates;
using CalreVik.Contracts.Constants.Meta;
using CalreVik.Framework.Consts;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Collections.Concurrent;
using CalreVik.BLL.Core.Authentication;

namespace CalreVik.BLL.Core.Utilities.DataTypes
{
    /// <summary>
    /// Suppresses a security analyzer rule for this class.
    /// </summary>
    [SuppressMessage("", "SEC0008:May not be database contained user.")]
    public class DataTypeConversionManager : IDataTypeConversionManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private static readonly DataTypeProtectedStringManager ProtectedStringManager = new DataTypeProtectedStringManager();

        private static readonly InputStringParser InputStringParser = new InputStringParser();

        /// <summary>
        /// Resolved once in the static initializer, so the container must be built before this type
        /// is first used, and every call reads the time zone from this one shared instance.
        /// </summary>
        private static readonly INavigationContextManager NavigationContextManager = DependencyLocator.Container.Resolve<INavigationContextManager>();

        /// <summary>
        /// Converts a date given in arg to the timezone of the user.
        /// </summary>
        /// <param name="dateTime">The date</param>
        /// <returns></returns>
        public static DateTime? ConvertToTimeZoneUser(DateTime? dateTime)
        {
            // DateTime is saved in UTC in db
            return ConvertToSpecificTimeZone(dateTime, NavigationContextManager.UserTimeZone);
        }

        /// <summary>
        /// Converts a date to a given timezone
        /// </summary>
        /// <param name="dateTime">The date</param>
        /// <param name="timeZone">The timezone</param>
        /// <returns></returns>
        public static DateTime? ConvertToSpecificTimeZone(DateTime? dateTime, string timeZone)
        {
            if (!dateTime.HasValue)
                return null;

            // Current expected timezone
            var currentTimeZone = TimeZoneInfo.Utc;

            // Target timezone
            if (!String.IsNullOrEmpty(timeZone))
            {
                // An unknown id throws TimeZoneNotFoundException; a null or empty id leaves the
                // value in UTC.
                currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
            }

            // Throws ArgumentException if the value's Kind is Local; Unspecified is treated as
            // UTC.
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime.Value, currentTimeZone);
        }

        /// <summary>
        /// Convert a time to the user time zone
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static TimeSpan? ConvertToTimeZoneUser(TimeSpan? timeSpan)
        {
            if (!timeSpan.HasValue)
                return null;

            // Current expected timezone
            var currentTimeZone = TimeZoneInfo.Utc;

            // Target timezone
            if (!String.IsNullOrEmpty(NavigationContextManager.UserTimeZone))
            {
                currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(NavigationContextManager.UserTimeZone);
            }

            // Anchors the time to today's date so today's offset applies; e.g. 22:00 UTC in UTC+2
            // gives 00:00, because TimeOfDay drops the day rollover.
            var utcDateTime = DateTime.SpecifyKind(DateTime.Now.Date.Add(timeSpan.Value), DateTimeKind.Utc);

            var correctedDateTime = TimeZoneInfo.ConvertTimeFromUtc(utcDateTime, currentTimeZone);

            return correctedDateTime.TimeOfDay;
        }

        /// <summary>
        /// Converts a date from the user timezone to UTC
        /// </summary>
        /// <param name="dateTimeValue">The date</param>
        /// <returns></returns>
        public static DateTime ConvertToUtc(DateTime dateTimeValue)
        {
            // Current expected timezone. With no user time zone this method falls back to UTC,
            // like the others.
            var currentTimeZone = TimeZoneInfo.Utc;

            // Target timezone
            if (!String.IsNullOrEmpty(NavigationContextManager.UserTimeZone))
            {
                currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(NavigationContextManager.UserTimeZone);
            }

            // Get date with user timezone
            var correctedDatetime = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTimeValue, DateTimeKind.Unspecified), currentTimeZone, TimeZoneInfo.Local);

            // return it in UTC form
            return correctedDatetime.ToUniversalTime();
        }

        /// <summary>
        /// Converts a date from the user timezone to UTC
        /// </summary>
        /// <param name="dateTimeValue">The date</param>
        /// <returns></returns>
        public static DateTime ConvertFromTimezoneUserToUtc(DateTime dateTimeValue)
        {
            // Full DataTime Conversion (Date and Time)
            TimeZoneInfo currentTimeZone;
            if (!String.IsNullOrEmpty(NavigationContextManager.UserTimeZone))
                currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(NavigationContextManager.UserTimeZone);
            else
                currentTimeZone = TimeZoneInfo.Utc;

            // The input is read as wall-clock time in the user's zone; e.g. 10:00 in UTC+1 gives
            // 09:00 UTC.
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTimeValue, DateTimeKind.Unspecified), currentTimeZone, TimeZoneInfo.Utc).ToUniversalTime();
        }

        /// <summary>
        /// Converts a value to a string representation. 
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/> of the converted value</param>
        /// <param name="value">A nullable structure or a string</param>
        /// <returns>A string that will be the only accepted representation on db</returns>
        public string ConvertTypedValueToStorableString(DataType dataType, object value)
        {
            // A null or empty value is stored as "False" for Boolean and as an empty string for
            // every other type.
            if (value == null || value.ToString() == "")
            {
                if (dataType.Is("Boolean"))
                    return false.ToString();

                return string.Empty;
            }

            // Reference types other than string are rejected before any type matching.
            if (value.GetType().IsValueType == false && value.GetType() != typeof(string))
                throw new ArgumentException("Value to convert must be a value type or System.String. Value was of type " + value.GetType().FullName, nameof(value));

            string storableString = null;

            var canceled = false;

            if (value is string stringValue)
            {
                if (dataType.IsClearString())
                {
                    storableString = stringValue;
                }
                else if (dataType.Is("ProtectedString"))
                {
                    // Empty input comes back from EncryptValue unchanged, so empty stays empty in
                    // storage.
                    storableString = ProtectedStringManager.EncryptValue(stringValue);
                }
                else if (dataType.Is("PredefinedList") || dataType.Is("FileAttachment"))
                {
                    storableString = stringValue;
                }
                else if (dataType.Is("Json") || dataType.Is("Url"))
                {
                    storableString = stringValue;
                }
                else
                {
                    try
                    {
                        // Parses the text into its typed value and converts that again through
                        // this method; a parsed result that is still a string would recurse
                        // forever, hence the guard below.
                        var parsedValue = InputStringParser.AttemptParseStringValue(dataType, stringValue);

                        if (parsedValue is string)
                        {
                            if (dataType.Is("DateTime") || dataType.Is("Date"))
                            {
                                // Empty string date gives default value
                                if (string.IsNullOrWhiteSpace(stringValue) || string.IsNullOrEmpty(stringValue))
                                {
                                    return string.Empty;
                                }
                            }

                            // Also reached for whitespace on types other than Date and DateTime;
                            // the catch below turns it into the conversion failure.
                            throw new InvalidOperationException("Risk of infinite loop detected");
                        }

                        return this.ConvertTypedValueToStorableString(dataType, parsedValue);
                    }
                    catch (Exception ex)
                    {
                        // Every parse failure lands here and ends in the TechnicalException thrown
                        // further down.
                        Logger.Debug(ex, "Error while parsing string " + stringValue + " to " + dataType.PrintableIdentifier);
                        canceled = true;
                    }
                }
            }
            else if (value is DateTime dateTimeValue)
            {
                // The stored form is invariant, so Date and DateTime storage does not depend on
                // the thread culture.
                if (dataType.Is("DateTime") || dataType.Is("Date") || dataType.Is("String"))
                {
                    // Sql time is a date in UTC ISOString
                    return dateTimeValue.ToString(StorageFormattingConsts.StringStorageDateTimeUtc, CultureInfo.InvariantCulture);
                }

                canceled = true;
            }
            else if (value is TimeSpan timeSpanValue)
            {
                if (!dataType.Is("Time"))
                    canceled = true;

                // Only a Time data type stores a TimeSpan; other types throw below.
                if (!canceled)
                    return timeSpanValue.ToString(StorageFormattingConsts.StringStorageTimeSpanFormat);
            }
            else if (IsNumericType(value))
            {
                // Conversion still runs here, but the canceled flag makes the method throw below.
                if (dataType.IsNumeric() == false) canceled = true;
                // format string invariant
                storableString = (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
            }
            else if (value is bool)
            {
                if (dataType.Is("Boolean") == false) canceled = true;
                // format string invariant
                storableString = (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
            }
            else
            {
                canceled = true;
            }

            // Si la conversion a échoué
            if (canceled)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PARAMETER_MISSING_OR_INVALID, "Unable to convert value \"" + value + "\" to datatype " + dataType.PrintableIdentifier + ". Value was a " + value?.GetType().Name);
            }

            return storableString;
        }

        /// <summary>
        /// Short, ushort, sbyte and other numeric types are not listed and fall to the final else,
        /// which cancels.
        /// </summary>
        private bool IsNumericType(object value)
        {
            return value is byte
                   || value is char
                   || value is int
                   || value is uint
                   || value is long
                   || value is ulong
                   || value is float
                   || value is double
                   || value is decimal;
        }

        /// <summary>
        /// Compare un type de valeur courante avec sa version string stockée en base. Nécessaire pour l'exécution du DataRule IsChanged sur restrictedInterface
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        /// <param name="referenceValue"></param>
        /// <returns></returns>
        public bool CompareValues(DataType dataType, object value, string referenceValue)
        {
            // An exact string match is accepted before conversion, so raw input equal to the
            // stored form never goes through parsing or encryption.
            if (value is string v && v == referenceValue)
                return true;

            // Protected strings are encrypted here, so this comparison only matches if encryption
            // gives the same output for the same input.
            return this.ConvertTypedValueToStorableString(dataType, value) == referenceValue;
        }

        /// <summary>
        /// Compare deux valeurs string représentative d'une valeur formatée pour stockage.
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/></param>
        /// <param name="value">Un string</param>
        /// <param name="referenceValue">Un string</param>
        /// <returns></returns>
        public bool CompareStringValues(DataType dataType, string value, string referenceValue)
            => value == referenceValue;

        /// <summary>
        /// Verifie que la valeur peut être transformée en type compatible pour stockage
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool VerifyValueForStringConversion(DataType dataType, object value)
        {
            try
            {
                this.ConvertTypedValueToStorableString(dataType, value);
                return true;
            }
            catch (Exception ex)
            {
                // Any conversion exception, including a bad argument, yields false instead of
                // propagating.
                Logger.Trace(ex, "Error while parsing " + value);
                return false;
            }
        }

        /// <summary>
        /// Gets the value of a value instance from its raw string value read from database regarding its data type
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/> of the rawValue. Used for conversion.</param>
        /// <param name="rawValue">The rawValue of the valueInstance, as string. Missing / NULL value does not throw an exception.</param>
        /// <returns>The value string value formatted for die</returns>
        public string GetStringValue(DataType dataType, string rawValue)
        {
            if (dataType.Is("ProtectedString"))
            {
                // Returned without trimming, unlike plain values.
                return ProtectedStringManager.DecryptValue(rawValue);
            }
            if (dataType.IsTemporal())
            {
                // Temporal values come back in the current culture's short formats, not the
                // invariant storage form.
                return FormatTemporalValue(rawValue, dataType);
            }

            if (!string.IsNullOrEmpty(rawValue))
            {
                rawValue = rawValue.Trim();
            }

            return rawValue;
        }

        /// <summary>
        /// Temporal CultureInfo formatting (normalization)
        /// </summary>
        /// <returns>Culture invariant value</returns>
        private string FormatTemporalValue(string value, DataType dataType)
        {
            // Null and empty pass through unchanged.
            if (string.IsNullOrEmpty(value)) return value;

            try
            {
                switch (dataType.InternalName)
                {
                    case "DateTime":
                        // GetValueAs already shifts the value into the user's time zone before it
                        // is formatted.
                        var dt = this.GetValueAs<DateTime>(dataType, value).GetValueOrThrow("Error on conversion of Datetime value : " + value);
                        return dt.ToString("g");

                    case "Date":
                        var d = this.GetValueAs<DateTime>(dataType, value).GetValueOrThrow("Error on conversion of Datetime value : " + value);
                        return d.Date.ToString("d");

                    case "Time":
                        var t = this.GetValueAs<TimeSpan>(dataType, value).GetValueOrThrow("Error on conversion of Timespan value : " + value);
                        return t.ToString(StorageFormattingConsts.StringStorageTimeSpanFormat);

                    default: break;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Unable to format temporal value " + value + " for datatype " + dataType?.InternalName);
                // A stored value that cannot be parsed is shown as an empty string instead of
                // throwing.
                return "";
            }

            return value;
        }

        /// <summary>
        /// Gets the <typeparamref name="TOut"/>-typed value from its string representation. 
        /// <para></para>
        /// Missing / empty rawValue doesn't throw an exception.
        /// <para></para>
        /// Mainly used for extracting values from db's stored strings.
        /// </summary>
        /// <typeparam name="TOut">The output type of the method.</typeparam>
        /// <param name="dataType">The <see cref="DataType"/> (as JSON) of the value, as a string. Used to determine the conversion method.</param>
        /// <param name="rawValue">The value, as a string. Missing / NULL value does not throw an exception. To avoid exception when failed to convert, the value should originate from db.</param>
        /// <param name="allowNullValues">Defines if the method should accept the convertion of a missing value as valid behavior. If false, it will throw an exception if missing. Default: true</param>
        /// <param name="throwExceptionOnFailure">Defines if an exception should be thrown when the conversion fails. Default: true</param>
        /// <returns>The requested <typeparamref name="TOut"/>-typed value</returns>
        public TOut? GetValueAs<TOut>(DataType dataType, string rawValue, bool allowNullValues = true, bool throwExceptionOnFailure = true) where TOut : struct
        {
            // Always true, because the struct constraint already excludes string.
            if (!(typeof(TOut).IsValueType || typeof(TOut) == typeof(string)))
                throw new ArgumentException("TOut must be a value type or System.String.");

            if (string.IsNullOrEmpty(rawValue) && allowNullValues)
                return null;
            else if (string.IsNullOrEmpty(rawValue))
                throw new Exception("Value to convert was null, where null are not allowed");

            try
            {
                if (typeof(TOut) == typeof(TimeSpan))
                {
                    var returnValue = TimeSpan.ParseExact(rawValue, StorageFormattingConsts.StringStorageTimeSpanFormat, CultureInfo.InvariantCulture);

                    // Stored times are treated as UTC and shifted to the user zone when read.
                    returnValue = TimeSpanTools.ConvertToTimeZoneUser(returnValue, NavigationContextManager.UserTimeZone);

                    return (TOut)(object)returnValue;
                }
                else if (typeof(TOut) == typeof(DateTime))
                {
                    // Load the database value in UTC !
                    var returnValue = DateTime.Parse(rawValue, null, DateTimeStyles.AdjustToUniversal);

                    // To convert to the logged user timezone
                    returnValue = ConvertToTimeZoneUser(returnValue).Value;

                    return (TOut)(object)returnValue;
                }
                else if (typeof(TOut) == typeof(char))
                {
                    return (TOut)(object)char.Parse(rawValue);
                }
                else
                {
                    // Invariant culture matches the invariant format written by
                    // ConvertTypedValueToStorableString.
                    return (TOut)Convert.ChangeType(rawValue, typeof(TOut), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Unable to convert value '{rawValue}' to type '{typeof(TOut).Name}' with DataType '{dataType?.PrintableIdentifier}'");

                if (throwExceptionOnFailure)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.PARAMETER_MISSING_OR_INVALID, "Unable to convert value \"" + rawValue + "\" to type " + typeof(TOut).Name + " with DataType " + dataType?.PrintableIdentifier, ex);
                }
                // Only reached when throwExceptionOnFailure is false; the failure is still logged
                // as an error.
                return null;
            }
        }
    }
}
