/*
 * Maps the projects, folders, dossiers and reports of a reporting server into cartography elements
 * by calling its REST API. OpenConnection logs in with a JSON POST, reads the auth token from the
 * response headers and keeps it as a default header on one shared HttpClient, so it must run
 * before any other request. Every later GET or POST goes through that client, and the project a
 * request targets is chosen by overwriting its project-id default header. GenerateDiscoverElement
 * lists projects and their top folders. GenerateCartographyElement walks one folder recursively,
 * hands dossiers and reports to a StrategyAnalyzer, then makes one search call to build each
 * document's path from its ancestors. The low-level request helpers throw on any non-success
 * status, while the fetch methods above them log the error and return null, an empty list or a
 * default value instead.
 */
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Strategy.Model;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Constante = CalreVik.Connectivity.Strategy.Constante;




namespace CalreVik.Connectivity.Strategy
{
    /// <summary>
    /// Discovery service whose state lives in the HttpClient's default headers. Because those
    /// headers hold both the auth token and the current project id, calls for different projects
    /// must not overlap on one instance.
    /// </summary>
    public class StrategyDiscoveryService : ReportingDiscoveryServiceBase
    {
        private StrategyConnectionProvider _provider;
        /// <summary>
        /// Created by OpenConnection and disposed by CloseConnection. Any change to its
        /// DefaultRequestHeaders affects every request made afterwards.
        /// </summary>
        private HttpClient _httpClient;
        private StrategyAnalyzer _strategyAnalyzer;
        /// <summary>
        /// Server name with trailing slashes removed, so appending paths that start with "/" never
        /// produces a double slash. For example, a server name ending in "/" plus "/api/projects"
        /// gives a single separator.
        /// </summary>
        private string _beginUrl;
        /// <summary>
        /// Set only by SetProjectId and read only by GetSubFolders to prefix the Uids it builds; it
        /// stays null until SetProjectId runs.
        /// </summary>
        private string _projectId;

        /// <summary>
        /// Passes a new SQL parser service to the base class and gives the analyzer a reference to
        /// this service. No HttpClient exists yet, so OpenConnection has to be called before any
        /// fetch method.
        /// </summary>
        public StrategyDiscoveryService(StrategyConnectionProvider provider, NLog.ILogger logger) : base(logger, new CalreVik.BLL.Services.Connectivity.SqlParser.SqlParserService())
        {
            _provider = provider;
            _strategyAnalyzer = new StrategyAnalyzer(this);
        }

        #region IDiscoveryService

        public override void OpenConnection()
        {
            // Recomputed on every open, so a changed provider server name takes effect on the next
            // connection.
            _beginUrl = _provider.ServerName.TrimEnd('/');
            Logger.Info("Opening connection to Strategy.");

            // Set TLS security level because it's too low by default 
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;


            // Initialize HttpClient
            _httpClient = new HttpClient();

            // Create LoginRequest object
            var loginRequest = new StrategyLoginRequest
            {
                Username = _provider.Login,
                Password = _provider.Password,
                LoginMode = 1
            };

            // Serialize the object directly to a JSON string
            var jsonContent = JsonSerializer.Serialize(loginRequest);
            // The login helper clears all default headers before posting, which drops any earlier
            // token or project header. It throws on a non-success status, and TestConnection
            // relies on that to report failure.
            var headers = PostDataStringApiRestHeaderValue(_beginUrl + "/api/auth/login", jsonContent);
            // Takes the first value of the token header from the login response and also stores it
            // on the provider.
            _provider.AuthenticateToken = headers.FirstOrDefault(h => h.Key == "X-MSTR-AuthToken").Value
                .FirstOrDefault();
            // From here on, every GET and POST carries the token without passing it explicitly.
            _httpClient.DefaultRequestHeaders.Add("X-MSTR-AuthToken", _provider.AuthenticateToken);
        }

