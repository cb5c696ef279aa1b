/*
 * Maps the content of a Strategy server through its REST API for the cartography layer.
 * OpenConnection must run first. It logs in with the provider's credentials, keeps the returned
 * auth token as a default header on a new HttpClient, and fixes the base URL that every other call
 * builds on. GenerateDiscoverElement lists projects with their folders. GenerateCartographyElement
 * walks one folder recursively, hands documents and reports to the analyzer, then fills folder
 * paths from an ancestor search. The current project travels as a shared default request header,
 * so calls for different projects must not overlap on one instance. The fetch helpers log failures
 * and return null, default or an empty list instead of throwing.
 */
using System.Text.Json;
using Kendo.Mvc.Extensions;
using System.Text.Json.Serialization;
using System.Web;
using CalreVik.Connectivity.Core.Bulkload;
using CalreVik.Connectivity.Core.Cartography.Common;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Core.Common.Connection;
using CalreVik.Connectivity.Core.Helpers;
using CalreVik.Connectivity.Models.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Strategy.Constante;
using CalreVik.Connectivity.Strategy.Model;
using CalreVik.Framework.Exceptions.Technical;
using Element = CalreVik.Connectivity.Models.Cartography.Elements.Reporting.Element;
using System.Net;
using System.Net.Http;
using System.Dynamic;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Connectivity.Core.Http;
using CalreVik.BLL.Services;

namespace CalreVik.Connectivity.Strategy
{
    /// <summary>
    /// Only connection handling, discovery and cartography are implemented here. The other base
    /// members in the unsupported region throw NotSupportedException.
    /// </summary>
    public class StrategyDiscoveryService : ReportingDiscoveryServiceBase
    {
        /// <summary>
        /// Supplies the server name and credentials, and stores the auth token obtained at login.
        /// </summary>
        private StrategyConnectionProvider _provider;
        /// <summary>
        /// Receives documents, reports, attributes, metrics and prompts to analyze. Its project id
        /// is set before each cartography pass.
        /// </summary>
        private StrategyAnalyzer _strategyAnalyzer;
        /// <summary>
        /// The server name without trailing slashes, so "server/" becomes "server". Every endpoint
        /// is appended to it, so it is only valid after OpenConnection.
        /// </summary>
        private string _beginUrl; 
        /// <summary>
        /// Set only by SetProjectId and read only by GetSubFolders, where it prefixes each folder
        /// Uid.
        /// </summary>
        private string _projectId;

        public override void OpenConnection()
        {
            try
            {
                // Trimming avoids a double slash when paths such as "/api/auth/login" are
                // appended.
                _beginUrl = _provider.ServerName.TrimEnd('/');
                Logger.Info("Opening connection to Strategy.");

                // ServicePointManager is process-wide, so this protocol setting affects every
                // connection in the process, not only this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // A new client is created on each open. CloseConnection disposes it, so the
                // instance can be reopened but not used after closing.
                HttpClient = new HttpClient();


                string serializedString = JsonSerializer.Serialize(new StrategyLoginRequest
                {
                    Username = _provider.Login,
                    Password = _provider.Password,
                    LoginMode = 1
                });

                // The token comes back in a response header, not in the body, so the
                // header-returning post helper is used.
                Dictionary<string, IEnumerable<string>> httpResponseHeader = PostDataStringApiRestReturnHeaderValue($"{_beginUrl}/api/auth/login", serializedString);
                // If the header is absent, FirstOrDefault yields a pair with a null Value, and the
                // next call throws. The catch below turns that into the connection exception.
                _provider.AuthenticateToken = httpResponseHeader.FirstOrDefault(h => h.Key == "X-MSTR-AuthToken").Value.FirstOrDefault();

                // Every later request carries the token as a default header, so no call needs to
                // add it itself.
                HttpClient.DefaultRequestHeaders.Add("X-MSTR-AuthToken", _provider.AuthenticateToken);


            }
            catch (Exception ex)
            {
                // Any failure in the steps above, whether HTTP, serialization or a missing token,
                // surfaces as this one technical exception, with the original kept as the inner
                // exception.
                throw new TechnicalException(TechnicalExceptionCodesEnum.ConnectionToStrategyApiRestFailed, "Not possible to connect to strategy api rest, please verify parameters", ex);
            }

        }

