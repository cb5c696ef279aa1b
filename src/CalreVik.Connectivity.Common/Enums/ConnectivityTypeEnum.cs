namespace CalreVik.Connectivity.Common.Enums
{
    /// <summary>
    /// Csv has no step enum, so StepEnumSelector throws for it unless the Java proxy flag is set.
    /// </summary>
    public enum ConnectivityTypeEnum
    {
        Database,
        Etl,
        Reporting,
        Csv,
        // The same types under the names the connectors use.
        ETL = Etl,
        DatabaseConnectivity = Database
    }
}
