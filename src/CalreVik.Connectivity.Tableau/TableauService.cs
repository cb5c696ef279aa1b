/*
 * Loads one Tableau site's workbooks, views, data sources and projects through the REST API into
 * the public collections of TableauService. Each public Extract method sends a GET to the
 * collection endpoint, passing the sign-in token in the X-Tableau-Auth header, and deserializes
 * the XML reply. It then works out the page count from the reply's pagination. When there is more
 * than one page, a private by-page method fetches every page and appends it. Otherwise the first
 * reply is appended directly. Results only accumulate, so calling a method twice stores each item
 * twice, and any status other than OK throws.
 */
using System.Net;
using System.Xml.Serialization;
using CalreVik.Connectivity.Tableau.XmlEntity.Api;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources;
using NLog;
using Tableau.XmlEntity.Api;
using Tableau.XmlEntity.Signin;
using Datasource = CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources.Datasource;
using Pagination = CalreVik.Connectivity.Tableau.XmlEntity.Api.Pagination;
using Project = CalreVik.Connectivity.Tableau.XmlEntity.Api.Project;
using View = Tableau.XmlEntity.Api.View;
using WorkBook = Tableau.XmlEntity.Api.WorkBook;

namespace CalreVik.Connectivity.Tableau;

public class TableauService
{
    /// <summary>
    /// Filled by ExtractWorkBooks and ExtractWorkBooksByPage through AddRange. It is never cleared,
    /// so entries from earlier calls remain.
    /// </summary>
    public List<WorkBook> WorkBooks;
    /// <summary>
    /// One client is reused for every request this instance makes. All calls go through the
    /// synchronous Send, so each Extract method blocks until all of its pages have arrived.
    /// </summary>
    private readonly HttpClient _httpClient = new HttpClient();
    private readonly TableauConnectionProvider _provider;
    private readonly SignIn _signIn;
    private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Keyed by the id of the workbook each view belongs to. Each list keeps views in the order the
    /// pages were read. Views without a workbook id are left out.
    /// </summary>
    public Dictionary<string, List<XmlEntity.Workbook.DataSources.View>> ViewsByWorkbook;
    public List<Project> Projects;
    public List<Datasource> Datasources;

    /// <summary>
    /// The provider supplies the base URL and API version, and the sign-in supplies the site id and
    /// token. Every URL and header below uses these, so sign-in must have happened before any
    /// Extract call.
    /// </summary>
    public TableauService(TableauConnectionProvider provider, SignIn signIn)
    {
        _provider = provider;
        _signIn = signIn;
        WorkBooks = new List<WorkBook>();
        Projects = new List<Project>();
        Datasources = new List<Datasource>();
        ViewsByWorkbook = new Dictionary<string, List<XmlEntity.Workbook.DataSources.View>>();
    }


