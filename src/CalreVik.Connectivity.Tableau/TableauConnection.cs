/*
 * Signs in to the Tableau REST API and maps its content into cartography results.
 * TableauConnectionProvider holds the settings. The connector's Connection posts an XML sign-in
 * body built from those settings and stores the deserialized reply in _signIn. Discover then hands
 * provider and sign-in to TableauDiscoverService, and Traverse hands them to
 * TableauTraverseService. TestConnection, Discover and Traverse each sign in again before working.
 * A 401 reply becomes a ConnectivityConnectionException, which Discover and Traverse turn into an
 * error message on the result.
 */
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Tableau.XmlEntity.Api;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using NLog;
using System.Net;
using System.Security;
using System.Xml.Serialization;
using Tableau.XmlEntity.Signin;


namespace CalreVik.Connectivity.Tableau
{
    public class TableauConnectionProvider
    {
        public string? Url { get; set; }
        public string? Site { get; set; }
        public string? AuthenticationMode { get; set; }
        public string? Login { get; set; }
        public string? Password { get; set; }
        public string? Version { get; set; }
        public string? Uid { get; set; }

        public string? Pathtemp { get; set; }

        public TableauConnectionProvider()
        {

        }
        /// <summary>
        /// Leaves Uid and Pathtemp null; Traverse sets Uid later.
        /// </summary>
        public TableauConnectionProvider(string url, string site, string login, string password, string version, string authenticationMode)
        {
            Url = url;
            Site = site;
            Login = login;
            Password = password;
            Version = version;
            AuthenticationMode = authenticationMode;
        }
    }
    public class TableauConnectivityConnector : IConnectivityConnector
    {
        /// <summary>
        /// Set only when a 200 reply deserializes. It is never reset, so a sign-in from an earlier
        /// call on the same instance stays in place if a later call fails to deserialize.
        /// </summary>
        private SignIn? _signIn;
        private readonly TableauConnectionProvider _provider;
        private HttpClient _httpClient = new HttpClient();
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        public TableauConnectivityConnector(TableauConnectionProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Reports success only through IsConnectionOk, which is set when _signIn is non-null after
        /// Connection. Any exception, including the 401 case, is caught and added as a
        /// "LoggingConnectivityError" message. The result is returned instead of throwing.
        /// </summary>
        public IConnectionResult TestConnection()
        {
            var c = new ConnectionResult();
            try
            {
                Connection();
                if (_signIn != null) { c.IsConnectionOk = true; }
            }
            catch (Exception e)
            {
                c.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = e.Message, ScheduleMessageKey = "LoggingConnectivityError" });
            }

            return c;
        }