        public override void CloseConnection()
        {
            Logger.Info("Closing connection to Strategy.");
            // Afterwards HttpClient cannot send requests until OpenConnection creates a new one.
            HttpClient.Dispose();

        }
        public override IConnectionResult TestConnection()
        {
            var resultConn = new ConnectionResult();
            try
            {
                // The result is true only if OpenConnection completes. Any exception instead adds
                // its message under the "LoggingConnectivityError" key.
                OpenConnection();
                resultConn.IsConnectionOk = true;
            }
            catch (Exception ex)
            {
                resultConn.IsConnectionOk = false;
                resultConn.ReturnMessages.Add(new GlobalConnectivityMessage()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError",
                });
            }
            finally
            {
                // Runs whether or not the open succeeded, so a test never leaves the client open.
                CloseConnection();
            }
            return resultConn;
        }


        public void SetProjectId(string projectId)
        {
            // Headers.Add appends a value rather than replacing it, so the old project id is
            // removed first to keep exactly one.
            HttpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
            HttpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", projectId);
            _projectId = projectId;
        }
        public CartographyResult GenerateDiscoverElement()
        {
            var result = new CartographyResult();
            // A failed or empty projects call returns null, which becomes an empty list, so the
            // result then has no elements.
            var repositories = GetRepositories() ?? new List<RepositoryElement>();
            foreach (var project in repositories)
            {
                // GetFolders takes no project argument. It relies on this header to know which
                // project to list, so the header is switched before each call. It stays set to the
                // last project after the loop.
                HttpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
                HttpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", project.Uid);
                var folders = GetFolders();
                // Null here means the folders call failed or returned nothing, and the project is
                // still returned without children.
                if (folders?.Count > 0)
                {
                    foreach (var folder in folders)
                    {
                        // For project "P" and folder "F", both Uid and InternalIdentifiant are
                        // "P", SQLConstante.DOT and "F" joined.
                        RepositoryElement subfolder = new RepositoryElement
                        {
                            Name = folder.Name,
                            Technology = "Strategy",
                            Description = folder.Description,
                            Uid = project.Uid + SQLConstante.DOT + folder.Id,
                            InternalIdentifiant = project.Uid + SQLConstante.DOT + folder.Id

                        };
                        project.AddElement(subfolder);
                    }
                }

            }

            result.CartographyElements.AddRange(repositories);
            return result;
        }



