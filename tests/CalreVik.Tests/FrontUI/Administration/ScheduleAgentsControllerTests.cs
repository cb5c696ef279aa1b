/*
 * Drives the connectivity agents controller. Agents are saved through the form with a localhost
 * address and a free port, and TestScheduleAgent is expected to reach the agent at that saved
 * address. One test answers the health request with an HttpListener on the port and checks the
 * path asked for; another leaves the port closed and expects an error. A third saves an already
 * used name and expects the form back with an AlreadyExists model-state error.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers.ConnectivityAgents;
using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Connectivity agents administration called in-process on the shared seeded back end: the agent row the
    /// form saves is where the web app's connectivity API client finds the agent's address.
    /// </summary>
    [Collection("BackEnd")]
    public class ScheduleAgentsControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public ScheduleAgentsControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        private ScheduleAgentsController NewController()
        {
            var controller = AdministrationRequest.NewController<ScheduleAgentsController>(_backEnd, AdministrationRequest.UrlHelper());
            // Url is set again after construction, so the controller's own helper is the one it
            // builds links with.
            controller.Url = AdministrationRequest.UrlHelper();
            return controller;
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port; the listener is stopped
        /// at once so the port can be bound by the agent host or stay closed.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private long CreateAgent(string name, int port)
        {
            var redirect = Assert.IsType<RedirectToActionResult>(NewController().ScheduleAgentAction(
                new ScheduleAgentActionViewModel { InternalName = name, Adresse = "http://localhost", Port = port }));
            Assert.Equal("ScheduleAgentDetails", redirect.ActionName);
            // A successful save redirects to ScheduleAgentDetails with the new id under lower-case
            // route value id.
            return (long)redirect.RouteValues["id"];
        }

        private async Task<UserNotification> TestAgent(long agentId)
        {
            // Tests a single agent and expects exactly one notification in the OK list.
            var ok = Assert.IsType<OkObjectResult>(await NewController().TestScheduleAgent(new List<long> { agentId }));
            return Assert.Single(Assert.IsType<List<UserNotification>>(ok.Value));
        }

        [Fact]
        public async Task An_agent_created_through_the_form_is_reached_by_the_client_at_the_address_saved()
        {
            var port = FreePort();
            using var agentHost = new HttpListener();
            agentHost.Prefixes.Add($"http://localhost:{port}/");
            // The host is started before the agent is tested, so the client's request finds a
            // listener.
            agentHost.Start();
            // Answers as the connectivity API's health check does.
            var answered = Task.Run(async () =>
            {
                // Only one request is answered, with the body Alive; the path asked for is
                // returned for the final check.
                var context = await agentHost.GetContextAsync();
                var body = Encoding.UTF8.GetBytes("Alive");
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
                return context.Request.Url.AbsolutePath;
            });

            var agentId = CreateAgent("h21 agent on this machine", port);

            Assert.Equal("success", (await TestAgent(agentId)).Type);
            // The client called /health at the address and port saved with the agent.
            Assert.Equal("/health", await answered);
        }

        [Fact]
        public async Task An_agent_that_does_not_answer_at_its_address_is_reported_down()
        {
            // Nothing is started on the free port, so the connection fails and the agent is
            // reported down.
            var agentId = CreateAgent("h21 agent not started", FreePort());

            Assert.Equal("error", (await TestAgent(agentId)).Type);
        }

        [Fact]
        public void Saving_an_agent_under_the_name_of_another_returns_the_form_with_the_error()
        {
            CreateAgent("h21 taken agent", FreePort());
            var controller = NewController();

            var view = Assert.IsType<ViewResult>(controller.ScheduleAgentAction(
                new ScheduleAgentActionViewModel { InternalName = "h21 taken agent", Adresse = "http://localhost", Port = FreePort() }));

            // The duplicate returns the action view by its full path, with model-state key
            // AlreadyExists.
            Assert.Equal("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", view.ViewName);
            Assert.True(controller.ModelState.ContainsKey("AlreadyExists"));
        }
    }
}
