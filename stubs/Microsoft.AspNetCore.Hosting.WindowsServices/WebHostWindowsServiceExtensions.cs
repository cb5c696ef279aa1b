// Stand-in for the Microsoft.AspNetCore.Hosting.WindowsServices package (not served by the registry here).
// There is no Windows service manager on this machine, so the host runs in the foreground
// until it is shut down, as a console process does.
namespace Microsoft.AspNetCore.Hosting.WindowsServices
{
    public static class WebHostWindowsServiceExtensions
    {
        public static void RunAsService(this IWebHost host)
        {
            host.Run();
        }
    }
}
