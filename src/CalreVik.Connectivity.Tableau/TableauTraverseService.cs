/*
 * Runs an import from a Tableau server into cartography elements, sharing all state through
 * private fields. PrepareImport first fills the TableauService catalogs. PrepareWorkbook then
 * picks the workbooks to import, either a project subtree or one workbook named by the provider's
 * Uid, and PrepareViews keeps the views of those workbooks. DownloadDocuments and
 * DownloadDataSources fetch content over the REST API and store it as strings. That content is
 * either a raw XML response or a zip archive unpacked under Pathtemp and scanned for .twb or .tds
 * files. ReadDocuments and ReadDataSources deserialize the stored strings into DocumentElement and
 * SemanticLayerElement objects.
 */
using System.Net;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Tableau.XmlEntity.DataSources;
using Tableau.XmlEntity.Api;
using Tableau.XmlEntity.Signin;
using CalreVik.Connectivity.Tableau.XmlEntity.Api;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources;
using NLog;

namespace CalreVik.Connectivity.Tableau
{
    public class TableauTraverseService
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        #region Properties
        private TableauConnectionProvider _provider;
        private SignIn _signIn;
        private TableauService _tableauService;
        private List<WorkBook> _allWorkbookImport;
        private List<Project> _allProjectImport;
        /// <summary>
        /// Views of the selected workbooks, keyed by workbook id; ReadDocuments reads this map by
        /// the same id.
        /// </summary>
        private Dictionary<string, List<XmlEntity.Workbook.DataSources.View>> _allViewsForWorkbookImport;
        /// <summary>
        /// Downloaded workbook content keyed by workbook id; each entry holds one string per XML
        /// response or per .twb file found in an archive.
        /// </summary>
        private Dictionary<string, List<String>> _responseXmlByWorkbook;
        /// <summary>
        /// Downloaded data source content keyed by the catalog Datasource object, holding one
        /// string per XML response or per .tds file.
        /// </summary>
        private Dictionary<Datasource, List<String>> _responseXmlByDataSource;
        /// <summary>
        /// One client is shared by every synchronous Send in both download loops.
        /// </summary>
        private HttpClient _httpClient = new HttpClient();


        #endregion
        #region Methode

        public TableauTraverseService(TableauConnectionProvider provider,SignIn signin)
        {
            _provider = provider;
            _signIn = signin;
            // The service gets the same provider and sign-in, so its requests use the same server,
            // site and token.
            _tableauService = new TableauService(provider,signin);
            _allWorkbookImport = new List<WorkBook>();
            _allViewsForWorkbookImport = new Dictionary<string, List<XmlEntity.Workbook.DataSources.View>>();
            _allProjectImport = new List<Project>();
            _responseXmlByWorkbook = new Dictionary<string, List<string>>();
            _responseXmlByDataSource = new Dictionary<Datasource, List<string>>();
        }

        /// <summary>
        /// Must run before the Prepare methods, which read the workbook, project and view catalogs
        /// these calls fill.
        /// </summary>
        public void PrepareImport()
        {
            _logger.Debug("begin Prepare Import");
            _tableauService.ExtractWorkBooks();
            _tableauService.ExtractRepositories();
            _tableauService.ExtractViews();
            _logger.Debug("End prepare Import");
        }

        /// <summary>
        /// Makes every project importable; PrepareWorkbook replaces this list when the Uid names a
        /// project.
        /// </summary>
        public void GetAllProjects()
        {
            _allProjectImport = _tableauService.Projects;
        }

        /// <summary>
        /// Set by PrepareWorkbook to the project named by Uid or, when Uid names a workbook, to
        /// that workbook's project.
        /// </summary>
        private Project _project;
        public void PrepareWorkbook()
        {
            _logger.Info("PrepareWorkbook");
            // The Uid can name either a project or a workbook; projects are tried first.
            _project = _tableauService.Projects.FirstOrDefault(p => p.Id == _provider.Uid);
            // Called before the null check because PopulateProjectRepository does nothing on a
            // null project.
            PopulateProjectRepository(_project);
            if (_project != null)
            {
                // The import list is rebuilt as this project and its subtree only, whether or not
                // GetAllProjects ran first.
                _allProjectImport = new List<Project>();
                SearchProjectsImport(_project,_allProjectImport);
                SearchWorkbookImport(_allProjectImport);
            }
            else
            {
                var workbook = _tableauService.WorkBooks.FirstOrDefault(w => w.Id == _provider.Uid);
                if (workbook != null)
                {
                    // In this branch only the one workbook is imported and _allProjectImport is
                    // left as it was, so ReadDocuments finds its project only if that list already
                    // holds it.
                    _project = _tableauService.Projects.FirstOrDefault(p => p.Id == workbook.Project.Id);
                    _allWorkbookImport.Add(workbook);
                }
            }
            _logger.Info("End PrepareWorkbook");
        }

