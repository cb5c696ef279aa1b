using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;

namespace CalreVik.Connectivity.Oracle
{
    /// <summary>
    /// Normalises Oracle dictionary types into SqlDataType for the shared cartography model.
    /// </summary>
    public class OracleTools
    {
        readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public OracleTools(ILogger logger = null)
        {
            if (logger != null)
            {
                _logger = logger;
            }
        }

        /// <summary>
        /// Mutates and returns the same instance, with FullTypeName built from the name and its
        /// qualifiers: NUMBER(p,s), NUMBER(p), TIMESTAMP(fs) or NAME(size).
        /// </summary>
        public SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
        {
            switch (datatype.TypeName)
            {
                case "NUMBER":
                    if (datatype.NumericPrecision > 0)
                        datatype.FullTypeName = datatype.TypeName + "(" + datatype.NumericPrecision + (datatype.NumericScale > 0 ? "," + datatype.NumericScale : "") + ")";
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
                case "DATE":
                case "CLOB":
                case "BLOB":
                case "NCLOB":
                case "LONG":
                    datatype.FullTypeName = datatype.TypeName;
                    break;
                default:
                    // Dictionary types such as TIMESTAMP(6) already carry their qualifier.
                    if (datatype.TypeName != null && !datatype.TypeName.Contains('(') && datatype.Size > 0)
                        datatype.FullTypeName = datatype.TypeName + "(" + datatype.Size + ")";
                    else
                        datatype.FullTypeName = datatype.TypeName;
                    break;
            }
            return datatype;
        }
    }
}
