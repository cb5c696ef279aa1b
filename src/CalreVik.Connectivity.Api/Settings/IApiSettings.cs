/*
 * Settings contract exposing a read-write current content path string.
 */
namespace CalreVik.Connectivity.Api.Settings
{
    public interface IApiSettings
    {
        string CurrentContentPath { get; set; }
    }
}