        /// <summary>
        /// Can be called before OpenConnection: the null-conditional dispose then does nothing.
        /// </summary>
        public override void CloseConnection()
        {
            Logger.Info("Closing connection to Strategy.");
            _httpClient?.Dispose();
        }

        /// <summary>
        /// Reports success only if the login POST succeeded. Any exception becomes a message keyed
        /// "LoggingConnectivityError" that carries the exception text.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var result = new ConnectionResult();
            try
            {
                OpenConnection();
                result.IsConnectionOk = true;
            }
            catch (Exception ex)
            {
                result.IsConnectionOk = false;
                result.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }
            finally
            {
                // Runs in every case, so after a test the client is disposed and OpenConnection
                // must be called again before any discovery.
                CloseConnection();
            }

            return result;
        }

        /// <summary>
        /// DefaultRequestHeaders.Add appends values, so the old project header is removed first;
        /// without that step two project ids would be sent. It also records the id for
        /// GetSubFolders and needs an open client.
        /// </summary>
        public void SetProjectId(string projectId)
        {
            _httpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
            _httpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", projectId);
            _projectId = projectId;
        }

        /// <summary>
        /// Builds a two-level tree: each project returned by GetRepositories gets one child element
        /// per top folder. If the project fetch fails, the result is empty rather than an error.
        /// </summary>
        public CartographyResult GenerateDiscoverElement()
        {
            var result = new CartographyResult();
            var repositories = GetRepositories() ?? new List<RepositoryElement>();
            foreach (var repository in repositories)
            {
                // Switches the project header before GetFolders, because that request carries no
                // project in its URL. _projectId is not updated here.
                _httpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
                _httpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", repository.Uid);
                var folders = GetFolders();

                // A null folder list, meaning the fetch failed or the body was empty, leaves that
                // repository in the result with no children.
                foreach (var folder in folders ?? new List<FolderContent>())
                {
                    // The child Uid joins the project and folder ids with a dot. For example,
                    // project "P1" and folder "F9" give "P1.F9".
                    var reportingElement = new RepositoryElement
                    {
                        Name = folder.Name,
                        Technology = "Strategy",
                        ProviderComment = folder.Description,
                        Uid = repository.Uid + "." + folder.Id,
                        InternalIdentifiant = repository.Uid + "." + folder.Id
                    };

                    repository.AddElement(reportingElement);
                }
            }

            // The repositories are added with their folder children already attached.
            result.CartographyElements.AddRange(repositories);
            return result;
        }

