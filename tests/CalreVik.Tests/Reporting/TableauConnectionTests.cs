/*
 * Drives the workbook-server connector against local endpoints to check how a refused sign-in and
 * an unreachable server end a traverse. FreePort gets an unused loopback port by binding to port
 * 0, reading the port the system assigned and releasing it.
 */
using System.Net;
using System.Net.Sockets;
using CalreVik.Connectivity.Tableau;
using CalreVik.Contracts.Constants.Scheduler;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class TableauConnectionTests
    {
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void A_refused_sign_in_ends_the_traverse_with_a_logging_error()
        {
            var port = FreePort();
            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            // The listener task answers the first request, the sign-in, with 401 and closes the
            // response.
            var answer = Task.Run(() =>
            {
                var context = server.GetContext();
                context.Response.StatusCode = 401;
                context.Response.Close();
            });

            var result = new TableauConnectivityConnector(new TableauConnectionProvider($"http://127.0.0.1:{port}", "", "user", "wrong", "3.4", "")).Traverse("Datasources");

            // Waiting lets any exception from the listener task surface in the test.
            answer.Wait();
            var message = Assert.Single(result.GlobalConnectivityMessages);
            Assert.Equal("LoggingConnectivityError", message.ScheduleMessageKey);
            Assert.Equal(ScheduleExecutionResultStatusEnum.InError, message.StatusMessage);
            // Once sign-in fails, no cartography elements are returned.
            Assert.Empty(result.CartographyElements);
        }

        [Fact]
        public void A_server_that_cannot_be_reached_ends_the_traverse_with_a_traverse_error()
        {
            // Nothing listens on the freshly released port, so the sign-in request cannot connect.
            var result = new TableauConnectivityConnector(new TableauConnectionProvider($"http://127.0.0.1:{FreePort()}", "", "user", "pwd", "3.4", "")).Traverse("Workbooks");

            var message = Assert.Single(result.GlobalConnectivityMessages);
            Assert.Equal("TraverseConnectivityError", message.ScheduleMessageKey);
            Assert.Equal(ScheduleExecutionResultStatusEnum.InError, message.StatusMessage);
        }
    }
}
