/*
 * Parses entered text into a typed value chosen by the data type's internal name, always using the
 * invariant culture. Blank input returns an empty string rather than a typed value, and Json and
 * Url return the text itself, so callers must check for a string result. Any failure, including an
 * unsupported data type, is logged as a warning and rethrown.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace CalreVik.BLL.Core.Utilities.DataTypes
{
    [SuppressMessage("", "SEC0008:May not be database contained user.")]
    internal class InputStringParser
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public object AttemptParseStringValue(DataType dataType, string str)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(str) || string.IsNullOrEmpty(str))
                {
                    return string.Empty;
                }

                var ci = CultureInfo.InvariantCulture;

                switch (dataType.InternalName)
                {
                    case "Boolean":
                        return bool.Parse(str);

                    case "Date":
                        return DateTime.Parse(str, ci);

                    case "DateTime":
                        var dtValue = DateTime.Parse(str, ci);
                        // Text without an offset parses with Unspecified kind, which
                        // `ToUniversalTime` treats as server local time and shifts to UTC. The
                        // Date case returns its value unshifted.
                        return dtValue.ToUniversalTime();

                    case "Decimal":
                        // Commas become dots, so "3,5" parses as 3.5 under the invariant culture.
                        str = str.Replace(",", ".");
                        return decimal.Parse(str, ci);
                    
                    case "LongInteger":
                        return long.Parse(str, ci);

                    case "Time":
                        return TimeSpan.Parse(str, ci);

                    case "Json":
                    case "Url":
                        return str;

                    default: throw new NotImplementedException("Unsupported format : " + dataType.PrintableIdentifier + " for parsing");
                }
            }
            catch (Exception ex)
            {
                Logger.Warn<Exception>(ex);
                throw;
            }
        }
    }
}
