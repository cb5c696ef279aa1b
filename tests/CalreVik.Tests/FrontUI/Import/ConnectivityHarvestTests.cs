/*
 * Runs the connectivity import path, first end to end and then in parts. The first test fills a
 * throwaway PostgreSQL database and registers an agent. It then starts the connectivity API as a
 * separate dotnet process with the credentials from the agent's installation archive, and saves a
 * connector, its settings and an immediate schedule. Finally it runs the schedule, polls its
 * status and maps the downloaded result into catalogue items. The other two tests call a mapping
 * engine directly on a running execution made by NewRunningExecution. They expect missing CSV
 * settings and a cancelled token each to throw instead of completing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.BackgroundProcessing;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace CalreVik.Tests.FrontUI.Import
{
    /// <summary>
    /// A database harvested into the catalogue through the web app's services and its agent: the connectivity API,
    /// started with the credentials of the agent's installation archive.
    /// </summary>
    [Collection("BackEnd")]
    public class ConnectivityHarvestTests
    {
        private readonly BackEndFixture _backEnd;

        public ConnectivityHarvestTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public async Task A_scheduled_PostgreSQL_database_is_harvested_by_its_agent_into_items_of_the_catalogue()
        {
            var container = _backEnd.Container;
            // The source database is disposed when the test ends.
            using var source = new PostgreSqlDatabase(applySchema: false);
            // Two tables joined by a foreign key, plus a view over both. The assertions at the end
            // look for the schema, a table, the foreign-key column and a view column.
            source.Execute("CREATE TABLE customer (customer_id int PRIMARY KEY, customer_name varchar(100));" +
                           "CREATE TABLE purchase_order (order_id int PRIMARY KEY, customer_id int REFERENCES customer(customer_id), amount numeric(10,2));" +
                           "CREATE VIEW customer_orders AS SELECT c.customer_name, o.amount FROM customer c JOIN purchase_order o USING (customer_id)");
            // The database name serves as the connection's name, the schedule's alias, and the
            // DatabaseName and Schema settings.
            var databaseName = new NpgsqlConnectionStringBuilder(source.ConnectionString).Database;

            // The agent as the administration page registers it, and the API set up with its archive's credentials.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the operating system pick a free port. The port is read, then the
            // listener is stopped, so the API process can bind that port.
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var agents = container.Resolve<IScheduleAgentManagementService>();
            // The agent is saved with that port and a unique internal name, as the API started
            // below will listen there.
            var agentId = agents.Save(new ScheduleAgent(container.Resolve<IEntityTranslationProvider>())
            {
                InternalName = "agent-" + Guid.NewGuid().ToString("N"), Url = "http://localhost", Port = port
            }).ScheduleAgentId.Value;
            var archive = agents.GenerateInstallationArchive(container.Resolve<IScheduleAgentService>().GetById(agentId), null, "unused");
            using var zip = new ZipArchive(archive.FileContent);
            // The archive's appsettings.json holds apiCredentials with UserName and Password. The
            // API is started with the same pair, so both sides use one set of credentials.
            var credentials = JObject.Parse(new StreamReader(zip.GetEntry("appsettings.json").Open()).ReadToEnd())["apiCredentials"];
            // The API is a program of its own (both hold their container in one static locator): it runs in a folder of its
            // own, with its settings and the archive's credentials.
            var contentRoot = Directory.CreateTempSubdirectory("agent").FullName;
            // Walks up from the test binaries' folder to the first ancestor that holds the API
            // project's settings file.
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "src/CalreVik.Connectivity.Api", "appsettings.json")))
                root = root.Parent;
            foreach (var file in new[] { "appsettings.json", "NLog.Production.config" })
                File.Copy(Path.Combine(root.FullName, "src/CalreVik.Connectivity.Api", file), Path.Combine(contentRoot, file));
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = contentRoot };
            // ArgumentList passes each item as its own argument, so no quoting is needed. The
            // credentials are given as configuration keys on the command line.
            foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory, "CalreVik.Connectivity.Api.dll"), "--contentRoot", contentRoot,
                         "--urls", $"http://localhost:{port}", "--apiCredentials:UserName=" + credentials["UserName"], "--apiCredentials:Password=" + credentials["Password"] })
                start.ArgumentList.Add(argument);
            using var api = Process.Start(start);
            using var http = new HttpClient();
            // Polls /health for up to 60 seconds until it answers with success. A refused
            // connection only counts as not ready, because the task's outcome is read rather than
            // awaited.
            Assert.True(SpinWait.SpinUntil(() => http.GetAsync($"http://localhost:{port}/health").ContinueWith(t => t.IsCompletedSuccessfully && t.Result.IsSuccessStatusCode).Result, 60000));

            // The connection and the schedule of its database, as the connection and schedule pages save them.
            var technology = container.Resolve<IScheduleTechnologyService>().GetAll().Single(t => t.InternalName == "PostgreSQL");
            var domainId = container.Resolve<IDomainService>().GetAllOrdered().First().Id.Value;
            // The connector is shared, runs on the new agent and is limited to the first domain.
            var connector = new ScheduleConnector(container.Resolve<IDomainService>(), container.Resolve<IScheduleAgentService>(), container.Resolve<IScheduleTechnologyService>())
            {
                ScheduleTechnologyId = technology.Id, AgentId = agentId, DomainIds = new() { domainId }, Name = "connection " + databaseName, IsShared = true
            };
            container.Resolve<IScheduleConnectorService>().Save(connector);
            var category = container.Resolve<ISettingCategoryService>().GetByName("PostgreSQL");
            var definitions = container.Resolve<ISettingDefinitionService>();
            var settings = container.Resolve<IScheduleSettingsManagementService>();
            // Each connection setting is found by its key under the PostgreSQL category and saved
            // on the connector under that definition's id.
            foreach (var (key, value) in new[] { ("Server", "localhost"), ("Port", "5432"), ("DatabaseName", databaseName), ("Login", "calrevik"), ("Password", "calrevik") })
            {
                settings.Save(new ScheduleSettingsEntry { SettingDefinitionId = definitions.GetByCategoryAndSettingKey(category.Id.Value, key).Id.Value, SettingValue = value, ConnectorId = connector.Id });
            }

            var userId = container.Resolve<IUserService>().GetByLogin("Admin").Id;
            // With an immediate frequency, the schedule needs no selected days.
            var scheduleId = container.Resolve<ISchedulesManagementService>().Save(new SchedulesEntry
            {
                ScheduleFrequencyId = container.Resolve<IScheduleFrequencyService>().GetByName("Immediate").Id, UserId = userId,
                ScheduleConnectionId = connector.Id, DomainId = domainId, Alias = databaseName, SelectedDays = new List<DayOfWeek>()
            }).Id.Value;
            // The Schema setting is saved on the schedule rather than the connector, with the
            // database name as its value.
            settings.Save(new ScheduleSettingsEntry { SettingDefinitionId = definitions.GetByCategoryAndSettingKey(category.Id.Value, "Schema").Id.Value, SettingValue = databaseName, ScheduleId = scheduleId });

            // A run, as the connectivity job's queues run it: the agent harvests, the result is mapped into the catalogue.
            try
            {
                // Asks the agent, through the API, to run the schedule. ResponseObject carries the
                // value that the status and download calls below need.
                var execution = await container.Resolve<IConnectivityApiClient>().ExecuteConnectivity(scheduleId);
                Assert.True(execution.IsSuccess, execution.ProblemDetails?.Detail);
                var schedule = container.Resolve<IScheduleService>().GetById(scheduleId);
                var tasks = container.Resolve<ConnectivityTasks>();
                // The status must report success before the result is downloaded and mapped.
                Assert.True(await tasks.GetConnectivityStatusWhileOnGoingProcessing(schedule, execution.ResponseObject.Value, userId, 1, CancellationToken.None));
                await tasks.DownloadAndProcessConnectivityJsonResult(schedule, execution.ResponseObject.Value, userId, CancellationToken.None);
            }
            finally
            {
                // The API process and its folder are removed whether or not the run succeeded.
                // Kill(true) also ends the process's child processes.
                api.Kill(true);
                api.WaitForExit();
                Directory.Delete(contentRoot, true);
            }

            var items = container.Resolve<IMetadataInstanceService>();
            // Item uids are the database key followed by a dotted path. For example,
            // ".public.purchase_order.customer_id" is the foreign-key column of the purchase_order
            // table in schema public.
            var database = $"localhost.{databaseName}(PostgreSQL)";
            foreach (var uid in new[] { ".public", ".public.purchase_order", ".public.purchase_order.customer_id", ".public.customer_orders.amount" })
            {
                Assert.Single(items.GetByMetadataUid(database + uid));
            }
            // The run must also be recorded as an execution that ended well.
            Assert.NotNull(container.Resolve<IScheduleExecutionService>().GetLastExecutingOk(scheduleId));
        }

        [Fact]
        public void A_scheduled_csv_import_missing_its_settings_fails_instead_of_returning_an_empty_result()
        {
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetByCategory("Csv").First(t => t.InternalName == "Csv_Metadata_Automatic");
            var userId = container.Resolve<IUserService>().GetByLogin("Admin").Id;
            // A scheduled CSV import, run by its agent, whose schedule holds none of its CSV settings.
            var executionId = NewRunningExecution(technology, userId, "csv-");

            // The web host adds the front registrations, which hold the address provider of the import's email.
            using var scope = container.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule<WebResourcesModule>();
                builder.RegisterInstance(new ServiceCollection().AddLogging().AddRouting().BuildServiceProvider().GetRequiredService<LinkGenerator>());
                builder.RegisterInstance(new HttpContextAccessor()).As<IHttpContextAccessor>();
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
            });
            // The Csv engine is resolved from the scope, so its dependencies see the front
            // registrations added just above.
            var engine = scope.ResolveKeyed<IMappingEngineService>("Csv");

            // The connectivity job records a thrown error as the run's InError status; an empty result would read as Ok.
            var error = Assert.ThrowsAny<Exception>(() => engine.MapAndSave(new CartographyResult(), executionId, CancellationToken.None, userId, technology.InternalName));
            // The message is expected to name a missing setting.
            Assert.Contains("is missing", error.Message);
        }

        [Fact]
        public void A_database_harvest_cancelled_while_mapping_stops_instead_of_mapping_on()
        {
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetAll().Single(t => t.InternalName == "PostgreSQL");
            var userId = container.Resolve<IUserService>().GetByLogin("Admin").Id;
            var executionId = NewRunningExecution(technology, userId, "cancelled-");
            // The engine registered under the key "Bdd" is the one used here for a database
            // technology.
            var engine = container.ResolveKeyed<IMappingEngineService>("Bdd");
            // The harvested database and its schema, as the agent's result holds them.
            var result = new CartographyResult();
            // The smallest result that gives the engine something to map: one database holding one
            // schema.
            result.AddElement(new DatabaseElement { Name = "sales", Schemata = new List<SchemaElement> { new SchemaElement { Name = "public" } } });

            // The run was aborted: the connectivity job records the cancellation as the run's Aborted status.
            Assert.Throws<OperationCanceledException>(() => engine.MapAndSave(result, executionId, new CancellationToken(true), userId, technology.InternalName));
        }

        // A schedule of the technology, run by its own agent, with an execution being imported; answers the execution's id.
        private long? NewRunningExecution(ScheduleTechnology technology, long? userId, string aliasPrefix)
        {
            var container = _backEnd.Container;
            // The agent only has to exist so the schedule can reference it.
            var agentId = container.Resolve<IScheduleAgentManagementService>().Save(new ScheduleAgent(container.Resolve<IEntityTranslationProvider>())
            {
                InternalName = "agent-" + Guid.NewGuid().ToString("N"), Url = "http://localhost", Port = 1
            }).ScheduleAgentId;
            var scheduleId = container.Resolve<ISchedulesManagementService>().Save(new SchedulesEntry
            {
                ScheduleFrequencyId = container.Resolve<IScheduleFrequencyService>().GetByName("Immediate").Id, UserId = userId,
                ScheduleTechnologyId = technology.Id, ScheduleAgentId = agentId, DomainId = container.Resolve<IDomainService>().GetAllOrdered().First().Id,
                Alias = aliasPrefix + Guid.NewGuid().ToString("N"), SelectedDays = new List<DayOfWeek>()
            }).Id;
            // Records a history entry in the BeingImported state, starting now, and returns its
            // id. The engines map into that execution.
            return container.Resolve<IScheduleExecutionHistoriesManagementService>()
                .Save(scheduleId, userId, "BeingImported", startTime: DateTime.UtcNow);
        }
    }
}