    /// <summary>
    /// Fetches all workbooks of the site and appends them to WorkBooks.
    /// </summary>
    public void ExtractWorkBooks()
    {
        _logger.Info("GetDocuments");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));
        // Create the request
        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/workbooks";

        // Créer la requête
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        // Add the headers
        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        // Envoyer la requête
        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            Stream stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);

            // For example, TotalAvailable 250 with PageSize 100 gives 2.5, which rounds up to 3
            // pages. With TotalAvailable 0 the result is 0, and the else branch is taken.
            var totalPages = (int)Math.Ceiling((double)document.Pagination.TotalAvailable / document.Pagination.PageSize);
            
            // With several pages, the workbooks already in this first reply are not used and page
            // 1 is requested again. Adding them here as well would store page 1 twice, because the
            // loop appends every page from 1 to totalPages.
            if(totalPages > 1)
            {
                for (int page = 1; page <= totalPages; page++)
                {
                    ExtractWorkBooksByPage(page);
                }
            }
            else
            {
                // This is the single-page case, where the first reply already holds every
                // workbook, so no further request is made.
                WorkBooks.AddRange(document.Workbooks.WorkBook);
            }
        }
        else
        {
            // The status code is not included in the message or the log, so only the resource type
            // identifies the failure.
            var errorMessage = "error request api for workbook";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetDocuments");
    }

    /// <summary>
    /// Fetches all views of the site and groups them by workbook into ViewsByWorkbook. It uses the
    /// same page-count rule as ExtractWorkBooks.
    /// </summary>
    public void ExtractViews()
    {
        _logger.Info("GetViews");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));

        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/views";
        
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        
        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);
            var totalPages = (int)Math.Ceiling((double)document.Pagination.TotalAvailable / document.Pagination.PageSize);
            
            if(totalPages > 1)
            {
                for(int pageNumber = 1; pageNumber <= totalPages; pageNumber ++)
                {
                    ExtractViewsByPage(pageNumber);
                }
            }else
            {
                // With one page, the reply is grouped directly instead of being requested again by
                // page number.
                ReadViewsResponse(document);
            } 
        }
        else
        {
            var errorMessage = "API request error for view retrieval";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetViews");
    }

    /// <summary>
    /// Adds each view in the reply to the list for its workbook id, creating the list on the first
    /// view seen for that workbook. Two views of workbook "w1" end up in one list under "w1".
    /// </summary>
    private void ReadViewsResponse(XmlEntity.Api.Response responseXml)
    {
        foreach (var view in responseXml.Views.View)
        {
            
            string? workbookId = view.Workbook.Id;
            // A view whose workbook reference has no id cannot be keyed. It is logged as a warning
            // and skipped rather than failing the whole page.
            if (workbookId == null)
            {
                _logger.Warn($"Impossible to read view {view.Name} with ID {view.Id} withour workbook ID ");
            }
            else
            {
                // The check keeps Dictionary.Add from throwing on a workbook id already seen on an
                // earlier view or page.
                if (ViewsByWorkbook.ContainsKey(workbookId))
                {
                    ViewsByWorkbook[workbookId].Add(view);
                }
                else
                {
                    ViewsByWorkbook.Add(workbookId, new List<XmlEntity.Workbook.DataSources.View>() { view });
                }
            }
        }
    }

    /// <summary>
    /// Fetches all data sources of the site and appends them to Datasources, following the same
    /// single-page or all-pages pattern.
    /// </summary>
    public void ExtractDataSources()
    {
        _logger.Info("GetDatasources");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));

        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/datasources";

        // Create the request
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        // Add the headers
        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        // Send the request
        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);
            var totalPages = (int)Math.Ceiling((double)document.Pagination.TotalAvailable / document.Pagination.PageSize);
            
            if(totalPages > 1)
            {
                for(int pageNumber = 1; pageNumber <= totalPages; pageNumber ++)
                {
                    ExtractDataSourcesByPage(pageNumber);
                }
            }else
            {
                Datasources.AddRange(document.DataSources.DataSource);
            }   
        }
        else
        {
            var errorMessage = "error request api for dataSource";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetDataSource");
    }

    /// <summary>
    /// Requests one page of views through the pageNumber query parameter, which the callers number
    /// from 1. It hands the reply to ReadViewsResponse, so pages merge into the same dictionary.
    /// </summary>
    private void ExtractViewsByPage(int pageNumber)
    {
        _logger.Info("GetViewsByPage");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));

        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/views?pageNumber={pageNumber}";
        
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);
            ReadViewsResponse(document);
        }
        else
        {
            var errorMessage = $"API request error for retrieving page views. Page n°{pageNumber}";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetViewsByPage");
    } 

    /// <summary>
    /// Requests one page of workbooks and appends it to WorkBooks. It throws on a non-OK status,
    /// which stops the caller's loop and leaves the earlier pages in the list.
    /// </summary>
    private void ExtractWorkBooksByPage(int pageNumber)
    {
        _logger.Info("GetDocumentByPage");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));
        // Create the request
        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/workbooks?pageNumber={pageNumber}";
        
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);
        
        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);

            WorkBooks.AddRange(document.Workbooks.WorkBook);
        }
        else
        {
            var errorMessage = $"error request api for workbook pagenum {pageNumber}";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetDocumentByPage");
    }

    /// <summary>
    /// Requests one page of data sources and appends it to Datasources. A failure throws and stops
    /// the remaining pages, while pages already added stay in the list.
    /// </summary>
    private void ExtractDataSourcesByPage(int pageNumber)
    {
        _logger.Info("GetDatasourcesByPage");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));
        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/datasources?pageNumber={pageNumber}";
        // Create the request
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        
        // Add the headers
        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        // Send the request
        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);

            Datasources.AddRange(document.DataSources.DataSource);
        }
        else
        {
            var errorMessage = $"error request api for dataSource pagenum {pageNumber}";
            _logger.Error(errorMessage);
            throw new Exception(errorMessage);
        }
        _logger.Info("End GetDataSourceByPage");
    }

    /// <summary>
    /// Fetches all projects of the site into Projects. Unlike the other Extract methods, it throws
    /// on a non-OK status without writing an error log entry first.
    /// </summary>
    public void ExtractRepositories()
    {
        _logger.Info("GetRepositories");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));
       
        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/projects";

        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);

            var totalPages = (int)Math.Ceiling((double)document.Pagination.TotalAvailable / document.Pagination.PageSize);
            
            if (totalPages > 1)
            {
                for (int page = 1; page <= totalPages; page++)
                {
                    ExtractRepositoriesByPage(page);
                }
            }
            else
            {
                Projects.AddRange(document.Projects.Project);
            }
        }
        else
        {
            // The thrown message is the only record of this failure, since nothing is logged here.
            throw new Exception("error request api for rtepositories");
        }
        _logger.Info("End GetRepositories");
    }

    /// <summary>
    /// Requests one page of projects by page number and appends it to Projects. It writes only a
    /// start log entry and no end entry.
    /// </summary>
    private void ExtractRepositoriesByPage(int pageNumber)
    {
        _logger.Info("GetDocumentByPage");
        var serializer = new XmlSerializer(typeof(XmlEntity.Api.Response));
        string url = $"{_provider.Url}/api/{_provider.Version}/sites/{_signIn.Credential.Site.Id}/projects?pageNumber={pageNumber}";
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        request.Headers.Add("X-Tableau-Auth", _signIn.Credential.Token);

        using var response = _httpClient.Send(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            var stream = response.Content.ReadAsStream();
            var document = (XmlEntity.Api.Response)serializer.Deserialize(stream);
            // Appending rather than replacing is required, because ExtractRepositories calls this
            // once per page and the pages build up the full list.
            Projects.AddRange(document.Projects.Project);
        }
        else
        {
            throw new Exception($"error request api for repositories page number {pageNumber}");
        }
    }
}
