/*
 * Converts MySQL metadata values into the shared database model: yes/no style flags become
 * booleans, and SqlDataType objects get a display name such as "int(10,0)" or "varchar(255)".
 * SqlDataTypeRedefinition is the entry point for types. It passes TypeName through TypeConverter
 * and then calls FullTypeNameDefinition, which writes FullTypeName on the same object and also
 * returns it. The class keeps no state between calls.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System;

namespace CalreVik.Connectivity.MySQL
{
    public class MySqlTools
    {
        /// <summary>
        /// Input is trimmed and lower-cased before matching, so " Yes " becomes "yes" and returns
        /// true, and "N" returns false. Null, blank or any other text throws.
        /// </summary>
        public bool ConvertStringToBoolean(string mySqlValue)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(mySqlValue)) throw new ArgumentException("Input string must be non null/non empty", "mySqlValue");

                switch (mySqlValue.Trim().ToLower())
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
                        throw new Exception("Can't convert " + mySqlValue + " value to boolean");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the ArgumentException for blank input, is rethrown as a
                // plain Exception with the original kept as InnerException.
                throw new Exception("Can't convert " + mySqlValue + " value to boolean", ex);
            }
        }

        /// <summary>
        /// Mutates and returns the same instance; TypeName must be converted first because
        /// FullTypeNameDefinition switches on it.
        /// </summary>
        public SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
        {
            datatype.TypeName = TypeConverter(datatype.TypeName);
            // FullTypeNameDefinition has already set FullTypeName, so this stores the same
            // returned value again.
            datatype.FullTypeName = FullTypeNameDefinition(datatype);

            return datatype;
        }

        /// <summary>
        /// Returns the name unchanged, so the switch below sees the type name exactly as given.
        /// </summary>
        public string TypeConverter(string type)
        {
            return type;
        }

        public string FullTypeNameDefinition(SqlDataType datatype)
        {
            // Matching is case-sensitive: only lower-case "int" and the upper-case time names hit
            // their cases, so "INT" falls to default.
            switch (datatype.TypeName)
            {
                case "int":
                    // Precedence is precision with scale, then precision alone, then Size, then
                    // the bare name; precision 10 and scale 0 give "int(10,0)", while a scale
                    // without precision is ignored.
                    if (datatype.NumericPrecision != null && datatype.NumericScale != null)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.NumericPrecision) + "," + Convert.ToString(datatype.NumericScale) + ")";
                    }
                    else
                    {
                        if (datatype.NumericPrecision != null && datatype.NumericScale == null)
                        {
                            datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.NumericPrecision) + ")";
                        }
                        else
                        {
                            if (datatype.Size != null)
                            {
                                datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.Size) + ")";
                            }
                            else
                            {
                                datatype.FullTypeName = datatype.TypeName;
                            }
                        }
                    }
                    break;
                case "TIME":
                case "TIMESTAMP":
                case "TIMESTAMP_NTZ":
                case "TIMESTAMP_LTZ":
                    datatype.FullTypeName = datatype.TypeName;

                    // Only SqlDateTimeDataType instances get a precision suffix, so TIMESTAMP with
                    // DatetimePrecision 6 becomes "TIMESTAMP(6)" and other objects keep the bare
                    // name.
                    if (datatype is SqlDateTimeDataType dateTimeDataType)
                    {
                        dateTimeDataType.FullTypeName = dateTimeDataType.FullTypeName + "(" + Convert.ToString(dateTimeDataType.DatetimePrecision) + ")";
                    }
                    break;
                default:
                    // Any other type gets Size appended when present, so varchar with Size 255
                    // becomes "varchar(255)".
                    if (datatype.Size != null)
                    {
                        datatype.FullTypeName = datatype.TypeName + "(" + Convert.ToString(datatype.Size) + ")";
                    }
                    else
                    {
                        datatype.FullTypeName = datatype.TypeName;
                    }
                    break;
            }

            return datatype.FullTypeName;
        }
    }
}