        public void PrepareViews()
        {
            _logger.Info("Prepare views to import");
            // Keeps only entries whose key matches a selected workbook id; views of other
            // workbooks are dropped.
            foreach (var workbook in _tableauService.ViewsByWorkbook)
            {
                if (_allWorkbookImport.Any(wb => wb.Id == workbook.Key))
                {
                    _allViewsForWorkbookImport.Add(workbook.Key,workbook.Value);
                }
            }
            _logger.Info("End Prepare views to import");
        }
        /// <summary>
        /// Builds the project's Repository path by walking parent ids up to the root and prefixing
        /// each ancestor name. Example: Sales with parent Finance, whose parent is Corp with no
        /// parent, gives "Corp/Finance/Sales". The walk stops when a parent id has no project in
        /// the catalog, leaving the path built so far. Only the starting project's Repository is
        /// written.
        /// </summary>
        private void PopulateProjectRepository(Project project)
        {
            if (project != null)
            {
                var childProject = project;
                project.Repository = project.Name;
                while (childProject?.ParentProjectId != null)
                {
                    var newChildProject = _tableauService.Projects.FirstOrDefault(p => p.Id == childProject.ParentProjectId);
                    if (newChildProject == null)
                    {
                        break;
                    }
                    project.Repository = newChildProject.Name + "/" + project.Repository;
                    childProject = newChildProject;
                }
            }
        }

        /// <summary>
        /// Depth-first walk over the catalog that adds children before their parent. Example: A
        /// with child B, and B with child C, yields [C, B, A]. Each added project also gets its
        /// Repository path.
        /// </summary>
        private void SearchProjectsImport(Project project, List<Project> allProjectImportWorkbook)
        {
            var projects = _tableauService.Projects.Where(p => p.ParentProjectId == project.Id);
            if (projects.Any())
            {
                foreach (Project childProject in projects)
                {
                    SearchProjectsImport(childProject, allProjectImportWorkbook);
                }
            }
            PopulateProjectRepository(project);
            allProjectImportWorkbook.Add(project);
        }
        private void SearchWorkbookImport(List<Tableau.XmlEntity.Api.Project> allProjectImport)
        {
            foreach (Tableau.XmlEntity.Api.Project project in allProjectImport)
            {
                // Workbooks without a Project are skipped; each workbook is matched to its own
                // project id.
                var workbooks = _tableauService.WorkBooks.Where(w => w.Project != null && w.Project.Id == project.Id);
                _allWorkbookImport.AddRange(workbooks);
            }
        }

