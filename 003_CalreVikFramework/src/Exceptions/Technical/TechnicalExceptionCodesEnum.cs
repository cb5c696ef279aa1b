namespace CalreVik.Framework.Exceptions.Technical
{
    /// <summary>
    /// Codes are grouped by area in tens; related codes sit between, such as 15 and 711 to 713.
    /// </summary>
    public enum TechnicalExceptionCodesEnum
    {
        GenericError = 1,

        // Exceptions regarding data persistence issues
        ElementNotExistByPrimaryKey = 10,
        ElementNotExistByValue = 15,
        PersistenceError = 20,

        // Cache system errors
        CacheSystemError = 30,
        IndexationSystemError = 40,
            
        // Database seeding issues
        SeedingError = 50,


        // Globalization anomalies
        GlobalizationError = 60,
        WebContextResourceError = 70,

        //Infrastructural errors
        ConfigurationError = 80,
        FileSystemError = 90,
        MailProcessingError = 100,
        InvalidFileFormat = 110,
        CastError = 120,
        ArchiveOperationError = 130,
        UnknownUserContext = 140,
        LazyLoadingError = 150,
        CommandExecutionError = 160,
        ConnectionError = 170,
        RequestError = 180,

        // Connectivity services represent a small part of the solution, which start on 700.
        ConnectivityConnectionFailed = 700,
        ConnectivityQueriesRecoveryError = 710,
        ConnectivityParametersRecoveryError = 711,
        ConnectivitySheetsRecoveryError = 712,
        ConnectivityDashboardsRecoveryError = 713

    }
}
