/*
 * Holds an API key and server name as settable properties.
 */
namespace CalreVik.Connectivity.QlikSense
{
    public class QlikSenseConnectionProvider
    {
        public string ApiKey { get; set; }
        public string ServerName { get; set; }

        public QlikSenseConnectionProvider()
        { }
    }
}
