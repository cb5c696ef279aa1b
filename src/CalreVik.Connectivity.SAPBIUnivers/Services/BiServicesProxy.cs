/*
 * Logs on to the BI platform's REST services with the contract's credentials, lists the universes
 * and fetches the full description of each one. It writes those descriptions, and a short list of
 * the universes, to two JSON files. WrapUniversesAsync runs the whole sequence synchronously.
 * Every HTTP exchange goes through Send, which adds the logon token once the logon call has
 * returned it, raises ServiceRequestCompleted with the raw answer, and raises ServiceErrorOccured
 * before rethrowing any failure. All calls of an instance share the one HttpClient.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalreVik.Connectivity.SAPBIUnivers.Services
{
    /// <summary>
    /// Signature of ServiceErrorOccured; the handler receives the exception that Send rethrows
    /// right after the event.
    /// </summary>
    public delegate void ServiceErrorDelegate(object sender, ServiceErrorEventArgs e);

    /// <summary>
    /// Signature of ServiceRequestCompleted, which Send raises once per HTTP answer whatever its
    /// status code.
    /// </summary>
    public delegate void ServiceRequestCompletedDelegate(object sender, ServiceRequestCompletedEventArgs e);

    public class ServiceErrorEventArgs : EventArgs
    {
        public Exception Problem { get; set; }
    }

    public class ServiceRequestCompletedEventArgs : EventArgs
    {
        public Uri Uri { get; set; }
        /// <summary>
        /// Body text exactly as read from the response, before any status check or JSON parsing, so
        /// it is set for error answers too.
        /// </summary>
        public string RawResponse { get; set; }
    }

    /// <summary>
    /// Client of the BI platform RESTful web services: logs on, lists the universes and writes
    /// their descriptions. Every answer is handed to ServiceRequestCompleted and every failure to
    /// ServiceErrorOccured before it is thrown.
    /// </summary>
    public class BiServicesProxy
    {
        private readonly string _baseUrl;
        /// <summary>
        /// A single client for the instance, reused by every Send call so they share its
        /// connections.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient();

        public event ServiceErrorDelegate ServiceErrorOccured;
        public event ServiceRequestCompletedDelegate ServiceRequestCompleted;

        public BiServicesProxy(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        /// <summary>
        /// Writes the universes of the platform to outputJsonPath (one description each) and their
        /// list to wrapperJsonPath. universInput, e.g. &lt;SAPUniverse ID="Sales"/&gt;, keeps only
        /// the universe of that name or id; empty keeps them all.
        /// </summary>
        public void WrapUniversesAsync(ExtractContract.Connectivity contract, string outputJsonPath, string wrapperJsonPath, string universInput)
        {
            var application = contract.BIReportingApplication;
            // The contract's server URL takes precedence over the one given to the constructor.
            // The trailing slash is dropped because every path below starts with '/', e.g.
            // "host/api/" becomes "host/api" + "/logon/long".
            var baseUrl = (string.IsNullOrEmpty(application.ServerUrl) ? _baseUrl : application.ServerUrl).TrimEnd('/');

            var logon = new JObject { ["userName"] = application.Login, ["password"] = application.Password, ["auth"] = application.Authentication };
            // The logon answer carries the token in logonToken. When that field is absent, token
            // stays null and the later requests go out without the token header.
            var token = Send(HttpMethod.Post, baseUrl + "/logon/long", null, logon.ToString())["logonToken"]?.ToString();

            // Takes the ID attribute's value from the input, e.g. <SAPUniverse ID="Sales"/> gives
            // "Sales", which the filter compares with both id and name. With no match, Value is
            // empty and every universe is kept.
            var wanted = Regex.Match(universInput ?? "", "ID=\"(?<id>[^\"]*)\"").Groups["id"].Value;
            // A single request with offset 0 and limit 1000, so at most 1000 universes are
            // considered.
            var universes = Send(HttpMethod.Get, baseUrl + "/sl/v1/universes?offset=0&limit=1000", token, null)
                .SelectTokens("universes.universe[*]")
                .Where(u => wanted == "" || u["id"]?.ToString() == wanted || u["name"]?.ToString() == wanted)
                .ToList();

            // One GET per kept universe, in list order, so this array lines up with the wrapper's
            // Universes list. A failing call throws before either file is written.
            var descriptions = new JArray(universes.Select(u => Send(HttpMethod.Get, baseUrl + "/sl/v1/universes/" + u["id"], token, null)));
            File.WriteAllText(outputJsonPath, descriptions.ToString());
            var wrapper = new JObject
            {
                ["SystemNumber"] = application.SystemNumber,
                ["Universes"] = new JArray(universes.Select(u => new JObject { ["Id"] = u["id"], ["Name"] = u["name"] }))
            };
            File.WriteAllText(wrapperJsonPath, wrapper.ToString());
        }

        private JObject Send(HttpMethod method, string url, string token, string body)
        {
            try
            {
                using var request = new HttpRequestMessage(method, url);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (token != null)
                {
                    request.Headers.Add("X-SAP-LogonToken", "\"" + token + "\"");
                }
                if (body != null)
                {
                    request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                }
                using var response = _httpClient.Send(request);
                // The body is read before the status check so that the event below also reports
                // the text of error answers.
                var raw = response.Content.ReadAsStringAsync().Result;
                ServiceRequestCompleted?.Invoke(this, new ServiceRequestCompletedEventArgs { Uri = request.RequestUri, RawResponse = raw });
                // A non-success status throws here and reaches ServiceErrorOccured through the
                // catch. Parsing happens only after this check and expects a JSON object.
                response.EnsureSuccessStatusCode();
                return JObject.Parse(raw);
            }
            catch (Exception ex)
            {
                // Connection, status and parse failures are all reported first, then rethrown
                // unchanged with their original stack.
                ServiceErrorOccured?.Invoke(this, new ServiceErrorEventArgs { Problem = ex });
                throw;
            }
        }
    }
}
