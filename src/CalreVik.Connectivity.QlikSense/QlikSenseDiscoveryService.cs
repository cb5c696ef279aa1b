/*
 * Maps a Qlik Sense cloud tenant into cartography elements, using the REST API for lists and the
 * Qlik engine SDK for app content. OpenConnection must run first: it builds the
 * bearer-authenticated HttpClient and the engine location that every fetch uses, and
 * CloseConnection drops both. GenerateCartographyElement turns spaces into repositories and the
 * apps inside each space into documents. TraverseApps and TraverseApp open each app, analyze its
 * load script against the data connections to get fields, then walk sheets, cells and
 * visualization hypercubes. Measures and dimensions are gathered into a per-sheet dictionary,
 * linked to script fields, then attached to the worksheet and cleared.
 */
using Kendo.Mvc.Extensions;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using CalreVik.Connectivity.QlikSense.Model;
using Newtonsoft.Json;
using Qlik.Engine;
using Qlik.Sense.Client;
using Qlik.Sense.Client.Visualizations;
using Qlik.Sense.JsonRpc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Connectivity.QlikSense
{
    /// <inheritdoc />
    /// <summary>
    /// Represents a discovery service for QlikSense
    /// </summary>
    public class QlikSenseDiscoveryService : ReportingDiscoveryServiceBase
    {
        /// <summary>
        /// Holds the server name and API key; both are read again by OpenConnection.
        /// </summary>
        private readonly QlikSenseConnectionProvider _provider;
        private string _qlikSenseApiBaseUrl;
        /// <summary>
        /// Null until OpenConnection runs and again after CloseConnection; REST calls made in
        /// between use it with the bearer header already set.
        /// </summary>
        private System.Net.Http.HttpClient _httpClient;
        /// <summary>
        /// Engine entry point that apps are opened from; set and authenticated by OpenConnection.
        /// </summary>
        private Qlik.Engine.IQcsLocation _location;

        /// <summary>
        /// Collects the semantic objects of the sheet being traversed, keyed by Uid so that a
        /// repeated measure or dimension is kept once; it is filled by the Serialize methods and
        /// emptied by TraverseSheet after each sheet.
        /// </summary>
        private Dictionary<string, SemanticLayerObjectElement> _semanticObjectInSheet;
        /// <summary>
        /// Id of the sheet being traversed, used as the prefix of Uids for measures and dimensions
        /// that are defined inline rather than taken from the master library.
        /// </summary>
        private string _uidSheet;

        public QlikSenseDiscoveryService(QlikSenseConnectionProvider provider, NLog.ILogger logger, ISqlParserService sqlParserService) : base(logger, sqlParserService)
        {
            // Only the base URL and the empty dictionary are prepared here; no client exists until
            // OpenConnection is called.
            _provider = provider;
            _qlikSenseApiBaseUrl = "https://" + provider.ServerName + "/api/v1/";
            _semanticObjectInSheet = new Dictionary<string, SemanticLayerObjectElement>();
        }

        /// <summary>
        /// The connection is good when the tenant answers the list of spaces with the API key.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            // On an exception, IsConnectionOk is not assigned here, so it keeps the value it was
            // created with.
            var result = new ConnectionResult();
            try
            {
                // Opens a fresh client so the test uses the current key and server name, whatever
                // state the service was in before.
                OpenConnection();
                // A successful answer to the spaces list counts as a working connection; the body
                // is not read.
                var response = _httpClient.GetAsync(_qlikSenseApiBaseUrl + "spaces").Result;
                result.IsConnectionOk = response.IsSuccessStatusCode;
                if (!response.IsSuccessStatusCode)
                {
                    // The HTTP status, e.g. Unauthorized for a rejected key, is passed back as the
                    // complement of the message.
                    result.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = response.StatusCode.ToString(), ScheduleMessageKey = "LoggingConnectivityError" });
                }
            }
            catch (Exception ex)
            {
                // Failures from OpenConnection or the request itself, such as an unknown host,
                // land here instead of escaping to the caller.
                result.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError" });
            }
            return result;
        }

        /// <inheritdoc />
        /// <summary>
        /// Generate a CartographyResult object to build a CartographyElement
        /// </summary>
        /// <returns>Returns a CartographyResult</returns>
        public new CartographyResult GenerateCartographyElement()
        {
            var result = new CartographyResult();
            // May return null when the body is empty or unreadable; the loop below then runs over
            // an empty list and the result has no repositories.
            var spaces = GetAccessibleSpaces();
            // Fetched once and filtered per space in memory, rather than querying items again for
            // every space.
            var apps = GetAllApps();
            foreach(var space in spaces ?? new List<Space>())
            {
                var repository = new RepositoryElement()
                {
                    Uid = space.Id,
                    Name = space.Name,
                    Technology = "Qlik Sense"
                };
                // Apps are matched by SpaceId, so an app whose SpaceId matches no returned space
                // is not placed in any repository.
                var spaceApps = apps.Where(app => app.SpaceId == space.Id);
                if (spaceApps != null)
                {
                    foreach(var app in spaceApps)
                    {
                        var document = new DocumentElement()
                        {
                            Uid = app.Id,
                            Name = app.Name,
                            Technology = "Qlik Sense"
                        };
                        repository.AddElement(document);
                    }
                }
                // A space with no apps is still added, as an empty repository.
                result.CartographyElements.Add(repository);
            }
            
            return result;
        }

        /// <summary>
        /// Retrieve the acccessible space from the endpoint
        /// </summary>
        /// <returns></returns>
        public List<Space> GetAccessibleSpaces()
        {
            // Only this single page is read; any further page of spaces offered by the API is not
            // requested.
            var requestUri = _qlikSenseApiBaseUrl + "spaces";
            
            try
            {
                Logger.Trace("Retrieving data from api base url " + requestUri);
                // If OpenConnection has not run, the null client throws here and the outer catch
                // turns it into a ConnectivityConnectionException.
                var response = _httpClient.GetAsync(requestUri).Result;
                Logger.Trace("Response code received: " + response.StatusCode.ToString());

                // The inner catch covers reading and deserializing the body; its failures are only
                // logged and end in a null result, while request failures above are rethrown.
                try
                {
                    var contentString = response.Content.ReadAsStringAsync().Result;
                    if(contentString.Length > 0)
                    {
                        Logger.Trace("Deserializing Workspace Data.");
                        var bodyObjects = JsonConvert.DeserializeObject<Spaces>(contentString);
                        // A body that parses but holds no spaces falls through to the null return
                        // rather than giving an empty list.
                        if(bodyObjects != null && bodyObjects.Data != null && bodyObjects.Data.Any())
                        {
                            Logger.Trace("Number of space received from the API: " + bodyObjects.Data.Count.ToString());
                            return bodyObjects.Data;
                        }
                    }
                    Logger.Trace("No content received while reading the spaces");
                }
                catch(Exception ex)
                {
                    Logger.Trace("Error while accessing the Qlik Sense API : " + ex.Message);
                }
            }
            catch(Exception ex)
            {
                Logger.Trace("Error while accessing the Qlik sense API :" + ex.Message);
                throw new ConnectivityConnectionException("Qlik Sense", "Error while accessing the Qlik Sense API", ex);
            }

            // Reached on an empty body, an empty Data list or a body that cannot be read;
            // GenerateCartographyElement treats null as no spaces.
            return null;
        }

        /// <summary>
        /// Retrieve all qlik app accessible for the logged user.
        /// <see href="https://qlik.dev/libraries-and-tools/qlik-cloud-rest/deploy/rest/rest-items/getitems"/>
        /// </summary>
        /// <returns></returns>
        public List<App> GetAllApps()
        {
            // First page of the items listing; later pages come from the Next link of each
            // response.
            var requestUri = _qlikSenseApiBaseUrl + "items";
            var apps = new List<App>();
            try
            {
                Logger.Trace("Retrieving data from api base url " + requestUri);
                // The loop ends on an empty body, a body that deserializes to null, or a page with
                // no Next link.
                var hasNext = true;
                do
                {
                    var response = _httpClient.GetAsync(requestUri).Result;
                    Logger.Trace("Response code received: " + response.StatusCode.ToString());

                    var contentString = response.Content.ReadAsStringAsync().Result;
                    if (contentString.Length > 0)
                    {
                        Logger.Trace("Deserializing connections Data.");
                        var bodyObjects = JsonConvert.DeserializeObject<Items>(contentString);
                        if (bodyObjects != null)
                        {
                            if (bodyObjects.Data != null && bodyObjects.Data.Any())
                            {
                                Logger.Trace("Number of items received from the API: " + bodyObjects.Data.Count.ToString());
                                // Items cover several resource types; only those whose
                                // ResourceType is exactly "app" are kept, so the comparison is
                                // case-sensitive.
                                apps.AddRange(bodyObjects.Data.Where(app => app.ResourceType == "app"));
                            }
                            if (bodyObjects.Links.Next == null)
                            {
                                hasNext = false;
                            }
                            else
                            {
                                // The Next href replaces the whole request URI, so it is used as
                                // returned by the API. Example: three pages of 100 items, 120 of
                                // them apps, give three requests and 120 entries.
                                requestUri = bodyObjects.Links.Next.Href;
                            }
                        }
                        else
                        {
                            hasNext = false;
                        }

                    }
                    else
                    {
                        hasNext = false;
                    }
                    Logger.Trace("No content received while reading the workspaces");
                }
                while(hasNext);
            }
            catch (Exception ex)
            {
                // Any failure while paging, including a page without a Links object, stops the
                // loop; the apps collected from earlier pages are still returned.
                Logger.Trace("Error while accessing the Qlik Sense API :" + ex.Message);
            }

            return apps;
        }

        /// <summary>
        /// Traverse all apps from a space
        /// </summary>
        /// <param name="space"></param>
        /// <returns></returns>
        public IEnumerable<DocumentElement> TraverseApps(Space space)
        {
            var apps = new List<DocumentElement>();

            GetConnection();

            // Each call downloads the full item list again and keeps the apps whose SpaceId equals
            // this space's Id.
            var spaceApps = GetAllApps().Where(app => app.SpaceId == space.Id);
            foreach (var app in spaceApps)
            {
                // Each app is opened on the engine in turn, so the time taken grows with the
                // number of apps in the space.
                apps.Add(TraverseApp(app, space));
            }

            return apps;
        }


        /// <summary>
        /// Get all connections declared
        /// </summary>
        /// <returns></returns>
        public List<Model.Connection> GetConnection()
        {
            // Paged the same way as GetAllApps, but every connection on each page is kept, with no
            // type filter.
            var requestUri = _qlikSenseApiBaseUrl + "data-connections";
            var connections = new List<Model.Connection>();
            try
            {
                Logger.Trace("Retrieving data from api base url " + requestUri);
                var hasNext = true;
                do
                {
                    var response = _httpClient.GetAsync(requestUri).Result;
                    Logger.Trace("Response code received: " + response.StatusCode.ToString());

                    var contentString = response.Content.ReadAsStringAsync().Result;
                    if (contentString.Length > 0)
                    {
                        Logger.Trace("Deserializing connections Data.");
                        var bodyObjects = JsonConvert.DeserializeObject<Connections>(contentString);
                        if (bodyObjects != null)
                        {
                            if (bodyObjects.Data != null && bodyObjects.Data.Any())
                            {
                                Logger.Trace("Number of items received from the API: " + bodyObjects.Data.Count.ToString());
                                connections.AddRange(bodyObjects.Data);
                            }
                            // A missing Next link ends paging; otherwise its href becomes the next
                            // request URI.
                            if (bodyObjects.Links.Next == null)
                            {
                                hasNext = false;
                            }
                            else
                            {
                                requestUri = bodyObjects.Links.Next.Href;
                            }
                        }
                        else
                        {
                            hasNext = false;
                        }

                    }
                    else
                    {
                        hasNext = false;
                    }
                    Logger.Trace("No content received while reading the workspaces");
                }
                while (hasNext);
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers receive whatever connections were read before
                // the failure, possibly none.
                Logger.Trace("Error while accessing the Qlik Sense API :" + ex.Message);
            }

            return connections;
        }

        /// <summary>
        /// Traverse a Qlik app
        /// </summary>
        /// <param name="app"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public DocumentElement TraverseApp(App app, Space space)
        {
            // Path is the space name, which places the document under its space in the cartography
            // output.
            var document = new DocumentElement()
            {
                Uid = app.Id,
                Name = app.Name,
                Path = space.Name,
                Technology = "Qlik Sense"
            };
        
            // The engine opens apps by ResourceId, not by the item Id used as the document Uid;
            // the using block closes the engine session once the sheets are read.
            using (var qlikApp = _location.App(app.ResourceId))
            {
                //get all fields from all connections within the app by analyze the script
                QlikSenseAnalyzerScript analyzeScript = new QlikSenseAnalyzerScript(_location, GetConnection());
                // The fields found in the load script are later matched against measure and
                // dimension expressions to attach their columns.
                var fields = analyzeScript.AnalyzeScript(app.ResourceId);
                TraverseApp(qlikApp, document, fields);
            }
            
            return document;
        }

        /// <summary>
        /// Initialize the clients by a loggin with generated token
        /// </summary>
        public override void OpenConnection()
        {
            Logger.Trace("- Initializing client with generated authentication token");
            // A new client is created on every call, replacing any earlier one rather than reusing
            // it.
            _httpClient = new System.Net.Http.HttpClient();
            // The same API key authorizes both the REST calls here and the engine session below.
            _httpClient.DefaultRequestHeaders.Add("Authorization",
                "Bearer " + _provider.ApiKey);
            var qlikSenseBaseUri = "https://" + _provider.ServerName;
            //QlikService for Qlik Sense API
            _location = QcsLocation.FromUri(qlikSenseBaseUri);
            
            //Authenticate using the API Keys
            _location.AsApiKey(_provider.ApiKey);

        }

        /// <summary>
        /// Free the connection to the Qlik Sense API
        /// </summary>
        public override void CloseConnection()
        {
            // After this, REST and engine calls fail until OpenConnection is called again.
            _location = null;
            _httpClient = null;
        }

        /// <summary>
        /// Traverse all sheets, measures and dimensions of a Qlik App
        /// </summary>
        /// <param name="app"></param>
        public void TraverseApp(IApp app, DocumentElement document, List<CalreVik.Connectivity.QlikSense.Model.Field> fields)
        {
            // A null app is ignored, and the document is left without worksheets.
            if (app == null) return;
            try
            {
                // The layout is read only to log the app title.
                var layout = app.GetAppLayout();

                Logger.Debug(layout.Title + " [" + app.Type + "]");

                // Get the sheets
                var sheets = app.GetSheets();
                // Each sheet becomes one worksheet element, added to the document in the order the
                // engine returns them.
                foreach (var sheet in sheets)
                {
                    var worksheetElement = new WorksheetElement()
                    {
                        Uid = sheet.Id,
                        Name = sheet.Layout.Meta.Title,
                        Technology = "Qlik Sense"
                    };
                    //iterate all objects within the sheet
                    TraverseSheet(sheet, app, worksheetElement, fields);
                    document.AddElement(worksheetElement);
                    
                }
            }
            catch (MethodInvocationException ex)
            {
                // Only engine method failures are caught; sheets added before the failure stay on
                // the document, and other exception types reach the caller.
                Logger.Debug("Method failed: " + ex.Message);
            }
        }

        private void TraverseSheet(ISheet sheet, IApp app, WorksheetElement worksheetElement, List<Model.Field> fields)
        {
            Logger.Debug("sheet name :" + sheet.Layout.Meta.Title);
            // Set before any cell is read, because inline measures and dimensions build their Uids
            // from this id.
            _uidSheet = sheet.Id;
            // A sheet without cells gets no semantic objects, and the shared dictionary is not
            // touched.
            if (sheet.Layout.Cells != null)
            {
                Logger.Debug("# Elements: " + sheet.Layout.Cells.Count().ToString());
                foreach (var cell in sheet.Layout.Cells)
                {
                    TraverseCell(cell, app, worksheetElement);
                }

                // Linking happens once per sheet, after every cell has added its objects, so
                // objects repeated across charts are linked once.
                AssociationSemanticObjectToFields(_semanticObjectInSheet.Values, fields);
                worksheetElement.AddElements(_semanticObjectInSheet.Values);
                // Clearing here keeps one sheet's objects from reaching the next; because the
                // dictionary and the sheet id are instance state, sheets have to be traversed one
                // at a time.
                _semanticObjectInSheet.Clear();
            }
        }

        private void TraverseCell(ISheetCell cell, IApp app, WorksheetElement worksheetElement)
        {
            if (cell == null) return;

            Logger.Debug(cell.Name + " [" + cell.Type + "] Size: " + cell.Rowspan + " / " + cell.Colspan + " Position: " + cell.Row + " / " + cell.Col);
            // The cell name serves as the id of the visualization object on the sheet.
            var genericObject = app.GetGenericObject(cell.Name);
            TraverseGenericObject(genericObject, app, worksheetElement);
        }


        private void TraverseGenericObject(IGenericObject genericObject, IApp app, WorksheetElement worksheetElement)
        {
            if (genericObject == null) return;
            
            // The master object is cast only to log its version; its dimensions and measures are
            // not read from it.
            if (genericObject.Properties.ExtendsObject != null)
            {
                var master = (IMasterObject)genericObject.Properties.ExtendsObject;
                Logger.Debug("MasterObject version " + master.Properties.MasterVersion);
            }
            // The first matching type wins, and each known visualization hands its hypercube
            // definition to the same collector.
            switch (genericObject)
            {
                case Barchart barchart:
                    AddDimensionAndMeasureField(barchart.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Combochart combochart:
                    AddDimensionAndMeasureField(combochart.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Gauge gauge:
                    AddDimensionAndMeasureField(gauge.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Histogram histogram:
                    AddDimensionAndMeasureField(histogram.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Kpi kpi:
                    AddDimensionAndMeasureField(kpi.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Linechart linechart:
                    AddDimensionAndMeasureField(linechart.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Piechart piechart:
                    AddDimensionAndMeasureField(piechart.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Qlik.Sense.Client.Visualizations.Pivottable pt:
                    AddDimensionAndMeasureField(pt.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Scatterplot scatterplot:
                    AddDimensionAndMeasureField(scatterplot.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Qlik.Sense.Client.Visualizations.Table table:
                    AddDimensionAndMeasureField(table.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case TextImage textImage:
                    AddDimensionAndMeasureField(textImage.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Treemap treemap:
                    AddDimensionAndMeasureField(treemap.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case WaterfallChart waterfallChart:
                    AddDimensionAndMeasureField(waterfallChart.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                case Widget widget:
                    AddDimensionAndMeasureField(widget.Properties.HyperCubeDef, app, worksheetElement);
                    break;
                default:
                    // Print object type names for the genericObjects that are currently not handled by the switch-statement
                    // The hyperCubeDef-property exists on all visualizations that use dimensions and/or measures
                    var hyperCube = genericObject.Properties.Get<HyperCubeDef>("qHyperCubeDef");
                    AddDimensionAndMeasureField(hyperCube, app, worksheetElement);
                    Logger.Debug("Unknown type: " + genericObject.GetType().FullName);
                    break;
            }
        }

        private void AddDimensionAndMeasureField(IHyperCubeDef hyperCube,
            IApp app, WorksheetElement worksheetElement)
        {
            // Visualizations with no hypercube add nothing to the sheet.
            if (hyperCube == null)
                return;
            // Dimensions are added before measures; if both produce the same Uid, the dimension
            // entry is kept.
            SerializeDimensions(hyperCube.Dimensions, app);
            SerializeMeasures(hyperCube.Measures, app);
        }


        private void SerializeMeasures(IEnumerable<NxMeasure> measures, IApp app)
        {
            if (measures == null) return;

            foreach (var measure in measures)
            {
                var measureObject = GetMeasureExpression(measure, app);
                // The first object with a given Uid wins. Example: two charts on sheet S1 both
                // using Sum(Sales) inline give the Uid S1/Sum(Sales) twice, and only one entry is
                // kept.
                if (!_semanticObjectInSheet.ContainsKey(measureObject.Uid))
                {
                    _semanticObjectInSheet.Add(measureObject.Uid, measureObject);
                }
            }
        }

        
        /// <summary>
        /// Builds one semantic object per measure, either from its inline expression or from the
        /// master library measure it refers to.
        /// </summary>
        private SemanticLayerObjectElement GetMeasureExpression(INxMeasure measure, IApp app)
        {
            if (measure == null)
                return null;

            // An inline measure has no library id, so its expression serves as formula, name and
            // part of the Uid.
            if (string.IsNullOrWhiteSpace(measure.LibraryId))
            {
                var semanticLayerObject = new SemanticLayerObjectElement()
                {
                    Uid = _uidSheet + "/" + measure.Def.Def,
                    FormuleSelect = measure.Def.Def,
                    Name = measure.Def.Def,
                    Technology = "Qlik Sense"
                };
                return semanticLayerObject;
            }
            // Library measures are fetched from the app so that their id becomes the Uid and their
            // label the name; the same library measure used on several sheets keeps one Uid.
            var nxmeasure = app.GetGenericMeasure(measure.LibraryId);
            var semanticObject = new SemanticLayerObjectElement()
            {
                Uid = nxmeasure.Id,
                FormuleSelect = nxmeasure.Properties.Measure.Def,
                Name = nxmeasure.Properties.Measure.Label,
                Technology = "Qlik Sense"
            };
            return semanticObject;
        }


        /// <summary>
        /// Each dimension can yield several fields, for example a drill-down, and every one of them
        /// goes into the per-sheet dictionary with the same first-wins rule as measures.
        /// </summary>
        private void SerializeDimensions(IEnumerable<NxDimension> dimensions, IApp app)
        {
            if (dimensions == null) return;

            foreach (var dimension in dimensions)
            {
                var semanticObjects = GetDimensionFields(dimension, app);
                foreach(var semanticField in semanticObjects)
                {
                    if (!_semanticObjectInSheet.ContainsKey(semanticField.Uid))
                    {
                        _semanticObjectInSheet.Add(semanticField.Uid, semanticField);
                    }
                }
            }
        }

        /// <summary>
        /// Built lazily with yield, so the engine is only asked for a library dimension when the
        /// caller enumerates the result.
        /// </summary>
        private IEnumerable<SemanticLayerObjectElement> GetDimensionFields(INxDimension dimension, IApp app)
        {
            if (dimension == null)
                yield break;
            
            if (string.IsNullOrWhiteSpace(dimension.LibraryId))
            {
                // Labels are read at the same index as definitions, so FieldLabels needs at least
                // as many entries as FieldDefs or ElementAt throws.
                for (int i = 0; i < dimension.Def.FieldDefs.Count(); i++)
                {
                    var field = dimension.Def.FieldDefs.ElementAt(i);
                    var fieldDescription = dimension.Def.FieldLabels.ElementAt(i);
                    // A non-empty label replaces the raw field definition as the name. Example:
                    // field Country with label Land on sheet S1 gives Uid S1/Land and formula
                    // Country.
                    var fieldName = string.IsNullOrEmpty(fieldDescription) ? field : fieldDescription;
                    var newObject = new SemanticLayerObjectElement
                    {
                        Uid = _uidSheet + "/" + fieldName,
                        FormuleSelect = field,
                        Name = fieldName,
                        Technology = "Qlik Sense"
                    };
                    yield return newObject;
                }
                yield break;
            }

            // A library dimension is resolved through the app so its own id and field list are
            // used.
            var dim = app.GetGenericDimension(dimension.LibraryId);
            
            for (int i = 0; i < dim.Properties.Dim.FieldDefs.Count(); i++)
            {
                var semanticObject = new SemanticLayerObjectElement
                {
                    Uid = i == 0 ? dim.Id : dim.Id + "/" + dim.Properties.Dim.FieldDefs.ElementAt(i),
                    Name = dim.Properties.Dim.FieldLabels.ElementAt(i),
                    FormuleSelect = dim.Properties.Dim.FieldDefs.ElementAt(i),
                    Technology = "Qlik Sense"
                };
                yield return semanticObject;
            }
        }

        /// <summary>
        /// Links each semantic object to the script field whose name occurs in its formula,
        /// bringing that field's columns in as children.
        /// </summary>
        private void AssociationSemanticObjectToFields(IEnumerable<SemanticLayerObjectElement> objects,
            List<Model.Field> fields)
        {
            foreach(var semanticObject in objects)
            {
                // Plain substring matching, first match only. Example: formula Sum(Sales) with
                // fields Sales and Amount links to Sales; a field named Sale listed first would
                // match instead.
                var fieldMatch = fields.FirstOrDefault(f => semanticObject.FormuleSelect.Contains(f.Name));
                if(fieldMatch != null)
                {
                    // Objects whose formula contains no known field name stay without columns.
                    semanticObject.AddElements(fieldMatch.Columns);
                }
            }
        }

        /// <summary>
        /// The base contract's semantic layer lookup is not offered here; every call throws
        /// NotSupportedException.
        /// </summary>
        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Repository and document listings are not offered either; GenerateCartographyElement and
        /// TraverseApps build those elements instead.
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            throw new NotSupportedException();
        }

        public override RepositoryElement GetRepository(string repositoryName)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null)
        {
            throw new NotSupportedException();
        }

        public override DocumentElement GetDocument(string documentName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Worksheets are only produced as children of documents during TraverseApp, never looked
        /// up directly.
        /// </summary>
        public override IEnumerable<WorksheetElement> GetWorksheets(string documentName)
        {
            throw new NotSupportedException();
        }

        public override WorksheetElement GetWorksheet(string documentName, string worksheetName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Data connections are read only through GetConnection for script analysis, not returned
        /// as datasource elements.
        /// </summary>
        public override IEnumerable<DatasourceElement> GetDatasources()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Users are not read from the tenant; the call always throws.
        /// </summary>
        public override IEnumerable<UserElement> GetUsers()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No server or site entry point is exposed; both calls throw NotSupportedException.
        /// </summary>
        public override ServerElement GetEntryServer()
        {
            throw new NotSupportedException();
        }

        public override RepositoryElement GetEntrySite()
        {
            throw new NotSupportedException();
        }
    }
}
