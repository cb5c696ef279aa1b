/*
 * SQL data type that also records a date-time precision, which defaults to zero.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    public class SqlDateTimeDataType : SqlDataType
    {
        public int DatetimePrecision { get; set; }
    }
}
