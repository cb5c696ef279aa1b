/*
 * Maps Power BI content into cartography elements, either from a Power BI Report Server over its
 * REST v2.0 API or from the Power BI cloud API. OpenConnection must run first: it picks the mode
 * from the provider, sets _beginUrl and authenticates the shared HttpClient, either with a
 * service-principal bearer header or with Windows default credentials. GenerateCartographyElement
 * then builds repository elements (folders or workspaces) holding document elements (reports). The
 * remaining public methods fetch single resources for callers: datasets, data sources, scan
 * requests and results, and report files. Other methods unzip report files in memory or on disk
 * and deserialize their Layout entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Xml.Serialization;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Core.DependencyInjection;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.PowerBI.Model;
using CalreVik.Connectivity.PowerBI.Model.DataModel;
using CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel;
using CalreVik.Connectivity.PowerBI.Model.ReportRdl;
using CalreVik.Connectivity.PowerBI.Model.ScanResultModel;
using DataSource = CalreVik.Connectivity.PowerBI.Model.ReportRdlModel.DataSource;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem.Types;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.Connectivity.PowerBI;

/// <summary>
/// Every API helper logs and swallows its own exceptions and returns null, an empty list or a
/// NotFound status, so callers must check for those values. Only OpenConnection and the
/// file-extraction steps let exceptions escape.
/// </summary>
public class PBIDiscoveryService : ReportingDiscoveryServiceBase
{
    /// <summary>
    /// Supplies the mode (OnPremise), the server name and virtual folder for on-premise, and the
    /// tenant, application id and secret for the cloud.
    /// </summary>
    private readonly PBIConnectionProvider _provider;

    private const string PbiApiBaseUrl = "https://api.powerbi.com/v1.0/myorg/";
    private const string AuthorityUrl = "https://login.windows.net/common/oauth2/authorize";
    private const string ResourceUrl = "https://analysis.windows.net/powerbi/api";

    /// <summary>
    /// Root of the REST API for the current mode, ending with a slash; it is null until
    /// OpenConnection has run, so on-premise calls made before then build relative, unusable URLs.
    /// </summary>
    private string _beginUrl;
    /// <summary>
    /// Root folder for locally stored .pbix files, joined with backslash separators, so a value is
    /// expected to end with a separator.
    /// </summary>
    private string _workPath;

    /// <summary>
    /// The base class receives the logger and a null second argument; HttpClient, Logger and the
    /// REST helpers used below come from it.
    /// </summary>
    public PBIDiscoveryService(PBIConnectionProvider provider, ILogger logger) : base(logger, null)
    {
        _provider = provider;
    }

    /// <summary>
    /// Dispatches on the same OnPremise flag that OpenConnection used, so the mode must not change
    /// between the two calls.
    /// </summary>
    public CartographyResult GenerateCartographyElement()
    {
        if (!_provider.OnPremise)
        {
            return GenerateCartographyElementCloud();
        }

        return GenerateCartographyElementOnpremise();
    }

    private CartographyResult GenerateCartographyElementOnpremise()
    {
        var cartographyResult = new CartographyResult();
        // A null result means the call failed or returned no folders; either way an empty result
        // is returned.
        var folders = GetAccessibleFolder();
        if (folders == null)
        {
            return cartographyResult;
        }

        // Each folder is kept together with its element so that the second pass can read
        // ParentFolderId, which the element does not hold.
        var repositoryElements = new List<(Folder Folder, RepositoryElement Element)>();

        foreach (var folder in folders.Value)
        {
            var repositoryElement = new RepositoryElement
            {
                Uid = folder.Id,
                Name = folder.Name
            };

            // Only items whose Type is exactly "PowerBIReport" or "Report" become documents; other
            // catalog types are dropped. The null-conditional returns null instead of throwing if
            // the lookup yields nothing.
            var items = GetAccessibleCatalogItems(folder)?.Where(w => w.Type == "PowerBIReport" || w.Type == "Report");
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Path holds only the immediate folder name, not the full folder chain;
                    // GetLayoutFileFromPBIX and GetReportFileInDirectory use it to find the local
                    // .pbix file.
                    var documentElement = new DocumentElement
                    {
                        Uid = item.Id,
                        Name = item.Name,
                        Path = folder.Name,
                        Technology = "Power BI",
                        Type = item.Type
                    };

                    repositoryElement.AddElement(documentElement);
                }
            }

            repositoryElements.Add((folder, repositoryElement));
        }

        // The second pass runs after all elements exist, so a child can attach to its parent
        // whatever order the API listed them in. For example, with A (no parent) and B
        // (ParentFolderId = A's Id), B is added under A, and only A reaches CartographyElements.
        foreach (var (folder, repositoryElement) in repositoryElements)
        {
            // When no folder matches, FirstOrDefault returns the default tuple, whose Element is
            // null; this sends folders with no listed parent to the root.
            var itemParentfolder =
                repositoryElements.FirstOrDefault(e => e.Element.Uid == folder.ParentFolderId).Element;
            if (itemParentfolder != null)
            {
                ((RepositoryElement)itemParentfolder).AddElement(repositoryElement);
            }
            else
            {
                cartographyResult.CartographyElements.Add(repositoryElement);
            }
        }

        return cartographyResult;
    }

    public Folders GetAccessibleFolder()
    {
        // Relies on _beginUrl ending with a slash, for example the on-premise root ending in
        // api/v2.0/.
        var requestUrl = _beginUrl + "folders";
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Debug("Deserializing folder Data.");
                var folder = JsonConvert.DeserializeObject<Folders>(result);
                // An empty folder list is treated like a failed call and returns null, not an
                // empty Folders object.
                if (folder != null && folder.Value != null && folder.Value.Any())
                {
                    Logger.Debug("Number of folder received from the API: " + folder.Value.Count);
                    return folder;
                }
            }

            Logger.Debug("No content received while reading the folder");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Pages through the folder's catalog items ten at a time and stops at the first empty page,
    /// empty response or exception; whatever was gathered before a failure is still returned.
    /// </summary>
    public List<CatalogItem> GetAccessibleCatalogItems(Folder folder)
    {
        const int top = 10;
        var skip = 0;
        var res = string.Empty;
        var catalogsItem = new List<CatalogItem>();
        do
        {
            // skip counts pages, and the OData offset is skip * top: the first request uses
            // $skip=0, the third uses $skip=20.
            var requestUrl = $"{_beginUrl}folders/{folder.Id}/CatalogItems?$top={top}&$skip={skip * top}";
            try
            {
                res = GetDataStringApiRest(requestUrl);

                if (!string.IsNullOrEmpty(res))
                {
                    Logger.Debug("Deserializing CatalogItems Data.");
                    var catalogs = JsonConvert.DeserializeObject<CatalogItems>(res);
                    if (catalogs != null && catalogs.Value != null && catalogs.Value.Any())
                    {
                        Logger.Debug("Number of CatalogItems received from the API: " + catalogs.Value.Count);
                        catalogsItem.AddRange(catalogs.Value);
                    }
                    else
                    {
                        // Clearing res ends the do-while loop after a page with no items.
                        res = string.Empty;
                    }

                    skip++;
                }

                // This line runs after every request, including ones that returned items.
                Logger.Debug("No content received while reading the CatalogItems");
            }
            catch (Exception e)
            {
                Logger.Error("Error while accessing the Power BI API :" + e.Message);
                res = string.Empty;
            }
        } while (!string.IsNullOrEmpty(res));

        return catalogsItem;
    }

    public ReportRdl GetTheReportFileOnPremise(string reportId)
    {
        // Fetches a paginated report's raw RDL definition by id and deserializes it as XML into
        // ReportRdl.
        var requestUrl = _beginUrl + "Reports(" + reportId + ")/Content/$Value";
        try
        {
            var file = GetDataStringApiRest(requestUrl);
            // Only null is checked here; an empty string makes Deserialize throw, and the catch
            // below turns that into a null result.
            if (file != null)
            {
                var serializer = new XmlSerializer(typeof(ReportRdl));
                using var reader = new StringReader(file);

                // Désérialiser le contenu du fichier en objet
                return (ReportRdl)serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Returns the raw .pbix stream of a Power BI report hosted on-premise; the caller owns it and
    /// must dispose it.
    /// </summary>
    public Stream GetThePowerBIReportFileOnPremise(string reportId,
        DocumentElement documentElement)
    {
        var requestUrl = _beginUrl + "PowerBIReports(" + reportId + ")/Content/$Value";

        try
        {
            var file = GetDataStreamApiRest(requestUrl);
            if (file != null)
            {
                Logger.Debug("The export of the power bi catalog");
                return file;
            }
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);

            // The warning is recorded on the document only when an exception occurs; a null stream
            // without an exception adds no message.
            documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>(
                "CouldNotFindOrDownloadReportFile", e.Message));
        }

        return null;
    }

    public List<DataSource> GetDatasourcesInServer()
    {
        // _beginUrl already ends with a slash, so the resulting URL holds a double slash before
        // DataSources; the same pattern is used for the other dataset and data-source URLs below.
        var requestUrl = _beginUrl + "/DataSources";
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Debug("Deserializing DataSource Data.");
                var datasets = JsonConvert.DeserializeObject<DataSources>(result);
                if (datasets != null && datasets.Value != null)
                {
                    // Unlike the folder lookup, an empty list is returned as is, not as null.
                    return datasets.Value;
                }
            }

            Logger.Debug("No content received while reading the DataSource");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    public List<CalreVik.Connectivity.PowerBI.Model.DataSet> GetDatasets()
    {
        var requestUrl = _beginUrl + "/DataSets";

        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Debug("Deserializing Dataset Data.");
                var datasets = JsonConvert.DeserializeObject<DataSets>(result);
                if (datasets != null && datasets.Value != null)
                {
                    return datasets.Value;
                }
            }

            Logger.Debug("No content received while reading the DataSets");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    public SharedDataSetFile GetDatasetContent(string path)
    {
        // Downloads a shared dataset definition and deserializes the XML into SharedDataSetFile;
        // the raw text is also written to the console.
        var requestUrl = _beginUrl + "/DataSets(" + path + ")/Content/$value";
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Console.WriteLine(result);
                // Créer un sérialiseur XML pour la classe SharedDataSetFile
                var serializer = new XmlSerializer(typeof(SharedDataSetFile));

                using (var reader = new StringReader(result))
                {
                    // Désérialiser le contenu du fichier en objet SharedDataSetFile
                    return (SharedDataSetFile)serializer.Deserialize(reader);
                }
            }

            Logger.Debug("No content received while reading the DataSets");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Returns only the first data source of the dataset.
    /// </summary>
    public DataSource GetDataSourceInDataset(string path)
    {
        var requestUrl = _beginUrl + "/DataSets(" + path + ")/DataSources";

        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Debug("Deserializing Datasource Data.");
                var dataSources = JsonConvert.DeserializeObject<DataSources>(result);
                if (dataSources != null && dataSources.Value != null)
                {
                    // An empty list makes First throw; the catch below turns that into null.
                    return dataSources.Value.First();
                }
            }

            Logger.Debug("No content received while reading the DataSets");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Downloads a data source definition by id and deserializes its XML into DataSourceDefinition,
    /// after echoing the raw text to the console.
    /// </summary>
    public DataSourceDefinition GetDataSourceContent(string id)
    {
        var requestUrl = _beginUrl + "/DataSources(" + id + ")/Content/$value";
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Debug("Deserializing Datasource content.");
                Console.WriteLine(result);
                // Créer un sérialiseur XML pour la classe DataSourceDefinition
                var serializer = new XmlSerializer(typeof(DataSourceDefinition));

                using (var reader = new StringReader(result))
                {
                    // Désérialiser le contenu du fichier en objet DataSourceDefinition
                    return (DataSourceDefinition)serializer.Deserialize(reader);
                }
            }

            Logger.Debug("No content received while reading the dataSource content");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Produces a flat list: one repository per workspace holding its reports, with no nesting and
    /// no Path or Type on the documents, unlike the on-premise branch.
    /// </summary>
    private CartographyResult GenerateCartographyElementCloud()
    {
        var cartographyResult = new CartographyResult();
        var workSpaces = GetAccessibleWorkSpaces();
        if (workSpaces == null)
        {
            return cartographyResult;
        }

        foreach (var workSpace in workSpaces.value)
        {
            var repositoryElement = new RepositoryElement
            {
                Uid = workSpace.id,
                Name = workSpace.name
            };
            // Whether the admin endpoint answered is discarded here; only the report list matters.
            var reports = GetUserReportsForWorkSpace(workSpace, out _);
            if (reports != null)
            {
                foreach (var report in reports.value)
                {
                    var documentElement = new DocumentElement
                    {
                        Uid = report.id,
                        Name = report.name
                    };

                    repositoryElement.AddElement(documentElement);
                }
            }

            cartographyResult.CartographyElements.Add(repositoryElement);
        }

        return cartographyResult;
    }

    public WorkSpaces GetAccessibleWorkSpaces()
    {
        // Uses the fixed cloud base URL instead of _beginUrl, so it depends only on the
        // Authorization header that OpenConnectionServicePrincipal set.
        const string requestUrl = $"{PbiApiBaseUrl}groups";
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Trace("Deserializing Workspace Data.");
                var workspace = JsonConvert.DeserializeObject<WorkSpaces>(result);
                if (workspace != null && workspace.value != null && workspace.value.Any())
                {
                    Logger.Trace("Number of Workspace received from the API: " + workspace.value.Count);
                    return workspace;
                }
            }

            Logger.Trace("No content received while reading the workspaces");
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Tries the admin endpoint first, which lists every report in the workspace; any non-OK status
    /// falls back to the user endpoint. isAdminRight reports which endpoint supplied the body.
    /// </summary>
    public Reports GetUserReportsForWorkSpace(WorkSpace workSpace, out bool isAdminRight)
    {
        var requestUrlForAdmin = $"{PbiApiBaseUrl}admin/groups/{workSpace.id}/reports";
        var requestUrlForUser = $"{PbiApiBaseUrl}groups/{workSpace.id}/reports";
        try
        {
            Logger.Debug("Retrieving data from api base url " + requestUrlForAdmin);
            var response = HttpClient.GetAsync(requestUrlForAdmin).Result;
            Logger.Debug("Response code received: " + response.StatusCode);
            string result;

            // Only a 200 counts as admin access. For the user fallback the status is not checked,
            // so an error body reaches the deserializer and either fails or yields no reports.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                result = response.Content.ReadAsStringAsync().Result;
                isAdminRight = true;
            }
            else
            {
                response = HttpClient.GetAsync(requestUrlForUser).Result;
                result = response.Content.ReadAsStringAsync().Result;
                isAdminRight = false;
            }

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Trace("Deserializing Workspace content.");
                var reports = JsonConvert.DeserializeObject<Reports>(result);
                if (reports != null && reports.value != null && reports.value.Any())
                {
                    Logger.Trace("Number of reports received from the API: " + reports.value.Count);
                    return reports;
                }
            }

            Logger.Trace("No content received while reading the workspace content having the name " + workSpace.name +
                         " and the Id " + workSpace.id);
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        // Reached on exceptions or on an empty report list, so false is returned here even after
        // the admin endpoint answered OK.
        isAdminRight = false;
        return null;
    }

    /// <summary>
    /// Starts an asynchronous admin metadata scan of the given workspaces, requesting lineage, data
    /// source details, dataset schema and expressions. The returned id is later passed to
    /// GetScanRequestStatus and GetScanResult.
    /// </summary>
    public (ScanRequest, HttpStatusCode) GetScanId(List<WorkSpace> workSpaces)
    {
        var requestUrl = $"{PbiApiBaseUrl}admin/workspaces/getInfo?lineage=true&datasourceDetails=true&datasetSchema=true&datasetExpressions=true";

        // Builds a JSON body with a single workspaces array of ids, using System.Text.Json here,
        // whereas responses are read with Newtonsoft.
        var workspacesPostJson = System.Text.Json.JsonSerializer.Serialize(new WorkspacesPost()
            { workspaces = workSpaces.Select(w => w.id).ToArray() });

        try
        {
            Logger.Trace("Retrieving data from api base url " + requestUrl);

            // Adds to the shared client's default headers, so each call appends another Accept
            // entry that stays for all later requests.
            HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var response = PostDataStringAndStatusApiRest(requestUrl, workspacesPostJson);
            Logger.Trace("Response code received: " + response.HttpStatusCode);

            // Forbidden returns an empty ScanRequest rather than null, so a caller can tell
            // missing admin rights apart from other failures by the status.
            if (response.HttpStatusCode == HttpStatusCode.Forbidden)
            {
                return (new ScanRequest(), response.HttpStatusCode);
            }

            if (!string.IsNullOrEmpty(response.Result))
            {
                try
                {
                    Logger.Trace("Deserializing Workspace content.");
                    var scanRequestResult = JsonConvert.DeserializeObject<ScanRequest>(response.Result);
                    if (scanRequestResult != null)
                    {
                        Logger.Trace("The id of the scan request is: " + scanRequestResult.id);
                        return (scanRequestResult, response.HttpStatusCode);
                    }
                    return (null, response.HttpStatusCode);
                }
                catch (Exception e)
                {
                    Logger.Trace("Error while accessing the Power BI API : " + e.Message);
                    // A body that fails to deserialize is reported as NotFound, hiding the real
                    // status code.
                    return (null, HttpStatusCode.NotFound);
                }
            }
            return (null, response.HttpStatusCode);
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return (null, HttpStatusCode.NotFound);
    }

    /// <summary>
    /// Returns only the status string of the scan; a null result means no content or an error, not
    /// an unfinished scan.
    /// </summary>
    public string GetScanRequestStatus(string scanId)
    {
        var requestUrl = $"{PbiApiBaseUrl}admin/workspaces/scanStatus/" + scanId;
        try
        {
            var result = GetDataStringApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result))
            {
                Logger.Trace("Deserializing Workspace content.");
                var scanResult = JsonConvert.DeserializeObject<ScanRequest>(result);
                if (scanResult != null)
                {
                    Logger.Trace("The Power Bi metadata scan result completed");
                    return scanResult.status;
                }
            }

            Logger.Trace("No content received while requesting a scan result for the scan status having the id " +
                         scanId);
        }
        catch (Exception e)
        {
            Logger.Error("Error while accessing the Power BI API :" + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Pairs the deserialized scan with the real HTTP status; any failure, including a non-empty
    /// body that does not deserialize, becomes (null, NotFound). Errors are logged at Trace level
    /// only.
    /// </summary>
    public (ScanResult, HttpStatusCode) GetScanResult(string scanId)
    {
        var requestUrl = $"{PbiApiBaseUrl}admin/workspaces/scanResult/" + scanId;
        try
        {
            var result = GetDataStringAndStatusApiRest(requestUrl);

            if (!string.IsNullOrEmpty(result.Result))
            {
                Logger.Trace("Deserializing Workspace content.");
                var scanResult = JsonConvert.DeserializeObject<ScanResult>(result.Result);
                if (scanResult != null)
                {
                    Logger.Trace("The Power Bi metadata scan result completed");
                    return (scanResult, result.HttpStatusCode);
                }
            }

            Logger.Trace("No content received while requesting a scan result for the scan status having the id " +
                         scanId);
        }
        catch (Exception e)
        {
            Logger.Trace("Error while accessing the Power BI API :" + e.Message);
        }

        return (null, HttpStatusCode.NotFound);
    }

    /// <summary>
    /// Exports the cloud report as a .pbix stream. When no stream comes back, the reason phrase or
    /// the exception message is recorded on the document as a CouldNotFindOrDownloadReportFile
    /// warning.
    /// </summary>
    public Stream GetTheReportFile(string reportId, string workSpaceId, DocumentElement documentElement)
    {
        var requestUrl =
            PbiApiBaseUrl +
            $"groups/{workSpaceId}/reports/{reportId}/Export?preferClientRouting=true";
        var log = string.Empty;
        try
        {
            Logger.Debug("Retrieving data from api base url " + requestUrl);

            var responseFileContent = GetDataStreamAndReasonPhraseApiRest(requestUrl);
            // Item1 is the downloaded stream and Item2 the reason phrase used when the download
            // fails.
            if (responseFileContent.Item1 != null) return responseFileContent.Item1;
            log = responseFileContent.Item2;
        }
        catch (Exception e)
        {
            Logger.Debug("Error while accessing the Power BI API : " + e.Message);
            log = e.Message;
        }
        
        documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>(
            "CouldNotFindOrDownloadReportFile",log));

        return null;
    }

    /// <summary>
    /// ToList forces the lazy extractor to run to the end while the archive is still open; each
    /// entry's data is copied into its own MemoryStream first.
    /// </summary>
    public IList<IMemoryFile> UnzipAndReadReportFile(Stream zippedReportFile)
    {
        return ExtractInMemory(zippedReportFile).ToList();
    }

    public IMemoryFile GetLayoutFile(IList<IMemoryFile> memoryFiles)
    {
        // Matches on the entry name without its folder, so a "Layout" entry at any depth is found;
        // two entries with that name make SingleOrDefault throw.
        return memoryFiles.SingleOrDefault(f => f.Filename == "Layout");
    }


    /// <summary>
    /// Extracts the locally stored .pbix to a scratch folder under the application's Tmp directory
    /// and returns its Layout entry loaded into memory. filePath is set even when the file does not
    /// exist, so callers can report which path was looked for.
    /// </summary>
    public IMemoryFile GetLayoutFileFromPBIX(DocumentElement documentElement, out string filePath)
    {
        // With _workPath "C:\\work\\", Path "Sales" and Name "Q1", the report path becomes
        // C:\\work\\PowerBI\\Sales\\Q1.pbix.
        var workPath = _workPath + "PowerBI\\" + documentElement.Path;
        var reportPath = workPath + "\\" + documentElement.Name + ".pbix";

        filePath = reportPath;

        if (!File.Exists(reportPath))
        {
            return null;
        }

        var destinationPath = AppContext.BaseDirectory + "Tmp\\" + documentElement.Name;

        // Normalizes the Tmp root to a full path ending with exactly one separator, so the prefix
        // test below cannot match a sibling such as TmpOther.
        var tmpRoot = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "Tmp"))
            .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
            + System.IO.Path.DirectorySeparatorChar;
        var fullDestinationPath = System.IO.Path.GetFullPath(destinationPath);
        // Requires the resolved destination to lie strictly below Tmp. A name holding ".." or
        // separators that resolves elsewhere, or to Tmp itself, is refused before the recursive
        // delete runs.
        if (!fullDestinationPath.StartsWith(tmpRoot, StringComparison.OrdinalIgnoreCase) ||
            fullDestinationPath.Length <= tmpRoot.Length)
        {
            Logger.Warn("The report name " + documentElement.Name + " does not resolve to a folder inside " + tmpRoot);
            return null;
        }

        Logger.Debug("Clear directory");
        try
        {
            // Vérifie si le dossier existe
            if (Directory.Exists(destinationPath))
            {
                // Supprime le dossier et tout son contenu si il existe
                Directory.Delete(destinationPath, true);
            }
        }
        catch (Exception ex)
        {
            // A failed delete is only logged and is not fatal; extraction still proceeds into
            // whatever remains of the folder.
            Logger.Warn(ex, "An error occurred while ClearLocalUniversDirector the Designer application of SAP BI");
        }

        ZipFile.ExtractToDirectory(reportPath, destinationPath);

        // Assumes the archive holds at least one file named Layout; if none exists, the index
        // below throws.
        var layoutFiles = Directory.GetFiles(destinationPath, "Layout", SearchOption.AllDirectories);

        var memoryStream = new MemoryStream();
        using (var fileStream = File.OpenRead(layoutFiles[0]))
        {
            fileStream.CopyTo(memoryStream);
        }

        // Rewinds the stream so that TransformLayoutFileToJson reads from the start.
        memoryStream.Seek(0, SeekOrigin.Begin);

        var memoryFile = new MemoryFile("Layout", "", memoryStream);

        return memoryFile;
    }

    /// <summary>
    /// Opens the same local .pbix path that GetLayoutFileFromPBIX builds; it returns null when the
    /// file is absent, and the caller must dispose the stream.
    /// </summary>
    public Stream GetReportFileInDirectory(DocumentElement documentElement)
    {
        Stream stream = null;
        var documentPath =
            _workPath + "PowerBI\\" + documentElement.Path + "\\" + documentElement.Name + ".pbix";

        if (File.Exists(documentPath))
        {
            return new FileStream(documentPath, FileMode.Open, FileAccess.Read);
        }

        return stream;
    }

    public Layout TransformLayoutFileToJson(IMemoryFile layoutFile)
    {
        // Decodes with Encoding.Unicode (UTF-16 little-endian), reading from the stream's current
        // position, so the stream must be rewound beforehand, as both extractors already do.
        var reader = new StreamReader(layoutFile.FileContent, Encoding.Unicode);
        var documentMetadataJson = reader.ReadToEnd();
        var layout = JsonConvert.DeserializeObject<Layout>(documentMetadataJson);
        return layout;
    }

    /// <summary>
    /// Parsed the same way as the layout, as UTF-16 JSON, but into DataModelSchema.
    /// </summary>
    public DataModelSchema TransformDataModelFileToJson(IMemoryFile layoutFile)
    {
        var reader = new StreamReader(layoutFile.FileContent, Encoding.Unicode);
        var documentMetadataJson = reader.ReadToEnd();
        var dataModelSchema = JsonConvert.DeserializeObject<DataModelSchema>(documentMetadataJson);
        return dataModelSchema;
    }
        
    /// <summary>
    /// Lazy iterator: the archive is disposed, together with the stream passed in, only when
    /// enumeration ends, so results must be consumed in one pass.
    /// </summary>
    private IEnumerable<IMemoryFile> ExtractInMemory(Stream streamArchive)
    {
        using var zip = new ZipArchive(streamArchive);
        foreach (var entry in zip.Entries)
        {
            var ms = new MemoryStream();
            try
            {
                using (var zipStream = entry.Open())
                {
                    zipStream.CopyTo(ms);
                }
            }
            catch (Exception e)
            {
                // A failed entry is still yielded, with whatever bytes were copied before the
                // error; only the inner exception is logged.
                Logger.Debug("Error during unzip file " + entry.Name);
                Logger.Debug(e.InnerException);
            }

            ms.Seek(0, SeekOrigin.Begin);

            var memoryFile = new MemoryFile(entry.Name, "txt", ms);

            yield return memoryFile;
        }
    }

    /// <summary>
    /// Runs the OAuth client-credentials flow against the tenant's authority for the Power BI
    /// scope, blocking on the result. CreateAuthorizationHeader returns the full "Bearer
    /// &lt;token&gt;" header value.
    /// </summary>
    private string GetAuthTokenByServicePrincipal(string tenantId)
    {
        string clientId = _provider.ApplicationId;
        string clientSecret = _provider.ApplicationSecret;
        var authorityUri = "https://login.microsoftonline.com/" + tenantId;
        var scopes = new List<string> { ResourceUrl + "/.default" };
        var result = ConfidentialClientApplicationBuilder.Create(clientId)
            .WithClientSecret(clientSecret)
            .WithAuthority(new Uri(authorityUri))
            .WithRedirectUri("urn:ietf:wg:oauth:2.0:oob")
            .Build()
            .AcquireTokenForClient(scopes)
            .ExecuteAsync().Result;

        return result.CreateAuthorizationHeader();
    }

    /// <summary>
    /// Every failure in either mode is logged and rethrown as a TechnicalException with the
    /// PbiError code.
    /// </summary>
    public override void OpenConnection()
    {
        try
        {
            if (_provider.OnPremise)
            {
                OpenConnectionIntegraded();
            }
            else
            {
                OpenConnectionServicePrincipal();
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            throw new TechnicalException(TechnicalExceptionCodesEnum.PbiError,
                "Error while opening the connection to Power BI",
                               e);
        }
    }

    private void OpenConnectionServicePrincipal()
    {
        string authToken = GetAuthTokenByServicePrincipal(_provider.TenantId);
         
        if (!string.IsNullOrEmpty(authToken))
        {
            Logger.Trace("- Initializing client with generated authentication token");
            // Sets process-wide TLS options for all ServicePointManager connections, not just this
            // client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Adds to the shared client's default headers; opening again without CloseConnection
            // would add a second Authorization value.
            HttpClient.DefaultRequestHeaders.Add("Authorization", (authToken));
            _beginUrl = PbiApiBaseUrl;  
        }else
        {
            throw new Exception("Unable to retrieve API Authorization token.");
        }
    }

    /// <summary>
    /// Replaces HttpClient with one that sends the process's Windows credentials. The server name
    /// and virtual folder form the base URL, and a probe of the folders endpoint checks access
    /// immediately.
    /// </summary>
    private void OpenConnectionIntegraded()
    {
        var handler = new HttpClientHandler { UseDefaultCredentials = true };

        HttpClient = new HttpClient(handler);

        _beginUrl = $"http://{_provider.ServerName}/{_provider.VirtualFolder}/api/v2.0/";

        try
        {
            var requestUrl = _beginUrl + "folders";
            var response = HttpClient.GetAsync(requestUrl).Result;

            // Turns a non-success answer into an exception so that OpenConnection reports the
            // failure at once rather than on the first data call.
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception($"La connexion HTTP a échoué : {response.StatusCode} - {response.ReasonPhrase}");
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Drops the authenticated client, its headers and its credentials, and installs a plain client
    /// with the configured timeout; OpenConnection must run again before any further API call.
    /// </summary>
    public override void CloseConnection()
    {
        HttpClient = new HttpClient();
        HttpClient.Timeout = TimeSpan.FromMilliseconds(ConfigurationParameter.GetTimeoutHttpConnectivity());
    }

    /// <summary>
    /// IsConnectionOk becomes true once OpenConnection succeeds and the probe returns without
    /// throwing; the status code of the probe response is not consulted.
    /// </summary>
    public override IConnectionResult TestConnection()
    {
        var connectionResult = new ConnectionResult();
        try
        {
            OpenConnection();
            // On-premise probes the API root, while the cloud probes the groups list.
            var requestUrl = _provider.OnPremise ? _beginUrl : _beginUrl + "groups";
            if (HttpClient != null)
            {
                Logger.Trace("TestConnection " + requestUrl);
                var httpResponseMessage = GetDataStringAndStatusApiRest(requestUrl);
                connectionResult.IsConnectionOk = true;
            }
        }
        catch (Exception ex)
        {
            connectionResult.IsConnectionOk = false;
            connectionResult.ReturnMessages.Add(new GlobalConnectivityMessage
            {
                ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError"
            });
        }

        return connectionResult;
    }

    public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<RepositoryElement> GetRepositories()
    {
        throw new NotImplementedException();
    }

    public override RepositoryElement GetRepository(string repositoryName)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
    {
        throw new NotImplementedException();
    }

    public override DocumentElement GetDocument(string documentName)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
    {
        throw new NotImplementedException();
    }

    public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<DatasourceElement> GetDatasources()
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<UserElement> GetUsers()
    {
        throw new NotImplementedException();
    }

    public override ServerElement GetEntryServer()
    {
        throw new NotImplementedException();
    }

    public override RepositoryElement GetEntrySite()
    {
        throw new NotImplementedException();
    }
}
