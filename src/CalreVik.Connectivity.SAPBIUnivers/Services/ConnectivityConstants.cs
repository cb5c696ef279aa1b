namespace CalreVik.Connectivity.SAPBIUnivers.Services
{
    /// <summary>
    /// Names shared by the universe extraction program (SAPBIUniversApp).
    /// </summary>
    public static class ConnectivityConstants
    {
        /// <summary>
        /// RESTful web services of the BI platform, used when the contract names no server.
        /// </summary>
        public const string BiServicesBaseUrl = "http://localhost:6405/biprws";
        public const string JsonWrapperFile = "SAPBIUniversWrapper.json";
        public const string JsonOuput = "Output";
        public const string JsonContract = "Contract";
    }
}
