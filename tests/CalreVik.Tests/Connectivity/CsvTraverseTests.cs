/*
 * Runs the connectivity service end to end with the CSV connector. xUnit makes a new instance for
 * each test, so each test gets its own temporary folder and container built from the API's start
 * registrations. The folder holds both the input CSV files and the LiteDB database.
 * ExecuteConnectivity returns a run id, and the tests use it to check the run's status, fetch its
 * zipped result and clean it up. Dispose frees the container and deletes the folder.
 */
using System.IO.Compression;
using Autofac;
using CalreVik.Connectivity.Api.DependencyInjection;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Connectivity.Api.Settings;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.DependencyInjection;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.FileSystem.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Connectivity
{
    public class CsvTraverseTests : IDisposable
    {
        /// <summary>
        /// The Guid gives each test instance its own folder, so files and database never carry over
        /// between tests.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "connectivity-" + Guid.NewGuid());
        private readonly IContainer _container;

        public CsvTraverseTests()
        {
            Directory.CreateDirectory(_folder);
            var configuration = new ApplicationConfigurationObject();
            // The LiteDB file sits in the test folder and is opened in shared connection mode.
            configuration.ConnectionStrings["LiteDb"] = $"Filename={Path.Combine(_folder, "Connectivity.db")};Connection=shared";

            // The registrations of the connectivity API's start, over a folder of this test.
            var builder = new ContainerBuilder();
            builder.Register(c => new ApiSettings { CurrentContentPath = _folder }).As<IApiSettings>().SingleInstance();
            builder.RegisterInstance(Options.Create(configuration)).As<IOptions<ApplicationConfigurationObject>>();
            builder.RegisterModule<FileSystemOperationsModule>();
            builder.RegisterModule<ApiModule>();
            builder.RegisterModule<ConnectivityCoreModule>();
            builder.RegisterModule<CryptographyModule>();
            _container = builder.Build();
            // DependencyLocator is static, so code that resolves through it uses this test's
            // container until the next test replaces it.
            DependencyLocator.SetContainer(_container);
        }

        public void Dispose()
        {
            _container.Dispose();
            // Disposes the container before the recursive delete, so its components can release
            // the database file first.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Traverse_of_a_csv_file_ends_in_success_with_a_downloadable_result_holding_the_file()
        {
            var csv = Path.Combine(_folder, "customers.csv");
            File.WriteAllText(csv, "Id;Name\n1;Ada\n2;Grace\n");
            var service = _container.Resolve<IConnectivityService>();

            var id = service.ExecuteConnectivity(ConnectorTypeEnum.CSV, "Customers", new Dictionary<string, string> { { "Path", csv } }, null, false);
            // SpinUntil waits up to 10000 ms and returns false on timeout without throwing. The
            // assertion that follows reports a timeout.
            SpinWait.SpinUntil(() => service.GetStatus(id).ProcessingStatus == ProcessingStatus.Success, 10000);

            Assert.Equal(ProcessingStatus.Success, service.GetStatus(id).ProcessingStatus);
            var result = service.GetConnectivityResult(id);
            Assert.NotNull(result);
            // The result is a zip with a single entry whose text holds the CSV rows and the source
            // file name.
            using var zip = new ZipArchive(result.FileContent);
            var entry = Assert.Single(zip.Entries);
            var json = new StreamReader(entry.Open()).ReadToEnd();
            Assert.Contains("2;Grace", json);
            Assert.Contains("customers.csv", json);
        }

        [Fact]
        public void Traverse_of_a_csv_file_that_another_program_holds_open_ends_in_error()
        {
            var csv = Path.Combine(_folder, "orders.csv");
            File.WriteAllText(csv, "Id;Amount\n1;10\n");
            var service = _container.Resolve<IConnectivityService>();
            // FileShare.None keeps the file locked for the whole test, so the connector cannot
            // open it.
            using var heldOpen = new FileStream(csv, FileMode.Open, FileAccess.Read, FileShare.None);

            var id = service.ExecuteConnectivity(ConnectorTypeEnum.CSV, "Orders", new Dictionary<string, string> { { "Path", csv } }, null, false);

            // The status is read at once, with no wait, so this run must already be Error when
            // ExecuteConnectivity returns.
            Assert.Equal(ProcessingStatus.Error, service.GetStatus(id).ProcessingStatus);
            Assert.Empty(service.GetStatuses(ProcessingStatus.Success));
        }

        [Fact]
        public void Statuses_filtered_by_status_list_the_runs_of_that_status()
        {
            var csv = Path.Combine(_folder, "a.csv");
            File.WriteAllText(csv, "A\n1\n");
            var service = _container.Resolve<IConnectivityService>();
            var id = service.ExecuteConnectivity(ConnectorTypeEnum.CSV, "A", new Dictionary<string, string> { { "Path", csv } }, null, false);
            SpinWait.SpinUntil(() => service.GetStatus(id).ProcessingStatus == ProcessingStatus.Success, 10000);

            // The database is new for this instance, so the one run just made is the only Success
            // and nothing is in Error.
            Assert.Equal(id, Assert.Single(service.GetStatuses(ProcessingStatus.Success)).Id);
            Assert.Empty(service.GetStatuses(ProcessingStatus.Error));
        }

        [Fact]
        public void Clean_result_removes_the_result_and_the_status()
        {
            var csv = Path.Combine(_folder, "a.csv");
            File.WriteAllText(csv, "A\n1\n");
            var service = _container.Resolve<IConnectivityService>();
            var id = service.ExecuteConnectivity(ConnectorTypeEnum.CSV, "A", new Dictionary<string, string> { { "Path", csv } }, null, false);
            SpinWait.SpinUntil(() => service.GetStatus(id).ProcessingStatus == ProcessingStatus.Success, 10000);

            // After CleanResult returns true, the run has no result and its status reads Unknown.
            Assert.True(service.CleanResult(id));

            Assert.Null(service.GetConnectivityResult(id));
            Assert.Equal(ProcessingStatus.Unknown, service.GetStatus(id).ProcessingStatus);
        }
    }
}
