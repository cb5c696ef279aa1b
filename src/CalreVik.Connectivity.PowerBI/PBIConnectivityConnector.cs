/*
 * Builds a map of Power BI content for either the cloud service or a Report Server, chosen by the
 * provider's OnPremise flag. The map holds documents (reports) with their worksheets, and semantic
 * layers (datasets) with their objects. ReportingTraverse opens the connection and sends the call
 * to the cloud or on-premise traversal. Both traversals read report layouts through
 * GetAllReportPbix, which fills the shared _documents, _dicOfDatasetForDocument and
 * _allLayoutFilesSections fields. Semantic layers come from the metadata scanner in the cloud, and
 * from pbix data models and RDL reports on premise. AssociateWorkSheetToSemanticLayerObjects then
 * parses each visual's query to attach the semantic layer objects it uses to worksheets, and
 * everything is returned in one CartographyResult.
 */
using System.Net;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.PowerBI.Model;
using CalreVik.Connectivity.PowerBI.Model.DataModel;
using CalreVik.Connectivity.PowerBI.Model.PowerQueryMAnalyzerModel;
using CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel;
using CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerConfig;
using CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerQuery;
using CalreVik.Connectivity.PowerBI.Model.ReportRdl;
using CalreVik.Connectivity.PowerBI.Model.ScanResultModel;
using CalreVik.Connectivity.PowerBI.Tools;
using Newtonsoft.Json;
using Kendo.Mvc.Extensions;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using CalreVik.Connectivity.PowerBI.Model.ReportRdlModel;
using DataSource = CalreVik.Connectivity.PowerBI.Model.ReportRdlModel.DataSource;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Helpers;

namespace CalreVik.Connectivity.PowerBI;

/// <summary>
/// The instance fields are filled during a traversal and are never cleared here, so they hold every
/// report that this instance has processed so far.
/// </summary>
public class PBIConnectivityConnector : ReportingConnectorBase
{
    /// <summary>
    /// Static, so the provider is shared by every instance: the provider of the last constructed
    /// connector is the one all instances read for OnPremise, ServerName and VirtualFolder.
    /// </summary>
    private static PBIConnectionProvider _provider;
    private readonly PBIPowerQueryAnalyzerService _powerQueryAnalyzerService;
    /// <summary>
    /// Every DocumentElement built by GetAllReportPbix or by the RDL branch is collected here, and
    /// both traversals emit this list at the end.
    /// </summary>
    private List<DocumentElement> _documents;
    /// <summary>
    /// Maps a report id to its dataset id. The association step reads this map through the indexer
    /// with each document's Uid, so every document passed to that step needs an entry here.
    /// </summary>
    private Dictionary<string, string> _dicOfDatasetForDocument;
    /// <summary>
    /// Every layout section read from any report. The association step finds a worksheet's visuals
    /// by matching the worksheet Uid against a section id in this list.
    /// </summary>
    private List<CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.Section> _allLayoutFilesSections;

    /// <summary>
    /// The discovery service, parameters and logger go to the base constructor, and the three
    /// accumulators start out empty.
    /// </summary>
    public PBIConnectivityConnector(PBIConnectionProvider provider, IReportingDiscoveryService discoveryService, ConnectivityParameters parameters,
        PBIPowerQueryAnalyzerService powerQueryAnalyzerService, NLog.ILogger logger) : base(discoveryService, parameters, logger)
    {
        _provider = provider;
        _powerQueryAnalyzerService = powerQueryAnalyzerService;
        _documents = new List<DocumentElement>();
        _dicOfDatasetForDocument = new Dictionary<string, string>();
        _allLayoutFilesSections = new List<CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.Section>();
    }

    /// <summary>
    /// Opens the connection first and then casts DiscoveryService to PBIDiscoveryService to
    /// generate the elements. Any exception is logged at trace level and rethrown unchanged.
    /// </summary>
    public override ICartographyResult Discover()
    {
        try
        {
            DiscoveryService.OpenConnection();
            return ((PBIDiscoveryService)DiscoveryService).GenerateCartographyElement();
        }
        catch (Exception e)
        {
            Logger.Trace("Error while attempting to Discover elements :" + e.Message);
            throw;
        }
    }

    /// <summary>
    /// The identifier is a workspace id for the cloud and a folder id for a Report Server. The
    /// connection is opened once here, before either branch runs.
    /// </summary>
    protected override ICartographyResult ReportingTraverse(string workspaceId)
    {
        var service = (PBIDiscoveryService)DiscoveryService;
        Logger.Debug("Performing connect to the azure ad");
        service.OpenConnection();
        return !_provider.OnPremise ? 
            ReportingTraverseCloud(workspaceId) : 
            ReportingTraverseOnPremise(workspaceId);
    }
    
    /// <summary>
    /// Reporting traverse method for powerbi connected to PowerBI Report Server
    /// </summary>
    /// <param name="folderId"></param>
    /// <returns></returns>
    private ICartographyResult ReportingTraverseOnPremise(string folderId)
    {
        var result = new CartographyResult();
        var service = (PBIDiscoveryService)DiscoveryService;
        var semanticLayerElements = new List<SemanticLayerElement>();
        try
        {
            Logger.Debug("Sart to get the folder with id " + folderId + " and transform to document metadata");
            // Get all user folder available on the PBIReportServer
            var folders = service.GetAccessibleFolder();
            
            // Take the first folder containing the good id
            var currentFolder = folders.Value.FirstOrDefault(w => w.Id == folderId);
            
            // If exist, go though it to take all reports
            if (currentFolder != null)
            {
                // The chosen folder is analyzed with an empty starting list, and its layers form
                // the first set.
                semanticLayerElements.AddRange(AnalyzeFolderOnPremise(currentFolder, new List<SemanticLayerElement>()));
            }

            // For all other folders (first dive level), analyze them
            foreach (var folder in folders.Value.Where(w => w.ParentFolderId == folderId).ToList())
            {
                // Each direct child folder is given the layers gathered so far, and its result is
                // appended. A folder with no catalog items returns the list it was given
                // unchanged, which doubles the list before DistinctBy keeps one element per
                // InternalIdentifiant. Grandchild folders are not visited.
                semanticLayerElements.AddRange(AnalyzeFolderOnPremise(folder, semanticLayerElements));
                semanticLayerElements = semanticLayerElements.DistinctBy(e => e.InternalIdentifiant).ToList();
            }
            
            Logger.Debug("Start populating the semanticLayerElement collection");
            // Semantic layers are added before documents. _documents holds the documents of every
            // folder analyzed in this call.
            result.CartographyElements.AddRange(semanticLayerElements);
            
            Logger.Debug("Start populating the document collection");
            result.CartographyElements.AddRange(_documents);
        }
        catch (Exception e)
        {
            Logger.Debug(e.Message, "An exception occurred during the reporting traverse on premise");
            throw;
        }
        return result;
    }

