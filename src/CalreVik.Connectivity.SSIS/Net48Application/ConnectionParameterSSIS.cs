/*
 * Plain holder for one SSIS connection's name, type, id, catalog and connection string.
 */
namespace CalreVik.Connectivity.SSIS.Net48Application
{
    public class ConnectionParameterSSIS
    {
        public string Name;
        public string Type;
        public string Id;
        public string InitialCatalog;
        public string ConnectionString;
    }
}