        public CartographyResult GenerateCartographyElement(string uidProject, string folderId)
        {
            var cartographyResult = new CartographyResult();
            // Any earlier project header is removed before the new one is added, as SetProjectId
            // and GenerateDiscoverElement also do.
            HttpClient.DefaultRequestHeaders.Remove("X-MSTR-ProjectID");
            HttpClient.DefaultRequestHeaders.Add("X-MSTR-ProjectID", uidProject);
            // The analyzer keeps its own project id, separate from the header, for the objects it
            // analyzes in this pass.
            _strategyAnalyzer.ProjetcId = uidProject;
            // Null when the folder walk failed. All later steps tolerate that, and the result then
            // holds no elements.
            List<DocumentElement> documents = GetFolderContent(uidProject, folderId)?.ToList();

            #region Document and Dossier
            // Only documents are matched here. Reports are handled in the next region, and other
            // types collected by the walk are dropped.
            var dualDocuments = documents?.Where(c => c.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypes.Document))?.ToList();
            if (dualDocuments != null)
            {
                foreach (var dualDocument in dualDocuments)
                {
                    // The definition is looked up by the document Uid. A null definition skips
                    // dataset analysis, but prompts are still read and the document is still
                    // added.
                    var strategyData = GetDefinitionOf<StrategyDocumentDossier>(dualDocument);
                    if (strategyData != null)
                    {
                        foreach (var dataSet in strategyData.Datasets)
                        {
                            // Attributes and metrics of a dataset are analyzed only when
                            // AnalyzeIfExistReport returns false and the dataset lists available
                            // objects.
                            if (!_strategyAnalyzer.AnalyzeIfExistReport(dualDocument, dataSet.Id, dataSet.Name) && dataSet.AvailableObjects != null)
                            {
                                _strategyAnalyzer.AnalyzeAttribut(dualDocument, dataSet.AvailableObjects.Where(a => a.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypes.Attribute)));
                                _strategyAnalyzer.AnalyzeMetrics(dualDocument, dataSet.AvailableObjects.Where(a => a.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypes.Metric)));
                            }
                        }
                    }
                    
 
                    // Null prompts, from a failed call, skip prompt analysis. Only prompts whose
                    // lowercased Type equals the name for type code 6 are kept.
                    var prompts = GetDocumentDashboardPrompt(dualDocument.Uid)?.Where(p => p.Type.ToLower() == StrategyObjectTypes.GetObjectTypesName(6));
                    if (prompts != null)
                    {
                        _strategyAnalyzer.AnalyzePrompt(dualDocument, prompts);
                    }
                    cartographyResult.AddElement(dualDocument);
                }
            }
            #endregion

            #region Report
            var reports = documents?.Where(c => c.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypes.Report))?.ToList();
            if (reports != null)
            {
                foreach (var report in reports)
                {
                    // The boolean result is not used for reports. Each report is added regardless
                    // of it.
                    _strategyAnalyzer.AnalyzeIfExistReport(report, report.Uid, report.Name);
                    cartographyResult.AddElement(report);
                }
            }
            #endregion


            // The Uids of all documents and reports go into one search request, instead of one
            // request per element.
            List<string> ids = (cartographyResult.CartographyElements.Select(c => c.Uid)).ToList();
            // The search runs even when the id list is empty.
            var objectsWithAncestors = GetObjectWithAncestor(ids, uidProject);


            if (objectsWithAncestors != null)
            {
                foreach (var element in cartographyResult.CartographyElements)
                {
                    // The match is a substring test on the search result Id, and the first hit
                    // wins. An element with no match keeps an unset Path.
                    var objectWithAncestor = objectsWithAncestors.Result.FirstOrDefault(p => p.Id.Contains(element.Uid));
                    if (objectWithAncestor != null)
                    {
                        // Ancestors are sorted by Level, highest first. For Level 1 "A" and Level
                        // 2 "B", the path becomes "B/A".
                        var listFolders = objectWithAncestor.Ancestors.OrderByDescending(ancestor => ancestor.Level).Select(ancestor => ancestor.Name);
                        // Only DocumentElement has a Path, so other element kinds are skipped
                        // here.
                        if (element is DocumentElement docElement)
                        {
                            docElement.Path = string.Join("/", listFolders); ;
                        }
                    }
                }

            }

            return cartographyResult;
        }




        /// <summary>
        /// Lists folders of the project selected by the current X-MSTR-ProjectID header. It returns
        /// null on an empty body or any failure, after logging.
        /// </summary>
        public List<FolderContent> GetFolders()
        {
            try
            {
                string jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/folders", "");

                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    Logger.Trace("Deserializing FolderContent Data.");

                    return  JsonSerializer.Deserialize<List<FolderContent>>(jsonResponse);
                   
                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Unlike GetFolders, this returns an empty list, not null, on failure or an empty body.
        /// </summary>
        public List<RepositoryElement> GetSubFolders(string folderId)
        {
            var result = new List<RepositoryElement>();

            try
            {
                // The second argument is passed to the GET helper as a query string.
                string jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/folders/{folderId}", "?offset=0&limit=-1&type=8");

                // A null response makes Count throw, and the catch logs it, so the empty list is
                // returned.
                if (jsonResponse.Count() > 0)
                {
                    Logger.Trace("Deserializing FolderContent Data.");
                    var folders = JsonSerializer.Deserialize<List<FolderContent>>( jsonResponse);

                    if (folders != null)
                    {
                        foreach (var folder in folders)
                        {
                            // Uid is prefixed with _projectId from SetProjectId, and
                            // InternalIdentifiant with the parent folderId. A null _projectId
                            // concatenates as an empty string.
                            RepositoryElement subfolder = new RepositoryElement
                            {
                                Name = folder.Name,
                                Technology = "Strategy",
                                Description = folder.Description,
                                Uid = _projectId + SQLConstante.DOT + folder.Id,
                                InternalIdentifiant = folderId + SQLConstante.DOT + folder.Id
                            };
                            result.Add(subfolder);

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return result;
        }
        /// <summary>
        /// Maps each project to a RepositoryElement whose Uid and InternalIdentifiant are both the
        /// project id.
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            try
            {
                string jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/projects");


                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    Logger.Trace("Deserializing Project Data.");

                    // CustomDateTimeConverter is registered so date fields in the project JSON
                    // deserialize.
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };
                    var projects = JsonSerializer.Deserialize<List<StrategyProject>>(jsonResponse, options);

                    if (projects != null)
                    {
                        return projects.ConvertAll(p => new RepositoryElement
                        {
                            Name = p.Name,
                            Description = p.Description,
                            Uid = p.Id,
                            InternalIdentifiant = p.Id
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            // Null here means the call failed or returned an empty body. GenerateDiscoverElement
            // then treats it as an empty list of projects.
            return null;
        }

        /// <summary>
        /// Returns every non-folder item below folderId, depth-first. It returns null if the
        /// first-level request yields no pages or throws.
        /// </summary>
        private IEnumerable<DocumentElement> GetFolderContent(string projectId, string folderId)
        {

            try
            {
                const int maxLimit = 100; 
                // Page size 100 and start offset 0 are passed. Each string returned is
                // deserialized separately as one page of folder items.
                var responses = GetDataStringApiRestWithPagination($"{_beginUrl}/api/folders/{folderId}", maxLimit, 0).ToList();
                if (responses.Count > 0)
                {
                    List<DocumentElement> result = new List<DocumentElement>();
                    foreach (var response in responses)
                    {
                        Logger.Trace("Deserializing Document Data.");
                        var options = new JsonSerializerOptions
                        {
                            Converters = { new CustomDateTimeConverter() }
                        };
                        var documents = JsonSerializer.Deserialize<List<FolderContent>>(response, options);

                        if (documents is not null)
                        {
                            foreach (var document in documents)
                            {
                                // The raw numeric type decides recursion, while stored elements
                                // get the type's name from GetObjectTypesName, which
                                // GenerateCartographyElement later filters on.
                                if (document.Type == (int)StrategyObjectTypes.Folder)
                                {
                                    // Folders are expanded in place by recursing into this method,
                                    // so each returned list holds only non-folder items from every
                                    // nested level. If a subfolder's call fails it returns null,
                                    // and that subfolder is skipped while the rest is kept.
                                    result.AddRange(GetFolderContent(projectId, document.Id) ?? Enumerable.Empty<DocumentElement>());
                                }
                                else
                                {

                                    // The Uid is the raw object id, while InternalIdentifiant adds
                                    // the project as a prefix. DateTime.Parse throws on a
                                    // malformed date, in which case only that item is logged
                                    // and skipped.
                                    try
                                    {
                                    result.Add(new DocumentElement
                                    {
                                        Name = document.Name,
                                        Type = StrategyObjectTypes.GetObjectTypesName(document.Type),
                                        Technology = "Strategy",
                                        Description = document.Description,
                                        Uid = document.Id,
                                        InternalIdentifiant = projectId + SQLConstante.DOT + document.Id,
                                        CreatedAt = DateTime.Parse(document.DateCreated),
                                        LastDateTimeUpdateInTheTool = DateTime.Parse(document.DateModified),
                                        Url = $"{_provider.ServerName}/app/{projectId}/{document.Id}"
                                    });
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
                                    }
  
                                }
                            }
                        }
                    }

                    // An empty list, rather than null, is returned when pages exist but contain no
                    // usable items.
                    return result;
                }

            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Chooses the endpoint from the simple name of T. A T whose name matches no case leaves
        /// the response empty, and default is returned.
        /// </summary>
        public T GetDefinitionOf<T>(CartographyElementBase element)
        {
            try
            {
                string jsonResponse = String.Empty;
                switch (typeof(T).Name)
                {
                    case nameof(StrategyDocumentDossier):
                        try
                        {
                            // The v2 dossier endpoint is tried first. An empty body or an
                            // exception falls back to the documents endpoint.
                            jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/v2/dossiers/{element.Uid}/definition");
                            if (string.IsNullOrEmpty(jsonResponse))
                            {
                                jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/documents/{element.Uid}/definition");
                            }
                            break;
                        }
                        catch (Exception)
                        {
                            // An exception from this fallback call is not caught here. It reaches
                            // the outer catch, which records a warning on the element.
                            jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/documents/{element.Uid}/definition");
                            break;
                        }
                        

                    case nameof(ReportDefinition):
                        {
                            jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/v2/reports/{element.Uid}");
                            break;
                        }
                    case nameof(ReportModel):
                        {
                            jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/reports/{element.Uid}");
                            break;
                        }
                    case nameof(StrategyAttribute):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/attributes/{element.Uid}");
                        break;
                    case nameof(DrillMapModel):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/drillMaps/{element.Uid}");
                        break;
                    case nameof(StrategyMetric):
                        // This call passes showExpressionAs=tokens as its query, so the metric
                        // expression is requested in token form.
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/metrics/{element.Uid}","showExpressionAs=tokens");
                        break;
                    case nameof(StrategyPromptDefinition):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/prompts/{element.Uid}");
                        break;
                    case nameof(Hierarchy):
                        // This endpoint lists the attributes of a hierarchy, unlike the other
                        // cases, which fetch a definition.
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/hierarchies/{element.Uid}/attributes");
                        break;
                    case nameof(Fact):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/facts/{element.Uid}");
                        break;
                    case nameof(TableDefinition):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/model/tables/{element.Uid}");
                        break;
                    case nameof(DataSourceDefinition):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/datasources/{element.Uid}");
                        break;
                    case nameof(ConnectionDefinition):
                        jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/datasources/connections/{element.Uid}");
                        break;
                }

                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    Logger.Trace("Deserializing definition Data.");
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };

                    // One converter-configured options object is used for every type T, so dates
                    // parse the same way for all definitions.
                    return JsonSerializer.Deserialize<T>(jsonResponse, options);
                }
            }
            catch (Exception ex)
            {
                // Failures leave a DocumentAnalysisError warning on the element itself, besides
                // the log, so the problem stays visible in the cartography result.
                element.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("DocumentAnalysisError", ex.Message));
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return default;
        }

        /// <summary>
        /// Reads document prompts. It returns null on an empty body or failure, and the caller then
        /// skips prompt analysis.
        /// </summary>
        private List<StrategyPrompt> GetDocumentDashboardPrompt(string documentId)
        {

            try
            {
                string jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/documents/{documentId}/prompts");

                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    Logger.Trace("Deserializing list of prompt Data.");
                    return JsonSerializer.Deserialize<List<StrategyPrompt>>(jsonResponse);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Same as the document variant, but it uses the reports prompts endpoint.
        /// </summary>
        public List<StrategyPrompt> GetReportPrompt(string reportId)
        {

            try
            {
                string jsonResponse = GetDataStringApiRest($"{_beginUrl}/api/reports/{reportId}/prompts");

                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    Logger.Trace("Deserializing list of prompt Data.");
                    return JsonSerializer.Deserialize<List<StrategyPrompt>>(jsonResponse);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Posts one project entry listing all object ids, and asks for ancestors via the query
        /// flag. It returns null on an empty body or failure.
        /// </summary>
        private SearchResult GetObjectWithAncestor(List<string> ids, string projectId)
        {


            try
            {
                string data = JsonSerializer.Serialize(new ProjectIdAndObjectIdsModel
                {
                    ProjectIdAndObjectIds = new List<ProjectIdAndObjectIds>
                    {
                        new ProjectIdAndObjectIds
                        {
                            ProjectId = projectId,
                            ObjectIds = ids
                        }
                    }

                });
                // The serialized ProjectIdAndObjectIdsModel is sent as the request body.
                string jsonResponse = PostDataStringApiRest($"{_beginUrl}/api/searches/objects?includeAncestors=true",data);

                if (!string.IsNullOrEmpty(jsonResponse))
                {
                    var options = new JsonSerializerOptions
                    {
                        Converters = { new CustomDateTimeConverter() }
                    };
                    Logger.Trace("Deserializing search object Data.");
                    return  JsonSerializer.Deserialize<SearchResult>(jsonResponse, options);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while accessing the Strategy API :{ex.Message}");
            }

            return null;
        }
        #region unsupported methods
        /// <summary>
        /// Each member in this region throws NotSupportedException, so callers must not use these
        /// base operations for Strategy.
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


        public override ServerElement GetEntryServer()
        {
            throw new NotSupportedException();
        }

        public override RepositoryElement GetEntrySite()
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