        /// <summary>
        /// Analyses one folder of one project. It sets both the request header and the analyzer's
        /// ProjetcId before fetching anything.
        /// </summary>
        public CartographyResult GenerateCartographyElement(string uidProject, string folderId)
        {
            var cartographyResult = new CartographyResult();
            _httpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
            _httpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", uidProject);
            _strategyAnalyzer.ProjetcId = uidProject;

            // GetFolderContent returns null on any error, so the null-propagation below leaves
            // both dossiers and reports null. The ancestor step then runs with an empty id list.
            var folderContents = GetFolderContent(uidProject, folderId)?.ToList();
            // Analyze dossier

            var dossiers = folderContents?.Where(c => c.Type == Constante.StrategyObjectTypes.GetObjectTypesName(55))
                .ToList();
            // Dossiers are the entries whose stored Type name equals the name returned for code
            // 55.
            if (dossiers != null)
            {
                foreach (var dossierElement in dossiers)
                {
                    // GetDefinitionOf returns null on failure and records a warning on the
                    // element. In that case datasets are skipped, but prompts are still fetched
                    // and the element is still added.
                    var reportModel = GetDefinitionOf<StrategyDocumentDossier>(dossierElement);
                    if (reportModel != null)
                    {
                        foreach (var dataset in reportModel.Datasets)
                        {
                            // Attributes and metrics of a dataset are analysed only when
                            // AnalyzeIfExistReport returns false for that dataset's id and name.
                            if (!_strategyAnalyzer.AnalyzeIfExistReport(dossierElement, dataset.Id, dataset.Name))
                            {
                                // A dataset without AvailableObjects is skipped instead of passing
                                // null to the filters below.
                                if (dataset.AvailableObjects == null) continue;
                                // The same AvailableObjects list is filtered twice by type name,
                                // once with code 12 for attributes and once with code 4 for
                                // metrics.
                                _strategyAnalyzer.AnalyzeAttribut(dossierElement, dataset.AvailableObjects.Where(a =>
                                    a.Type == Constante.StrategyObjectTypes.GetObjectTypesName(12)));
                                _strategyAnalyzer.AnalyzeMetrics(dossierElement, dataset.AvailableObjects.Where(a =>
                                    a.Type == Constante.StrategyObjectTypes.GetObjectTypesName(4)));
                            }
                        }
                    }

                    // Each prompt's type is lower-cased before the comparison, so it matches only
                    // if the name for code 6 is itself lower case.
                    var prompts = GetDocumentDashboardPrompt(dossierElement.Uid)?.Where(p =>
                        (p.Type.ToLower() == Constante.StrategyObjectTypes.GetObjectTypesName(6)));
                    // A null prompt list, from a failed request or an empty body, skips prompt
                    // analysis for this dossier.
                    if (prompts != null)
                    {
                        _strategyAnalyzer.AnalyzePrompt(dossierElement, prompts);
                    }

                    // Each dossier is added whether or not its definition or prompts could be
                    // loaded.
                    cartographyResult.AddElement(dossierElement);
                }
            }

            // Analyze Rapport
            var reports = folderContents?.Where(c => c.Type == Constante.StrategyObjectTypes.GetObjectTypesName(3))
                .ToList();
            if (reports != null)
            {
                foreach (var report in reports)
                {
                    // The report's own Uid and Name serve as the dataset id and name. The return
                    // value is ignored, and every report is added.
                    _strategyAnalyzer.AnalyzeIfExistReport(report, report.Uid, report.Name);
                    cartographyResult.AddElement(report);
                }
            }

            // Collects the ids of all dossiers and reports so their ancestors are fetched in one
            // POST rather than one call per element.
            var ids = cartographyResult.CartographyElements.Select(c => c.Uid).ToList();
            var ancestor = GetObjectWithAncestor(ids, uidProject);
            if (ancestor != null)
            {
                foreach (var element in cartographyResult.CartographyElements)
                {
                    // Matches a search result to an element when the result's Id contains the
                    // element Uid as a substring.
                    var objetAncestor = ancestor.Result.FirstOrDefault(p => p.Id.Contains(element.Uid));
                    if (objetAncestor != null)
                    {
                        // Ancestor names are sorted by Level from highest to lowest and joined
                        // with "/". For example, ancestors {Level 1 "A", Level 2 "B"} give the
                        // path "B/A".
                        var orderedAncestors = objetAncestor.Ancestors
                            .OrderByDescending(ancestor => ancestor.Level)
                            .Select(ancestor => ancestor.Name);
                        // Only DocumentElement instances receive a Path; other element types are
                        // left unchanged.
                        if (element is DocumentElement document)
                        {
                            document.Path = string.Join("/", orderedAncestors);
                        }
                    }
                }
            }

            return cartographyResult;
        }

