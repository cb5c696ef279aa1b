/*
 * Holds helpers that normalize column data types for the PostgreSQL connector, plus a yes/no
 * parser. SqlDataTypeRedefinition passes the type name through TypeConverter, which returns it
 * unchanged. It then asks FullTypeNameDefinition to build a display name that adds precision,
 * scale, size or datetime precision depending on the type. The SqlDataType it receives is modified
 * and returned, not copied.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;

namespace CalreVik.Connectivity.PostgreSQL
{
    public class PostgreSQLTools
    {
        /// <summary>
        /// The logger defaults to NLog's logger for this class and is replaced only when the
        /// constructor gets a non-null one.
        /// </summary>
        readonly ILogger? _logger = LogManager.GetCurrentClassLogger();

        public PostgreSQLTools(ILogger? logger = default!)
        {
            if (logger != null)
            {
                _logger = logger;
            }
        }

        /// <summary>
        /// The input is trimmed and lower-cased first, so " Y " gives true and "0" gives false. A
        /// blank or unknown value ends in an Exception that wraps the original error.
        /// </summary>
        public bool ConvertStringToBoolean(string oracleValue)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(oracleValue))
                    throw new ArgumentException("oracleValue", "Input string must be non null/non empty");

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
                throw new Exception("Can't convert " + oracleValue + " value to boolean", ex);
            }
        }

        public SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
        {
            // TypeConverter returns its input, so the type name stays as it is and only
            // FullTypeName is computed.
            datatype.TypeName = TypeConverter(datatype.TypeName!);
            datatype.FullTypeName = FullTypeNameDefinition(datatype);

            return datatype;
        }   
        
        public string TypeConverter(string type)
        {
            return type;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Lower-case names from information_schema, such as
        /// "character varying", therefore reach the default branch.
        /// </summary>
        public string FullTypeNameDefinition(SqlDataType datatype)
        {
            switch (datatype.TypeName)
            {
                case "NUMBER":
                    // Precision and scale give "NUMBER(10,2)", and precision alone gives
                    // "NUMBER(10)". Otherwise Size is used, and with no Size the name is bare.
                    if (datatype.NumericPrecision.HasValue && datatype.NumericScale.HasValue)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.NumericPrecision) + "," + Convert.ToString(datatype.NumericScale )+ ")";
                    }
                    else if (datatype.NumericPrecision.HasValue && !datatype.NumericScale.HasValue)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.NumericPrecision) + ")";
                    }
                    else if (datatype.Size.HasValue)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.Size) + ")";
                    }
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
                case "TIME":
                case "TIMESTAMP":
                case "TIMESTAMP_NTZ":
                case "TIMESTAMP_LTZ":
                    datatype.FullTypeName = datatype.TypeName;

                    // The datetime precision is appended only for SqlDateTimeDataType instances,
                    // as in "TIMESTAMP(6)". Plain SqlDataType objects keep the bare name.
                    if(datatype is SqlDateTimeDataType dt)
                    {
                        dt.FullTypeName = dt.FullTypeName + "(" + Convert.ToString(dt.DatetimePrecision) + ")";
                    }
                    break;
                default:
                    // A type with a Size gets it appended: "character varying" with Size 50
                    // becomes "character varying(50)".
                    if (datatype.Size.HasValue)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.Size) + ")";
                    }
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
            }
            // The method sets FullTypeName itself and also returns it, and SqlDataTypeRedefinition
            // stores the returned value again.
            return datatype.FullTypeName;
        }
    }
}