    /// <summary>
    /// Analyze a folder of the PowerBI Report Server to extract its reports and documents
    /// </summary>
    /// <param name="folder"></param>
    /// <param name="semanticLayerElements"></param>
    /// <returns></returns>
    private List<SemanticLayerElement> AnalyzeFolderOnPremise(Folder folder,
        List<SemanticLayerElement> semanticLayerElements)
    {
        // Returns the list it was given when the folder has no catalog items. When the folder has
        // pbix reports, that list is replaced by the layers read from those reports, and RDL
        // layers are then appended to it.
        var service = (PBIDiscoveryService)DiscoveryService;
        var dataSets = new List<CalreVik.Connectivity.PowerBI.Model.DataSet>();
        var datasources = new List<DataSource>();
        Logger.Debug("Getting the user catalogItems from the choosen workspace");
        var catalogItems = service.GetAccessibleCatalogItems(folder);
        if (catalogItems != null)
        {
            // Datasources and shared datasets of the whole server are fetched again for each
            // folder. They are used only to resolve the shared dataset paths referenced by RDL
            // reports.
            datasources = service.GetDatasourcesInServer();
            dataSets = service.GetDatasets();
            
            #region REPORTS

            // Get the Power BI reports available in the folder
            var pbixReports = catalogItems.Where(w => w.Type == "PowerBIReport").ToList();
            if (pbixReports.Any())
            {
                // Report Server items are mapped to the cloud Report shape so that
                // GetAllReportPbix can handle both. datasetId is set to the report id, so the
                // report-to-dataset map links each document to a layer whose Uid equals that
                // report id.
                var reports = pbixReports.Select(p => new Report
                {
                    id = p.Id,
                    name = p.Name,
                    datasetId = p.Id,
                    modifiedDateTime = p.ModifiedDate,
                    createdDateTime = p.CreatedDate,
                    webUrl = CreateOnPremiseUrl(folder.Path, p.Name)
                }).ToList();
                // Passing an extractor makes GetAllReportPbix read the data model of each
                // downloaded pbix. The extractor is disposed once every report of the folder has
                // been processed.
                ExtractDataModel extractDataModel = new ExtractDataModel();
                // The count is taken before the call, so that only documents added for this
                // folder, and not those from earlier folders, are associated below.
                var documentsBefore = _documents.Count;
                semanticLayerElements = GetAllReportPbix(reports, folder.Id, folder.Path, extractDataModel, true);
                semanticLayerElements =
                    semanticLayerElements.DistinctBy(e => e.InternalIdentifiant).ToList();
                extractDataModel.Dispose();
                
                // Only this folder's pbix documents are associated. The RDL documents added below
                // get their worksheets linked by the RDL analyzer instead.
                AssociateWorkSheetToSemanticLayerObjects(_allLayoutFilesSections, _documents.Skip(documentsBefore).ToList(), semanticLayerElements, _dicOfDatasetForDocument);
            }
            #endregion
            
            #region DOCUMENTS
            // Get the paginated reports available in the folder
            var files = catalogItems.Where(w => w.Type == "Report").ToList();
            if (files.Any())
            {
                // Processing the document
                foreach (var fileDetails in files)
                {
                    // Paginated (RDL) reports become documents directly. Their InternalIdentifiant
                    // is the folder path, a dot, then the name, so path /Sales and name Orders
                    // give /Sales.Orders.
                    var document = new DocumentElement
                    {
                        Uid = fileDetails.Id,
                        Name = fileDetails.Name,
                        Path = folder.Path,
                        Technology = "Power BI",
                        Type = fileDetails.Type,
                        InternalIdentifiant = folder.Path + "." + fileDetails.Name,
                        LastDateTimeUpdateInTheTool = fileDetails.ModifiedDate,
                        CreatedAt = fileDetails.CreatedDate,
                        Url = CreateOnPremiseUrl(folder.Path, fileDetails.Name)
                    };
                    
                    // The analyzer works on the report file downloaded by its catalog id.
                    AnalyzerReportRdlPowerBI analyzer = new AnalyzerReportRdlPowerBI(service.GetTheReportFileOnPremise(fileDetails.Id));
                    List<SharedDataSetFile> sharedDataSets = new List<SharedDataSetFile>();
                    // Each shared dataset path in the report is resolved to a server dataset by
                    // exact path. A dataset is kept only when its datasource path matches a known
                    // server datasource; otherwise it is dropped without a message.
                    foreach (string sharedDataSet in analyzer.GetSharedDataSetsPath())
                    {
                        var dataSet = dataSets.FirstOrDefault(d => d.Path == sharedDataSet);
                        if (dataSet != null)
                        {
                            var sharedDataSetFile = service.GetDatasetContent(dataSet.Id);
                            sharedDataSetFile.Name = dataSet.Name;
                            string datasourcePath = service.GetDataSourceInDataset(dataSet.Id).Path;
                            var dataSource = datasources.FirstOrDefault(d => d.Path == datasourcePath);
                            if (dataSource != null)
                            {
                                sharedDataSetFile.DataSource = dataSource;
                                sharedDataSets.Add(sharedDataSetFile);
                            }
                        }
                    }
                    
                    // Embedded layers whose InternalIdentifiant is not yet present are first
                    // linked internally by formula references and then added.
                    foreach (var semanticLayerElement in analyzer.GetSemanticLayersEmbeded(sharedDataSets))
                    {
                        if (!semanticLayerElements.Any(s => s.InternalIdentifiant == semanticLayerElement.InternalIdentifiant))
                        {
                            LinkSemanticLayerObjectToSemanticLayerObjet(semanticLayerElement);
                            semanticLayerElements.Add(semanticLayerElement);
                        }
                    }

                    semanticLayerElements.AddRange(analyzer.GetSemanticLayersEmbeded(sharedDataSets));
                    // After the append, one element per InternalIdentifiant remains in the list.
                    semanticLayerElements =
                        semanticLayerElements.DistinctBy(e => e.InternalIdentifiant).ToList();
                    
                    // Worksheets are matched against the whole current list, so they can point to
                    // layers from earlier RDL reports or from the pbix branch.
                    List<WorksheetElement> worksheets = analyzer.GetWorksheetsAndAssociatedToSemanticLayer(semanticLayerElements);
                    document.AddElements(worksheets);
                    _documents.Add(document);
                }
            }
            #endregion
        }
        return semanticLayerElements;
    }


