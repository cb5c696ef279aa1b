/*
 * Converts Snowflake yes/no style flags to booleans and gives a SqlDataType a FullTypeName built
 * from its name plus precision and scale, fractional seconds or size. The class logger is used
 * unless the caller passes one, which then replaces it.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;

namespace CalreVik.Connectivity.Snowflake;

/// <summary>
/// Helpers that normalise Snowflake information_schema values for the shared cartography model.
/// </summary>
public class SnowflakeTools
{
    private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

    public SnowflakeTools(ILogger? logger = null)
    {
        if (logger != null)
        {
            _logger = logger;
        }
    }

    public bool ConvertStringToBoolean(string snowflakeValue)
    {
        // The value is trimmed and lowercased first, so " Y " is true; null, or text such as
        // "true", reaches the default branch and throws.
        switch (snowflakeValue?.Trim().ToLower())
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
                throw new Exception("Can't convert " + snowflakeValue + " value to boolean");
        }
    }

    /// <summary>
    /// Mutates and returns the same instance, with FullTypeName built from the name and its
    /// qualifiers, e.g. NUMBER(10,2), TIMESTAMP_NTZ(9) or TEXT(16777216).
    /// </summary>
    public SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
    {
        switch (datatype.TypeName)
        {
            case "NUMBER":
                // Scale is written whenever precision is positive: precision 10 with scale 0 gives
                // NUMBER(10,0).
                datatype.FullTypeName = datatype.NumericPrecision > 0
                    ? datatype.TypeName + "(" + datatype.NumericPrecision + "," + datatype.NumericScale + ")"
                    : datatype.TypeName;
                break;
            case "TIME":
            case "TIMESTAMP":
            case "TIMESTAMP_NTZ":
            case "TIMESTAMP_LTZ":
            case "TIMESTAMP_TZ":
                // Only a SqlDateTimeDataType supplies a precision: precision 9 gives
                // TIMESTAMP_NTZ(9), and any other instance keeps the bare name.
                datatype.FullTypeName = datatype is SqlDateTimeDataType dt && dt.DatetimePrecision > 0
                    ? dt.TypeName + "(" + dt.DatetimePrecision + ")"
                    : datatype.TypeName;
                break;
            default:
                // A positive size is appended, so TEXT with size 16777216 gives TEXT(16777216),
                // while size 0 keeps the plain name.
                datatype.FullTypeName = datatype.Size > 0 ? datatype.TypeName + "(" + datatype.Size + ")" : datatype.TypeName;
                break;
        }
        return datatype;
    }
}