        /// <summary>
        /// Returns the project and workbook tree from TableauDiscoverService. A 401 yields a result
        /// carrying one "LoggingConnectivityError" message. Any other failure, including a missing
        /// sign-in or an error inside the discover service, is logged and makes the method return
        /// null.
        /// </summary>
        public ICartographyResult Discover()
        {
            var c = new CartographyResult();
            try
            {
                Connection();
                // Covers a 200 reply whose body failed to deserialize. The exception thrown here
                // falls into the general catch, so the caller gets null.
                if (_signIn == null)
                {
                    string error = "Not possible connect api,please verify paramters connection";
                    _logger.Error(error);
                    throw new Exception(error);
                }

                var discoverService = new TableauDiscoverService(_provider, _signIn);
                c = discoverService.GenerateCartographyElement();

                return c;
            }
            catch (ConnectivityConnectionException connecEx)
            {
                // The message's ComplementMessage is the exception's ScheduleTechnology value,
                // which Connection sets to "Tableau".
                _logger.Warn(connecEx.Message);
                var GlobalConnectivityMessage = new GlobalConnectivityMessage()
                {
                    ComplementMessage = connecEx.ScheduleTechnology,
                    ScheduleMessageKey = "LoggingConnectivityError",
                    StatusMessage = Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.InError
                };
                c.GlobalConnectivityMessages.Add(GlobalConnectivityMessage);
                return c;
            }
            catch (Exception ex)
            {
                // Only logged; execution falls through to the null return.
                _logger.Error("not possible connect to api tableau please verify parameters errors : " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Signs in, then either imports data sources or workbooks and views, depending on
        /// targetName. Every failure is turned into a result with one message:
        /// "LoggingConnectivityError" for a 401 and "TraverseConnectivityError" otherwise.
        /// stepsHistoryId, connectivityfilters and cancellationToken are not read.
        /// </summary>
        public ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, Dictionary<string, string> connectivityfilters = null, CancellationToken? cancellationToken = null)
        {
            var c = new CartographyResult();
            try
            {
                var cartographyElements = new List<ICartographyElement>();
                Connection();
                // Writes into the shared provider object, so the traverse service created next
                // sees targetName as Uid.
                _provider.Uid = targetName;
                var traverseService = new TableauTraverseService(_provider, _signIn);

                traverseService.PrepareImport();
                // Only the exact, case-sensitive string "Datasources" takes the data-source path.
                // Any other value, including null, goes down the workbook path.
                if (targetName == "Datasources")
                {
                    traverseService.GetAllProjects();
                    traverseService.DownloadDataSources();
                    cartographyElements.AddRange(traverseService.ReadDataSources());
                }
                else
                {
                    traverseService.PrepareWorkbook();
                    traverseService.PrepareViews();
                    traverseService.DownloadDocuments();
                    cartographyElements.AddRange(traverseService.ReadDocuments());
                }


                c.CartographyElements = cartographyElements;

                return c;
            }
            catch (ConnectivityConnectionException connecEx)
            {
                // A 401 from Connection ends here before any traverse-service call runs.
                _logger.Warn(connecEx.Message);
                var GlobalConnectivityMessage = new GlobalConnectivityMessage()
                {
                    ComplementMessage = connecEx.ScheduleTechnology,
                    ScheduleMessageKey = "LoggingConnectivityError",
                    StatusMessage = Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.InError
                };
                c.GlobalConnectivityMessages.Add(GlobalConnectivityMessage);
                return c;
            }
            catch (Exception ex)
            {
                // The exception text is copied into the message so the caller can see the cause.
                _logger.Error(ex.Message);

                var GlobalConnectivityMessage = new GlobalConnectivityMessage()
                {
                    ScheduleMessageKey = "TraverseConnectivityError",
                    ComplementMessage = ex.Message,
                    StatusMessage = Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.InError
                };
                c.GlobalConnectivityMessages.Add(GlobalConnectivityMessage);

                return c;
            }
        }

        /// <summary>
        /// Makes a synchronous POST with the shared HttpClient. A 200 reply is deserialized into
        /// _signIn, a 401 throws ConnectivityConnectionException, and any other status throws a
        /// plain Exception. A body that fails to deserialize is only logged, so callers must check
        /// _signIn themselves.
        /// </summary>
        private void Connection()
        {
            _logger.Debug("Try connect to api tableau");
            _logger.Debug($"params:URL: {_provider.Url} Version: {_provider.Version} Site: {_provider.Site} AuthenticationMode: {_provider.AuthenticationMode} Login: {_provider.Login} Password: XXXX");
            // With Url "X" and Version "V", the Signin template gives "X/api/V/auth/signin".
            var url = string.Format(TableauHelpers.Signin, _provider.Url, _provider.Version);
            var body = GenerateBodyRequestForLogIn();
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(body, System.Text.Encoding.UTF8, TableauHelpers.ContentTypeXml);
                using (var response = _httpClient.Send(request))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        _logger.Debug("Connection Etablished with api tableau");
                        _logger.Debug("Begin Serialize response sign in");
                        var stream = response.Content.ReadAsStream();
                        XmlSerializer serializer = new XmlSerializer(typeof(SignIn));
                        try
                        {
                            // The XmlSerializer reads the stream directly. A root that is not
                            // tsResponse in the expected namespace throws here and is swallowed by
                            // the catch below.
                            _signIn = (SignIn)serializer.Deserialize(stream);
                            _logger.Debug("End Serialize response sign in");


                        }
                        catch (Exception e)
                        {
                            _logger.Error(e, $"not possible deserialize reponse please contact administrator");
                        }
                    }
                    // Handle 401 Unauthorized response
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        var errorMessage = "Unauthorized access to Tableau API, please check credentials";
                        // This exception type is the one Discover and Traverse catch separately.
                        throw new ConnectivityConnectionException("Tableau", errorMessage);
                    }
                    else
                    {
                        throw new Exception("not possible connect to api tableau please verify parameters");
                    }
                }
            }
        }

        /// <summary>
        /// Only the exact string "MFA" selects the token body. Any other mode, including null,
        /// sends login and password.
        /// </summary>
        private string GenerateBodyRequestForLogIn()
        {
            return _provider.AuthenticationMode == "MFA"
           ? GenerateBodyRequestForMultiFactorLogIn()
           : GenerateBodyRequestForTableauLogIn();
        }

        private string GenerateBodyRequestForTableauLogIn()
        {
            _logger.Debug("Attempting to authenticate using Tableau authentication");
            // SecurityElement.Escape makes each value safe inside the double-quoted XML
            // attributes; for example a password a"b becomes a&quot;b. A null value comes back as
            // null, and Replace with null removes the placeholder, leaving an empty attribute.
            return TableauHelpers.BodySignin.Replace("{{iwsUserName}}", SecurityElement.Escape(_provider.Login)).Replace("{{iwsPassword}}", SecurityElement.Escape(_provider.Password)).Replace("{{iwsSiteUrl}}", SecurityElement.Escape(_provider.Site));
        }

        private string GenerateBodyRequestForMultiFactorLogIn()
        {
            _logger.Info("Attempting to authenticate using multi-factor authentication");
            // Login is used as the token name and Password as the token secret.
            return TableauHelpers.BodySigninWithAmf.Replace("{{tokenName}}", SecurityElement.Escape(_provider.Login)).Replace("{{secretToken}}", SecurityElement.Escape(_provider.Password)).Replace("{{iwsSiteUrl}}", SecurityElement.Escape(_provider.Site));
        }
        /// <summary>
        /// Both extension methods always throw NotImplementedException.
        /// </summary>
        public ICartographyResult ExtendDiscover(string identifiant)
        {
            throw new NotImplementedException();
        }

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
        {
            throw new NotImplementedException();
        }
    }

}
