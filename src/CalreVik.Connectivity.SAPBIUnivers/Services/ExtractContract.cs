namespace CalreVik.Connectivity.SAPBIUnivers.Services
{
    /// <summary>
    /// The contract file the extraction program reads: the BI platform to connect to.
    /// </summary>
    public static class ExtractContract
    {
        public class Connectivity
        {
            public BIReportingApplication BIReportingApplication { get; set; } = new BIReportingApplication();
        }

        public class BIReportingApplication
        {
            public string SystemNumber { get; set; }

            /// <summary>
            /// Base address of the RESTful web services, e.g. "http://bo:6405/biprws".
            /// </summary>
            public string ServerUrl { get; set; }

            public string Login { get; set; }

            public string Password { get; set; }

            /// <summary>
            /// secEnterprise, secLDAP, secWinAD ...
            /// </summary>
            public string Authentication { get; set; }
        }
    }
}
