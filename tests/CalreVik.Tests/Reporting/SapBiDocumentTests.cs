using System.Net;
using System.Text;
using CalreVik.Connectivity.SAPBI;
using NLog;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class SapBiDocumentTests
    {
        /// <summary>
        /// A BI platform's REST API as far as a Webi document's analysis reads it: the logon, one
        /// document with one query on universe U1, and that universe with one object.
        /// </summary>
        private static HttpListener Serve(int port, string universeName, string objectName)
        {
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); }
                    catch (Exception) { return; }
                    var body = context.Request.Url.AbsolutePath switch
                    {
                        "/biprws/logon/long" => @"<attrs><attr name=""userName""/><attr name=""password""/><attr name=""auth""/></attrs>",
                        "/biprws/raylight/v1/documents/D1" => "<document><id>D1</id><cuid>C1</cuid><name>Orders</name><path>Public Folders</path></document>",
                        "/biprws/raylight/v1/documents/D1/dataproviders" =>
                            "<dataproviders><dataprovider><id>DP0</id><name>Query 1</name><dataSourceId>U1</dataSourceId><dataSourceType>unx</dataSourceType></dataprovider></dataproviders>",
                        "/biprws/raylight/v1/documents/D1/dataproviders/DP0" =>
                            @"<dataprovider><id>DP0</id><name>Query 1</name><dataSourceId>U1</dataSourceId><dataSourcePrefix>DS0</dataSourcePrefix>
  <dictionary><expression qualification=""Dimension""><id>DP0.DO1</id><name>Country</name><dataSourceObjectId>DO1</dataSourceObjectId></expression></dictionary></dataprovider>",
                        "/biprws/sl/v1/universes/U1" =>
                            $@"<universe><id>1</id><cuid>U1</cuid><name>{universeName}</name><outline><folder><name>Geography</name><item type=""Dimension""><id>DO1</id><name>{objectName}</name></item></folder></outline></universe>",
                        _ => null
                    };
                    if (context.Request.HttpMethod == "POST")
                        context.Response.Headers.Add("X-SAP-LogonToken", "token");
                    if (body == null)
                        context.Response.StatusCode = 404;
                    else
                        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                    context.Response.Close();
                }
            });
            return server;
        }

        private static InfostoreProvider Provider(int port) => new InfostoreProvider(LogManager.GetCurrentClassLogger())
        {
            ServerName = "127.0.0.1", PortRestFull = port.ToString(), Login = "Administrator", Password = "Secret-1", Authentication = "Enterprise"
        };

        [Fact]
        public void Documents_of_two_servers_take_their_objects_from_the_universe_of_their_own_server()
        {
            int first = TableauConnectionTests.FreePort(), second = TableauConnectionTests.FreePort();
            using var firstServer = Serve(first, "Sales", "Country");
            using var secondServer = Serve(second, "Ventes", "Pays");
            var firstProvider = Provider(first);
            var secondProvider = Provider(second);
            firstProvider.Connect();
            secondProvider.Connect();

            var firstObject = Assert.Single(Assert.Single(firstProvider.GetDocument("D1").Queries).SemanticLayerObjects);
            var secondObject = Assert.Single(Assert.Single(secondProvider.GetDocument("D1").Queries).SemanticLayerObjects);

            Assert.Equal("Country", firstObject.Name);
            Assert.Equal("Pays", secondObject.Name);
            Assert.Equal("Ventes", secondObject.SemanticLayer.Name);
        }
    }
}
