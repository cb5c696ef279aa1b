/*
 * Reads reporting metadata from a BI server through its REST web service and turns it into
 * cartography elements: folders, documents, their queries, universes, universe objects and the
 * databases behind connections. Connect must run first, because it sets the base URL and the logon
 * token that later requests send in a header. CMS queries go through PostDataInfostore as paged
 * JSON, while folder listings, documents, universes and connections are read as XML through
 * getdataInfostore, getData and getDataSl. Instance dictionaries cache universe ids, universe XML,
 * parsed universe objects and connection ids across calls. Most failures are logged and become
 * null, empty or partial results or document warnings, while Connect throws TechnicalException.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;

namespace CalreVik.Connectivity.SAPBI
{
    /// <summary>
    /// One instance stands for one server: its properties are set, Connect is called, and the
    /// public reading methods then share the token and the caches held in its fields. Every request
    /// goes synchronously through HttpClient.Send.
    /// </summary>
    public class InfostoreProvider
    {
        /// <summary>
        /// Logger use to write in log files
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>
        /// The login.
        /// </value>
        public string Login { get; set; }

        /// <summary>
        /// Backing field of IsHttps. Connect reads it to choose the "https" or "http" scheme of the
        /// base URL, while the open-document links built in GetDocumentList always use http.
        /// </summary>
        private bool _isHttps = false;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public string Port { get; set; }

        /// <summary>
        /// Folder id used wherever a folder id argument is empty: GetDocumentsRepository,
        /// GetRepositoryName, GetRepositories and GetDocumentList all fall back to it as their
        /// starting folder.
        /// </summary>
        private const string BI4_ROOT_DIRECTORY = "23";

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public string PortCms { get; set; } = "6400";
        /// <summary>
        /// Gets or sets the port of the infostore.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public string PortRestFull { get; set; } = "6405";

        /// <summary>
        /// Built by Connect from the scheme, ServerName and PortRestFull, followed by "/biprws/".
        /// Every request helper puts its path after it, so all of them depend on Connect having
        /// run.
        /// </summary>
        private string _baseUrl = string.Empty;
        /// <summary>
        /// Logon token taken from the logon response header; a non-empty value is what IsConnected
        /// checks. Connect clears it once _tokenValidity has passed, and Disconnect clears it after
        /// a logoff response.
        /// </summary>
        private string _rwsLogonToken = string.Empty;
        private string _authentication;
        /// <summary>
        /// Starts at DateTime's default minimum, so the first Connect always finds it in the past
        /// and logs on; each successful logon sets it to local time plus 60 minutes.
        /// </summary>
        private DateTime _tokenValidity;
        /// <summary>
        /// One client is reused for every request of the instance; each call builds its own
        /// HttpRequestMessage and disposes it and the response afterwards.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// These caches belong to the instance, which stands for one server, and are never cleared.
        /// </summary>
        private readonly Dictionary<string, string> _dicOfIdUniversByNameOrUid = new Dictionary<string, string>();
        /// <summary>
        /// Universe XML keyed either by universe CUID or by SI_ID, depending on which branch of
        /// AnalysisWebiDocument fetched it; both kinds of key share this one dictionary.
        /// </summary>
        private readonly Dictionary<string, XmlDocument> _dicOfXmlDocumentsUniversById = new Dictionary<string, XmlDocument>();

        /// <summary>
        /// Outer key is a universe CUID; the inner dictionary maps each item id from that
        /// universe's XML to its object. FillUniversObject fills an inner dictionary once, and
        /// GetObject looks objects up here.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, SemanticLayerObjectElement>> _dicUnvObj = new Dictionary<string, Dictionary<string, SemanticLayerObjectElement>>();

        /// <summary>
        /// Maps connection CUID to connection id and is filled by SaveAllConnectionId;
        /// Dictionary.Add throws when a CUID is already present.
        /// </summary>
        private readonly Dictionary<string, string> _dicOfConnectionId = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public string Authentication
        {
            get
            {
                return _authentication;
            }
            set
            {
                // The logon form receives this value in its "auth" attribute. "Enterprise" is
                // turned into "secEnterprise", and any other value, null included, is stored
                // unchanged.
                if (value == "Enterprise")
                {
                    _authentication = "secEnterprise";
                }
                else
                    _authentication = (value);
            }
        }

        public bool IsHttps
        {
            get
            {
                return _isHttps;
            }
            set
            {
                _isHttps = value;
            }
        }

        /// <summary>
        /// Only stores the logger; server name, ports, credentials and authentication are set
        /// through properties before Connect.
        /// </summary>
        public InfostoreProvider(ILogger? logger = null)
        {
            Logger = logger;
        }

        #region API

        /// <summary>
        /// Logs on, or keeps the current token while it is less than 60 minutes old. Logon takes
        /// two requests: a GET on logon/long returns an XML form whose attr elements are filled
        /// with Login, Password and Authentication, and a POST of that form returns the token in a
        /// response header. Any failure ends in a TechnicalException.
        /// </summary>
        public void Connect()
        {
            string scheme = IsHttps ? "https" : "http";
            _baseUrl = $"{scheme}://{ServerName}:{PortRestFull}/biprws/";
            string url = _baseUrl + "logon/long";

            try
            {


                // A token older than 60 minutes is discarded here, which sends control into the
                // logon block below; a younger token skips both requests.
                if (DateTime.Now > _tokenValidity)
                {
                    _rwsLogonToken = "";
                    Logger.Info($"Generate new token SAP BI to the server {ServerName}");
                }


                if (string.IsNullOrEmpty(_rwsLogonToken))
                {
                    string response;


                    // The GET returns the logon form template; its body is read whole as a string
                    // and then parsed as XML.
                    using (var reqGet = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        reqGet.Content = new StringContent("", Encoding.UTF8, "application/xml");
                        using (var respGet = _httpClient.Send(reqGet))
                        {
                            using (StreamReader reader = new StreamReader(respGet.Content.ReadAsStream()))
                            {
                                response = reader.ReadToEnd();
                            }
                        }
                    }

                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(response);

                    // Each attr element is matched by its name attribute. An attr without one
                    // raises a NullReferenceException, which the outer catch turns into a
                    // TechnicalException.
                    foreach (var attrTag in xmlDocument.GetElementsByTagName("attr"))
                    {
                        if (((XmlNode)attrTag).Attributes["name"].Value == "userName")
                        {
                            ((XmlNode)attrTag).InnerText = Login;
                        }

                        if (((XmlNode)attrTag).Attributes["name"].Value == "password")
                        {
                            ((XmlNode)attrTag).InnerText = Password;
                        }

                        if (((XmlNode)attrTag).Attributes["name"].Value == "auth")
                        {
                            ((XmlNode)attrTag).InnerText = Authentication;
                        }
                    }

                    try
                    {
                        // The filled form is posted back to the same URL. Only the response header
                        // is read, and its first value becomes the token.
                        using (var req = new HttpRequestMessage(HttpMethod.Post, url))
                        {

                            req.Content = new StringContent(xmlDocument.OuterXml, Encoding.UTF8, "application/xml");
                            using (var resp = _httpClient.Send(req))
                            {

                                if (resp.Headers.TryGetValues("X-SAP-LogonToken", out var values))
                                {
                                    _rwsLogonToken = values.First();
                                    _tokenValidity = DateTime.Now.AddMinutes(60);
                                }
                                else
                                {
                                    Logger.Debug("No logon token could be retrieved");
                                    // The inner catch wraps this exception in a
                                    // TechnicalException, and the outer catch logs it and wraps it
                                    // again, so callers get a TechnicalException whose inner
                                    // exception is another TechnicalException.
                                    throw new Exception("No logon token could be retrieved");
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        string message = "Error in communicating with Server";
                        Logger.Error(message + e.Message);
                        throw new TechnicalException(TechnicalExceptionCodesEnum.InstantiateModel, message, e);
                    }
                }

            }
            catch (Exception e)
            {

                string message = "Error in communicating with Server";
                Logger.Error("Processing reporting serveur " + ServerName + " " + e.Message + " " + e.StackTrace);
                throw new TechnicalException(TechnicalExceptionCodesEnum.InstantiateModel, message, e);
            }
            // Reached only when no exception was thrown, whether or not a new token was requested.
            Logger.Debug("Connection to the server " + ServerName);
        }

        /// <summary>
        /// Checks only that a token is held; an expired token still counts as connected until the
        /// next Connect clears it.
        /// </summary>
        public bool IsConnected()
        {
            return string.IsNullOrEmpty(_rwsLogonToken) ? false : true;
        }

        /// <summary>
        /// Logs off by posting an empty body with the token header to "logoff". The token is
        /// cleared once any response arrives, whatever its status. If sending fails, the exception
        /// is logged at debug level and not rethrown, and the token is kept.
        /// </summary>
        public void Disconnect()
        {
            string url = _baseUrl + "logoff";

            try
            {
                Logger.Debug("Close connection to the server " + ServerName);
                using (var req = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    req.Content = new StringContent("", Encoding.UTF8, "application/xml");
                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);

                    using (var resp = _httpClient.Send(req))
                    {
                        using (var respStream = resp.Content.ReadAsStream())
                        {
                            _rwsLogonToken = String.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Disconnect : " + ex.Message + " " + ex.StackTrace);


            }

        }

        /// <summary>
        /// Runs one CMS query and returns one page of its result as JSON. A GET returns a query
        /// form, whose attr named "query" receives the query text, and the form is posted back
        /// asking for JSON. Both requests use the same paged URL. Any failure, a non-JSON reply
        /// included, returns null, so callers either test for null or let a NullReferenceException
        /// reach their own catch.
        /// </summary>
        private JObject PostDataInfostore(string query, int page = 1)
        {
            // Pages hold 50 rows; for example, page 3 gives "v1/cmsquery?page=3&pageSize=50".
            // Paging callers stop at the first page that has no "entries".
            string url = _baseUrl + $"v1/cmsquery?page={page}&pageSize=50";
            JObject queryResult = null;
            try
            {
                string response;

                using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    req.Content = new StringContent("", Encoding.UTF8, "application/xml");

                    req.Headers.Accept.ParseAdd("application/xml");

                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);
                    using (var resp = _httpClient.Send(req))
                    {
                        using (StreamReader reader = new StreamReader(resp.Content.ReadAsStream()))
                        {
                            response = reader.ReadToEnd();
                        }
                    }
                }

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(response);

                foreach (var attrTag in xmlDocument.GetElementsByTagName("attr"))
                {
                    if (((XmlNode)attrTag).Attributes["name"].Value == "query")
                    {
                        ((XmlNode)attrTag).InnerText = query;
                    }
                }

                using (var req = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    // JSON is asked for only on the POST; callers read an "entries" array from it,
                    // indexing each entry by the selected SI_ field names.
                    req.Headers.Accept.ParseAdd("application/json");
                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);
                    req.Content = new StringContent(xmlDocument.OuterXml, Encoding.UTF8, "application/xml");

                    using (var resp = _httpClient.Send(req))
                    {
                        using (StreamReader reader = new StreamReader(resp.Content.ReadAsStream()))
                        {
                            response = reader.ReadToEnd();
                        }
                    }
                }

                queryResult = JObject.Parse(response);
            }
            catch (Exception ex)
            {
                // The query text is logged only here, so it appears in the debug log only when the
                // call fails.
                Logger.Debug("Query to Infostore : " + query);
                Logger.Debug("Exception : " + ex.Message + " " + ex.StackTrace);

            }
            return queryResult;


        }

        /// <summary>
        /// Reads one page of an infostore listing as XML. The paging suffix starts with '&amp;', so
        /// it extends a query string that url already carries: url "4711/children?type=Folder" with
        /// page 2 gives "infostore/4711/children?type=Folder&amp;page=2&amp;pageSize=50". A failure
        /// returns null, which ends the paging loops of GetRepositories and GetDocumentList.
        /// </summary>
        private XmlDocument getdataInfostore(string url, int page = 1)
        {
            var document = new XmlDocument();
            string newUrl = _baseUrl + "infostore/" + url + $"&page={page}&pageSize=50";
            try
            {
                string response;

                using (var req = new HttpRequestMessage(HttpMethod.Get, newUrl))
                {
                    req.Content = new StringContent("", Encoding.UTF8, "application/xml");

                    // Paths containing "specification" are asked for as text/xml and all others as
                    // application/xml; getData and getDataSl use the same rule.
                    string format = url.Contains("specification") ? "text/xml" : "application/xml";

                    req.Headers.Accept.ParseAdd(format);

                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);
                    using (var resp = _httpClient.Send(req))
                    {
                        using (StreamReader reader = new StreamReader(resp.Content.ReadAsStream()))
                        {
                            response = reader.ReadToEnd();
                        }
                    }
                }
                document.LoadXml(response);
            }
            catch (Exception ex)
            {
                Logger.Debug("Url : " + newUrl + "  " + ex.Message + " " + ex.StackTrace);
                return null;
            }

            return document;
        }

        /// <summary>
        /// Reads one document from the "raylight/v1/" service without paging; for example,
        /// "documents/5501/dataproviders" lists the data providers of document 5501. A failure
        /// returns null, so callers test for null before reading DocumentElement.
        /// </summary>
        private XmlDocument getData(string url)
        {
            var document = new XmlDocument();
            string newUrl = _baseUrl + "raylight/v1/" + url;
            try
            {
                string response;

                using (var req = new HttpRequestMessage(HttpMethod.Get, newUrl))
                {
                    req.Content = new StringContent("", Encoding.UTF8, "application/xml");

                    string format = url.Contains("specification") ? "text/xml" : "application/xml";

                    req.Headers.Accept.ParseAdd(format);

                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);
                    using (var resp = _httpClient.Send(req))
                    {
                        using (StreamReader reader = new StreamReader(resp.Content.ReadAsStream()))
                        {
                            response = reader.ReadToEnd();
                        }
                    }
                }
                document.LoadXml(response);
            }
            catch (Exception ex)
            {
                Logger.Debug("Url : " + newUrl + "  " + ex.Message + " " + ex.StackTrace);
                return null;
            }

            return document;
        }

        /// <summary>
        /// Reads one document from the "sl/v1/" service, which is used for universes. Unlike
        /// getData, a failure returns the new, still empty XmlDocument, whose DocumentElement is
        /// null, so callers test DocumentElement rather than the reference.
        /// </summary>
        private XmlDocument getDataSl(string url)
        {
            var document = new XmlDocument();
            string newUrl = _baseUrl + "sl/v1/" + url;
            try
            {
                string response;

                using (var req = new HttpRequestMessage(HttpMethod.Get, newUrl))
                {
                    req.Content = new StringContent("", Encoding.UTF8, "application/xml");

                    string format = url.Contains("specification") ? "text/xml" : "application/xml";

                    req.Headers.Accept.ParseAdd(format);

                    req.Headers.Add("X-SAP-LogonToken", _rwsLogonToken);
                    using (var resp = _httpClient.Send(req))
                    {
                        using (StreamReader reader = new StreamReader(resp.Content.ReadAsStream()))
                        {
                            response = reader.ReadToEnd();
                        }
                    }
                }
                document.LoadXml(response);
            }
            catch (Exception ex)
            {

                Logger.Debug("Url : " + newUrl + "  " + ex.Message + " " + ex.StackTrace);
            }

            return document;
        }


        /// <summary>
        /// Lists the data sources of one document from its stored properties. The CMS query selects
        /// the document by SI_ID, and its SI_WEBI_DOC_PROPERTIES field holds XML with a WEBI_DP
        /// element per data provider. A provider whose DSID carries a non-empty UnivCUID yields an
        /// element parsed from DSID; otherwise a non-empty DSNAME yields a name-only element.
        /// Errors are logged, and the list built so far is returned.
        /// </summary>
        public IList<SemanticLayerElement> GetDataProviderInformation(string SiIdDocument, string IdeDocMa)
        {
            List<SemanticLayerElement> semanticlayerList = new List<SemanticLayerElement>();
            try
            {
                string query = $"select * from CI_INFOObjects where SI_KIND = 'Webi' AND SI_ID='{EscapeQueryValue(SiIdDocument)}'";
                Logger.Debug("Query : " + query);
                var entriesMyJobject = PostDataInfostore(query);

                // When PostDataInfostore returned null, iterating the null result throws, and the
                // catch below returns an empty list.
                foreach (JToken entries in entriesMyJobject?["entries"])
                {
                    Logger.Debug("property : " + entries);


                    // An entry without this field gives a null token, so ToString throws and
                    // control goes to the catch.
                    if (!string.IsNullOrEmpty(entries["SI_WEBI_DOC_PROPERTIES"].ToString()))
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(entries["SI_WEBI_DOC_PROPERTIES"].ToString());
                        string value = string.Empty;
                        foreach (XmlNode node in document.DocumentElement.SelectNodes("WEBI_DP"))
                        {


                            value = node.Attributes["DSID"].InnerXml;

                            if (value.Contains("UnivCUID=") && !value.Contains("UnivCUID=;"))
                            {
                                SemanticLayerElement element = new SemanticLayerElement();
                                List<string> stringList = new List<string>();
                                string key = string.Empty;
                                string valueTag = string.Empty;
                                // DSID is a list of key=value pairs separated by ';'. For example,
                                // "UnivName=Sales;UnivCUID=Ab12;UnivID=77" gives Name "Sales", Uid
                                // "Ab12" and Description "77". A piece without '=', such as the
                                // empty piece after a trailing ';', throws
                                // IndexOutOfRangeException and ends the whole method through the
                                // catch.
                                stringList.AddRange(value.Split(';'));
                                foreach (string str in stringList)
                                {
                                    // Only the first two pieces of the split at '=' are used, so a
                                    // value that itself contains '=' is cut at that sign. Unknown
                                    // keys fall through the switch.
                                    key = str.Split('=')[0];
                                    valueTag = str.Split('=')[1];
                                    switch (key)
                                    {
                                        case "UnivName":
                                            element.Name = valueTag;
                                            break;
                                        case "UnivCUID":
                                            element.Uid = valueTag;
                                            break;
                                        case "UnivID":
                                            // Here UnivID fills Description, while
                                            // InitWithAdminToolsInfo does not read it.
                                            element.Description = valueTag;
                                            break;
                                    }
                                }
                                semanticlayerList.Add(element);
                            }
                            else if (!string.IsNullOrEmpty(node.Attributes["DSNAME"].InnerXml))
                            {
                                // A provider without a usable universe CUID but with a DSNAME is
                                // kept by name only, with Uid left unset.
                                SemanticLayerElement element = new SemanticLayerElement();
                                element.Name = node.Attributes["DSNAME"].InnerXml;
                                semanticlayerList.Add(element);
                            }
                        }
                    }
                }




            }
            catch (Exception ex)
            {
                Logger.Debug("select SI_WEBI_DOC_PROPERTIES from CI_INFOObjects where SI_KIND = 'Webi' AND SI_ID='" + SiIdDocument + "'");
                Logger.Debug("Erreur lors de la réccupération des prop par l'admintool " + ex.Message);
            }

            return semanticlayerList;
        }

        /// <summary>
        /// Resolves a universe's SI_ID for AnalysisWebiDocument, trying the CUID first and the name
        /// second. For Uid "Ab12" the query matches SI_CUID 'Ab12' among Universe and
        /// DSL.MetaDataFile objects and keeps the SI_ID of the first entry. With both Uid and Name
        /// empty it returns an empty string. A null query result raises a NullReferenceException to
        /// the caller.
        /// </summary>
        private string GetIdUnivers(SemanticLayerElement semanticLayer)
        {
            string Id = string.Empty;

            if (!string.IsNullOrEmpty(semanticLayer.Uid))
            {
                if (!_dicOfIdUniversByNameOrUid.ContainsKey(semanticLayer.Uid))
                {
                    JObject objectFolderId = PostDataInfostore("SELECT SI_ID FROM CI_APPOBJECTS Where SI_CUID ='" + EscapeQueryValue(semanticLayer.Uid) + "' AND (SI_KIND = 'Universe' OR SI_KIND = 'DSL.MetaDataFile')");
                    // Results are cached by CUID or name for the life of the instance.
                    // When there is no entry, entries[0] throws to the caller.
                    _dicOfIdUniversByNameOrUid.Add(semanticLayer.Uid, objectFolderId["entries"][0]["SI_ID"].ToString());
                }
                Id = _dicOfIdUniversByNameOrUid[semanticLayer.Uid];
            }

            // The name lookup runs when the CUID gave no id. It matches either SI_NAME or
            // SI_SHORTNAME and is cached under the name in the same dictionary as the CUIDs.
            if (string.IsNullOrEmpty(Id) && !string.IsNullOrEmpty(semanticLayer.Name))
            {
                if (!_dicOfIdUniversByNameOrUid.ContainsKey(semanticLayer.Name))
                {
                    JObject objectFolderId = PostDataInfostore("SELECT SI_ID FROM CI_APPOBJECTS Where (SI_NAME ='" + EscapeQueryValue(semanticLayer.Name) + "' OR SI_SHORTNAME='" + EscapeQueryValue(semanticLayer.Name) + "') AND (SI_KIND = 'Universe' OR SI_KIND = 'DSL.MetaDataFile')");
                    _dicOfIdUniversByNameOrUid.Add(semanticLayer.Name, objectFolderId["entries"][0]["SI_ID"].ToString());
                }
                Id = _dicOfIdUniversByNameOrUid[semanticLayer.Name];
            }
            return Id;
        }

        /// <summary>
        /// For Idt or Unv
        /// </summary>
        /// <param name="uidUnx"></param>
        /// <returns></returns>
        public SemanticLayerElement GetInfoUnivers(string uidUnx)
        {
            // The caller receives this element even on failure, filled only with the fields set
            // before the error.
            SemanticLayerElement semanticLayer = new SemanticLayerElement();
            try
            {
                string queryForUni = $"select SI_NAME,SI_ID, SI_PARENT_FOLDER_CUID, SI_OWNER, SI_CREATION_TIME, SI_UPDATE_TS, SI_DESCRIPTION, SI_FILES, SI_SL_UNIVERSE_TO_CONNECTIONS from ci_appobjects where SI_CUID='{EscapeQueryValue(uidUnx)}'";
                Logger.Debug("Query : " + queryForUni);
                JObject entriesMyJobject = PostDataInfostore(queryForUni);
                if (entriesMyJobject != null)
                {
                    // Only the first entry is used; a CUID with no match makes entries[0] throw,
                    // and the element comes back empty.
                    JToken entries = entriesMyJobject["entries"][0];
                    semanticLayer.Name = entries["SI_NAME"].ToString();
                    semanticLayer.Uid = uidUnx;
                    // Technology is fixed at "UNX" for every universe read here, and
                    // InternalIdentifiant is the CUID passed in, not a value from the query
                    // result.
                    semanticLayer.Technology = "UNX";
                    semanticLayer.Author = entries["SI_OWNER"].ToString();
                    semanticLayer.Description = entries["SI_DESCRIPTION"].ToString();
                    semanticLayer.InternalIdentifiant = uidUnx;
                    // The path comes from walking up the parent folders, with one CMS query per
                    // level.
                    semanticLayer.Path = GetFullPathUnivers(entries["SI_PARENT_FOLDER_CUID"].ToString());
                    Logger.Debug("entries[SI_PARENT_FOLDER_CUID] : " + entries["SI_PARENT_FOLDER_CUID"]?.ToString());
                }

            }
            catch (Exception ex)
            {
                Logger.Debug("select SI_NAME, SI_PARENT_FOLDER_CUID, SI_OWNER, SI_CREATION_TIME, SI_UPDATE_TS, SI_DESCRIPTION, SI_FILES from ci_appobjects where SI_CUID='" + uidUnx + "'");
                Logger.Debug("Erreur lors de la réccupération des prop par l'admintool " + ex.Message);
            }

            return semanticLayer;

        }
        /// <summary>
        /// Builds a folder path by walking up from a folder CUID. Each step queries the folder's
        /// SI_NAME and SI_PARENT_FOLDER_CUID, puts the name in front of the path and moves to the
        /// parent. The walk stops after adding a folder named "Univers" in any letter case, or when
        /// a query fails or returns no entry. For the chain Sales, Finance, Univers the path grows
        /// "Sales/", "Finance/Sales/", "Univers/Finance/Sales/". A root with another name, such as
        /// "Universes", is passed, and the walk continues until a query returns nothing.
        /// </summary>
        private string GetFullPathUnivers(string siFolder)
        {
            string path = "";
            string folderName = "";
            string idFolder = siFolder;
            while (!folderName.Equals("Univers", StringComparison.OrdinalIgnoreCase))
            {
                var query = "select SI_NAME, SI_PARENT_FOLDER_CUID from ci_appobjects where SI_KIND='Folder' and SI_CUID='" + EscapeQueryValue(idFolder) + "'";
                Logger.Debug("Query GetFullPathUnivers: " + query);
                var entriesMyJobject = PostDataInfostore(query);
                Logger.Debug("response GetFullPathUnivers: " + entriesMyJobject);
                if (entriesMyJobject == null || entriesMyJobject.Count == 0|| entriesMyJobject["entries"].Count() <= 0)
                {
                    break;
                }
                JToken entries = entriesMyJobject["entries"][0];
                folderName = entries["SI_NAME"].ToString();
                path = folderName + "/" + path;
                idFolder = entries["SI_PARENT_FOLDER_CUID"].ToString();
            }
            return path;
        }
        /// <summary>
        /// Lists the universe folders named "Universes" or "Univers" and owned by "System Account",
        /// page by page. Each one is filled with its subfolder tree (GetRepositoryElement) and the
        /// universes directly inside it (GetSemanticLayerListElement). The page loop ends on a null
        /// result or a page without entries. Any exception is logged, and the folders gathered so
        /// far are returned.
        /// </summary>
        public List<RepositoryElement> GetRepositorySemanticLayer()
        {
            List<RepositoryElement> listRepositories = new List<RepositoryElement>();
            try
            {

                Logger.Debug("GetRepositorySemanticLayer start");
                string query = "SELECT TOP 1000000 SI_NAME, SI_ID, SI_CUID, SI_KIND FROM CI_APPOBJECTS Where SI_KIND='folder' And (SI_NAME = 'Universes' OR SI_NAME = 'Univers') And SI_OWNER='System Account'ORDER BY SI_NAME";
                Logger.Debug("Query : " + query);
                JObject entriesMyJobject = PostDataInfostore(query);
                int page = 1;
                while (entriesMyJobject != null && entriesMyJobject["entries"] != null && entriesMyJobject["entries"].Count() > 0)
                {
                    Logger.Debug("Query : OK");
                    foreach (var boInfoObject in entriesMyJobject["entries"])
                    {
                        Logger.Debug("boInfoObject : " + boInfoObject);
                        // Only entries whose SI_KIND equals "Folder" exactly, with its capital
                        // letter, become repositories.
                        if (boInfoObject["SI_KIND"].ToString() == "Folder")
                        {
                            Logger.Debug("Folder : " + boInfoObject["SI_NAME"].ToString());
                            RepositoryElement repository = new RepositoryElement
                            {
                                Uid = boInfoObject["SI_CUID"].ToString(),
                                Name = boInfoObject["SI_NAME"].ToString()
                            };
                            repository.AddElements(GetRepositoryElement(repository.Uid));
                            repository.AddElements(GetSemanticLayerListElement(repository.Uid));
                            listRepositories.Add(repository);
                        }
                    }
                    // The same query is sent again for the next page; the URL sets pages of 50
                    // rows, while TOP 1000000 caps the whole result.
                    entriesMyJobject = PostDataInfostore(query, ++page);
                }
                return listRepositories;


            }
            catch (Exception ex)
            {
                Logger.Debug("GetRepositorySemanticLayer : " + ex.Message + " " + ex.StackTrace);
                return listRepositories;
            }
        }

        /// <summary>
        /// Variant for IDT universes. It uses the same top folders without the owner filter, reads
        /// only the first page (up to 50 rows) and has no catch, so a null query result throws a
        /// NullReferenceException to the caller. The top level lists only DSL.MetaDataFile objects
        /// tagged "IDT", while subfolders are filled by GetRepositoryElement, which lists both
        /// kinds tagged "UNV" or "UNX".
        /// </summary>
        public List<RepositoryElement> GetRepositorySemanticLayerIdt()
        {
            List<RepositoryElement> listRepositories = new List<RepositoryElement>();
            string query = "SELECT SI_NAME, SI_ID, SI_CUID, SI_KIND FROM CI_APPOBJECTS Where SI_KIND='folder' And (SI_NAME = 'Universes' OR SI_NAME = 'Univers') ORDER BY SI_NAME";
            JObject entriesMyJobject = PostDataInfostore(query);
            foreach (JToken boInfoObject in entriesMyJobject["entries"])
            {
                if (boInfoObject["SI_KIND"].ToString() == "Folder")
                {
                    RepositoryElement repository = new RepositoryElement()
                    {
                        Uid = boInfoObject["SI_CUID"].ToString(),
                        Name = boInfoObject["SI_NAME"].ToString()
                    };
                    repository.AddElements(GetRepositoryElement(repository.Uid));
                    repository.AddElements(GetSemanticLayerIdtListElement(repository.Uid));
                    listRepositories.Add(repository);
                }
            }
            return listRepositories;
        }

        /// <summary>
        /// Builds the folder tree below a folder, depth first. Each page of child folders is read,
        /// and each child is filled by recursion with its own subfolders and with the universes
        /// directly inside it. Every listing asks for one more page after its last non-empty page
        /// to find its end, so each folder costs at least two paged listings.
        /// </summary>
        private List<RepositoryElement> GetRepositoryElement(string id)
        {
            List<RepositoryElement> listRepositories = new List<RepositoryElement>();
            string query = $"SELECT TOP 1000000 SI_NAME, SI_CUID FROM CI_APPOBJECTS WHERE SI_KIND='folder' AND SI_PARENT_CUID = '{EscapeQueryValue(id)}' ORDER BY SI_NAME";
            JObject entriesMyJobject = PostDataInfostore(query);
            int page = 1;
            while (entriesMyJobject != null && entriesMyJobject["entries"] != null && entriesMyJobject["entries"].Count() > 0)
            {

                foreach (JToken entries in entriesMyJobject["entries"])
                {
                    RepositoryElement repository = new RepositoryElement()
                    {
                        Uid = entries["SI_CUID"].ToString(),
                        Name = entries["SI_NAME"].ToString()
                    };
                    repository.AddElements(GetRepositoryElement(repository.Uid));
                    repository.AddElements(GetSemanticLayerListElement(repository.Uid));
                    listRepositories.Add(repository);
                }
                entriesMyJobject = PostDataInfostore(query, ++page);
            }
            return listRepositories;
        }
        /// <summary>
        /// Lists the universes directly inside a folder, page by page. SI_KIND "DSL.MetaDataFile"
        /// is tagged "UNX" and every other kind, here "Universe", is tagged "UNV". Uid and
        /// InternalIdentifiant both hold the CUID.
        /// </summary>
        private List<SemanticLayerElement> GetSemanticLayerListElement(string id)
        {
            List<SemanticLayerElement> listRepositories = new List<SemanticLayerElement>();
            string query = $"SELECT TOP 1000000  SI_NAME, SI_CUID, SI_KIND FROM CI_APPOBJECTS Where (SI_KIND = 'Universe' OR SI_KIND = 'DSL.MetaDataFile') AND SI_PARENT_CUID = '{EscapeQueryValue(id)}' ORDER BY SI_NAME";
            JObject entriesMyJobject = PostDataInfostore(query);
            int page = 1;
            while (entriesMyJobject != null && entriesMyJobject["entries"] != null && entriesMyJobject["entries"].Count() > 0)
            {
                foreach (JToken entries in entriesMyJobject["entries"])
                {
                    SemanticLayerElement repository = new SemanticLayerElement()
                    {
                        Uid = entries["SI_CUID"].ToString(),
                        Name = entries["SI_NAME"].ToString()
                    };
                    if (entries["SI_KIND"].ToString().Equals("DSL.MetaDataFile"))
                    {
                        repository.SemanticLayerType = "UNX";
                    }
                    else
                    {
                        repository.SemanticLayerType = "UNV";
                    }
                    repository.InternalIdentifiant = repository.Uid;
                    listRepositories.Add(repository);
                }
                entriesMyJobject = PostDataInfostore(query, ++page);
            }
            return listRepositories;
        }

        /// <summary>
        /// Lists only the DSL.MetaDataFile objects directly inside a folder, tagged "IDT". Only the
        /// first page is read, and a null query result throws a NullReferenceException to the
        /// caller.
        /// </summary>
        private List<SemanticLayerElement> GetSemanticLayerIdtListElement(string id)
        {
            List<SemanticLayerElement> listRepositories = new List<SemanticLayerElement>();
            string query = $"SELECT TOP 1000000  SI_NAME, SI_CUID, SI_KIND FROM CI_APPOBJECTS Where SI_KIND = 'DSL.MetaDataFile' AND SI_PARENT_CUID = '{EscapeQueryValue(id)}' ORDER BY SI_NAME";
            JObject entriesMyJobject = PostDataInfostore(query);

            foreach (JToken entries in entriesMyJobject["entries"])
            {
                SemanticLayerElement repository = new SemanticLayerElement()
                {
                    Uid = entries["SI_CUID"].ToString(),
                    Name = entries["SI_NAME"].ToString(),
                    SemanticLayerType = "IDT",
                    InternalIdentifiant = entries["SI_CUID"].ToString()
                };
                listRepositories.Add(repository);
            }

            return listRepositories;
        }

        /// <summary>
        /// Maps each data provider id (DPID) of a document to the universe it names; this serves
        /// providers whose own detail lacks a dataSourceId. The document's Uid is used as SI_ID in
        /// the query. DSID strings with a non-empty UnivCUID are parsed by InitWithAdminToolsInfo;
        /// otherwise a non-empty DSNAME gives a name-only element. Any error, including a repeated
        /// DPID rejected by Dictionary.Add, is logged as a warning, and the entries added so far
        /// are returned.
        /// </summary>
        private Dictionary<string, SemanticLayerElement> GetDataProviderInformation(DocumentElement document)
        {
            Dictionary<string, SemanticLayerElement> dicDataProviderId = new Dictionary<string, SemanticLayerElement>();
            try
            {
                var entriesMyJobject = PostDataInfostore($"select SI_WEBI_DOC_PROPERTIES from CI_INFOObjects where SI_KIND = 'Webi' AND SI_ID='{EscapeQueryValue(document.Uid)}'");

                if (entriesMyJobject != null)
                {
                    foreach (JToken entries in entriesMyJobject["entries"])
                    {

                        XmlDocument doc = new XmlDocument();
                        // A missing field gives a null token, so ToString throws and the catch
                        // below handles it.
                        var rslt = entries["SI_WEBI_DOC_PROPERTIES"].ToString();

                        doc.LoadXml(rslt);
                        string className = string.Empty;
                        foreach (XmlNode child in doc.DocumentElement.SelectNodes("WEBI_DP"))
                        {
                            className = child.Attributes["DSID"].InnerXml;

                            if (className.Contains("UnivCUID=") && !className.Contains("UnivCUID=;"))
                            {
                                var semanticlayer = InitWithAdminToolsInfo(className);
                                dicDataProviderId.Add(child.Attributes["DPID"].InnerXml, semanticlayer);

                            }
                            else if (!string.IsNullOrEmpty(child.Attributes["DSNAME"].InnerXml))
                            {
                                var semanticlayer = new SemanticLayerElement();
                                semanticlayer.Name = child.Attributes["DSNAME"].InnerXml;
                                dicDataProviderId.Add(child.Attributes["DPID"].InnerXml, semanticlayer);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Warn($"select SI_WEBI_DOC_PROPERTIES from CI_INFOObjects where SI_KIND = 'Webi' AND SI_ID='{document.Uid}'");
                Logger.Warn("Erreur lors de la réccupération des prop par l'admintool " + e.Message);
            }

            return dicDataProviderId;
        }

        /// <summary>
        /// Parses a DSID string into a universe element; for example,
        /// "UnivName=Sales;UnivCUID=Ab12" gives Name "Sales" and Uid "Ab12". A piece without '=',
        /// such as the empty piece after a trailing ';', throws IndexOutOfRangeException, which the
        /// caller's catch handles.
        /// </summary>
        private SemanticLayerElement InitWithAdminToolsInfo(string values)
        {
            SemanticLayerElement semanticLayer = new SemanticLayerElement();

            List<string> stringList = new List<string>();
            stringList.AddRange(values.Split(';'));
            string key = string.Empty;
            string value = string.Empty;
            foreach (string str in stringList)
            {
                key = str.Split('=')[0];
                value = str.Split('=')[1];
                switch (key)
                {
                    case "UnivName":
                        semanticLayer.Name = value;
                        break;
                    case "UnivCUID":
                        semanticLayer.Uid = value;
                        break;
                }
            }

            return semanticLayer;
        }
        #endregion
        #region database information

        /// <summary>
        /// Loads the CUID and id of every connection into _dicOfConnectionId, 50 per request. The
        /// loop goes on while the running count is a multiple of 50 and the last page added
        /// something. With 120 connections, offsets 0, 50 and 100 bring the count to 50, 100 and
        /// 120, and 120 is not a multiple of 50, so the loop stops; with exactly 100, offset 100
        /// adds nothing and the loop breaks. A repeated CUID makes Add throw, which is logged and
        /// stops the load.
        /// </summary>
        public void SaveAllConnectionId()
        {
            try
            {
                var document = getData("connections?limit=50&offset=0");

                int connectionCount = 0;
                // The first pass always runs, since a count of 0 is a multiple of 50.
                while (document != null && document.DocumentElement != null && connectionCount % 50 == 0)
                {
                    int countBefore = connectionCount;
                    foreach (XmlNode connectionNode in document.DocumentElement.SelectNodes("connection"))
                    {
                        String uidConnection = connectionNode.SelectSingleNode("cuid").InnerText;
                        String idConnection = connectionNode.SelectSingleNode("id").InnerText;
                        _dicOfConnectionId.Add(uidConnection, idConnection);
                        connectionCount++;
                    }
                    if (connectionCount == countBefore)
                        break;
                    document = getData($"connections?limit=50&offset={connectionCount}");
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex, "Timeout SaveAllConnectionId finish");
            }





        }
        /// <summary>
        /// Returns the database behind a universe's connection. SI_SL_UNIVERSE_TO_CONNECTIONS holds
        /// SI_TOTAL and numbered keys "1" up to SI_TOTAL, and the loop body returns on its first
        /// pass, so only connection "1" is looked up. SI_TOTAL 0, a null query result or any error
        /// gives null.
        /// </summary>
        public DatabaseElement GetDataBaseOfUidUnivers(string uidUnx)
        {
            try
            {
                string queryForUni = $"select SI_SL_UNIVERSE_TO_CONNECTIONS from ci_appobjects where SI_CUID='{EscapeQueryValue(uidUnx)}'";
                Logger.Debug("Query : " + queryForUni);
                JObject entriesMyJobject = PostDataInfostore(queryForUni);
                if (entriesMyJobject != null)
                {
                    JToken entries = entriesMyJobject["entries"][0]["SI_SL_UNIVERSE_TO_CONNECTIONS"];
                    int total = (int)entries["SI_TOTAL"];
                    int indexUniv = 1;
                    while (indexUniv <= total)
                    {
                        // The value under the numbered key becomes the last segment of the
                        // "connections/" path in GetDataBaseOfTheConnection.
                        string connectionId = entries[indexUniv.ToString()].ToString();
                        return GetDataBaseOfTheConnection(connectionId);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Warn("select SI_NAME, SI_PARENT_FOLDER_CUID, SI_OWNER, SI_CREATION_TIME, SI_UPDATE_TS, SI_DESCRIPTION, SI_FILES from ci_appobjects where SI_CUID='" + uidUnx + "'");
                Logger.Warn("Erreur lors de la réccupération des prop par l'admintool " + ex.Message);
            }
            return null;

        }

        /// <summary>
        /// Reads one connection as XML and copies its id, name and database type, the type going
        /// through DataFormatter.GetFormattedTechnologyName. On failure or a missing node, the
        /// DatabaseElement is returned with the fields set so far.
        /// </summary>
        private DatabaseElement GetDataBaseOfTheConnection(string connectionId)
        {
            DatabaseElement db = new DatabaseElement();
            try
            {
                var document = getData("connections/" + connectionId);
                if (document != null && document.DocumentElement != null)
                {
                    db.Uid = document.DocumentElement.SelectSingleNode("id").InnerText;
                    db.Name = document.DocumentElement.SelectSingleNode("name").InnerText;
                    db.Technology = DataFormatter.GetFormattedTechnologyName(document.DocumentElement.SelectSingleNode("database").InnerText);
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex, "Timeout GetDataBaseOfTheConnection finish for " + connectionId);
            }
            return db;
        }
        #endregion


        /// <summary>
        /// Returns a folder with its direct subfolders and its own documents. An empty uid means
        /// BI4_ROOT_DIRECTORY for both the name and the Uid. FillSubRepositories with depth 1 adds
        /// the child folders but neither goes deeper nor fills their documents, so only this folder
        /// gets documents, and they are listed, not analysed.
        /// </summary>
        public RepositoryElement GetDocumentsRepository(string uid = "")
        {
            RepositoryElement element = new RepositoryElement();
            Logger.Debug("GetDocumentsRepository start");
            // GetRepositoryName receives the uid before the fallback below and applies the same
            // fallback itself.
            element.Name = GetRepositoryName(uid);
            element.Uid = uid;
            if (string.IsNullOrEmpty(element.Uid))
            {
                element.Uid = BI4_ROOT_DIRECTORY;
            }
            FillSubRepositories(element, 1);
            FillDocuments(element);
            Logger.Debug("GetDocumentsRepository finish");
            return element;
        }
        /// <summary>
        /// Builds a document from its id alone. AnalysisWebiDocument fills in the name, path,
        /// technology and queries, or warnings when the document cannot be read.
        /// </summary>
        public DocumentElement GetDocument(string uid)
        {
            DocumentElement document = new DocumentElement
            {
                Uid = uid
            };
            AnalysisWebiDocument(document);
            return document;
        }
        /// <summary>
        /// Lists and analyses the documents of a folder and, when inSubrepository is true, those of
        /// its subfolders through recursion. FillSubRepositories with depth 100 fills
        /// repository.Repositories, and each child found there is passed to GetDocuments, which
        /// lists and analyses its documents again from the server. Every returned document costs
        /// several requests for its analysis.
        /// </summary>
        public IList<DocumentElement> GetDocuments(string uidRepository, bool inSubrepository = true)
        {
            List<DocumentElement> documents = new List<DocumentElement>();
            RepositoryElement repository = new RepositoryElement { Uid = uidRepository };
            FillDocuments(repository);
            documents.AddRange(repository.Documents);
            // Only this folder's documents are analysed here; subfolder documents are analysed
            // inside the recursive calls.
            foreach (DocumentElement document in documents)
            {
                AnalysisWebiDocument(document);
            }
            if (inSubrepository)
            {
                FillSubRepositories(repository, 100);
                foreach (RepositoryElement subRepository in repository.Repositories)
                {
                    documents.AddRange(GetDocuments(subRepository.Uid, inSubrepository));
                }
            }
            return documents;
        }

        #region private methods

        /// <summary>
        /// Doubles single quotes so a value stays inside the quoted literal of a CMS query; for
        /// example, "Sales'Q1" becomes "Sales''Q1". Null stays null and is interpolated as an empty
        /// string.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Adds child folders down to the given depth. Depth 0, or a folder named
        /// "~Webintelligence", stops at once. Each child is filled with depth minus one and gets
        /// its documents only while depth is above 1. With depth 2 the children get their own
        /// children and their documents, and the grandchildren get neither.
        /// </summary>
        private void FillSubRepositories(RepositoryElement repository, int deepness)
        {
            if (deepness == 0 || (!string.IsNullOrEmpty(repository.Name) && repository.Name.Equals("~Webintelligence")))
            {
                Logger.Debug($"FillSubRepositories don't analyse for {repository.Name}({repository.Uid}) deepness : {deepness}");
                return;
            }
            Logger.Debug($"FillSubRepositories start for {repository.Name}({repository.Uid}) deepness : {deepness}");
            repository.AddElements(GetRepositories(repository.Uid));
            foreach (RepositoryElement subRepository in repository.Repositories)
            {
                FillSubRepositories(subRepository, deepness - 1);
                if (deepness > 1) FillDocuments(subRepository);
            }
            Logger.Debug($"FillSubRepositories finish for {repository.Name}({repository.Uid}) deepness : {deepness}");
        }

        /// <summary>
        /// Adds the documents of one folder. Any exception, such as an unreadable date, is
        /// swallowed with a "Timeout" debug message, and that call adds no documents to the folder.
        /// </summary>
        private void FillDocuments(RepositoryElement repository)
        {
            try
            {
                Logger.Debug($"FillDocuments start for {repository.Name}({repository.Uid})");
                repository.AddElements(GetDocumentList(repository.Uid));
                Logger.Debug($"Find {repository.Documents.Count} in {repository.Name}({repository.Uid})");
                Logger.Debug($"FillDocuments finish for {repository.Name}({repository.Uid})");
            }
            catch
            {
                Logger.Debug($"Timeout FillDocuments finish for {repository.Name}({repository.Uid})");
            }
        }

        /// <summary>
        /// Returns the text of the first "title" child under the root of the folder's infostore
        /// entry, or an empty string when the request fails or no title is found. The request path
        /// is the bare folder id, to which getdataInfostore appends its paging suffix.
        /// </summary>
        private string GetRepositoryName(string ideFolder = "")
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(ideFolder)) ideFolder = BI4_ROOT_DIRECTORY;
            string fileName = string.Empty;
            string APPLICATION = string.Empty;
            string relativePath = string.Empty;

            XmlDocument document = getdataInfostore(ideFolder + "");
            if (document != null)
            {

                foreach (XmlNode subNode in document.DocumentElement.ChildNodes)
                {
                    if (subNode.Name == "title")
                    {
                        return subNode.InnerText;
                    }

                }


            }
            return result;
        }

        /// <summary>
        /// Lists the child folders of a folder from the infostore feed, page by page, until a page
        /// fails or holds no Atom entry. The attrs named "id" and "name" of each entry give Uid and
        /// Name, and folders named "~Webintelligence" are dropped.
        /// </summary>
        private IList<RepositoryElement> GetRepositories(string ideFolder = "")
        {
            List<RepositoryElement> repositories = new List<RepositoryElement>();
            if (string.IsNullOrEmpty(ideFolder)) ideFolder = BI4_ROOT_DIRECTORY;
            string fileName = string.Empty;
            string APPLICATION = string.Empty;
            string relativePath = string.Empty;

            int index = 1;
            XmlDocument document = getdataInfostore(ideFolder + "/children?type=Folder");
            while (document != null && document.DocumentElement != null)
            {

                // The feed uses the Atom and bip namespaces, so XPath needs these prefixes bound;
                // a new manager is built for each page's NameTable.
                var nsmgr = new XmlNamespaceManager(document.NameTable);
                nsmgr.AddNamespace("atom", "http://www.w3.org/2005/Atom");
                nsmgr.AddNamespace("bip", "http://www.sap.com/rws/bip");

                XmlNodeList xmlNodes = document.DocumentElement.SelectNodes(".//atom:entry", nsmgr);

                if (xmlNodes.Count == 0)
                {
                    break;
                }


                foreach (XmlNode subNode in xmlNodes)
                {
                    RepositoryElement repository = new RepositoryElement();

                    // Every bip:attr below the entry's content is visited; the switch keeps the
                    // two names it knows and skips the rest.
                    XmlNodeList lstAttr = subNode.SelectNodes(".//atom:content//bip:attrs//bip:attr", nsmgr);

                    foreach (XmlNode attrNode in lstAttr)
                    {
                        switch (attrNode.Attributes["name"].InnerXml)
                        {
                            case "id":
                                repository.Uid = attrNode.InnerText;
                                break;
                            case "name":
                                repository.Name = attrNode.InnerText;
                                break;

                        }
                    }
                    if (!repository.Name.Equals("~Webintelligence"))
                    {
                        repositories.Add(repository);
                    }

                }
                document = getdataInfostore(ideFolder + "/children?type=Folder", ++index);
            }
            return repositories;
        }

        /// <summary>
        /// Lists the documents of a folder from the infostore feed, page by page, with the same
        /// stop rules as GetRepositories. The attrs of each Atom entry give Uid, Name and
        /// Description, and atom:updated gives the last update time.
        /// </summary>
        private List<DocumentElement> GetDocumentList(string ideFolder = "")
        {

            List<DocumentElement> documents = new List<DocumentElement>();
            if (string.IsNullOrEmpty(ideFolder)) ideFolder = BI4_ROOT_DIRECTORY;
            int index = 1;
            XmlDocument document = getdataInfostore(ideFolder + "/children?type=Webi&Type=FullClient");
            while (document != null && document.DocumentElement != null)
            {

                var nsmgr = new XmlNamespaceManager(document.NameTable);
                nsmgr.AddNamespace("atom", "http://www.w3.org/2005/Atom");
                nsmgr.AddNamespace("bip", "http://www.sap.com/rws/bip");

                XmlNodeList xmlNodes = document.DocumentElement.SelectNodes(".//atom:entry", nsmgr);

                if (xmlNodes.Count == 0)
                {
                    break;
                }

                foreach (XmlNode subNode in xmlNodes)
                {
                    DocumentElement documentElement = new DocumentElement();
                    XmlNode updatedDateTimeNode = subNode.SelectSingleNode("atom:updated", nsmgr);
                    if (updatedDateTimeNode != null)
                    {
                        // DateTime.Parse uses the current culture. A value it cannot read throws,
                        // and FillDocuments catches it, so the folder's whole list is lost.
                        documentElement.LastDateTimeUpdateInTheTool = DateTime.Parse(updatedDateTimeNode.InnerText);
                    }

                    XmlNodeList lstAttr = subNode.SelectNodes(".//atom:content//bip:attrs//bip:attr", nsmgr);

                    foreach (XmlNode attrNode in lstAttr)
                    {
                        switch (attrNode.Attributes["name"].InnerXml)
                        {
                            case "id":
                                documentElement.Uid = attrNode.InnerText;
                                break;
                            case "name":
                                documentElement.Name = attrNode.InnerText;
                                break;
                            case "description":
                                documentElement.Description = attrNode.InnerText;
                                break;

                        }
                    }
                    // The open-document link uses Port, not PortRestFull, is always http, and
                    // carries the document id as iDocID.
                    documentElement.Url = $"http://{ServerName}:{Port}/BOE/OpenDocument/opendoc/openDocument.jsp?iDocID={documentElement.Uid}&sType=wid&sRefresh=Y&sWindow=Same";
                    documentElement.InternalIdentifiant = documentElement.Uid;
                    documents.Add(documentElement);


                }
                document = getdataInfostore(ideFolder + "/children?type=Webi&Type=FullClient", ++index);
            }
            return documents;
        }

        /// <summary>
        /// Analyses one document: reads it, lists its data providers and, for each one, fetches the
        /// provider detail and its specification. For unv and unx providers the universe is
        /// resolved, its objects are loaded once into _dicUnvObj, and the provider's dictionary
        /// expressions and condition items are matched to them and attached to a QueryElement added
        /// to the document. When parts cannot be read, the document is flagged
        /// UndeletableMetaDataAndAssociation with a warning. Object ids and qualifications are
        /// normalised at the end.
        /// </summary>
        private bool AnalysisWebiDocument(DocumentElement document)
        {
            XmlDocument xmlDocument;
            XmlDocument xmlDocUnx = null;

            // Built at most once per document, with one CMS query, on the first provider that has
            // no dataSourceId.
            Dictionary<string, SemanticLayerElement> dicSLDataProviderIdSLElement = null;
            // Objects already attached to the current query, keyed by Uid. It is passed by ref to
            // AnalyseQueryXml.
            Dictionary<string, SemanticLayerObjectElement> dicLayerObject = new Dictionary<string, SemanticLayerObjectElement>();
            // Maps a data source prefix, or a provider id, to a universe CUID, or to the provider
            // id itself when no universe was found. GetObject uses it to turn the prefix of a
            // qualified object id into a key of _dicUnvObj.
            Dictionary<string, string> dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery = new Dictionary<string, string>();
            string queryError = "";
            bool returnType = false;
            try
            {
                Logger.Info($"Start analysis document : {document.Name}({document.Uid})");
                xmlDocument = getData("documents/" + document.Uid);
                Logger.Debug(document.Name + "(" + document.Uid + ") | Info xml xmlDoc : " + xmlDocument.OuterXml);
                if (xmlDocument != null && xmlDocument.DocumentElement != null)
                {
                    // SelectSingleNode returns null for a missing node, so document XML without a
                    // name or path throws into the outer catch and gets the "Error during document
                    // analyze" warning.
                    document.Name = xmlDocument.DocumentElement.SelectSingleNode("name").InnerText;
                    document.Path = xmlDocument.DocumentElement.SelectSingleNode("path").InnerText;
                    document.Technology = "SAP BO Webi";
                    // For path "Public/Sales" and Uid "5501" this gives "Public/Sales/5501".
                    document.InternalIdentifiant = document.Path + '/' + document.Uid;
                    if (xmlDocument.DocumentElement.SelectSingleNode("cuid") != null)
                        _ = xmlDocument.DocumentElement.SelectSingleNode("cuid").InnerXml;

                    var xmlDocLstDp = getData("documents/" + document.Uid + "/dataproviders");
                    Logger.Debug(document.Name + "(" + document.Uid + ") | Info xml xmlDocLstDp : " + xmlDocLstDp.OuterXml);

                    if (xmlDocLstDp != null && xmlDocLstDp.DocumentElement != null)
                    {

                        try
                        {
                            foreach (XmlNode dpValue in xmlDocLstDp.DocumentElement.SelectNodes("dataprovider"))
                            {
                                // Cleared at the start of each provider, so duplicates are removed
                                // only within one query and an object can appear in several
                                // queries of the same document.
                                dicLayerObject.Clear();
                                QueryElement q = new QueryElement();
                                q.Uid = dpValue.SelectSingleNode("id").InnerText;
                                q.Name = dpValue.SelectSingleNode("name").InnerText;
                                q.Technology = document.Technology;

                                // Two requests per provider: the detail carries dataSourcePrefix,
                                // the query text and the dictionary, and the specification, asked
                                // for as text/xml, carries the query tree with its conditions.
                                var xmlDocDp = getData("documents/" + document.Uid + "/dataproviders/" + q.Uid);
                                var xmlDocDpSp = getData("documents/" + document.Uid + "/dataproviders/" + q.Uid + "/specification");
                                var DSName = "";
                                if (xmlDocDp != null)
                                {
                                    // dataSourcePrefix becomes DSName, the key under which the
                                    // universe CUID is recorded in the prefix map.
                                    var value = xmlDocDp.DocumentElement.SelectSingleNode("dataSourcePrefix");
                                    if (value != null)
                                        DSName = value.InnerText.ToString();

                                    var queryChild = xmlDocDp.DocumentElement.SelectSingleNode("query");
                                    if (queryChild != null && !string.IsNullOrEmpty(queryChild.InnerXml))
                                    {

                                        // InnerXml keeps markup escaping, so characters such as
                                        // '<' in the query text stay in their escaped form in Sql.
                                        q.Sql = queryChild.InnerXml;
                                    }

                                    Logger.Debug(document.Name + "(" + document.Uid + ") | Query info : " + q.Uid + " xml dpValue: " + dpValue.OuterXml);
                                    Logger.Debug(document.Name + "(" + document.Uid + ") | Query info : " + q.Uid + " xml xmlDocDp: " + xmlDocDp.OuterXml);
                                    Logger.Debug(document.Name + "(" + document.Uid + ") | Query info : " + q.Uid + " xml xmlDocDpSp: " + xmlDocDpSp?.OuterXml);
                                    string dataSourceType = dpValue.SelectSingleNode("dataSourceType").InnerText;
                                    // Other source types skip universe resolution and object
                                    // matching; their query is still added below, with Sql set
                                    // when the detail had one.
                                    if (dataSourceType == "unv" || dataSourceType == "unx")
                                    {

                                        SemanticLayerElement sl = new SemanticLayerElement();

                                        // The branch depends on dataSourceId appearing in the
                                        // provider list entry, but the CUID itself is read from
                                        // the provider detail.
                                        if (dpValue.SelectSingleNode("dataSourceId") != null)
                                        {
                                            string cuid = string.Empty;

                                            // On an XmlDocument, SelectSingleNode("dataSourceId")
                                            // matches only a root element of that name, while val2
                                            // looks one level below the root; val1 wins when both
                                            // match.
                                            var val1 = xmlDocDp.SelectSingleNode("dataSourceId");
                                            var val2 = xmlDocDp.DocumentElement.SelectSingleNode("dataSourceId");
                                            if (val1 != null)
                                            {
                                                cuid = val1.InnerText.ToString();
                                            }
                                            else if (val2 != null)
                                            {
                                                cuid = val2.InnerText.ToString();
                                            }

                                            if (!string.IsNullOrEmpty(cuid))
                                            {
                                                // Universe XML is cached by CUID. A
                                                // failed fetch from getDataSl is cached as an empty
                                                // document and is not retried.
                                                if (!_dicOfXmlDocumentsUniversById.ContainsKey(cuid))
                                                    _dicOfXmlDocumentsUniversById.Add(cuid, getDataSl($"universes/{cuid}"));

                                                xmlDocUnx = _dicOfXmlDocumentsUniversById[cuid];
                                            }
                                            // A cached empty document from a failed fetch has no
                                            // DocumentElement and goes to the else branch.
                                            if (xmlDocUnx != null && xmlDocUnx.DocumentElement != null)
                                            {
                                                Logger.Debug(document.Name + "(" + document.Uid + ") | Query info : " + q.Uid + " xml xmlDocUnx: " + xmlDocUnx.OuterXml);

                                                var val3 = xmlDocUnx.DocumentElement.SelectSingleNode("cuid");
                                                if (val3 != null)
                                                    sl.Uid = val3.InnerText.ToString();

                                                var val4 = xmlDocUnx.DocumentElement.SelectSingleNode("name");
                                                if (val4 != null)
                                                    sl.Name = val4.InnerText.ToString();

                                                sl.InternalIdentifiant = sl.Uid;
                                                // A universe's objects are parsed only once per
                                                // instance and shared by all its documents.
                                                if (!_dicUnvObj.ContainsKey(sl.Uid))
                                                {
                                                    _dicUnvObj.Add(sl.Uid, new Dictionary<string, SemanticLayerObjectElement>());
                                                    // The entry is added first because FillUniversObject
                                                    // writes into _dicUnvObj under this key and needs it
                                                    // to exist.
                                                    FillUniversObject(xmlDocUnx, sl.Uid, sl);
                                                }
                                                // The first universe recorded for a prefix within
                                                // this document is kept; later providers with the
                                                // same prefix do not replace it.
                                                if (!dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.ContainsKey(DSName))
                                                    dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.Add(DSName, sl.Uid);
                                            }
                                            else
                                            {
                                                Logger.Debug(document.Name + "(" + document.Uid + ") | No universes's CUID for the query : " + q.Uid + " xml dpValue: " + dpValue.OuterXml);
                                                Logger.Debug(document.Name + "(" + document.Uid + ") | No universes's CUID for the query : " + q.Uid + " xml xmlDocDp: " + xmlDocDp.OuterXml);
                                            }
                                        }
                                        else
                                        {
                                            // Without a dataSourceId, the universe is found
                                            // through the document's stored properties: the
                                            // provider id is looked up among the DPIDs,
                                            // GetIdUnivers turns the CUID or name into an SI_ID,
                                            // and the universe XML is fetched by that SI_ID. The
                                            // provider id also replaces DSName for the rest of
                                            // this provider.
                                            try
                                            {
                                                //pas d'id associé dans le documents/xxxx/dataproviders/xxx/ => datasourceId il faut analysé les datasourcesProvider
                                                var idProvider = dpValue.SelectSingleNode("id").InnerText;

                                                DSName = idProvider;

                                                // Computed on the first provider that needs it and
                                                // reused by later ones.
                                                dicSLDataProviderIdSLElement ??= GetDataProviderInformation(document);

                                                if (dicSLDataProviderIdSLElement.ContainsKey(idProvider))
                                                {
                                                    // The dictionary's element is used and changed in
                                                    // place: its Uid is overwritten below with the CUID
                                                    // from the universe XML.
                                                    sl = dicSLDataProviderIdSLElement[DSName];
                                                    string idUnivers = GetIdUnivers(sl);

                                                    if (!string.IsNullOrEmpty(idUnivers))
                                                    {

                                                        if (!_dicOfXmlDocumentsUniversById.ContainsKey(idUnivers))
                                                            _dicOfXmlDocumentsUniversById.Add(idUnivers, getDataSl($"universes/{idUnivers}"));

                                                        xmlDocUnx = _dicOfXmlDocumentsUniversById[idUnivers];
                                                        Logger.Info(document.Name + "(" + document.Uid + ") | Query info : " + q.Uid + " xml xmlDocUnx: " + xmlDocUnx.OuterXml);

                                                        if (string.IsNullOrEmpty(sl.Name))
                                                            sl.Name = xmlDocUnx.DocumentElement.SelectSingleNode("name").InnerText;

                                                        // The CUID from the universe XML becomes both the
                                                        // key in _dicUnvObj and the value recorded for the
                                                        // provider id, so both branches index objects the
                                                        // same way.
                                                        sl.Uid = xmlDocUnx.DocumentElement.SelectSingleNode("cuid").InnerText.ToString();

                                                        if (!_dicUnvObj.ContainsKey(sl.Uid))
                                                        {
                                                            _dicUnvObj.Add(sl.Uid, new Dictionary<string, SemanticLayerObjectElement>());
                                                            FillUniversObject(xmlDocUnx, sl.Uid, sl);
                                                        }
                                                        if (!dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.ContainsKey(DSName))
                                                            dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.Add(DSName, sl.Uid);

                                                    }
                                                    else
                                                    {
                                                        // queryError collects quoted query names, such as
                                                        // "'Query 1', ", for providers whose universe could
                                                        // not be resolved.
                                                        queryError = queryError + "'" + q.Name + "', ";
                                                    }


                                                }
                                                else
                                                {
                                                    Logger.Debug(document.Name + "(" + document.Uid + ") | No universes's CUID for the query : " + q.Uid + " xml dpValue: " + dpValue.OuterXml);
                                                    Logger.Debug(document.Name + "(" + document.Uid + ") | No universes's CUID for the query : " + q.Uid + " xml xmlDocDp: " + xmlDocDp.OuterXml);

                                                    queryError = queryError + "'" + q.Name + "', ";
                                                }

                                                // When the universe was resolved, the provider id
                                                // already maps to its CUID and this is skipped;
                                                // otherwise the provider id maps to itself, and
                                                // GetObject then looks it up as a key of _dicUnvObj.
                                                if (!dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.ContainsKey(DSName))
                                                    dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery.Add(DSName, idProvider);
                                            }
                                            catch
                                            {
                                                // A failure here loses only the universe link; the
                                                // object matching below still runs with whatever sl
                                                // holds.
                                                Logger.Warn("Error during universe's information recovery, the query objects '" + q.Name + "' cannot be linked because no universe is referenced.");
                                            }
                                        }

                                        try
                                        {
                                            // Each dictionary expression is matched by its
                                            // dataSourceObjectId first and its id second. The slo
                                            // built here is returned by GetObject only when the id
                                            // holds '#'; other matches are the shared instances
                                            // from _dicUnvObj, and expressions without a match are
                                            // dropped.
                                            foreach (XmlNode node in xmlDocDp.DocumentElement.SelectNodes("dictionary/expression"))
                                            {
                                                string objectCuid = string.Empty;
                                                var dataSourceObjectIdNode = node.SelectSingleNode("dataSourceObjectId");
                                                if (!string.IsNullOrEmpty(dataSourceObjectIdNode?.InnerText))
                                                {
                                                    objectCuid = dataSourceObjectIdNode.InnerText;
                                                }
                                                string uid = string.Empty;
                                                var idNode = node.SelectSingleNode("id");
                                                if (!string.IsNullOrEmpty(idNode?.InnerText))
                                                {
                                                    uid = idNode.InnerText;
                                                }

                                                string associationId = string.Empty;
                                                var associatedDimensionIdNode = node.SelectSingleNode("associatedDimensionId");
                                                if (!string.IsNullOrEmpty(associatedDimensionIdNode?.InnerText))
                                                {
                                                    associationId = associatedDimensionIdNode.InnerText;
                                                }
                                                SemanticLayerObjectElement slo = new SemanticLayerObjectElement();
                                                slo.Name = node.SelectSingleNode("name").InnerText;
                                                slo.Qualification = node.Attributes["qualification"].InnerText;
                                                slo.Uid = objectCuid;
                                                slo.InternalIdentifiant = $"{sl.InternalIdentifiant}.{slo.Uid}({slo.Qualification})";


                                                slo.Technology = "SAP BO Webi";
                                                slo.InternalIdentifiant = $"{sl.InternalIdentifiant}.{slo.Uid}({slo.Qualification})";

                                                var sloResult = GetObject(new string[] { objectCuid, uid }, sl.Uid, ref dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery, slo, associationId);

                                                // A match whose Uid is already attached to this
                                                // query is not added twice.
                                                if (sloResult != null && !dicLayerObject.ContainsKey(sloResult.Uid))
                                                {

                                                    q.AddElement(sloResult);
                                                    dicLayerObject.Add(sloResult.Uid, sloResult);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            Logger.Error("dictionary/expression : " + xmlDocDp.OuterXml);
                                        }

                                        try
                                        {

                                            // Condition items sit under
                                            // queriesTree/bOQuery/conditionPart, or one level
                                            // deeper under queriesTree/children when the first
                                            // path finds nothing; a null specification throws into
                                            // the catch.
                                            XmlNodeList nodes = xmlDocDpSp.DocumentElement.SelectNodes("queriesTree/bOQuery/conditionPart");
                                            if (nodes != null && nodes.Count == 0)
                                                nodes = xmlDocDpSp.DocumentElement.SelectNodes("queriesTree/children/bOQuery/conditionPart");


                                            foreach (XmlNode node in nodes)
                                            {
                                                // AnalyseQueryXml shares dicLayerObject with the
                                                // expressions above, so a condition object already
                                                // attached as a result object is not added again.
                                                q.AddElements(AnalyseQueryXml(node, ref dicLayerObject, DSName, ref dicDataSourceCuidUnvCuidWithQueryWithoutUnverseWithDBquery, sl));
                                            }

                                        }
                                        catch
                                        {
                                            Logger.Error("queriesTree/children/bOQuery/conditionPart : " +
                                                         xmlDocDpSp?.OuterXml);
                                        }
                                    }

                                    // Provider ids repeat across documents, so the query Uid is
                                    // made unique with the document id; for document 5501 and
                                    // provider DP0 it becomes "5501@DP0".
                                    q.Uid = $"{document.Uid}@{q.Uid}";
                                    q.InternalIdentifiant = q.Uid;
                                    document.AddElement(q);
                                }
                                else
                                {

                                    // Reached when the provider detail could not be read: the
                                    // query is not added, the document gets a warning, and the
                                    // loop moves on to the next provider.
                                    document.UndeletableMetaDataAndAssociation = true;
                                    document.MessageElements.WarningMessages.Add(
                                        new KeyValuePair<string, string>("DocumentAnalysisError", "No query found"));

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure ends the provider loop; queries already added stay
                            // on the document.
                            Logger.Error("Problem during universe recovery: " + ex.StackTrace + " " + ex.StackTrace);

                            document.UndeletableMetaDataAndAssociation = true;
                            document.MessageElements.WarningMessages.Add(
                                new KeyValuePair<string, string>("DocumentAnalysisError", "No query found"));

                        }



                    }
                    else
                    {
                        // Reached when the provider list came back without a root element.
                        document.UndeletableMetaDataAndAssociation = true;
                        document.MessageElements.WarningMessages.Add(
                            new KeyValuePair<string, string>("DocumentAnalysisError", "No query found"));

                    }

                }
                else
                {
                    // Reached when the document XML has no root element.
                    document.UndeletableMetaDataAndAssociation = true;
                    document.MessageElements.WarningMessages.Add(
                        new KeyValuePair<string, string>("DocumentAnalysisError", "No document found"));

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
                document.UndeletableMetaDataAndAssociation = true;
                document.MessageElements.WarningMessages.Add(
                    new KeyValuePair<string, string>("DocumentAnalysisError", "Error during document analyze"));
            }

            // Runs on every path, including after errors, over the queries added so far.
            uniformiseUidSemanticLayerObject(document);
            return returnType;
        }

        /// <summary>
        /// Copies every "item" element found anywhere in a universe XML into _dicUnvObj[DSName],
        /// keyed by its id; items without an id, or whose id is already there, are skipped. Both
        /// callers pass the universe CUID as DSName, and the entry must already exist.
        /// Qualification comes from the item's type attribute, and LastDirectory from the name of
        /// its parent element. An error stops the copy, and the partly filled entry stays, since
        /// callers fill only a CUID not yet present.
        /// </summary>
        private void FillUniversObject(XmlDocument xmlDocUnx, string DSName, SemanticLayerElement semanticLayer)
        {
            try
            {
                foreach (XmlNode itemUnx in xmlDocUnx.GetElementsByTagName("item"))
                {

                    if (itemUnx.SelectSingleNode("id") != null)
                        if (!_dicUnvObj[DSName].ContainsKey(itemUnx.SelectSingleNode("id").InnerText))
                        {
                            SemanticLayerObjectElement slo = new SemanticLayerObjectElement();
                            if (itemUnx.SelectSingleNode("name") != null)
                                slo.Name = itemUnx.SelectSingleNode("name").InnerText;
                            if (itemUnx.Attributes["type"] != null)
                                slo.Qualification = itemUnx.Attributes["type"].InnerXml;
                            if (itemUnx.ParentNode.SelectSingleNode("name") != null)
                                slo.LastDirectory = itemUnx.ParentNode.SelectSingleNode("name").InnerText;

                            slo.Uid = itemUnx.SelectSingleNode("id").InnerText;
                            slo.SemanticLayer = semanticLayer;
                            slo.InternalIdentifiant = $"{semanticLayer.InternalIdentifiant}.{slo.Uid}({slo.Qualification})";
                            slo.Technology = "SAP BI Univers";

                            _dicUnvObj[DSName].Add(slo.Uid, slo);
                        }
                }
            }
            catch
            {
                Logger.Debug("item : " + xmlDocUnx.OuterXml);
            }
        }

        /// <summary>
        /// Normalises every object of every query of the document, in the order in which they were
        /// added.
        /// </summary>
        private void uniformiseUidSemanticLayerObject(DocumentElement document)
        {
            foreach (QueryElement q in document.Queries)
                foreach (SemanticLayerObjectElement slo in q.SemanticLayerObjects)
                    uniformiseUidSemanticLayerObject(slo);
        }

        /// <summary>
        /// Renames the qualifications "attribute" to "Dimension" and "Filter" to "Condition",
        /// ignoring case, then rewrites the object id: "OBJ_" is removed, and an id with a DO or DF
        /// marker loses every "DO" or "DF", with the rest read as hexadecimal, so "DO1a" gives "1a"
        /// and then "26". Objects matched in _dicUnvObj are the cached instances, so these changes
        /// also reach later documents that match them.
        /// </summary>
        private void uniformiseUidSemanticLayerObject(SemanticLayerObjectElement slo)
        {
            try
            {
                if (string.Compare(slo.Qualification, "attribute", true) == 0)
                {
                    slo.Qualification = "Dimension";
                }
                else if (string.Compare(slo.Qualification, "Filter", true) == 0)
                {
                    slo.Qualification = "Condition";
                }

                if (slo.Uid.Contains("OBJ_"))
                {
                    slo.Uid = slo.Uid.Replace("OBJ_", "");
                }
                else if (slo.Uid.StartsWith("DO") || slo.Uid.Contains(".DO"))
                {
                    string si_id = slo.Uid.Replace("DO", "");
                    // An id that keeps its '.' separator, such as "AbC.DO1a" turned into "AbC.1a",
                    // makes int.Parse throw; the error is logged, the Uid stays as it was, and the
                    // qualification change above remains.
                    slo.Uid = int.Parse(si_id, System.Globalization.NumberStyles.HexNumber).ToString();
                }
                else if (slo.Uid.StartsWith("DF") || slo.Uid.Contains(".DF"))
                {
                    string si_id = slo.Uid.Replace("DF", "");
                    slo.Uid = int.Parse(si_id, System.Globalization.NumberStyles.HexNumber).ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error during uniformiseUidSemanticLayerObject for {slo.Name}({slo.Uid}) : {ex.Message}");
            }

        }

        /// <summary>
        /// Walks a condition subtree depth first and collects the objects it names. Each child with
        /// an itemIdentifier or itemName attribute becomes a candidate: an id containing ".DF" is
        /// qualified "Condition" and any other "InQuery", and GetObject resolves it through DSName.
        /// A resolved object is added once; an unresolved one is kept as a "Filter" object tied to
        /// semanticLayer. Every child is then searched recursively, whether or not it matched.
        /// </summary>
        private List<SemanticLayerObjectElement> AnalyseQueryXml(XmlNode node, ref Dictionary<string, SemanticLayerObjectElement> dicUsedObj, string DSName, ref Dictionary<string, string> dicDSNameUnvCuid, SemanticLayerElement semanticLayer)
        {
            var re = new List<SemanticLayerObjectElement>();
            string Uid = "";
            foreach (XmlNode next in node.ChildNodes)
            {
                // The single '|' evaluates both tests, and either attribute makes the child a
                // candidate.
                if (next.Attributes["itemIdentifier"] != null | next.Attributes["itemName"] != null)
                {
                    Uid = next.Attributes["itemIdentifier"].InnerXml;

                    SemanticLayerObjectElement slo = new SemanticLayerObjectElement();

                    if (next.Attributes["itemName"] != null && !string.IsNullOrEmpty(next.Attributes["itemName"].InnerXml))
                        slo.Name = next.Attributes["itemName"].InnerXml;

                    slo.Uid = Uid;

                    if (slo.Uid.Contains(".DF"))
                        slo.Qualification = "Condition";
                    else
                        slo.Qualification = "InQuery";

                    slo.Technology = "SAP BI Univers";

                    SemanticLayerObjectElement _tmp = GetObject(new string[] { Uid }, DSName, ref dicDSNameUnvCuid, slo, "");

                    // dicUsedObj is shared with the caller's query, so an object reached again,
                    // here or deeper in the tree, is added only once.
                    if (_tmp != null && !dicUsedObj.ContainsKey(_tmp.Uid))
                    {
                        re.Add(_tmp);
                        dicUsedObj.Add(_tmp.Uid, _tmp);
                    }
                    else if (_tmp == null && !dicUsedObj.ContainsKey(slo.Uid))
                    {
                        Logger.Debug("not fount slo in the dic :" + slo.Name);
                        // The unresolved candidate keeps its own Uid and gets an identifier built
                        // from the universe's InternalIdentifiant, that Uid and "Filter".
                        slo.Qualification = "Filter";
                        if (semanticLayer != null)
                        {
                            slo.SemanticLayer = semanticLayer;
                            slo.InternalIdentifiant = $"{semanticLayer.InternalIdentifiant}.{slo.Uid}({slo.Qualification})";
                        }
                        re.Add(slo);
                        dicUsedObj.Add(slo.Uid, slo);
                    }
                }

                re.AddRange(AnalyseQueryXml(next, ref dicUsedObj, DSName, ref dicDSNameUnvCuid, semanticLayer));
            }
            return re;
        }

        /// <summary>
        /// Finds a universe object for a list of candidate ids and returns the first match. An id
        /// "prefix.local" uses prefix as the data source and local as the object id, and a '#' in
        /// the local part returns usedObj itself. "OBJ_n" turns decimal n into lowercase hex, so
        /// "OBJ_26" gives "1a". Other ids are used as they stand, with dsName as the data source.
        /// The data source is translated through dicDSNameUnvCuid, and the object is looked up
        /// under ObjId, "DF"+ObjId or "DO"+ObjId.
        /// </summary>
        private SemanticLayerObjectElement GetObject(string[] cuidObjs, string dsName, ref Dictionary<string, string> dicDSNameUnvCuid, SemanticLayerObjectElement usedObj, string associationId)
        {

            SemanticLayerObjectElement sloFind = null;
            string objCuid = String.Empty;
            string ObjId = String.Empty;
            string dsCuid = string.Empty;
            string dpName = String.Empty;

            try
            {
                foreach (string cuidObj in cuidObjs)
                {
                    if (cuidObj.Contains("."))
                    {
                        //association
                        var cuidParts = cuidObj.Split('.');
                        dsCuid = cuidParts[0];
                        ObjId = cuidParts[1];

                        if (ObjId.Contains("#"))
                        {
                            sloFind = usedObj;
                            // The association id is resolved with the same dsName and no further
                            // association, and the result is given to the returned object through
                            // AddElement.
                            if (!string.IsNullOrEmpty(associationId))
                                sloFind.AddElement(GetObject(new[] { associationId }, dsName, ref dicDSNameUnvCuid, usedObj, ""));

                            return sloFind;
                        }
                    }
                    else if (cuidObj.StartsWith("OBJ_"))
                    {
                        objCuid = cuidObj.Replace("OBJ_", "");
                        // A non-numeric rest after "OBJ_" makes Convert.ToInt32 throw, and the
                        // catch below ends the search.
                        ObjId = Convert.ToInt32(objCuid).ToString("X").ToLower();
                        dsCuid = dsName;
                    }
                    else
                    {
                        objCuid = cuidObj;
                        ObjId = objCuid;
                        dsCuid = dsName;
                    }

                    // For example, with the map holding "DS0" to "Ab12", the id "DS0.DO1a"
                    // searches universe "Ab12" for "DO1a", then "DFDO1a" and "DODO1a".
                    if (dicDSNameUnvCuid.ContainsKey(dsCuid))
                        dsCuid = dicDSNameUnvCuid[dsCuid];

                    // When the translated name still starts with "DS", every "DS" in it is
                    // replaced by "DP" to form a second key, which is tried when the first is not
                    // in _dicUnvObj.
                    if (dsCuid.StartsWith("DS"))
                        dpName = dsCuid.Replace("DS", "DP");

                    Dictionary<string, SemanticLayerObjectElement> tmpDIC = null;
                    if (_dicUnvObj.ContainsKey(dsCuid))
                        tmpDIC = _dicUnvObj[dsCuid];
                    else if (_dicUnvObj.ContainsKey(dpName))
                        tmpDIC = _dicUnvObj[dpName];

                    if (tmpDIC != null)
                    {
                        if (tmpDIC.ContainsKey(ObjId))
                        {
                            SemanticLayerObjectElement sloMatch = tmpDIC[ObjId];
                            // A match receives the resolved association each time it is returned,
                            // on the shared cached instance.
                            if (!string.IsNullOrEmpty(associationId))
                                sloMatch.AddElement(GetObject(new[] { associationId }, dsName, ref dicDSNameUnvCuid, usedObj, ""));
                            return sloMatch;
                        }
                        else if (tmpDIC.ContainsKey("DF" + ObjId))
                        {
                            SemanticLayerObjectElement sloMatch = tmpDIC["DF" + ObjId];
                            if (!string.IsNullOrEmpty(associationId))
                                sloMatch.AddElement(GetObject(new[] { associationId }, dsName, ref dicDSNameUnvCuid, usedObj, ""));
                            return sloMatch;
                        }
                        else if (tmpDIC.ContainsKey("DO" + ObjId))
                        {
                            SemanticLayerObjectElement sloMatch = tmpDIC["DO" + ObjId];
                            if (!string.IsNullOrEmpty(associationId))
                                sloMatch.AddElement(GetObject(new[] { associationId }, dsName, ref dicDSNameUnvCuid, usedObj, ""));
                            return sloMatch;
                        }
                    }
                }
            }
            catch
            {

            }


            // Reached when no candidate matched or an exception was swallowed; the result is then
            // sloFind, which only the '#' case sets.
            return sloFind;
        }

        #endregion
    }
}
