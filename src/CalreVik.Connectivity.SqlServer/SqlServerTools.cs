/*
 * Turns yes/no style strings into booleans and rebuilds a SQL data type's display name from its
 * type name plus precision, scale, size or datetime precision. SqlDataTypeRedefinition first
 * passes the type name through TypeConverter, which returns it unchanged, then calls
 * FullTypeNameDefinition. That method writes FullTypeName on the object it is given and also
 * returns the value. The object is changed in place and the same instance is handed back. The
 * logger field falls back to the class logger unless the constructor receives one.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;
using System;

namespace CalreVik.Connectivity.SqlServer
{
    public class SqlServerTools
    {
        #region Attributes
        /// <summary>
        /// Replaced by the constructor only when a non-null logger is passed.
        /// </summary>
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructor
        public SqlServerTools(ILogger logger = null)
        {
            if (logger != null)
            {
                _logger = logger;
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Trims and lowercases before matching, so " Y " gives true and "0" gives false; null,
        /// blank or any other text ends in an exception.
        /// </summary>
        public bool ConvertStringToBoolean(string oracleValue)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(oracleValue))
                {
                    throw new ArgumentException("Input string must be non null/non empty", nameof(oracleValue));
                }

                switch (oracleValue.Trim().ToLower())
                {
                    case "yes":
                    case "y":
                    case "1":
                        return true;
                    case "no":
                    case "n":
                    case "0":
                        return false;
                    default:
                        throw new Exception("Can't convert " + oracleValue + " value to boolean");
                }
            }
            catch (Exception ex)
            {
                // Also catches the two exceptions thrown above, so every failure reaches the
                // caller as a plain Exception with the first error as its inner exception.
                throw new Exception("Can't convert " + oracleValue + " value to boolean", ex);
            }
        }

        /// <summary>
        /// TypeName must be converted before FullTypeNameDefinition runs, since that method
        /// switches on it.
        /// </summary>
        public SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
        {
            datatype.TypeName = TypeConverter(datatype.TypeName);
            datatype.FullTypeName = FullTypeNameDefinition(datatype);
            return datatype;
        }
        public string TypeConverter(string type)
        {
            return type;
        }

        /// <summary>
        /// The match is case-sensitive, so "NUMBER" and "TIME" are handled separately from their
        /// lowercase forms.
        /// </summary>
        public string FullTypeNameDefinition(SqlDataType datatype)
        {
            switch (datatype.TypeName)
            {
                case "NUMBER":
                case "decimal":
                case "numeric":
                    // Precision 10 and scale 2 give "decimal(10,2)"; precision 10 alone gives
                    // "NUMBER(10)". With no precision, Size is used, and with neither the bare
                    // name is kept.
                    if (datatype.NumericPrecision != null && datatype.NumericScale != null)
                        datatype.FullTypeName = datatype.TypeName
                                                + "("
                                                + Convert.ToString(datatype.NumericPrecision)
                                                + ","
                                                + Convert.ToString(datatype.NumericScale)
                                                + ")";
                    else if (datatype.NumericPrecision != null && datatype.NumericScale == null)
                        datatype.FullTypeName = datatype.TypeName
                                                + "("
                                                + Convert.ToString(datatype.NumericPrecision)
                                                + ")";
                    else if (datatype.Size != null)
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.Size) + ")";
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
                // These types take no length or precision suffix.
                case "int":
                case "bigint":
                case "smallint":
                case "tinyint":
                case "bit":
                case "money":
                case "smallmoney":
                case "real":
                case "date":
                case "datetime":
                case "smalldatetime":
                case "uniqueidentifier":
                    datatype.FullTypeName = datatype.TypeName;
                    break;
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    // The suffix comes from NumericScale, so a scale of 7 on "datetime2" gives
                    // "datetime2(7)".
                    datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.NumericScale) + ")";
                    break;
                case "TIME":
                case "TIMESTAMP":
                case "TIMESTAMP_NTZ":
                case "TIMESTAMP_LTZ":
                    datatype.FullTypeName = datatype.TypeName;
                    // The precision suffix is added only for SqlDateTimeDataType instances, so
                    // DatetimePrecision 9 gives "TIMESTAMP(9)". Any other subtype keeps the bare
                    // name.
                    if (datatype is SqlDateTimeDataType dateTimeDataType)
                    {
                        dateTimeDataType.FullTypeName += "(" + Convert.ToString(dateTimeDataType.DatetimePrecision) + ")";
                    }
                    break;
                default:
                    // Size 50 on "VARCHAR2" gives "VARCHAR2(50)"; a max length (0 or -1) gives "(max)".
                    if (datatype.Size != null)
                        datatype.FullTypeName = datatype.TypeName + "(" + (datatype.Size > 0 ? Convert.ToString(datatype.Size) : "max") + ")";
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
            }
            // The same value was already stored on datatype by the matching case.
            return datatype.FullTypeName;
        }
        #endregion
    }
}