        public void DownloadDataSources()
        {
            // The data source catalog is loaded here, not in PrepareImport, so this method needs
            // no earlier step.
            _tableauService.ExtractDataSources();
            // Removes Pathtemp and Pathtemp.zip left by an earlier run before any archive is
            // written.
            CleanUpTemporaryDirectory(_provider.Pathtemp);
            _logger.Info("Download DataSources");
            foreach (Datasource dataSource in _tableauService.Datasources)
            {
                try
                {
                    // Builds {Url}/api/{Version}/sites/{site id}/datasources/{id}/content with the
                    // site id from the sign-in response.
                    var url = string.Format("{0}/api/{1}/sites/{2}/datasources/{3}/content", _provider.Url,
                        _provider.Version, _signIn.Credential.Site.Id, dataSource.Id);
                    using var requestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                    // Every request carries the sign-in token; the loop does not sign in again.
                    requestMessage.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);
                    using var response = _httpClient.Send(requestMessage);
                    // A non-OK status is thrown into the catch below, which logs it and goes on to
                    // the next data source, so one failure never stops the loop.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var stream = response.Content.ReadAsStream();

                        // The response media type selects the handling: plain XML is stored as it
                        // is, and an octet stream is treated as a zip archive.
                        var mediaType = response.Content.Headers.ContentType.MediaType;
                        if (mediaType.Equals("application/xml"))
                        {
                            var content = new StreamReader(stream).ReadToEnd();
                            if (_responseXmlByDataSource.ContainsKey(dataSource))
                            {
                                _responseXmlByDataSource[dataSource].Add(content);
                            }
                            else
                            {
                                _responseXmlByDataSource.Add(dataSource,new List<string>(){content});
                            }
                        }
                        else if (mediaType.Equals("application/octet-stream"))
                        {
                            if (!Directory.Exists(_provider.Pathtemp))
                            {
                                Directory.CreateDirectory(_provider.Pathtemp);
                            }
                            // The extract folder and the archive sit side by side under Pathtemp,
                            // named by the data source id. CleanUpTemporaryDirectory appends
                            // ".zip" to the folder path, so one call removes both.
                            var extractFolderPath = Path.Combine(_provider.Pathtemp,dataSource.Id);
                            var archiveFilePath = Path.Combine(_provider.Pathtemp, dataSource.Id+".zip");
                            using (var fileStream = new FileStream(archiveFilePath, FileMode.Create, FileAccess.Write))
                            {
                                stream.CopyTo(fileStream);
                            }

                            if (!File.Exists(archiveFilePath)) {  
                                throw new Exception("not possible extract file");
                            }

                            new FastZip().ExtractZip(archiveFilePath, extractFolderPath, string.Empty);
                            var file = new DirectoryInfo(extractFolderPath);

                            // Every .tds file in the archive, nested folders included, adds one
                            // string for this data source.
                            foreach (var fi in file.GetFiles("*.tds", SearchOption.AllDirectories))
                            {
                                var contentbis = File.ReadAllText(fi.FullName);
                                if (_responseXmlByDataSource.ContainsKey(dataSource))
                                {
                                    _responseXmlByDataSource[dataSource].Add(contentbis);
                                }
                                else
                                {
                                    _responseXmlByDataSource.Add(dataSource,new List<string>() { contentbis });
                                }
                            }
                            CleanUpTemporaryDirectory(extractFolderPath);
                       
                        }
                        else
                        {
                            _logger.Error("Response it's not xml or stream repsonse");
                        }
                    }
                    else
                    {
                        throw new Exception();
                    }
                    
                }
                catch (Exception e)
                {
                    _logger.Error(e, "error for download file");
                }
                
            }
            _logger.Info("End Download DataSources");
        }
        
        /// <summary>
        /// Deletes path + ".zip" and the folder at path with its contents. Example: "tmp/abc"
        /// removes "tmp/abc.zip" and "tmp/abc/". Failures are only logged as warnings, so cleanup
        /// never aborts a download loop.
        /// </summary>
        private void CleanUpTemporaryDirectory(string path)
        {
            try
            {
                string archiveFilePath = path + ".zip";
                if (File.Exists(archiveFilePath))
                {
                    File.Delete(archiveFilePath);
                }
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Error while deleting temporary files");
            }
           
        }

        /// <summary>
        /// Iterates _allWorkbookImport, so PrepareWorkbook must run first or nothing is downloaded.
        /// </summary>
        public void DownloadDocuments()
        {
            _logger.Info("DownloadDocuments");
            CleanUpTemporaryDirectory(_provider.Pathtemp);
            foreach (WorkBook workbook in _allWorkbookImport)
            {
                try
                {
                    // includeExtract=false asks the server to leave data extracts out of the
                    // workbook download.
                    var url = string.Format("{0}/api/{1}/sites/{2}/workbooks/{3}/content?includeExtract=false", _provider.Url,
                        _provider.Version, _signIn.Credential.Site.Id, workbook.Id);
                    using var requestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                    requestMessage.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);
                    // As with data sources, a non-OK status is thrown and caught per workbook, and
                    // the loop goes on.
                    using var response = _httpClient.Send(requestMessage);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var stream = response.Content.ReadAsStream();

                        var mediaType = response.Content.Headers.ContentType.MediaType;
                        if (mediaType.Equals("application/xml"))
                        {
                            var content = new StreamReader(stream).ReadToEnd();
                            if (_responseXmlByWorkbook.ContainsKey(workbook.Id))
                            {
                                _responseXmlByWorkbook.FirstOrDefault(r => r.Key == workbook.Id).Value.Add(content);
                            }
                            else
                            {
                                _responseXmlByWorkbook.Add(workbook.Id,new List<string>(){content});
                            }
                        }
                        else if (mediaType.Equals("application/octet-stream"))
                        {
                            if (!Directory.Exists(_provider.Pathtemp))
                            {
                                Directory.CreateDirectory(_provider.Pathtemp);
                            }
                            // Same layout as the data source download: the folder and the .zip are
                            // both named by the workbook id under Pathtemp.
                            var extractFolderPath = Path.Combine(_provider.Pathtemp,workbook.Id);
                            var archiveFilePath = Path.Combine(_provider.Pathtemp, workbook.Id+".zip");
                            using (var fileStream = new FileStream(archiveFilePath, FileMode.Create, FileAccess.Write))
                            {
                                stream.CopyTo(fileStream);
                            }

                            if (!File.Exists(archiveFilePath)) {  
                                throw new Exception("not possible extract file");
                            }

                            new FastZip().ExtractZip(archiveFilePath, extractFolderPath, string.Empty);
                            var file = new DirectoryInfo(extractFolderPath);

                            // Each .twb file found, nested folders included, becomes one more
                            // entry for this workbook id.
                            foreach (var fi in file.GetFiles("*.twb", SearchOption.AllDirectories))
                            {
                                var contentbis = File.ReadAllText(fi.FullName);
                                
                                if (_responseXmlByWorkbook.ContainsKey(workbook.Id))
                                {
                                    _responseXmlByWorkbook
                                        .FirstOrDefault(r => r.Key == workbook.Id).Value.Add(contentbis);
                                }
                                else
                                {
                                    _responseXmlByWorkbook.Add(workbook.Id,new List<string>() { contentbis });
                                }
                            }
                            CleanUpTemporaryDirectory(extractFolderPath);
                       
                        }
                        else
                        {
                            _logger.Error("Response it' not xml or stream repsonse");
                        }
                    }
                    else
                    {
                        throw new Exception();
                    }
                    
                }
                catch (Exception e)
                {
                    _logger.Error(e, "error for download file");
                }
            }
            _logger.Info("End DownloadDocuments");
        }

        /// <summary>
        /// Creates one DocumentElement for each stored string. A workbook whose archive held two
        /// .twb files therefore yields two elements with the same Uid.
        /// </summary>
        public List<ICartographyElement> ReadDocuments()
        {
            var xmlSer = new XmlSerializer(typeof(WorkBookFile));
            List<ICartographyElement> documents = new List<ICartographyElement>();
            foreach (var workbooksXml in _responseXmlByWorkbook)
            {
                foreach (var datum in workbooksXml.Value)
                {
                    var document = _tableauService.WorkBooks.First(w => w.Id == workbooksXml.Key);
                    if (document == null)
                    {
                        _logger.Error("Cannot find the document "+workbooksXml.Key+". Please check your rights on Tableau");
                        continue;
                    }
                    // Path and identifier come from the imported project's Repository. Example:
                    // Repository "Corp/Finance" and name "Revenue" give InternalIdentifiant
                    // "Corp/Finance.Revenue".
                    var project = _allProjectImport.FirstOrDefault(p => p.Id == document.Project.Id);
                    var documentElement = new DocumentElement()
                    {
                        Name = document.Name,
                        Uid = workbooksXml.Key,
                        Technology = "Tableau",
                        Path = project?.Repository,
                        InternalIdentifiant = project?.Repository+"."+document.Name
                    };
                    try
                    {
                        WorkBookFile workbookFile;
                        using (TextReader reader = new StringReader(datum))
                        {
                            workbookFile = (WorkBookFile)xmlSer.Deserialize(reader);
                        }
                        var workBookFileAnalyseService = new WorkBookFileAnalyseService();
                        // This lookup needs PrepareViews to have stored views for the workbook id;
                        // a missing key raises here and lands in the catch below.
                        var views = _allViewsForWorkbookImport[workbooksXml.Key];
                        workBookFileAnalyseService.AnalyzeDocument(documentElement, workbookFile, workbooksXml.Key,views);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e.Message ?? "");
                        // On any analysis failure the element is still returned, with a
                        // DocumentAnalysisError warning instead of the analysis results.
                        documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("DocumentAnalysisError", ""));
                    }
                    
                    if (documentElement != null)
                    {
                        documents.Add(documentElement);
                    }
                }
            }

            return documents;
        }

        public List<ICartographyElement> ReadDataSources()
        {
            var xmlSer = new XmlSerializer(typeof(Datasource));
            List<ICartographyElement> semanticLayers = new List<ICartographyElement>();
            foreach (var dataSourcesXml in _responseXmlByDataSource)
            {
                foreach (var datum in dataSourcesXml.Value)
                {
                    // Only data sources in the imported projects are kept; others are logged and
                    // skipped.
                    var project = _allProjectImport.FirstOrDefault(p => p.Id == dataSourcesXml.Key.Project.Id);
                    if (project == null)
                    {
                        _logger.Error("Cannot find project with ID "+dataSourcesXml.Key.Project.Id+". Please check your rights on Tableau");
                        continue;
                    }
                    // Recomputes the Repository path, since the project may have come from
                    // GetAllProjects without one.
                    PopulateProjectRepository(project);
                    if (dataSourcesXml.Key == null)
                    {
                        _logger.Error("Cannot find datasource with ID "+dataSourcesXml.Key.Id+". Please check your rights on Tableau");
                        continue;
                    }
                    // Metadata comes from the catalog entry, while Uid and server come from the
                    // downloaded content below.
                    var dataSourceSemanticLayer = CreateSemanticLayer(dataSourcesXml.Key,project);
                    if (dataSourceSemanticLayer == null)
                    {
                        _logger.Error("Cannot find datasource with ID "+dataSourcesXml.Key.Location.Id+". Please check your rights on Tableau");
                        continue;
                    }
                    try
                    {
                        Datasource datasource;
                        using (TextReader reader = new StringReader(datum))
                        {
                            datasource = (Datasource)xmlSer.Deserialize(reader);
                        }
                        // The Uid is the Location id from the content, wrapped in square brackets,
                        // so "x1" becomes "[x1]".
                        dataSourceSemanticLayer.Uid = "[" + datasource.Location.Id + "]";
                        dataSourceSemanticLayer.ServerName = datasource.Connection.Server;
                        var workBookFileAnalyseService = new WorkBookFileAnalyseService();
                        workBookFileAnalyseService.AnalyzeDataSource(dataSourceSemanticLayer, datasource);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e.Message ?? "");
                        // As for documents, a failed analysis keeps the layer and adds a
                        // SemanticLayerAnalysisError warning.
                        dataSourceSemanticLayer.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("SemanticLayerAnalysisError", ""));
                    }
                    
                    if (dataSourceSemanticLayer != null)
                    {
                        semanticLayers.Add(dataSourceSemanticLayer);
                    }
                }
            }

            return semanticLayers;
        }

        /// <summary>
        /// Returns null for a data source with no name, which ReadDataSources skips. The dates are
        /// parsed from the catalog strings, and InternalIdentifiant joins the project path and the
        /// name with a dot.
        /// </summary>
        private SemanticLayerElement CreateSemanticLayer(Datasource dataSource, Project project)
        {
            if (string.IsNullOrEmpty(dataSource.Name))
            {
                return null;
            }
            var semanticLayer = new SemanticLayerElement()
            {
                Name = dataSource.Name,
                Path = project.Repository,
                CreatedAt = DateTime.Parse(dataSource.CreatedAt),
                UpdatedAt = DateTime.Parse(dataSource.UpdatedAt),
                HasExtracts = dataSource.HasExtracts,
                Description = dataSource.Description,
                SemanticLayerType = "Tableau",
                InternalIdentifiant = project.Repository+"."+dataSource.Name
            };
            return semanticLayer;
        }

        #endregion
    }

   
}
