/*
 * Starts the web app's real host over an empty database, on a port of its own choosing, and checks
 * where the schedule settings place the connectivity agents' log folder. The static state the
 * start changes, namely the locator's container, the caches and the working directory, is reset in
 * Dispose, together with the database that each test gets.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Tests.Database;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace CalreVik.Tests.FrontUI.Start
{
    /// <summary>
    /// The web app's own start (Program, Startup) over a fresh database.
    /// </summary>
    public class StartupTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a database of its own, which
        /// Dispose removes.
        /// </summary>
        private readonly PostgreSqlDatabase _database = new PostgreSqlDatabase(applySchema: false);

        public void Dispose()
        {
            DependencyLocator.SetContainer(null);
            new CacheUtils().CleanupAll();
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            _database.Dispose();
        }

        [Fact]
        public async Task The_start_gives_the_schedule_settings_the_web_roots_connectivityAgentLogs_folder_where_the_run_detail_reads_the_agents_logs()
        {
            // As ExternalSignInTests: DataTypeConversionManager keeps the navigation context of the first container it meets.
            var plain = new ContainerBuilder();
            plain.RegisterType<CalreVik.BLL.Core.Authentication.SimpleNavigationContextManager>().As<CalreVik.BLL.Core.Authentication.INavigationContextManager>();
            DependencyLocator.SetContainer(plain.Build());
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CalreVik.BLL.Core.Utilities.DataTypes.DataTypeConversionManager).TypeHandle);
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder until the web project's wwwroot is found, and
            // takes that project folder as the content root.
            while (!Directory.Exists(Path.Combine(root.FullName, "src/CalreVik.Front.UI", "wwwroot")))
                root = root.Parent;
            var contentRoot = Path.Combine(root.FullName, "src/CalreVik.Front.UI");
            // Startup reads the style sheets' folder from the working directory, as the web app runs in its folder.
            Directory.SetCurrentDirectory(contentRoot);
            using var host = CalreVik.Front.UI.Program.CreateHostBuilder(new[]
            {
                "--contentRoot", contentRoot, $"--ConnectionStrings:CalreVik7Entities={_database.ConnectionString}",
                "--Kestrel:Endpoints:Http:Url=http://127.0.0.1:0",
            }).Build();
            await host.StartAsync();
            try
            {
                // For example, with content root C:\repo\src\CalreVik.Front.UI, the setting must
                // be C:\repo\src\CalreVik.Front.UI\wwwroot\connectivityAgentLogs.
                Assert.Equal(Path.Combine(contentRoot, "wwwroot", "connectivityAgentLogs"),
                    host.Services.GetRequiredService<IScheduleSettings>().ConnectivityExecutionLogsPath);
            }
            finally
            {
                // Stopping in finally lets the host shut down even when the assertion fails,
                // before using disposes it.
                await host.StopAsync();
            }
        }
    }
}
