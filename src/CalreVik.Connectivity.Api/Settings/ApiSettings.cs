/*
 * Holds the content root path, which Startup fills from the hosting environment.
 */
namespace CalreVik.Connectivity.Api.Settings
{
    public class ApiSettings : IApiSettings
    {

        public string CurrentContentPath { get; set; }

    }
}