    /// <summary>
    /// Reporting traverse method for powerbi connected to Cloud service
    /// </summary>
    /// <param name="workspaceId"></param>
    /// <returns></returns>
    private ICartographyResult ReportingTraverseCloud(string workspaceId)
    {
        var result = new CartographyResult();
        var service = (PBIDiscoveryService)DiscoveryService;
        var semanticLayerElements = new List<SemanticLayerElement>();
        try
        {
            Logger.Debug("Sart to get the workspace with id " + workspaceId + " and transform to document metadata");
            // Get all user workspace available on the PBIServer
            var userWorkspaces = service.GetAccessibleWorkSpaces().value;

            // Take the first workspace containing the good id
            var chosenWorkspace = userWorkspaces.FirstOrDefault(w => w.id == workspaceId);
            
            // If exist, analyse the pbix and trm in it
            if (chosenWorkspace != null)
            {
               
                #region REPORTS
                Logger.Debug("Getting the user catalogItems from the choosen workspace");
                // isAdminRight is set by the service. When it is false, the documents built below
                // are flagged undeletable.
                var allAccessibleReports = service.GetUserReportsForWorkSpace(chosenWorkspace, out var isAdminRight);
                if (allAccessibleReports != null)
                {
                    // No extractor is passed here, so pbix data models are not read and the
                    // returned list is ignored. The call still matters for the documents, the
                    // report-to-dataset map and the layout sections it records.
                    GetAllReportPbix(allAccessibleReports.value, workspaceId, chosenWorkspace.name, null, isAdminRight);
                }
                // The scanner is asked about this one workspace only. Item1 is the scan request
                // and Item2 the HTTP status.
                var scanRequestResponse = service.GetScanId(IEnumerableTools.SingleItemAsEnumerable(chosenWorkspace).ToList());

                // On Unauthorized, a warning is recorded and no scan or worksheet association
                // happens. Each report's dataset gets a placeholder layer flagged undeletable, so
                // its existing metadata and associations are kept.
                if (scanRequestResponse.Item2 == HttpStatusCode.Unauthorized)
                {
                    var globalConnectivityMessage = new GlobalConnectivityMessage();
                    globalConnectivityMessage.ScheduleMessageKey = "MissingRightsDuringThePowerBiMetadataScanning";
                    globalConnectivityMessage.ComplementMessage = $"{HttpStatusCode.Unauthorized}";
                    globalConnectivityMessage.StatusMessage = ScheduleExecutionResultStatusEnum.InWarning;
                    result.GlobalConnectivityMessages.Add(globalConnectivityMessage);
                    // When no report list was returned, no placeholders are added.
                    foreach (var report in allAccessibleReports?.value ?? new List<Report>())
                    {
                        
                        var sl = new SemanticLayerElement
                        {
                            Uid = report.datasetId,
                            Name = report.name,
                            SemanticLayerType = "Power BI",
                            Technology = "Power BI",
                            InternalIdentifiant = report.datasetId ?? string.Empty,
                            UndeletableMetaDataAndAssociation = true
                        };
                        sl.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>(
                            "MissingRightsDuringThePowerBiMetadataScanning",$"{HttpStatusCode.Unauthorized}"));
                        // Placeholders are deduplicated by dataset id, so two reports built on
                        // dataset D yield one placeholder layer.
                        if (!semanticLayerElements.Any(s => s.Uid == report.datasetId))
                        {
                            semanticLayerElements.Add(sl);
                        }
                    }
                }
                else
                {   
                    Logger.Debug($"The Value of the scan http request is : {scanRequestResponse}");
                    // Polls the scan. When it did not succeed, the returned result already holds
                    // the documents without any semantic layer, and this method returns it at
                    // once, skipping the population loops below.
                    if (CheckIfMetadataScannerIsSucceeded(workspaceId, service, scanRequestResponse.Item1, _documents, result, out var reportingTraverse)) return reportingTraverse;
                    var scanResults = service.GetScanResult(scanRequestResponse.Item1.id);
                    Logger.Debug($"The Value of the scan result request is  : {scanResults.Item2}");
                    if (scanResults.Item1 != null)
                    {
                        // Only the first workspace of the scan result is read, which matches the
                        // single workspace that was requested.
                        var scanResult = scanResults.Item1.workspaces.FirstOrDefault();
                        if (scanResult != null)
                        {
                            foreach (var scanResultWorkSpaceDataSet in scanResult.datasets)
                            {
                                // Uid and InternalIdentifiant are both the dataset id, with an
                                // empty identifiant when the id is null. Path reuses the dataset
                                // name.
                                var semanticLayer = new SemanticLayerElement
                                {
                                    Uid = scanResultWorkSpaceDataSet.id,
                                    Name = scanResultWorkSpaceDataSet.name,
                                    Author = scanResultWorkSpaceDataSet.configuredBy,
                                    CreatedAt = Convert.ToDateTime(scanResultWorkSpaceDataSet.createdDate),
                                    Path = scanResultWorkSpaceDataSet.name,
                                    SemanticLayerType = "Power BI",
                                    Technology = "Power BI",
                                    InternalIdentifiant = scanResultWorkSpaceDataSet.id ?? string.Empty
                                };

                                // Fills the layer with one object per column and per measure. The
                                // linking step then connects objects whose formula mentions
                                // another object as Table[Name].
                                ExecPseudoCode(scanResultWorkSpaceDataSet, semanticLayer);
                                LinkSemanticLayerObjectToSemanticLayerObjet(semanticLayer);
                                semanticLayerElements.Add(semanticLayer);
                            }
                        }
                        else
                        {
                            Logger.Debug("The scan result from the power bi api metadata scanner was null");
                        }
                    }
                    else
                    {
                        // A null scan result is recorded as a warning that carries the status
                        // returned with it, and the layer list stays empty.
                        var globalConnectivityMessage = new GlobalConnectivityMessage();
                        globalConnectivityMessage.ScheduleMessageKey = "MissingRightsDuringThePowerBiMetadataScanning";
                        globalConnectivityMessage.ComplementMessage = scanResults.Item2.ToString();
                        globalConnectivityMessage.StatusMessage = ScheduleExecutionResultStatusEnum.InWarning;
                        result.GlobalConnectivityMessages.Add(globalConnectivityMessage);
                        Logger.Error("The Power BI metadata scanner hasen't returned a valid scan result");
                    }

                    // Association needs at least one layer. Without one, documents keep their
                    // worksheets but have no semantic layer objects.
                    if (semanticLayerElements.Any())
                    {
                        Logger.Debug("Associate the semantic layer objects to the worksheet");
                        AssociateWorkSheetToSemanticLayerObjects(_allLayoutFilesSections, _documents, semanticLayerElements, _dicOfDatasetForDocument);
                    }
                    else
                    {
                        Logger.Debug("Unable to associate the semantic layer,semantic layer objects and worksheets because : ");
                        Logger.Debug($"The semantic layer collection contained {semanticLayerElements.Count} elements");
                        Logger.Trace($"The scan result Value is equal to {scanResults.Item1}");
                    }
                }
               
            
                #endregion
                foreach (var semanticLayer in semanticLayerElements)
                {
                    Logger.Debug("Start populating the semanticLayerElement collection");
                    result.CartographyElements.Add(semanticLayer);
                }

                // _documents may also hold documents from earlier traversals on this instance,
                // since the field is never cleared.
                foreach (var document in _documents)
                {
                    Logger.Debug("Start populating the document collection");
                    result.CartographyElements.Add(document);
                }
               
            }
            else
            {
                // An unknown workspace id gives an empty result rather than an exception.
                Logger.Debug("The workspace with id " + workspaceId + " couldn't be foud in the list of all accessible workspaces for the user");
            }
            
        }
        catch (Exception e)
        {
            Logger.Debug(e.Message, "An exception occurred during the reporting traverse");
            throw;
        }
        return result;
    }
    
    /// <summary>
    /// Create DocumentElements by getting all the different reports
    /// Other possibility is to do a pre connection to the parent workspace and analyze all the Reports 
    /// </summary>
    /// <param name="reports"></param>
    /// <param name="parentId"></param>
    /// <param name="parentName"></param>
    /// <param name="extractDataModel"></param>
    /// <param name="isAdminRight"></param>
    /// <returns></returns>
    private List<SemanticLayerElement> GetAllReportPbix(List<Report> reports, string parentId, string parentName, ExtractDataModel extractDataModel = null,
        bool isAdminRight = true)
    {
        // Only pbix data models read through extractDataModel produce layers here. In the cloud
        // call the extractor is null, so the returned list stays empty.
        var service = (PBIDiscoveryService)DiscoveryService;
        var semanticLayerElements = new List<SemanticLayerElement>();

        foreach (var report in reports)
        {
            try
            {
                if (!string.IsNullOrEmpty(report.appId))
                {
                    // means the report is linked to a powerBI App, we skip it
                    continue;
                }

                // The document is built in full even when its layout cannot be read later.
                Logger.Debug("Starting the document logic for document with id " + report.id);

                // Initializing the document object
                var document = new DocumentElement
                {
                    Uid = report.id,
                    Name = report.name,
                    Description = report.description,
                    Path = parentName,
                    Technology = "Power BI",
                    Url = report.webUrl,
                    InternalIdentifiant = report.webUrl + "." + report.name,
                    CreatedAt = report.createdDateTime,
                    LastDateTimeUpdateInTheTool = report.modifiedDateTime == default(DateTime) ? null : report.modifiedDateTime,
                    UndeletableMetaDataAndAssociation = !isAdminRight
                };

                // Registered before the layout download, so a document without a layout still
                // keeps its dataset link. Dictionary.Add throws on a repeated report id, and the
                // outer catch then logs it and moves to the next report.
                _dicOfDatasetForDocument.Add(report.id, report.datasetId);

                // Getting the layout json file
                Logger.Debug("Getting the document layout json file for the document with id " + report.id);
                // reportFileStream receives an in-memory copy of the download for the data model
                // extractor, while the original stream is unzipped to get the layout.
                var layout = LayoutFileAsJson(service, report, parentId,  document,   out var reportFileStream);;
                
                // Check on disk 
                if (layout == null)
                {
                    // Fallback to a pbix on disk. The file is opened read-only with ReadWrite
                    // sharing, and this stream goes to the extractor.
                    layout = LayoutFileInDirectoryAsJson(document, out string filePath);
                    if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                    {
                        reportFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                }

                if (layout == null)
                {
                    Logger.Debug("Could not download the document layout json file for the document with id " +
                                report.id);
                    // Without a layout the document is still emitted, flagged undeletable so its
                    // existing metadata and associations are kept. No data model is read for it.
                    document.UndeletableMetaDataAndAssociation = true;
                    _documents.Add(document);
                    continue;
                }
                
                // Processing all worksheets (Sections)
                foreach (var section in layout.sections)
                {
                    try
                    {
                        var visible = true;
                       
                        // Captures the text after the visibility key up to the next closing brace.
                        // A section is visible when that text is exactly 0 or when the key is
                        // absent; for example, ,"visibility":1} captures 1, so the section is
                        // hidden.
                        var match = Regex.Match(section.config, @"\""visibility\"":(?<visibility>[^}]+)\s*}");
                        if (match.Success)
                        {
                            visible = match.Groups["visibility"].Value == "0" ? true : false;
                        }
                        // Initializing the worksheet object
                        var worksheet = new WorksheetElement
                        {
                            Uid = section.id,
                            Name = section.displayName,
                            InternalIdentifiant = document.InternalIdentifiant + "." + section.id,
                            Visible = visible
                        };
                        // Every section is kept in the shared list that the association step
                        // searches by id.
                        _allLayoutFilesSections.Add(section);
                        document.AddElement(worksheet);
             
                    }
                    catch (Exception e)
                    {
                        // A failing section is logged and skipped, while the other sections and
                        // the document carry on.
                        Logger.Debug(e.Message, "Exception occurred during the document treatment with id " + report.id);
                    }
                }
                


                    // The document is added before the data model step, so it is emitted even when
                    // extraction fails.
                    _documents.Add(document);
                    if (reportFileStream != null && extractDataModel != null)
                    {
                        var dataModelSchema = extractDataModel.Extract(document.Name, reportFileStream).ToObject<DataModelSchema>();
                        // A null schema skips only the layer, because the document is already
                        // recorded.
                        if (dataModelSchema == null)
                        {
                            Logger.Debug("Could not download the document data model schema json file for the document with id " +
                                        document.Name);
                            continue;
                        }
                            
                        AnalyzerDataModelSchema analyzerDataModelSchema = new AnalyzerDataModelSchema();
                        // The layer is built from the schema with the document's name and id, and
                        // then its objects are linked through formula references.
                        SemanticLayerElement semanticLayerElement = analyzerDataModelSchema.GetSemanticLayer(dataModelSchema, document.Name, document.Uid);
                        LinkSemanticLayerObjectToSemanticLayerObjet(semanticLayerElement);
                           
                        semanticLayerElements.Add(semanticLayerElement);

                    }
            }
            catch (Exception e)
            {
                // A failure on one report is logged and the loop moves to the next report. The
                // document may already be in _documents and in the map by then.
                Logger.Debug(e.Message, "Exception occurred during the document treatment with id " + report.id);
            }
        }
        
        return semanticLayerElements;
    }
    
    /// <summary>
    /// Check with the scan ,_request if if was succeeded 
    /// </summary>
    /// <param name="workspaceId"></param>
    /// <param name="service"></param>
    /// <param name="scanRequestResponse"></param>
    /// <param name="documents"></param>
    /// <param name="result"></param>
    /// <param name="reportingTraverse"></param>
    /// <returns></returns>
    private bool CheckIfMetadataScannerIsSucceeded(string workspaceId, PBIDiscoveryService service, ScanRequest scanRequestResponse, List<DocumentElement> documents, CartographyResult result, out ICartographyResult reportingTraverse)
    {
        string status;
        // Polls up to ten times and sleeps three seconds after each status read, so it blocks for
        // at most about 30 seconds. Even a success costs one sleep: Succeeded on the second read
        // returns after about 6 seconds.
        int step = 0;
        do
        {
            step++;
            status = service.GetScanRequestStatus(scanRequestResponse.id);
            System.Threading.Thread.Sleep(3000);
        }
        while (status != "Succeeded" && step < 10) ;

        // Still not Succeeded after the loop: the given documents are put into result, result is
        // handed back through the out parameter, and true tells the caller to stop.
        if (status != "Succeeded")
        {
            Logger.Warn("The scan status of the power bi metadat scanner was still equalt to " + status + " after multiple api calls");
            Logger.Warn("Please make sure the account has full rights and full admin access to the workspace of id " + workspaceId);
            foreach (var document in documents)
            {
                result.CartographyElements.Add(document);
            }

            {
                reportingTraverse = result;
                return true;
            }
        }

        // On success, false and a null out value let the caller go on to read the scan result.
        reportingTraverse = null;
        return false;
    }
    
    /// <summary>
    /// Summarize, Take all layoutFile and link each one with the document. I juste need to have the semantic layer elements at this point
    /// </summary>
    /// <param name="alLayoutFilesSections"></param>
    /// <param name="documents"></param>
    /// <param name="SemanticLayerElements"></param>
    /// <param name="dicOfDatasetForDocument"></param>
    private void AssociateWorkSheetToSemanticLayerObjects(List<CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.Section> alLayoutFilesSections, List<DocumentElement> documents,
        List<SemanticLayerElement> SemanticLayerElements, Dictionary<string, string> dicOfDatasetForDocument)
        
    {
        foreach (DocumentElement document in documents)
        {
            // The document's dataset id is read from the map and matched to a layer Uid. Documents
            // with no matching layer are left unchanged.
            var semanticLayerElement = SemanticLayerElements.FirstOrDefault(sl => sl.Uid == dicOfDatasetForDocument[document.Uid]);
            if (semanticLayerElement == null) continue;
            // A document without worksheets is linked to the whole layer instead of to single
            // objects.
            if (!document.Worksheets.Any())
            {
                document.AddElement(semanticLayerElement);
                continue;
            }
            foreach (var workSheet in document.Worksheets)
            {
                // A worksheet's visuals come from the first layout section whose id equals the
                // worksheet's Uid.
                foreach (var visual in alLayoutFilesSections.FirstOrDefault(lfs => lfs.id == workSheet.Uid).visualContainers)
                {
                    // With powerbi 2020 the layout file are changed and the pbi query statement are located 
                    // inside the config variable. "singleVisual":{"visualType":"shape","prototypeQuery"
                    // https://docs.microsoft.com/en-us/dotnet/api/microsoft.analysisservices.tabular.query.commands?view=analysisservices-dotnet
                    if (visual.query != null)
                    {
                        // The query JSON holds a list of commands. Each command's From lists the
                        // aliased tables and its Select lists the fields used, and these are
                        // matched to layer objects.
                        var visualContainersCommands = JsonConvert.DeserializeObject<VisualContainersCommands>(visual.query);

                        foreach (var visualContainerQueryCommand in visualContainersCommands.Commands)
                        {
                            ExtractCommandAndAssociateToSemanticLayerObjects(visualContainerQueryCommand.SemanticQueryDataShapeCommand.Query.From,
                                visualContainerQueryCommand.SemanticQueryDataShapeCommand.Query.Select, semanticLayerElement, workSheet);
                        }
                    }
                    else
                    {
                        // Without a query, the single visual's prototype query in the config is
                        // used. Visuals that have no prototype query add nothing.
                        var visualContainersConfig = JsonConvert.DeserializeObject<VisualContainersConfig>(visual.config);
                        if(visualContainersConfig.SingleVisual != null && visualContainersConfig.SingleVisual.PrototypeQuery != null)
                        {
                            var prototypeQuery = visualContainersConfig.SingleVisual.PrototypeQuery;
                            ExtractCommandAndAssociateToSemanticLayerObjects(prototypeQuery.From, prototypeQuery.Select,
                                semanticLayerElement, workSheet);
                        }
                    }
                }
            }
          
        }
    }
    
    /// <summary>
    /// Method to extract command and associate it to semantic layer objects
    /// </summary>
    /// <param name="from"></param>
    /// <param name="selectPartList"></param>
    /// <param name="semanticLayerElement"></param>
    /// <param name="workSheet"></param>
    private void ExtractCommandAndAssociateToSemanticLayerObjects(List<From> from, List<Select> selectPartList, SemanticLayerElement semanticLayerElement, WorksheetElement workSheet)
    {
        // tablesName keeps the From order, and its first entity is the fallback when a select part
        // has no source alias. entity is set again in every branch before it is used.
        var tablesName = from.Select(f => f.Entity).ToList();
        string entity = string.Empty;
        foreach (CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerQuery.Select selectPart in selectPartList)
        {
            // Hierarchy levels: the alias is resolved to an entity through From (alias s with
            // Entity Sales gives Sales), and objects in that directory named like the level are
            // attached.
            if(selectPart.HierarchyLevel != null)
            {
                if (!string.IsNullOrEmpty(selectPart.HierarchyLevel?.Expression.Hierarchy.Expression.SourceRef
                        ?.Source))
                {
                    var source = selectPart.HierarchyLevel?.Expression.Hierarchy.Expression.SourceRef.Source;
                    // An alias that is not in From gives a null entity.
                    entity = from.FirstOrDefault(f => f.Name == source)?.Entity;
                }
                else
                {
                    entity = tablesName[0];
                }
                foreach (var slo in  semanticLayerElement.SemanticLayerObjects.Where(
                             slo => slo.Directory == entity 
                                    && selectPart.HierarchyLevel.Level.Equals(slo.Name)).ToList())
                {
                
                    if (!workSheet.SemanticLayerObjects.Contains(slo))
                    {
                        workSheet.AddElement(slo);
                    }
                }
                continue;
            } else if (selectPart.Measure != null)
            {
                // Measures: objects named like the measure in the entity are attached, and so is
                // any object whose formula contains the measure name as a substring, in any table.
                // For example, measure Total also pulls in an object whose formula mentions
                // TotalCost.
                var measureName = selectPart.Measure.Property;
                var source = selectPart.Measure.Expression.SourceRef.Source;
                if (source != null)
                {
                    entity = from.FirstOrDefault(f => f.Name == source)?.Entity;
                }
                else
                {
                    entity = tablesName[0];
                }
                foreach (var slo in semanticLayerElement.SemanticLayerObjects )
                {
                    if (slo.Directory == entity && slo.Name == measureName && !workSheet.SemanticLayerObjects.Contains(slo))
                    {
                        workSheet.AddElement(slo);
                    }
                    if (slo.FormuleSelect != null && slo.FormuleSelect.Contains(measureName) && !workSheet.SemanticLayerObjects.Contains(slo))
                    {
                        workSheet.AddElement(slo);
                    }
                }
                continue;
            }
            else if (selectPart.Column != null)
            {
                // Columns resolve their entity through the alias. Select parts of any other kind
                // fall back to the first From table.
                var source = selectPart.Column.Expression.SourceRef.Source;
                entity = from.FirstOrDefault(f => f.Name == source)?.Entity;
            }
            else
            {
                entity = tablesName[0];
            }

            // An object matches when the select part's Name contains Entity.ObjectName; for
            // example, Name Sales.Amount matches object Amount in directory Sales. Because this is
            // a substring test, an object named Amo in Sales matches too.
            var sloes = semanticLayerElement.SemanticLayerObjects
                .Where(slo => slo.Directory == entity && selectPart.Name.Contains(entity + "." + slo.Name)).ToList();
            if (!sloes.Any())
            {
                // If no object matches by name, objects in the entity that own a column matching
                // Entity.ColumnName are used instead.
                foreach (var semanticLayerObjectElement in semanticLayerElement.SemanticLayerObjects)
                {
                    if (semanticLayerObjectElement.Columns.Any(c => semanticLayerObjectElement.Directory == entity && selectPart.Name.Contains(entity + "." + c.Name)))
                    {
                        sloes.Add(semanticLayerObjectElement);

                    }
                }
                        
            }
            foreach (var slo in sloes)
            {
                // The Contains check keeps the same object from being attached to a worksheet
                // twice.
                if (!workSheet.SemanticLayerObjects.Contains(slo))
                {
                    workSheet.AddElement(slo);
                }
            }
        }
    }

    /// <summary>
    /// Turns one scanned dataset into semantic layer objects, one for each column and each measure
    /// of each table, and traces each table's Power Query source back to its database origin. Only
    /// the first dataset-level expression is used as the shared source for every table.
    /// </summary>
    public void ExecPseudoCode(ScanResultWorkSpaceDataSet scanResultWorkSpaceDataSet, SemanticLayerElement semanticLayerElement)
    {
       
        var dataSetSourceExpression = string.Empty;
        var usedColumns = new List<ColumnElement>();
        List<PowerQueryExtractedTransformations> powerQueryExtractedTransformations = null;
        if (scanResultWorkSpaceDataSet.expressions != null)
        {
            dataSetSourceExpression = scanResultWorkSpaceDataSet.expressions.FirstOrDefault()?.expression;
        }

        // A dataset with no tables gets only a DatasetTablesNotFound warning.
        if (scanResultWorkSpaceDataSet.tables.Any())
        {
            var virtualTables = new List<ScanResultDataSetTables>();
            var listToCombine = new List<PowerQueryExtractedTransformations>();
            var listToExclude = new List<PowerQueryExtractedTransformations>();
            string tableSourceExpression = string.Empty;
            foreach (var table in scanResultWorkSpaceDataSet.tables)
            {
                var virtualTable = new ScanResultDataSetTables(table);
                // Tables without a source are recorded as they are and get an empty formula for
                // their column objects.
                if (table.source == null)
                {
                    virtualTables.Add(virtualTable);
                    tableSourceExpression = string.Empty;
                }
                else
                {
                    // Named dataset expressions are substituted into the source before parsing.
                    // The origin is then resolved, and the Power Query steps are applied to the
                    // columns.
                    tableSourceExpression = ReplaceExpressionValue(table.source.FirstOrDefault()?.expression, scanResultWorkSpaceDataSet.expressions);
                    virtualTable = GetVirtualTable(dataSetSourceExpression, virtualTables, tableSourceExpression, virtualTable, scanResultWorkSpaceDataSet.expressions);
                    powerQueryExtractedTransformations = _powerQueryAnalyzerService.AnalyzePowerQuery(tableSourceExpression);
                    ModifyVirtualTablWithTransformation(powerQueryExtractedTransformations, virtualTable);
                }

                foreach (var scanResultDataSetTableColumns in virtualTable.columns)
                {
                    // semanticName is used when it is set, otherwise name.
                    var semanticLayerObjectName = !string.IsNullOrEmpty(scanResultDataSetTableColumns.semanticName) ? scanResultDataSetTableColumns.semanticName : scanResultDataSetTableColumns.name;

                    // For example, dataset D, table Sales and column Amount give Uid
                    // D@Sales@Amount and InternalIdentifiant D.Sales.Amount(columnType). Directory
                    // is the scanned table name, even when the virtual table was renamed.
                    var semanticLayerObjectElement = new SemanticLayerObjectElement
                    {
                        Name = semanticLayerObjectName,
                        Directory = table.name,
                        Uid = semanticLayerElement.Uid + "@" + table.name + "@" + semanticLayerObjectName,
                        TypeObject = scanResultDataSetTableColumns.dataType,
                        Technology = "Power BI",
                        FormuleSelect = tableSourceExpression,
                        InternalIdentifiant = semanticLayerElement.Uid + "." + table.name + "." + semanticLayerObjectName + "(" + scanResultDataSetTableColumns.columnType + ")",
                    };
                    // Depends on how the object type defines equality, and skips objects already
                    // present.
                    if (!semanticLayerElement.SemanticLayerObjects.Contains(semanticLayerObjectElement))
                    {
                        semanticLayerElement.AddElement(semanticLayerObjectElement);
                    }

                    // Calculated columns are set aside in usedColumns instead of being attached.
                    // Any other extracted column is attached to the object.
                    var column = _powerQueryAnalyzerService.ExtractColumnElement(virtualTable, scanResultDataSetTableColumns);
                    if (column is not null)
                    {
                        if (!string.IsNullOrEmpty(column.DataType.TypeName) && column.DataType.TypeName.Equals(PBIConsts.CalculatedColumnType))
                        {
                            usedColumns.Add(column);
                        }
                        else
                        {
                            semanticLayerObjectElement.AddElement(column);
                        }
                    }
                }

                // Measures are added without the duplicate check used for columns. Their
                // expression is kept as FormuleSelect, which the linking step searches for
                // Table[Name] references.
                foreach (var scanResultDataSetTableMeasure in table.measures)
                {
                    // Create the semantic layer element measure
                    var semanticLayerObjectElement = new SemanticLayerObjectElement
                    {
                        Name = scanResultDataSetTableMeasure.name,
                        FormuleSelect = scanResultDataSetTableMeasure.expression,
                        Directory = table.name,
                        Uid = semanticLayerElement.Uid + "@" + table.name + "@" + scanResultDataSetTableMeasure.name,
                        TypeObject = PBIConsts.SemanticLayerObjectTypeMeasure,
                        InternalIdentifiant = semanticLayerElement.Uid + "." + table.name + "." + scanResultDataSetTableMeasure.name,
                        Technology = "Power BI"
                    };
                    semanticLayerElement.AddElement(semanticLayerObjectElement);
                }
            }
        }
        else
        {
            semanticLayerElement.MessageElements.WarningMessages.Add(new KeyValuePair<string,string>("DatasetTablesNotFound",""));
        }
    }

    /// <summary>
    /// Replaces each whole-word occurrence of a named expression in the table source with that
    /// expression's first double-quoted literal, quotes included, or with the whole expression when
    /// it has no quoted part. For example, name Server with expression "db1" meta [...] turns
    /// Sql.Database(Server, x) into Sql.Database("db1", x). Null or empty input is returned
    /// unchanged.
    /// </summary>
    private string ReplaceExpressionValue(string tableSourceExpression,
        List<ScanResultDataSourceExpressions> expressions)
    {
        if (string.IsNullOrEmpty(tableSourceExpression) || expressions == null || expressions.Count == 0)
            return tableSourceExpression;

        foreach (var expr in expressions)
        {
            if (!string.IsNullOrEmpty(expr.expression))
            {
                // Extract the updated expression in "..."
                var match = Regex.Match(expr.expression, "\"[^\"]+\"");
                var sqlQuery = match.Success ? match.Value : expr.expression;

                // Replace the name with the actual SQL query in the source expression
                var pattern = @"\b" + Regex.Escape(expr.name) + @"\b"; // Ensures exact word match
                tableSourceExpression = Regex.Replace(tableSourceExpression, pattern, sqlQuery);
            }
        }

        return tableSourceExpression;
    }

    /// <summary>
    /// Walks the Power Query steps backwards. It starts with the step whose target is the table's
    /// name and follows each step's TableSource to the step that produced it, until no step
    /// matches.
    /// </summary>
    private void ModifyVirtualTablWithTransformation(List<PowerQueryExtractedTransformations> powerQueryTransformations, ScanResultDataSetTables virtualTable)
    {
        string currentTable = virtualTable.name;
        PowerQueryExtractedTransformations pqTransformation = powerQueryTransformations.FirstOrDefault(m => m.TableTarget.Equals(currentTable));
        while (pqTransformation != null)
        {
            // The filter is deferred, so every FirstOrDefault below sees column names as they
            // stand at that moment, including renames made earlier in the same step.
            var candidateColumns = virtualTable.columns.Where(c => pqTransformation.Expression.Contains("\"" + c.name + "\""));
            switch (pqTransformation.Function)
            {
                case "RenameColumns":
                    // Reads {"old", "new"} pairs; colSource captures the first name and colCible
                    // the second.
                    var pattern = "({\\\"(?<colSource>[^\\\"]+)\\\",\\s*\\\"(?<colCible>[^\\\"]+)\\\"})";
                    foreach (Match match in Regex.Matches(pqTransformation.Expression, pattern))
                    {
                        // A column that has the new name is renamed back to the old one, and the
                        // new name is kept in OrignColumns. For example, pair {"cust_id",
                        // "CustomerId"} turns column CustomerId into cust_id with OrignColumns
                        // [CustomerId].
                        ScanResultTableColumns columnElement = candidateColumns.FirstOrDefault(c => c.name.Equals(match.Groups["colCible"].Value));
                        if (columnElement != null && !columnElement.OrignColumns.Contains(match.Groups["colCible"].Value))
                        {
                            columnElement.OrignColumns.Add(columnElement.name);
                            columnElement.name = match.Groups["colSource"].Value;
                        }
                        else if (columnElement == null)
                        {
                            // If no column has the new name but one already has the old name, the
                            // new name is only recorded in its OrignColumns.
                            columnElement = candidateColumns.FirstOrDefault(c => c.name.Equals(match.Groups["colSource"].Value));
                            if (columnElement != null && !columnElement.OrignColumns.Contains(match.Groups["colCible"].Value))
                            {
                                columnElement.OrignColumns.Add(match.Groups["colCible"].Value);

                            }
                        }

                    }

                    break;
                // AddColumn, TransformColumns and DuplicateColumn leave the columns as they are,
                // and the walk still moves on to the previous step.
                case "AddColumn":

                    break;
                case "RemoveColumns":
                    // Each removed column name is appended as a column that has only a name. Names
                    // already present are not checked.
                    var listExtracteds = _powerQueryAnalyzerService.ExtractColumns(pqTransformation.Expression);
                    foreach (string name in listExtracteds)
                    {
                        ScanResultTableColumns columnElement = new ScanResultTableColumns()
                        {
                            name = name,
                        };
                        virtualTable.columns.Add(columnElement);
                    }

                    break;

                case "TransformColumns":
                    
                    break;
                
                case "DuplicateColumn":

                    break;

            };

            pqTransformation = powerQueryTransformations.FirstOrDefault(m => m.TableTarget.Equals(pqTransformation.TableSource));
        }


        
    }

    /// <summary>
    /// Resolves a table's origin (database, technology, schema, physical table or native SQL) from
    /// its source and the dataset's shared source, renames it to the virtual table name taken from
    /// the expression, and records it in virtualTables.
    /// </summary>
    private ScanResultDataSetTables GetVirtualTable(string dataSetSourceExpression, List<ScanResultDataSetTables> virtualTables, string tableSourceExpression, ScanResultDataSetTables virtualTable, List<ScanResultDataSourceExpressions> expressions)
    {
        var databaseName = string.Empty;
        var databaseTechnology = string.Empty;
        var schemaName = string.Empty;
        var tableName = string.Empty;
        var sqlValue = string.Empty;
        SearchAscendanceFromTableAndColumnsExpression(tableSourceExpression, dataSetSourceExpression, out databaseName, ref databaseTechnology, ref schemaName, ref tableName, ref sqlValue, expressions);

        var virtualTableName = _powerQueryAnalyzerService.ExtractVirtualTableName(tableSourceExpression);
        virtualTable.name = virtualTableName;

        virtualTable.databaseName = databaseName;
        virtualTable.databaseTechnology = databaseTechnology;
        virtualTable.schemaName = schemaName;
        virtualTable.physicalName = tableName;
        virtualTable.sqlValue = sqlValue;

        // When no database was found, the table may be built on an earlier one. The first recorded
        // table whose physical name appears in a source item of this expression supplies the
        // origin, while this table keeps its own name and columns.
        var powerQueryExtractedTransformations = _powerQueryAnalyzerService.ExtractSourceItem(tableSourceExpression);
        ScanResultDataSetTables newVirtualTable = virtualTables.FirstOrDefault(t => !string.IsNullOrEmpty(t.physicalName) &&
                                 powerQueryExtractedTransformations.Any(s => s.TableSource.Contains(t.physicalName)));
        
        if (newVirtualTable != null && string.IsNullOrEmpty(virtualTable.databaseName))
        {
            var ownColumns = virtualTable.columns;
            virtualTable = new ScanResultDataSetTables(newVirtualTable);
            virtualTable.name = virtualTableName;
            virtualTable.columns = ownColumns;
                
            databaseName = newVirtualTable.databaseName;
            databaseTechnology = newVirtualTable.databaseTechnology;
            schemaName = newVirtualTable.schemaName;
            tableName = newVirtualTable.physicalName;
            sqlValue = newVirtualTable.sqlValue;
        }
       
        // Every resolved table is recorded so that later tables in the same dataset can chain onto
        // it.
        virtualTables.Add(virtualTable);

        return virtualTable;
    }

    /// <summary>
    /// The database comes first from the dataset-level expression, otherwise from the table
    /// expression together with its technology. The technology is guessed from the dataset
    /// expression when it is still empty.
    /// </summary>
    public void SearchAscendanceFromTableAndColumnsExpression(string? tableSourceExpression, string? dataSetSourceExpression,
        out string databaseName,
        ref string databaseTechnology,
        ref string schemaName,
        ref string tableName,
        ref string sqlValue, List<ScanResultDataSourceExpressions> expressions)
    {
        databaseName = _powerQueryAnalyzerService.ExtractDataBaseNameFromDataSetTableExpression(dataSetSourceExpression);
        if (!string.IsNullOrEmpty(tableSourceExpression))
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                databaseName = _powerQueryAnalyzerService.ExtractDataBaseNameAndTechnologyFromColumnsExpression(tableSourceExpression, out databaseTechnology);
            }

            if (string.IsNullOrEmpty(databaseTechnology))
            {
                databaseTechnology = _powerQueryAnalyzerService.TryDeductDatabaseTechnology(dataSetSourceExpression);
            }

            schemaName = _powerQueryAnalyzerService.ExtractSchemaName(tableSourceExpression);
            tableName = _powerQueryAnalyzerService.ExtractTableName(tableSourceExpression);
        }

        // When there is no table name but a native query call, the SQL text and database come from
        // ExtractNativeQuery and replace the database found above.
        if (string.IsNullOrEmpty(tableName) && _powerQueryAnalyzerService.CheckForNativeQueryFunction(tableSourceExpression))
        {
            (sqlValue, databaseName) = _powerQueryAnalyzerService.ExtractNativeQuery(tableSourceExpression, expressions);
        }

        // Excel.Workbook sources override the earlier values: the file name becomes the database,
        // Excel the technology, and the sheet the schema.
        if (!string.IsNullOrEmpty(tableSourceExpression) && tableSourceExpression.Contains("Excel.Workbook"))
        {
            databaseName = _powerQueryAnalyzerService.ExtractFileNameFromTableExpression(tableSourceExpression);
            databaseTechnology = "Excel";
            schemaName = _powerQueryAnalyzerService.ExtractSheetNameFromTableExpression(tableSourceExpression);
        }
    }
    
    private Layout LayoutFileAsJson(PBIDiscoveryService service, Report report, string workSpaceId, DocumentElement documentElement,  out Stream reportFileStream)
    {
        // Chooses the on-premise or cloud download by the static provider flag. A null stream
        // means the file could not be obtained.
        Stream? layoutFileStream = _provider.OnPremise ? service.GetThePowerBIReportFileOnPremise(report.id, documentElement) : service.GetTheReportFile(report.id, workSpaceId, documentElement);
        
        // Already return null, this mean that it's unable to get the report file
        if (layoutFileStream == null)
        {
            Logger.Debug("The report file with id " + report.id + " was null, returning null value");
            reportFileStream = null;
            return null;
        }
        // The whole download is copied into memory so the extractor gets its own stream. Setting
        // Position back to 0 needs a seekable source stream, because it is unzipped from the start
        // afterwards.
        MemoryStream memoryStream = new MemoryStream();
        layoutFileStream.CopyTo(memoryStream);
        layoutFileStream.Position = 0;
        memoryStream.Position = 0;
        reportFileStream = memoryStream;
        // Unzips the archive, picks the layout entry and parses it into a Layout.
        var filesInTheArchive = service.UnzipAndReadReportFile(layoutFileStream);
        var layoutFile = service.GetLayoutFile(filesInTheArchive);
        var layout = service.TransformLayoutFileToJson(layoutFile);
        return layout;
    }
    
    /// <summary>
    /// Reads the layout from a pbix on disk that matches the document. filePath is set by the
    /// service even when no layout comes back.
    /// </summary>
    private Layout LayoutFileInDirectoryAsJson(DocumentElement document , out string filePath)
    {
        var service = (PBIDiscoveryService)DiscoveryService;
        var layoutFile = service.GetLayoutFileFromPBIX(document, out filePath);
        if (layoutFile != null)
        {
            return service.TransformLayoutFileToJson(layoutFile);
        }

        return null;
    }

    /// <summary>
    /// Returns an empty result; no discovery by identifier is done here.
    /// </summary>
    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        return new CartographyResult();
    }

    /// <summary>
    /// The connection test is delegated to the discovery service. Failures are logged with their
    /// stack trace and rethrown.
    /// </summary>
    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from Power BI");
            return DiscoveryService.TestConnection();
        }
        catch (Exception e)
        {
            Logger.Error($"{e.Message} {e.StackTrace}");
            throw;
        }
    }

    /// <summary>
    /// Only spaces are escaped as %20, so a folder named My Folder becomes My%20Folder. The URL
    /// uses http and is built from the server name, the virtual folder, then powerbi directly
    /// followed by the folder path, and finally the report name. No slash is added between powerbi
    /// and the folder path.
    /// </summary>
    private  string CreateOnPremiseUrl(string folder, string report)
    {
        folder = folder.Replace(" ", "%20");
        var reportReplace = report.Replace(" ", "%20");
        return $"http://{_provider.ServerName}/{_provider.VirtualFolder}/powerbi{folder}/{reportReplace}";
    }
    
    /// <summary>
    /// Method to link semantic layer objects to semantic layer objets by looking for the objects name in the formuleselect of each slo
    /// </summary>
    /// <param name="semanticLayer"></param>
    private void LinkSemanticLayerObjectToSemanticLayerObjet(SemanticLayerElement semanticLayer)
    {
        // For each object A, every object whose formula contains A as Directory[Name], for example
        // Sales[Amount], gets A added as a child. Every FormuleSelect in the layer is expected to
        // be non-null.
        foreach (var semanticLayerObject in semanticLayer.SemanticLayerObjects)
        {
            foreach (var slo in semanticLayer.SemanticLayerObjects.Where(slo =>
                         slo.FormuleSelect.Contains(semanticLayerObject.Directory + "[" +  semanticLayerObject.Name + "]")).ToList())
            {
                slo.AddElement(semanticLayerObject);
            }
        }
    }
}
