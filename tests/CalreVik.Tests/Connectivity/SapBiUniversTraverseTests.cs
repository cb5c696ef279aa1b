/*
 * Builds the connectivity API's dependency container over a temporary folder and tests the
 * universe connector in two ways. The first test goes through the connectivity service, which runs
 * the separate universe program and returns its output as a zip. The second calls the tool that
 * links semantic layer objects directly. The constructor registers settings, configuration and
 * modules and then publishes the container through DependencyLocator; Dispose undoes these steps
 * in reverse order.
 */
using System.IO.Compression;
using Autofac;
using CalreVik.Connectivity.Api.DependencyInjection;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Connectivity.Api.Settings;
using CalreVik.Connectivity.Common;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.DependencyInjection;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.SAPBIUnivers;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.FileSystem.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Connectivity
{
    public class SapBiUniversTraverseTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, which holds the LiteDB file and serves as the
        /// API's content path, so tests share nothing on disk.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "connectivity-" + Guid.NewGuid());
        private readonly IContainer _container;

        public SapBiUniversTraverseTests()
        {
            Directory.CreateDirectory(_folder);
            var configuration = new ApplicationConfigurationObject();
            configuration.ConnectionStrings["LiteDb"] = $"Filename={Path.Combine(_folder, "Connectivity.db")};Connection=shared";
            // The universe program as the API's build puts it: <API output>/Net48Applications/SAPBIUnivers.
            var output = new DirectoryInfo(AppContext.BaseDirectory);
            var root = output;
            // Walks up from the test output folder until it reaches the repository root that holds
            // the API project.
            while (!Directory.Exists(Path.Combine(root.FullName, "src/CalreVik.Connectivity.Api")))
                root = root.Parent;
            // Reuses the last two folder names of the test output, the build configuration and the
            // target folder. For an output ending in bin/Debug/X, the program is looked for under
            // the API's bin/Debug/X/Net48Applications.
            var applications = Path.Combine(root.FullName, "src/CalreVik.Connectivity.Api", "bin", output.Parent.Name, output.Name, "Net48Applications");

            // The registrations of the connectivity API's start, over a folder of this test.
            var builder = new ContainerBuilder();
            builder.Register(c => new ApiSettings { CurrentContentPath = _folder }).As<IApiSettings>().SingleInstance();
            builder.RegisterInstance(Options.Create(configuration)).As<IOptions<ApplicationConfigurationObject>>();
            builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { { "Net48ConnectivityApplication", applications } }).Build());
            builder.RegisterModule<FileSystemOperationsModule>();
            builder.RegisterModule<ApiModule>();
            builder.RegisterModule<ConnectivityCoreModule>();
            builder.RegisterModule<CryptographyModule>();
            builder.RegisterModule<CommandExecutionModule>();
            _container = builder.Build();
            DependencyLocator.SetContainer(_container);
        }

        public void Dispose()
        {
            // The locator is cleared first so that no static lookup can reach a disposed
            // container. The container is disposed before the recursive delete so that what it
            // owns can release its files in the folder.
            DependencyLocator.SetContainer(null);
            _container.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Traverse_of_a_universe_runs_the_universe_program_and_returns_its_message()
        {
            var service = _container.Resolve<IConnectivityService>();
            // The password is passed encrypted with the connector salt and key. The server values
            // are never reached, because the run ends at the connection error asserted below.
            var parameters = new Dictionary<string, string>
            {
                { "Server", "bo.example" }, { "PortCMS", "6400" }, { "PortRESTFull", "6405" }, { "Authentication", "secEnterprise" }, { "Login", "Administrator" },
                { "Password", _container.Resolve<IRijndaelCryptographyService>().EncryptString("Secret-1", Cryptography.ConnectorSalt(), Cryptography.ConnectorKey()) }
            };

            var id = service.ExecuteConnectivity(ConnectorTypeEnum.SapBiUnivers, "UNV1", parameters, null, false);
            // Polls for up to ten seconds. SpinUntil's result is ignored because the next
            // assertion reports a timeout as a status mismatch.
            SpinWait.SpinUntil(() => service.GetStatus(id).ProcessingStatus == ProcessingStatus.Success, 10000);

            Assert.Equal(ProcessingStatus.Success, service.GetStatus(id).ProcessingStatus);
            using var zip = new ZipArchive(service.GetConnectivityResult(id).FileContent);
            var json = new StreamReader(Assert.Single(zip.Entries).Open()).ReadToEnd();
            // The run still ends in Success, but its single JSON entry carries the program's
            // connection error. That shows the program ran and its message came back.
            Assert.Contains("Error while opening the connection to designer", json);
        }

        [Fact]
        public void An_object_is_linked_to_the_objects_its_formula_names_whatever_follows_and_whatever_brackets_their_names_hold()
        {
            var layer = new SemanticLayerElement { Name = "Sales" };
            var revenue = new SemanticLayerObjectElement { Name = "Revenue", LastDirectory = "Orders" };
            var revenueEur = new SemanticLayerObjectElement { Name = "Revenue (EUR)", LastDirectory = "Orders" };
            // The formulas name objects as folder\name inside @Select(...) with more text after
            // it, and one name holds brackets itself. The link must therefore come from the whole
            // bracketed name: Revenue alone for Margin, Revenue (EUR) alone for Margin (EUR).
            var margin = new SemanticLayerObjectElement { Name = "Margin", LastDirectory = "Orders", FormuleSelect = @"@Select(Orders\Revenue) * (1 - 0.2)" };
            var marginEur = new SemanticLayerObjectElement { Name = "Margin (EUR)", LastDirectory = "Orders", FormuleSelect = @"@Select(Orders\Revenue (EUR)) * (1 - 0.2)" };
            layer.AddElements(new List<SemanticLayerObjectElement> { revenue, revenueEur, margin, marginEur });
            var tools = new SemanticLayerObjectTools();

            tools.LinkBetweenSemanticLayerObject(ref margin, ref layer);
            tools.LinkBetweenSemanticLayerObject(ref marginEur, ref layer);

            // Assert.Same shows that the links point at the layer's own object instances.
            Assert.Same(revenue, Assert.Single(margin.SemanticLayerObjects));
            Assert.Same(revenueEur, Assert.Single(marginEur.SemanticLayerObjects));
        }
    }
}