        /// <summary>
        /// Lists folders of the project currently set in the header, with no query string. It
        /// returns null on an empty body or on any error.
        /// </summary>
        public List<FolderContent> GetFolders()
        {
            try
            {
                var data = GetDataStringApiRest(_beginUrl + "/api/folders", "");

                if (!string.IsNullOrEmpty(data))
                {
                    // Deserialize the JSON response into a FolderContent list
                    Logger.Trace("Deserializing FolderContent Data.");

                    return JsonSerializer.Deserialize<List<FolderContent>>(data);
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Lists the children of one folder, filtered by type 8. Uid uses _projectId while
        /// InternalIdentifiant uses the parent id: for project "P1", parent "F1" and child "F2",
        /// they are "P1.F2" and "F1.F2". If SetProjectId was never called, the null prefix
        /// concatenates as an empty string, giving ".F2".
        /// </summary>
        public List<RepositoryElement> GetSubFolders(string folderId)
        {
            var folders = new List<RepositoryElement>();
            try
            {
                var data = GetDataStringApiRest(_beginUrl + "/api/folders/" + folderId, "offset=0&limit=-1&type=8");

                // Count() here counts the characters of the response string, so an empty body
                // skips deserialization and the method returns an empty list.
                if (data.Count() > 0)
                {
                    // Deserialize the JSON response into a FolderContent list
                    Logger.Trace("Deserializing FolderContent Data.");

                    var folderContent = JsonSerializer.Deserialize<List<FolderContent>>(data);
                    if (folderContent != null)
                    {
                        foreach (var folder in folderContent)
                        {
                            // Create a cartography element
                            var cartoDoc = new RepositoryElement
                            {
                                Name = folder.Name,
                                Technology = "Strategy",
                                ProviderComment = folder.Description,
                                Uid = _projectId + "." + folder.Id,
                                InternalIdentifiant = folderId + "." + folder.Id,
                            };
                            folders.Add(cartoDoc);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            // Returns the list built so far even after an error, never null.
            return folders;
        }

        /// <summary>
        /// Maps each project's Id to both Uid and InternalIdentifiant and its Description to
        /// ProviderComment. It returns null on an empty body, a null parse result or any error.
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            try
            {
                var data = GetDataStringApiRest(_beginUrl + "/api/projects", "");

                if (!string.IsNullOrEmpty(data))
                {
                    // Deserialize the JSON response into a project list
                    Logger.Trace("Deserializing Project Data.");

                    // The custom converter is needed to parse the date fields of the project
                    // payload.
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };

                    var projects = JsonSerializer.Deserialize<List<StrategyProject>>(data, options);
                    if (projects != null)
                    {
                        return projects.ConvertAll(p => new RepositoryElement
                        {
                            Name = p.Name,
                            ProviderComment = p.Description,
                            Uid = p.Id,
                            InternalIdentifiant = p.Id,
                        });
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns every non-folder item under a folder, flattening sub-folders through recursion.
        /// Any failure while reading this folder, including a failure on a later page, makes the
        /// whole folder return null.
        /// </summary>
        private IEnumerable<DocumentElement> GetFolderContent(string repositoryUid, string folderId)
        {
            try
            {
                // ToList forces the lazy pagination iterator to run inside this try block, so an
                // exception from any page request is caught here instead of escaping to the
                // caller.
                var data = GetDataStringApiRestWithPagination(_beginUrl + "/api/folders/" + folderId).ToList();

                if (data.Count > 0)
                {
                    var folderContents = new List<DocumentElement>();
                    foreach (var d in data)
                    {
                        // Deserialize the JSON response into a FolderContent list
                        Logger.Trace("Deserializing Document Data.");

                        var options = new JsonSerializerOptions
                        {
                            Converters = { new CustomDateTimeConverter() }
                        };
                        // Each page is a separate JSON array and is deserialized on its own.
                        var folderContent = JsonSerializer.Deserialize<List<FolderContent>>(d, options);
                        if (folderContent != null)
                        {
                            foreach (var folder in folderContent)
                            {
                                // Entries of type 8 are sub-folders: they are descended into and
                                // never become elements themselves. If a sub-folder call fails it
                                // returns null, and that sub-folder is skipped while the rest is kept.
                                if (folder.Type == 8)
                                {
                                    folderContents.AddRange(GetFolderContent(repositoryUid, folder.Id) ?? Enumerable.Empty<DocumentElement>());
                                }
                                else
                                {
                                    // Type is stored as a name from GetObjectTypesName, which is
                                    // the form GenerateCartographyElement compares against. Uid is
                                    // the raw id, while InternalIdentifiant is prefixed with the
                                    // repository uid.
                                    folderContents.Add(new DocumentElement
                                    {
                                        Name = folder.Name,
                                        Type = Constante.StrategyObjectTypes.GetObjectTypesName(folder.Type),
                                        Technology = "Strategy",
                                        ProviderComment = folder.Description,
                                        Uid = folder.Id,
                                        InternalIdentifiant = repositoryUid + "." + folder.Id
                                    }); 
                                }
                            }
                        }
                    }

                    return folderContents;
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Chooses the endpoint from the simple name of T, not its full name, so any type with one
        /// of these names uses that route. An unknown name leaves data empty and returns
        /// default(T). No exception escapes: errors add a "DocumentAnalysisError" warning to the
        /// element and return default(T).
        /// </summary>
        public T GetDefinitionOf<T>(CartographyElementBase element)
        {
            try
            {
                string data = string.Empty;

                switch (typeof(T).Name)
                {
                    case "StrategyDocumentDossier":
                        // The documents endpoint is tried only when the v2 call succeeds with an
                        // empty body. A non-success status throws straight to the catch, so the
                        // fallback is skipped.
                        data = GetDataStringApiRest(_beginUrl + "/api/v2/dossiers/" + element.Uid + "/definition");
                        if (string.IsNullOrEmpty(data))
                        {
                            data = GetDataStringApiRest(_beginUrl + "/api/documents/" + element.Uid + "/definition");
                        }

                        break;
                    case "ReportDefinition":
                        data = GetDataStringApiRest(_beginUrl + "/api/v2/reports/" + element.Uid);
                        break;
                    case "ReportModel":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/reports/" + element.Uid);
                        break;
                    case "StrategyAttribute":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/attributes/" + element.Uid);
                        break;
                    case "DrillMapModel":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/drillMaps/" + element.Uid);
                        break;
                    case "StrategyMetric":
                        // Metric expressions are requested in token form through the query string.
                        data = GetDataStringApiRest(_beginUrl + "/api/model/metrics/" + element.Uid,
                            "showExpressionAs=tokens");
                        break;
                    case "StrategyPromptDefinition":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/prompts/" + element.Uid);
                        break;
                    case "Hierarchy":
                        // For hierarchies, the attributes sub-resource is fetched rather than the
                        // hierarchy itself.
                        data = GetDataStringApiRest(_beginUrl + "/api/hierarchies/" + element.Uid +
                                                    "/attributes");
                        break;
                    case "Fact":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/facts/" + element.Uid);
                        break;
                    case "TableDefinition":
                        data = GetDataStringApiRest(_beginUrl + "/api/model/tables/" + element.Uid);
                        break;
                    case "DataSourceDefinition":
                        data = GetDataStringApiRest(_beginUrl + "/api/datasources/" + element.Uid);
                        break;
                    case "ConnectionDefinition":
                        data = GetDataStringApiRest(_beginUrl + "/api/datasources/connections/" +
                                                    element.Uid);
                        break;
                }

                if (!string.IsNullOrEmpty(data))
                {
                    Logger.Trace("Deserializing definition Data.");
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };
                    // Deserializes into T with the date converter. A JSON literal null yields null
                    // for reference types.
                    return JsonSerializer.Deserialize<T>(data, options);
                }
            }
            catch (Exception exp)
            {
                element.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>(
                    "DocumentAnalysisError", exp.Message));
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return default(T);
        }

        /// <summary>
        /// Fetches a document's prompts and returns null on an empty body or an error. Unlike most
        /// readers here, it does not use the date converter.
        /// </summary>
        private List<StrategyPrompt>? GetDocumentDashboardPrompt(string documentId)
        {
            try
            {
                var httpResponse = GetDataStringApiRest(_beginUrl + "/api/documents/" + documentId + "/prompts");


                if (!string.IsNullOrEmpty(httpResponse))
                {
                    Logger.Trace("Deserializing list of prompt Data.");
                    return JsonSerializer.Deserialize<List<StrategyPrompt>>(httpResponse);
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Works the same way as the document prompt reader but uses the reports endpoint. It needs
        /// the project header to be set for the intended project.
        /// </summary>
        public List<StrategyPrompt>? GetReportPrompt(string reportId)
        {
            try
            {
                var httpResponse = GetDataStringApiRest(_beginUrl + "/api/reports/" + reportId + "/prompts");

                if (!string.IsNullOrEmpty(httpResponse))
                {
                    Logger.Trace("Deserializing list of prompt Data.");
                    return JsonSerializer.Deserialize<List<StrategyPrompt>>(httpResponse);
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Sends one request body holding a single project entry with all the ids and asks for
        /// ancestors to be included. It returns null on an empty body or any error.
        /// </summary>
        private SearchResult GetObjectWithAncestor(List<string> ids, string projectId)
        {
            try
            {
                var projectIdAndObjectIdsModel = new ProjectIdAndObjectIdsModel
                {
                    ProjectIdAndObjectIds = new List<ProjectIdAndObjectIds>
                    {
                        new ProjectIdAndObjectIds { ProjectId = projectId, ObjectIds = ids }
                    }
                };


                // Serialize the object directly to a JSON string
                var jsonContent = JsonSerializer.Serialize(projectIdAndObjectIdsModel);


                // Send the POST request and get the response
                var httpResponse = PostDataStringApiRest(_beginUrl + "/api/searches/objects?includeAncestors=true",
                    jsonContent);

                if (!string.IsNullOrEmpty(httpResponse))
                {
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };

                    Logger.Trace("Deserializing search object Data.");

                    // Deserialize the JSON response into a SearchResult object
                    return JsonSerializer.Deserialize<SearchResult>(httpResponse, options);
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Error while accessing the Strategy API :" + exp.Message);
            }

            return null;
        }

        /// <summary>
        /// Retrieves data using a GET request from an API with an optional query filter
        /// </summary>
        private string GetDataStringApiRest(string serviceUrl, string additionalFilter = "")
        {
            // Log
            Logger.Debug("Retrieving data from api base url " + serviceUrl);
            // A null URL becomes an empty string. A non-empty filter is appended after "?": for
            // example, a folder URL plus "offset=0&limit=-1&type=8" gives that URL followed by
            // "?offset=0&limit=-1&type=8".
            var url = serviceUrl ?? "";
            if (!string.IsNullOrEmpty(additionalFilter))
            {
                url = $"{url}?{additionalFilter}";
            }
            // Send the GET request and get the response
            var response = _httpClient.GetAsync(url).Result;

            // Log
            Logger.Debug("Response code received: " + response.StatusCode);
            // The call blocks on .Result. On a non-success status the response body is read and
            // put into the exception message, which the callers above catch and log.
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsStringAsync().Result;
            }
            else
            {
                var errorContent = response.Content.ReadAsStringAsync().Result;
                throw new Exception($"Failed to get data: {errorContent}");
            }
        }

        /// <summary>
        /// Retrieves data page by page using GET requests from an API with three optional query params
        /// </summary>
        private IEnumerable<string> GetDataStringApiRestWithPagination(string serviceUrl, int limit = 100,
            int offset = 0, string additionalFilter = "")
        {
            // Log
            Logger.Debug("Retrieving data from api base url " + serviceUrl);

            // Keeps requesting pages until one holds fewer items than limit. With limit 100 and
            // 237 items, offsets 0, 100 and 200 return 100, 100 and 37 items. With exactly 200
            // items, a fourth request returns an empty page.
            var moreData = true;
            var currentOffset = offset;

            while (moreData)
            {
                // additionalFilter is appended directly with no separator, so a caller must start
                // it with "&".
                var url = $"{serviceUrl}?limit={limit}&offset={currentOffset}{additionalFilter}";

                var response = _httpClient.GetAsync(url).Result;

                Logger.Debug("Response code received: " + response.StatusCode);

                if (response.IsSuccessStatusCode)
                {
                    var result = response.Content.ReadAsStringAsync().Result;
                    // Each page is yielded before the length check, so a consumer gets this page
                    // even if the next request fails. The page body must be a JSON array, or
                    // GetArrayLength throws.
                    yield return result;

                    // Check if there are more data to retrieve
                    moreData = JsonDocument.Parse(result).RootElement.GetArrayLength() == limit;
                    currentOffset += limit;
                }
                else
                {
                    var errorContent = response.Content.ReadAsStringAsync().Result;
                    throw new Exception($"Failed to get data: {errorContent}");
                }
            }
        }

        /// <summary>
        /// Send a data using a Post request to an API and return the response headers
        /// </summary>
        private Dictionary<string, IEnumerable<string>> PostDataStringApiRestHeaderValue(string serviceUrl,
            string jsonContent)
        {
            // Used only for login. It returns the response headers, not the body, so the token
            // header can be read.
            var headerValues = new Dictionary<string, IEnumerable<string>>();
            Logger.Debug("Sending POST request to api base url " + serviceUrl);

            // Clearing removes the token, the project id and Accept, which leaves the login
            // request free of any previous session's headers.
            _httpClient.DefaultRequestHeaders.Clear();


            // Accept application/json
            _httpClient.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));

            // Create the content to be sent with the POST request
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            // Send the POST request and get the response
            var response = _httpClient.PostAsync(serviceUrl, content).Result;

            Logger.Debug("Response code received: " + response.StatusCode);
            // Only the message headers are copied, not the content headers. A failure throws with
            // the reason phrase rather than the response body.
            if (response.IsSuccessStatusCode)
            {
                foreach (var valueh in response.Headers)
                {
                    headerValues.Add(valueh.Key, valueh.Value);
                }
            }
            else
            {
                // Handle the error case
                throw new Exception($"Failed to post data: {response.ReasonPhrase}");
            }

            // Return the response headers
            return headerValues;
        }

        /// <summary>
        /// Send a data using a Post request to an API
        /// </summary>
        private string PostDataStringApiRest(string serviceUrl, string jsonContent)
        {
            // Leaves the default headers untouched, so the POST carries the current token and
            // project header. Unlike GET failures, errors report the reason phrase instead of the
            // body.
            Logger.Debug("Sending POST request to api base url " + serviceUrl);
            // Create the content to be sent with the POST request
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            // Send the POST request and get the response
            var response = _httpClient.PostAsync(serviceUrl, content).Result;

            Logger.Debug("Response code received: " + response.StatusCode);
            if (response.IsSuccessStatusCode)
            {
                // Return the response content as a string
                return response.Content.ReadAsStringAsync().Result;
            }
            else
            {
                // Handle the error case
                throw new Exception($"Failed to post data: {response.ReasonPhrase}");
            }
        }

        #endregion
            #region unsupported methods
        /// <summary>
        /// Each override in this region throws NotSupportedException when called. Discovery with
        /// this service goes through the public methods above.
        /// </summary>
        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            throw new NotSupportedException();
        }

        public override RepositoryElement GetRepository(string repositoryName)
        {
            throw new NotSupportedException();
        }

        public override DocumentElement GetDocument(string documentId)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
            throw new NotSupportedException();
        }

        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<UserElement> GetUsers()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Throws like the rest of this region, so no server entry point is exposed.
        /// </summary>
        public override ServerElement GetEntryServer()
        {
            throw new NotSupportedException();
        }

        public override RepositoryElement GetEntrySite()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws even when repositoryUid is null; folder content is reached through
        /// GenerateCartographyElement instead.
        /// </summary>
        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
