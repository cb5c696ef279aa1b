/*
 * Discovers one universe on a BI server and turns it into a SemanticLayerElement holding its
 * identity, dates, source database, tables and semantic objects. Two separate sessions are kept.
 * One is a REST logon token that OpenConnection obtains and caches for an hour and CloseConnection
 * releases. The other is a Designer COM application that GetSemanticLayer creates and logs on
 * through GetDesigner, then quits at the end of every call. Within GetSemanticLayer the universe
 * is found by CUID in the folder tree, imported and opened, and its connection is converted into a
 * DatabaseElement. Its tables, class tree and object links are then analysed with the table and
 * object helpers, and every late-bound COM item is released through FreeMemory once it has been
 * read.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using CalreVik.Connectivity.Core.Windows.Odbc;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.SAPBIUnivers;
using CalreVik.Framework.SqlParser;
using NLog;

// Provider de Discovery des univers SAP BO.
namespace CalreVik.Connectivity.SAPBIUnivers
{
    /// <summary>
    /// Holds the credentials and endpoint settings for one server and the mutable session state
    /// shared by its methods: the cached REST token with its expiry, and the single Designer
    /// instance that GetSemanticLayer opens and closes around each discovery.
    /// </summary>
    public class SAPBIUniversDiscoveryService
    {
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Login;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Password;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ServerName;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PortCms;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PortRestFull;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Authentication;

        /// <summary>
        /// Late-bound Designer application instance. Null means no instance is open; GetDesigner
        /// and OpenDesigner use that to decide whether to create one, and CloseDesigner puts it
        /// back to null after releasing it.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object __designer;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Logger _Logger;

        private readonly SemanticLayerObjectTools _semanticLayerObjectTools;

        private readonly SAPBIUniversTableTools _SAPBIUniversTableTools;

        /// <summary>
        /// Set by Connect from ServerName and PortRestFull. Disconnect builds its logoff address
        /// from it, so it stays null until Connect has run at least once.
        /// </summary>
        private string _baseUrl;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first Connect always treats the token as expired.
        /// After a successful logon it holds the moment, one hour later, past which Connect
        /// requests a new token.
        /// </summary>
        private DateTime _tokenValidity;

        /// <summary>
        /// Token read from the logon response header. An empty or null value makes Connect log on
        /// again; Disconnect sends it and clears it after a successful logoff.
        /// </summary>
        private string _rwsLogonToken;

        public string Login
        {
            get
            {
                return _Login;
            }

            set
            {
                _Login = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }

            set
            {
                _Password = value;
            }
        }

        public string ServerName
        {
            get
            {
                return _ServerName;
            }

            set
            {
                _ServerName = value;
            }
        }

        public string PortCms
        {
            get
            {
                return _PortCms;
            }

            set
            {
                _PortCms = value;
            }
        }

        public string PortRestFull
        {
            get
            {
                return _PortRestFull;
            }

            set
            {
                _PortRestFull = value;
            }
        }

        public string Authentication
        {
            get
            {
                return _Authentication;
            }

            set
            {
                _Authentication = value;
            }
        }

        /// <summary>
        /// Stores values through RuntimeHelpers.GetObjectValue, which copies boxed value types so
        /// the field never shares a box with the caller; a COM object reference is stored
        /// unchanged.
        /// </summary>
        private object _designer
        {
            get
            {
                return __designer;
            }

            set
            {
                __designer = RuntimeHelpers.GetObjectValue(value);
            }
        }

        /// <summary>
        /// The constructor sets this to the class logger, and every method logs through it, so
        /// replacing it redirects all output of this instance.
        /// </summary>
        public Logger Logger
        {
            get
            {
                return _Logger;
            }

            set
            {
                _Logger = value;
            }
        }

        /// <summary>
        /// Opens the Designer lazily: it creates an instance and logs on only when none is held,
        /// and otherwise does nothing. Any failure surfaces as the TechnicalException thrown by
        /// OpenDesigner.
        /// </summary>
        public void GetDesigner()
        {
            if (_designer == null)
            {
                OpenDesigner();
            }
        }

        /// <summary>
        /// Stores the connection settings as given. Only the authentication value is translated:
        /// the exact, case-sensitive string secEnterprise becomes Enterprise, and any other value,
        /// including null, is kept as is.
        /// </summary>
        public SAPBIUniversDiscoveryService(string login, string password, string serverName, string portCms, string portRestFull, string authentication)
        {
            // These port defaults are replaced by the portCms and portRestFull arguments a few
            // statements below.
            this.PortCms = "6400";
            PortRestFull = "6405";
            _designer = null;
            _semanticLayerObjectTools = new SemanticLayerObjectTools();
            _SAPBIUniversTableTools = new SAPBIUniversTableTools();
            Login = login;
            Password = password;
            ServerName = serverName;
            this.PortCms = portCms;
            PortRestFull = portRestFull;
            if (Operators.CompareString(authentication, "secEnterprise", false) == 0)
            {
                Authentication = "Enterprise";
            }
            else
            {
                Authentication = authentication;
            }
            Logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Obtains or reuses the REST logon token. A false result from Connect and any exception
        /// are both logged and rethrown as one generic Exception whose inner exception carries the
        /// cause, so callers see a single failure type.
        /// </summary>
        public void OpenConnection()
        {
            try
            {
                Logger.Info("Try to open connection to SAP BI server");
                if (!Connect())
                {
                    throw new Exception("Unable to connect to SAP BI server " + ServerName);
                }
                Logger.Info("The connection is open to SAP BI server");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw new Exception("An error has occured during the SAP BI connection opening", ex);
            }
        }

        /// <summary>
        /// Returns true when a usable token is held, either reused while still inside its hour or
        /// freshly obtained through the two-step exchange of logon template and logon post. Every
        /// failure is logged at debug level and reported as false, never thrown.
        /// </summary>
        private bool Connect()
        {
            IEnumerator enumerator = default;
            // The base address is rebuilt on every call. For example, a server named host1 with
            // REST port 6405 gives host1:6405 followed by the biprws path, and logon/long is
            // appended for both the template request and the logon post.
            _baseUrl = "http://" + ServerName + ":" + PortRestFull + "/biprws/";
            string requestUri = _baseUrl + "logon/long";
            try
            {
                // DateTime.Compare is positive only once the current time is past _tokenValidity.
                // Clearing the token then forces the logon branch below.
                if (DateTime.Compare(DateTime.Now, _tokenValidity) > 0)
                {
                    _rwsLogonToken = "";
                    Logger.Info("Generate new token SAP BI to the server " + ServerName);
                }
                // A token still inside its validity window skips the whole exchange, and Connect
                // returns true without contacting the server.
                if (string.IsNullOrEmpty(_rwsLogonToken))
                {
                    var webRequest = (HttpWebRequest)WebRequest.Create(requestUri);
                    webRequest.ContentType = "application/xml";
                    webRequest.Method = "GET";
                    // The GET returns the server's logon form as XML. Only its attr values are
                    // filled in before it is posted back, so the body keeps the structure the
                    // server sent.
                    var webResponse = webRequest.GetResponse();
                    var streamReader = new StreamReader(webResponse.GetResponseStream());
                    string xml = streamReader.ReadToEnd();
                    var xmlDocument = new XmlDocument();
                    // With no resolver set, LoadXml does not fetch external DTDs or entities that
                    // the response may reference.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(xml);
                    XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("attr");
                    try
                    {
                        enumerator = xmlNodeList.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            XmlNode item = (XmlNode)enumerator.Current;
                            // Each attr element is matched on its name attribute, exactly and
                            // case-sensitively. An attr without a name attribute throws a
                            // NullReferenceException here, which the outer catch turns into a
                            // false result.
                            if (Operators.CompareString(item.Attributes["name"].Value, "userName", false) == 0)
                            {
                                item.InnerText = Login;
                            }
                            if (Operators.CompareString(item.Attributes["name"].Value, "password", false) == 0)
                            {
                                item.InnerText = Password;
                            }
                            if (Operators.CompareString(item.Attributes["name"].Value, "auth", false) == 0)
                            {
                                item.InnerText = Authentication;
                            }
                        }
                    }
                    finally
                    {
                        // The finally disposes the node list enumerator when it supports
                        // IDisposable, even if a lookup above throws.
                        if (enumerator is IDisposable)
                        {
                            (enumerator as IDisposable).Dispose();
                        }
                    }
                    var logonRequest = (HttpWebRequest)WebRequest.Create(requestUri);
                    logonRequest.ContentType = "application/XML";
                    logonRequest.Method = "POST";
                    // The filled document is serialized with the process default encoding and
                    // written as the POST body before the response is requested.
                    byte[] bytes = Encoding.Default.GetBytes(xmlDocument.OuterXml);
                    Stream requestStream = logonRequest.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                    try
                    {
                        webResponse = logonRequest.GetResponse();
                        // The token comes only from the X-SAP-LogonToken response header. A
                        // missing header gives null, and ToString then throws; the catch below
                        // treats that as a failed logon.
                        _rwsLogonToken = webResponse.Headers["X-SAP-LogonToken"].ToString();
                        // Validity is fixed at 60 minutes on the local clock from a successful
                        // logon; the code reads no lifetime from the response.
                        _tokenValidity = DateTime.Now.AddMinutes(60.0);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        // A rejected logon, raised by GetResponse for an error status, ends here.
                        // The token stays empty, so the next call tries the whole exchange again.
                        Logger.Debug("Error in communicating with Server" + ex.Message);
                        ProjectData.ClearProjectError();
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // This outer catch covers the template request and its parsing, so a server that
                // cannot be reached or returns malformed XML also yields false.
                Logger.Debug("Processing reporting serveur " + ServerName + " " + ex.Message + " " + ex.StackTrace);
                ProjectData.ClearProjectError();
                return false;
            }
            Logger.Debug($"Connection to the server {ServerName}");
            return true;
        }

        /// <summary>
        /// Releases the REST session on a best-effort basis. Disconnect already swallows its own
        /// errors, and anything else that escapes is logged as a warning, so closing never throws
        /// to the caller.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                Disconnect();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "An error has occured during the SAP BI connection closing");
                ProjectData.ClearProjectError();
            }
        }

        private void Disconnect()
        {
            // Relies on _baseUrl from an earlier Connect. Without one, the address is just logoff
            // and request creation fails, which the catch below only logs.
            string requestUri = _baseUrl + "logoff";
            try
            {
                Logger.Debug($"Close connection to the server {ServerName}");
                string responseFormat = "xml";
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUri);
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/" + responseFormat;
                // The token is sent back under the same header name it was received in.
                httpWebRequest.Headers.Set("X-SAP-LogonToken", _rwsLogonToken);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Stream responseStream = httpWebResponse.GetResponseStream();
                // The token is cleared only after the logoff response arrives. A failed logoff
                // leaves it in place, so a later Connect within the hour would reuse it.
                _rwsLogonToken = string.Empty;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Debug("Disconnect : " + ex.Message + " " + ex.StackTrace);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Creates the Designer COM application and logs it on when none is held, returning true
        /// whenever it returns. Every failure, including the rethrow from the creation step and a
        /// logon that gives up, is wrapped in one TechnicalException with the
        /// PROVIDER_CONNECTIVITY_ERROR code.
        /// </summary>
        public bool OpenDesigner()
        {
            try
            {
                if (_designer == null)
                {
                    try
                    {
                        // Creates the object late-bound from its registered ProgID. The exception
                        // is rethrown after a warning so that the outer catch wraps it.
                        _designer = Interaction.CreateObject("Designer.Application.14");
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        Logger.Warn(ex, "An error occurred while the creation of designer");
                        throw;
                    }
                    NewLateBinding.LateSetComplex(_designer, null, "Interactive", new object[1] { false }, null, null, OptimisticSet: false, RValueBase: true);
                    // TryToLogon returns a boxed bool and can block for about two hours before
                    // giving up. On a false result the instance stays in _designer;
                    // GetSemanticLayer's cleanup quits and releases it.
                    bool loggedOn = Conversions.ToBoolean(TryToLogon());
                    if (!loggedOn)
                    {
                        throw new Exception("Unable to logon after 2 hours");
                    }
                    Logger.Debug("New designer created");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "An error occurred while login to the server while creation of designer");
                throw new CalreVik.Framework.Exceptions.Technical.TechnicalException(CalreVik.Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.PROVIDER_CONNECTIVITY_ERROR, "Error while opening the connection to designer", ex);
            }
            return true;
        }

        /// <summary>
        /// Retries Logon until it succeeds or two hours have passed since the first attempt. Each
        /// failed Logon already sleeps ten minutes, so attempts start near 0, 10, 20 and on to 110
        /// minutes, which gives roughly twelve tries before the deadline check stops the loop. A
        /// COMException with ErrorCode 31 is rethrown at once instead of retried.
        /// </summary>
        private object TryToLogon()
        {
            DateTime now = DateTime.Now;
            bool loggedOn = false;
            try
            {
                loggedOn = Logon();
            }
            catch (COMException ex)
            {
                ProjectData.SetProjectError(ex);
                Console.Error.WriteLine(ex);
                // Logon catches every other exception itself, so the only COMException seen here
                // is the code-31 one it passes through, and that ends all retrying.
                if (ex.ErrorCode == 31)
                {
                    throw;
                }
                ProjectData.ClearProjectError();
            }

            while (!loggedOn)
            {
                // The deadline is measured from the first attempt, not from the last failure, and
                // is checked before each retry.
                if (!(DateTime.Compare(System.DateTime.Now, now.AddHours(2.0)) < 0))
                    break;
                try
                {
                    loggedOn = Logon();
                }
                catch (COMException ex)
                {
                    ProjectData.SetProjectError(ex);
                    Console.Error.WriteLine(ex);
                    if (ex.ErrorCode == 31)
                    {
                        throw;
                    }
                    loggedOn = false;
                    ProjectData.ClearProjectError();
                }
            }

            // Returns the result of the last attempt as a boxed bool.
            return loggedOn;
        }

        /// <summary>
        /// Calls the Designer's Logon with the user, password, server:CMS port and authentication;
        /// for example, host1 with port 6400 gives host1:6400. On success it returns true. On any
        /// failure other than COM error 31 it logs, blocks the thread for 600000 ms (ten minutes)
        /// and returns false, and that sleep is what paces the retries in TryToLogon.
        /// </summary>
        private bool Logon()
        {
            try
            {
                Logger.Info("Logon start");
                object[] logonArguments = new object[4]
                {
                    Login,
                    Password,
                    ServerName + ":" + PortCms,
                    Authentication
                };
                // These flags tell LateCall which arguments may be copied back after the call. The
                // computed server string has no variable to receive a value, so its flag is false.
                // On return, the flags stay true only for arguments the target actually returned
                // by reference.
                bool[] copyBack = new bool[4] {
                    true,
                    true,
                    false,
                    true
                };
                NewLateBinding.LateCall(_designer, null, "Logon", logonArguments, null, null, copyBack, IgnoreReturn: true);
                // Values that the Designer wrote back through by-reference parameters replace
                // Login, Password and Authentication.
                if (copyBack[0])
                    Login = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(logonArguments[0]), typeof(string));
                if (copyBack[1])
                    Password = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(logonArguments[1]), typeof(string));
                if (copyBack[3])
                    Authentication = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(logonArguments[3]), typeof(string));
                Logger.Info("logon : OK");
            }
            catch (COMException ex)
            {
                ProjectData.SetProjectError(ex);
                if (ex.ErrorCode == 31)
                {
                    throw;
                }
                Logger.Warn(ex, "Failed to logon, waiting 10 minutes");
                Thread.Sleep(600000);
                ProjectData.ClearProjectError();
                return false;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "Failed to logon, waiting 10 minutes");
                Thread.Sleep(600000);
                ProjectData.ClearProjectError();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Quits the Designer if one is held and logs a failed Quit as a warning. In every case it
        /// then releases the COM reference and leaves _designer null, so the next GetDesigner
        /// creates a fresh instance.
        /// </summary>
        public void CloseDesigner()
        {
            try
            {
                try
                {
                    if (_designer != null)
                    {
                        NewLateBinding.LateCall(_designer, null, "Quit", new object[0], null, null, null, IgnoreReturn: true);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Logger.Warn(ex, "An error occurred while close the Designer application of SAP BI");
                    ProjectData.ClearProjectError();
                }
            }
            finally
            {
                // FreeMemory needs a ref variable, so the field goes through a local and is
                // assigned back, which sets _designer to null.
                object designer = RuntimeHelpers.GetObjectValue(_designer);
                FreeMemory(ref designer);
                _designer = RuntimeHelpers.GetObjectValue(designer);
            }
        }

        /// <summary>
        /// Closes the universe document when one is given and always releases it. The caller's
        /// variable is set to null through the ref parameter, so a second call only runs the forced
        /// collections.
        /// </summary>
        public void CloseUnivers(ref object univers)
        {
            try
            {
                try
                {
                    if (univers != null)
                    {
                        NewLateBinding.LateCall(univers, null, "Close", new object[0], null, null, null, IgnoreReturn: true);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Logger.Warn(ex, "An error occurred while closing the univers");
                    ProjectData.ClearProjectError();
                }
            }
            finally
            {
                FreeMemory(ref univers);
            }
        }

        /// <summary>
        /// Deletes every .unv file directly inside the directory the Designer returns from
        /// GetInstallDirectory(3), so an import does not start from earlier local copies.
        /// Subdirectories are not searched, and a missing directory is skipped.
        /// </summary>
        private void ClearLocalUniversDirectory()
        {
            Logger.Debug("Clear local univers directory");
            try
            {
                if (_designer != null)
                {
                    string installDirectory = Conversions.ToString(NewLateBinding.LateGet(_designer, null, "GetInstallDirectory", new object[1] { 3 }, null, null, null));
                    if (Directory.Exists(installDirectory))
                    {
                        string[] files = Directory.GetFiles(installDirectory, "*.unv");
                        foreach (string path in files)
                        {
                            File.Delete(path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "An error occurred while ClearLocalUniversDirector the Designer application of SAP BI");
                // Unlike most helpers here, the error is rethrown, so a failed cleanup aborts
                // GetSemanticLayer.
                throw;
            }
        }

        /// <summary>
        /// Searches a folder tree depth-first for the universe whose CUID equals Cuid. It checks
        /// the folder's own StoredUniverses first, then recurses into each subfolder in order and
        /// stops at the first match. Example: root holds A, A holds B, and B stores the universe.
        /// B's call sets the name, A's loop finds directoryName empty and fills it from B, and
        /// root's loop finds it set and keeps it. A universe stored directly in the starting folder
        /// leaves directoryName and directoryUid empty.
        /// </summary>
        private bool GetDirectoryUnivers(string Cuid, object universFolders, ref string directoryName, ref string universName, ref string directoryUid)
        {
            object storedUniverse = null; // StoredUniverses folder
            try
            {
                // Count is read once before the loop. The 1-based collection itself is fetched
                // again through late binding on every iteration.
                int storedUniverseCount = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(universFolders, null, "StoredUniverses", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
                for (int i = 1; i <= storedUniverseCount; i = checked(i + 1))
                {
                    object storedUniverses = NewLateBinding.LateGet(universFolders, null, "StoredUniverses", new object[0], null, null, null);
                    object[] itemArguments = new object[1] { i };
                    // Item takes its index by reference, so the loop variable is refreshed from
                    // whatever value the call writes back.
                    bool[] copyBack = new bool[1] { true };
                    object storedUniverseItem = NewLateBinding.LateGet(storedUniverses, null, "Item", itemArguments, null, null, copyBack);
                    if (copyBack[0])
                        i = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                    storedUniverse = RuntimeHelpers.GetObjectValue(storedUniverseItem);
                    // ConditionalCompareObjectEqual with TextCompare false compares the CUID as a
                    // binary string, so a difference in letter case is not a match.
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(storedUniverse, null, "CUID", new object[0], null, null, null), Cuid, TextCompare: false))
                    {
                        universName = Conversions.ToString(NewLateBinding.LateGet(storedUniverse, null, "Name", new object[0], null, null, null));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "A problem was encountered while searching for the name of the universe.");
                ProjectData.ClearProjectError();
                return false;
            }
            finally
            {
                // The finally also runs on the return above, so the matched item is released
                // before the folder search; its name has already been copied into a string.
                FreeMemory(ref storedUniverse);
            }

            object folder = null; // Folders folder
            try
            {
                int folderCount = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(universFolders, null, "Folders", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
                for (int j = 1; j <= folderCount; j = checked(j + 1))
                {
                    object folders = NewLateBinding.LateGet(universFolders, null, "Folders", new object[0], null, null, null);
                    object[] itemArguments = new object[1] { j };
                    bool[] copyBack = new bool[1] { true };
                    object folderItem = NewLateBinding.LateGet(folders, null, "Item", itemArguments, null, null, copyBack);
                    if (copyBack[0])
                        j = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                    folder = RuntimeHelpers.GetObjectValue(folderItem);
                    // A recursive call catches its own failures and returns false. An unreadable
                    // subtree is therefore skipped, and the loop moves on to the next folder.
                    if (GetDirectoryUnivers(Cuid, RuntimeHelpers.GetObjectValue(folder), ref directoryName, ref universName, ref directoryUid))
                    {
                        // Only the level directly above the match finds directoryName empty, so
                        // outer levels never overwrite the folder that actually stores the
                        // universe.
                        if (string.IsNullOrEmpty(directoryName))
                        {
                            directoryUid = Conversions.ToString(NewLateBinding.LateGet(folder, null, "CUID", new object[0], null, null, null));
                            directoryName = Conversions.ToString(NewLateBinding.LateGet(folder, null, "Path", new object[0], null, null, null));
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn(ex, "A problem was encountered while searching for the name of the universe folder");
                ProjectData.ClearProjectError();
                return false;
            }
            finally
            {
                FreeMemory(ref folder);
            }
            // False after both scans means the CUID is not in this folder or in any folder beneath
            // it; in that case the ref outputs keep their values.
            return false;
        }

        /// <summary>
        /// Releases one COM reference, sets the caller's variable to null, then forces two full
        /// collect-and-finalize rounds so that wrappers of COM objects already dropped are freed at
        /// once. The collections run even when obj is null, so each call costs two full garbage
        /// collections, and the analysis loops call it once per item.
        /// </summary>
        private void FreeMemory(ref object obj)
        {
            if (obj != null)
            {
                Marshal.ReleaseComObject(RuntimeHelpers.GetObjectValue(obj));
                obj = null;
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Runs two late-bound steps on the Designer's universes collection. Import copies the
        /// universe given by folder UID and name, then OpenFromEnterprise opens it and returns the
        /// document object. Either failure is logged, added to the layer's warnings under
        /// ProcessingConnectivityError, and reported as a null result instead of an exception. Both
        /// steps take the UID and name by reference, so the caller's variables receive any values
        /// the Designer writes back.
        /// </summary>
        private object ImportUnivers(ref string directoryUid, ref string universName, SemanticLayerElement semanticLayer)
        {
            object univers = null;
            try
            {
                Logger.Info("Import univers : " + universName);
                object universes = NewLateBinding.LateGet(_designer, null, "Universes", new object[0], null, null, null);
                object[] importArguments = new object[2] { directoryUid, universName };
                bool[] copyBack = new bool[2] { true, true };
                NewLateBinding.LateCall(universes, null, "Import", importArguments, null, null, copyBack, IgnoreReturn: true);
                if (copyBack[0])
                    directoryUid = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(importArguments[0]), typeof(string));
                if (copyBack[1])
                    universName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(importArguments[1]), typeof(string));
                Logger.Info("Start analyse univers : " + universName);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                semanticLayer.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ProcessingConnectivityError", ex.Message));
                Logger.Warn(ex, "Impossible to import univers " + universName);
                ProjectData.ClearProjectError();
                return null;
            }
            try
            {
                Logger.Info("Open univers : " + universName);
                object universes = NewLateBinding.LateGet(_designer, null, "universes", new object[0], null, null, null);
                object[] openArguments = new object[2] { directoryUid, universName };
                bool[] copyBack = new bool[2] { true, true };
                object openedUnivers = NewLateBinding.LateGet(universes, null, "OpenFromEnterprise", openArguments, null, null, copyBack);
                if (copyBack[0])
                    directoryUid = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(openArguments[0]), typeof(string));
                if (copyBack[1])
                    universName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(openArguments[1]), typeof(string));
                univers = RuntimeHelpers.GetObjectValue(openedUnivers);
                Logger.Info("Univers is open : " + universName);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                semanticLayer.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ProcessingConnectivityError", ex.Message));
                Logger.Warn(ex, "Impossible to open univers");
                ProjectData.ClearProjectError();
                return null;
            }
            return univers;
        }

        /// <summary>
        /// Runs one full discovery for the universe with the given CUID. It returns what was
        /// gathered, even a partly filled element when import or analysis steps fail without
        /// throwing. The order of steps is fixed: open the Designer, clear the local universe
        /// folder, locate the universe and record its identity, import it, convert its connection,
        /// complete the metadata, then analyse its classes. The connection object, the universe and
        /// the Designer are always released at the end, so every call pays for a new Designer
        /// creation and logon.
        /// </summary>
        public SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            var semanticLayer = new SemanticLayerElement();
            string directoryName = string.Empty;
            string universName = string.Empty;
            string directoryUid = string.Empty;
            object univers = null;
            object oDatabaseSource = null;
            var database = new DatabaseElement();
            try
            {
                Console.WriteLine("getDesign ");
                GetDesigner();
                Console.WriteLine("getDesign ok");
                // Reached only if OpenDesigner returned without an instance. The early return
                // still runs the finally block.
                if (_designer == null)
                {
                    Logger.Warn("Designer is not open");
                    return semanticLayer;
                }
                ClearLocalUniversDirectory();
                // The search result is not checked. An unknown CUID leaves the name, folder and
                // UID empty, yet the layer is still filled and the import still attempted with
                // those empty values.
                GetDirectoryUnivers(semanticLayerIdentifiant, RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(_designer, null, "UniverseRootFolder", new object[0], null, null, null)), ref directoryName, ref universName, ref directoryUid);
                Logger.Debug("directoryName : " + directoryName + " - universName : " + universName + " - directoryUid : " + directoryUid);
                Console.WriteLine("directoryName :  " + directoryName + " - universName : " + universName + " - directoryUid : " + directoryUid);
                // Identity fields are set before the import, so they appear in the result even
                // when the import fails and returns null.
                FillSemanticLayer(semanticLayerIdentifiant, directoryName, universName, semanticLayer);
                univers = RuntimeHelpers.GetObjectValue(ImportUnivers(ref directoryUid, ref universName, semanticLayer));
                if (univers != null)
                {
                    if (NewLateBinding.LateGet(univers, null, "Connection", new object[0], null, null, null) != null)
                    {
                        try
                        {
                            Logger.Info("Get Univers Connection");
                            // Connection yields the universe's connection name. That name is then
                            // passed as the argument of the Designer's Connections to fetch the
                            // connection object itself.
                            object connectionName = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(univers, null, "Connection", new object[0], null, null, null));
                            Logger.Info("Search Univers Connection :" + connectionName.ToString());
                            object[] connectionArguments = new object[1] { connectionName };
                            bool[] copyBack = new bool[1] { true };
                            object connectionItem = NewLateBinding.LateGet(_designer, null, "Connections", connectionArguments, null, null, copyBack);
                            if (copyBack[0])
                                connectionName = RuntimeHelpers.GetObjectValue(connectionArguments[0]);
                            oDatabaseSource = RuntimeHelpers.GetObjectValue(connectionItem);
                            Logger.Warn("Convert Univers Connection");
                            Convert(ref oDatabaseSource, ref database);
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            Logger.Warn("Impossible to get connexion information");
                            Logger.Warn(ex.Message + " " + ex.StackTrace);
                            // A null database tells AnalyseUnivers to skip table analysis, both
                            // here and when the universe has no connection.
                            database = null;
                            ProjectData.ClearProjectError();
                        }
                    }
                    else
                    {
                        database = null;
                    }
                    // Description, dates and author are read before the analysis. A date in
                    // neither accepted format throws and aborts the whole call through the outer
                    // catch.
                    CompleteSemanticLayer(semanticLayer, RuntimeHelpers.GetObjectValue(univers));
                    AnalyseUnivers(ref univers, semanticLayer, ref database);
                }
                else
                {
                    Logger.Warn("Univers " + universName + " is null");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // Unexpected failures are logged and rethrown unchanged, and the finally still
                // releases the COM objects first.
                throw;
            }
            finally
            {
                // Objects are released in order: the connection object, then the universe, then
                // the Designer that owns them.
                FreeMemory(ref oDatabaseSource);
                LogOutDesigner(ref univers);
            }
            // The summary is logged only when the call completes normally.
            Logger.Info(semanticLayer.BuildTextSummary().ToString());
            return semanticLayer;
        }

        /// <summary>
        /// Closes and releases the universe before quitting the Designer it belongs to.
        /// </summary>
        private void LogOutDesigner(ref object univers)
        {
            Logger.Debug("Start logout");
            CloseUnivers(ref univers);
            CloseDesigner();
            Logger.Debug("End logout");
        }

        /// <summary>
        /// Maps the engine description to a technology label by testing lowercase substrings in a
        /// fixed order; the first match wins. For example, any engine text containing SQL Server,
        /// in any letter case, becomes Sql Server. An engine that matches none of the tests is
        /// stored unchanged, and null clears the technology.
        /// </summary>
        private void SetTechnologyByEngine(DatabaseElement database, string databaseEngine)
        {
            if (databaseEngine == null)
            {
                database.Technology = null;
                return;
            }
            string engine = databaseEngine.ToLowerInvariant();
            // The order of the tests settles overlaps: a text that names two engines gets the
            // label of the earlier test.
            if (engine.Contains("oracle"))
            {
                database.Technology = "Oracle";
                return;
            }
            if (engine.Contains("sql server"))
            {
                database.Technology = "Sql Server";
                return;
            }
            if (engine.Contains("mysql"))
            {
                database.Technology = "MySql";
                return;
            }
            if (engine.Contains("ms access"))
            {
                database.Technology = "MS_ACCESS";
                return;
            }
            if (engine.Contains("ms excel"))
            {
                database.Technology = "MS_EXCEL";
                return;
            }
            if (engine.Contains("db2"))
            {
                database.Technology = "DB2";
                return;
            }
            if (engine.Contains("sybase iq"))
            {
                database.Technology = "Sybase Iq";
                return;
            }
            if (engine.Contains("teradata"))
            {
                database.Technology = "Teradata";
                return;
            }
            database.Technology = databaseEngine;
        }

        /// <summary>
        /// Copies the Designer connection's properties into database and a server element. For ODBC
        /// connections, the system DSN of the same name then overrides those values. User and
        /// database source are upper-cased, and the server element is attached only if it ends up
        /// with a non-empty name. Any failure stops the copy at that point, keeps whatever database
        /// already received, and logs the values read so far at debug level.
        /// </summary>
        private void Convert(ref object connection, ref DatabaseElement database)
        {
            string databaseEngine = "";
            string userName = "";
            string databaseSource = "";
            string serverName = "";
            string connectionName = "";
            string networkLayer = "";
            try
            {
                // ToString on a null property value throws here, and the catch then leaves
                // database untouched.
                databaseEngine = NewLateBinding.LateGet(connection, null, "DatabaseEngine", new object[0], null, null, null).ToString();
                var dBServerElement = new DBServerElement();
                userName = NewLateBinding.LateGet(connection, null, "UserName", new object[0], null, null, null).ToString().ToUpper();
                databaseSource = NewLateBinding.LateGet(connection, null, "DataBaseSource", new object[0], null, null, null).ToString().ToUpper();
                serverName = NewLateBinding.LateGet(connection, null, "Server", new object[0], null, null, null).ToString();
                dBServerElement.Name = serverName;
                database.Name = databaseSource;
                database.User = userName;
                connectionName = Conversions.ToString(NewLateBinding.LateGet(connection, null, "Name", new object[0], null, null, null));
                networkLayer = Conversions.ToString(NewLateBinding.LateGet(connection, null, "NetworkLayer", new object[0], null, null, null));
                SetTechnologyByEngine(database, databaseEngine);
                // The DSN lookup uses the connection's Name and the technology chosen just above.
                // A DSN that is found replaces the technology, name, user and server entirely.
                if (networkLayer.Contains("ODBC"))
                {
                    var odbcSourcesReader = new OdbcSourcesReader();
                    OdbcSource dataSourceNameInformation = odbcSourcesReader.GetSystemDataSourceNames(connectionName, database.Technology);
                    if (dataSourceNameInformation != null)
                    {
                        database.Technology = dataSourceNameInformation.Technology;
                        database.Name = dataSourceNameInformation.DatabaseName;
                        database.User = dataSourceNameInformation.User;
                        dBServerElement.Name = dataSourceNameInformation.ServerName;
                        // A schema element is added only for a non-empty schema name.
                        // CompareString treats null the same as empty, so a null schema adds
                        // nothing.
                        if (Operators.CompareString(dataSourceNameInformation.SchemaName, string.Empty, false) != 0)
                        {
                            var schemaElement = new SchemaElement();
                            schemaElement.Name = dataSourceNameInformation.SchemaName;
                            database.AddElement(schemaElement);
                        }
                    }
                    else
                    {
                        Logger.Debug("OdbcSource not found for the bddName : " + connectionName);
                        SetTechnologyByEngine(database, databaseEngine);
                    }
                }
                // Without a DSN override, the server name comes from the connection's Server
                // property.
                if (!string.IsNullOrEmpty(dBServerElement.Name))
                {
                    database.DbServer = dBServerElement;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Debug(ex.Message + " " + ex.StackTrace);
                Logger.Debug("UserName : " + userName);
                Logger.Debug("DataBaseSource : " + databaseSource);
                Logger.Debug("Server : " + serverName);
                Logger.Debug("DatabaseEngine : " + databaseEngine);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Builds the table list only when a database was resolved and otherwise passes null down.
        /// It then turns the class tree into semantic layer objects and, once all of them are
        /// present, links them to each other.
        /// </summary>
        private void AnalyseUnivers(ref object univers, SemanticLayerElement semanticLayerElement, ref DatabaseElement database)
        {
            List<SAPBIUniversTable> tables = null;
            if (database != null)
            {
                Logger.Info("Analyse des tables");
                tables = AnalyseTable(ref univers, ref database);
            }
            Logger.Info("Analyse des objets");
            AddSemanticLayerObject(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(univers, null, "Classes", new object[0], null, null, null)), "", ref semanticLayerElement, ref tables, ref database);
            Logger.Info("Analyse des liens entre les objets");
            // Linking runs after every object has been added, so each link pass sees the full set
            // in the layer.
            LinkBetweenSemanticLayerObject(ref semanticLayerElement);
        }

        // Récupération des tables de l'univers avec leur SQL
        private List<SAPBIUniversTable> AnalyseTable(ref object univers, ref DatabaseElement database)
        {
            // Reads every table of the universe into an SAPBIUniversTable, parsing with a new
            // SqlParserService for each table. A table that fails is logged with its 1-based
            // number and left out, so the list can be shorter than the table count. Each table's
            // COM object is released after its turn.
            var list = new List<SAPBIUniversTable>();
            int tableCount = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(univers, null, "Tables", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
            for (int i = 1; i <= tableCount; i = checked(i + 1))
            {
                object universTable = null; // BOUniversTable object
                try
                {
                    object universTables = NewLateBinding.LateGet(univers, null, "Tables", new object[0], null, null, null);
                    object[] itemArguments = new object[1] { i };
                    bool[] copyBack = new bool[1] { true };
                    object tableItem = NewLateBinding.LateGet(universTables, null, "Item", itemArguments, null, null, copyBack);
                    if (copyBack[0])
                        i = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                    universTable = RuntimeHelpers.GetObjectValue(tableItem);
                    var item = new SAPBIUniversTable();
                    var sqlParser = new SqlParserService();
                    // IniWithBoObject receives the COM table and the database by reference, so it
                    // may replace either one. The table is released in the finally in any case.
                    item.IniWithBoObject(ref universTable, Logger, sqlParser, ref database);
                    list.Add(item);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Logger.Warn("Problem during analyse table number: " + i.ToString() + " " + ex.Message);
                    ProjectData.ClearProjectError();
                }
                finally
                {
                    FreeMemory(ref universTable);
                }
            }
            return list;
        }

        // Recursive method to add the semantic layer objects of the Class
        private void AddSemanticLayerObject(object classes, string parent, ref SemanticLayerElement semanticLayer, ref List<SAPBIUniversTable> tables, ref DatabaseElement database)
        {
            object boClass = null; // BOClass
            object businessObject = null; // SAPBusinessObject
            object condition = null; // SAPConditionObject
            try
            {
                int classCount = Conversions.ToInteger(NewLateBinding.LateGet(classes, null, "Count", new object[0], null, null, null));
                for (int i = 1; i <= classCount; i = checked(i + 1))
                {
                    object[] itemArguments = new object[1] { i };
                    bool[] copyBack = new bool[1] { true };
                    object item = NewLateBinding.LateGet(classes, null, "Item", itemArguments, null, null, copyBack);
                    if (copyBack[0])
                        i = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                    boClass = RuntimeHelpers.GetObjectValue(item);
                    string classPath;
                    Logger.Trace(Operators.AddObject("Analyse des objets (" + NewLateBinding.LateGet(NewLateBinding.LateGet(boClass, null, "Objects", new object[0], null, null, null), null, "Count", new object[0], null, null, null).ToString() + ") pour la classe ", NewLateBinding.LateGet(boClass, null, "Name", new object[0], null, null, null)));
                    if (Operators.CompareString(parent, "", false) == 0)
                    {
                        classPath = Conversions.ToString(NewLateBinding.LateGet(boClass, null, "Name", new object[0], null, null, null));
                    }
                    else
                    {
                        // Operators.AddObject joins the prefix string with the late-bound Name
                        // value, and the result is converted back to a string.
                        classPath = Conversions.ToString(Operators.AddObject(parent + "\\", NewLateBinding.LateGet(boClass, null, "Name", new object[0], null, null, null)));
                    }
                    int objectCount = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(boClass, null, "Objects", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
                    for (int j = 1; j <= objectCount; j = checked(j + 1))
                    {
                        itemArguments = new object[1] { j };
                        copyBack = new bool[1] { true };
                        // Objects is read as a parameterized property with the index, so it
                        // returns one object instead of the collection.
                        item = NewLateBinding.LateGet(boClass, null, "Objects", itemArguments, null, null, copyBack);
                        if (copyBack[0])
                            j = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                        businessObject = RuntimeHelpers.GetObjectValue(item);
                        Logger.Trace(Operators.AddObject(Operators.AddObject(Operators.AddObject("Analyse de l'objet ", NewLateBinding.LateGet(businessObject, null, "Name", new object[0], null, null, null)), " pour la classe "), NewLateBinding.LateGet(boClass, null, "Name", new object[0], null, null, null)));
                        // Objects need the table list and the database to resolve their SQL; the
                        // conditions below only need the class and the path.
                        semanticLayer.AddElement(_semanticLayerObjectTools.GetSemanticLayerObject(RuntimeHelpers.GetObjectValue(boClass), RuntimeHelpers.GetObjectValue(businessObject), classPath, ref tables, ref database));
                        FreeMemory(ref businessObject);
                    }
                    int conditionCount = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(boClass, null, "PredefinedConditions", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
                    for (int k = 1; k <= conditionCount; k = checked(k + 1))
                    {
                        itemArguments = new object[1] { k };
                        copyBack = new bool[1] { true };
                        item = NewLateBinding.LateGet(boClass, null, "PredefinedConditions", itemArguments, null, null, copyBack);
                        if (copyBack[0])
                            k = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArguments[0]), typeof(int));
                        condition = RuntimeHelpers.GetObjectValue(item);
                        Logger.Trace(Operators.AddObject(Operators.AddObject(Operators.AddObject("Analyse de la condition ", NewLateBinding.LateGet(condition, null, "Name", new object[0], null, null, null)), " pour la classe "), NewLateBinding.LateGet(boClass, null, "Name", new object[0], null, null, null)));
                        semanticLayer.AddElement(_semanticLayerObjectTools.GetSemanticLayerObjectFromCondition(RuntimeHelpers.GetObjectValue(boClass), RuntimeHelpers.GetObjectValue(condition), classPath));
                        FreeMemory(ref condition);
                    }
                    // Count is compared as an object against 0, so recursion happens only when
                    // subclasses exist.
                    if (Operators.ConditionalCompareObjectGreater(NewLateBinding.LateGet(NewLateBinding.LateGet(boClass, null, "Classes", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 0, false))
                        AddSemanticLayerObject(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(boClass, null, "Classes", new object[0], null, null, null)), classPath, ref semanticLayer, ref tables, ref database);
                    // The class is released only after its whole subtree is done; the recursive
                    // call works on its own collection and locals.
                    FreeMemory(ref boClass);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Logger.Warn("Problem while adding of semantic layer object : " + ex.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                // Releases whatever was still held when an exception cut a loop short. After a
                // normal run these are already null, and only the forced collections run.
                FreeMemory(ref businessObject);
                FreeMemory(ref condition);
                FreeMemory(ref boClass);
            }
        }

        /// <summary>
        /// Passes each element of the list, together with the whole layer, to the tools' linker.
        /// The ref argument is a local copy of the list entry, so reassigning it does not change
        /// the list. The linker must not add to or remove from SemanticLayerObjects, because the
        /// list enumerator throws InvalidOperationException once the list changes.
        /// </summary>
        private void LinkBetweenSemanticLayerObject(ref SemanticLayerElement semanticLayer)
        {
            using (List<SemanticLayerObjectElement>.Enumerator enumerator = semanticLayer.SemanticLayerObjects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    _semanticLayerObjectTools.LinkBetweenSemanticLayerObject(ref current, ref semanticLayer);
                }
            }
        }

        /// <summary>
        /// Sets the identity fields. InternalIdentifiant joins the folder path and the CUID with a
        /// dot: path Sales/Reports and CUID X1 give Sales/Reports.X1, and an empty path gives .X1.
        /// </summary>
        private void FillSemanticLayer(string semanticLayerIdentifiant, string directoryName, string universName, SemanticLayerElement semanticLayer)
        {
            Logger.Debug($"FillSemanticLayer {directoryName} {universName} {semanticLayerIdentifiant}");
            semanticLayer.Name = universName;
            semanticLayer.Uid = semanticLayerIdentifiant;
            semanticLayer.Path = directoryName;
            semanticLayer.SemanticLayerType = "UNV";
            semanticLayer.ServerName = ServerName;
            semanticLayer.InternalIdentifiant = directoryName + "." + semanticLayerIdentifiant;
        }

        /// <summary>
        /// Copies the description and author and parses both dates, trying month-first and then
        /// day-first. A value whose first number is above 12 fails month-first and is read
        /// day-first, while one with both numbers at 12 or below is always read month-first. If the
        /// day-first parse also fails, the FormatException leaves this method and the fields after
        /// it, such as Author, are not set.
        /// </summary>
        private void CompleteSemanticLayer(SemanticLayerElement semanticLayer, object univers)
        {
            semanticLayer.Description = Conversions.ToString(NewLateBinding.LateGet(univers, null, "Description", new object[0], null, null, null));
            try
            {
                semanticLayer.UpdatedAt = DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "ModificationDate", new object[0], null, null, null)), "M/d/yyyy", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                semanticLayer.UpdatedAt = DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "ModificationDate", new object[0], null, null, null)), "d/M/yyyy", CultureInfo.InvariantCulture);
                ProjectData.ClearProjectError();
            }
            try
            {
                semanticLayer.CreatedAt = DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "CreationDate", new object[0], null, null, null)), "M/d/yyyy", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                semanticLayer.CreatedAt = DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "CreationDate", new object[0], null, null, null)), "d/M/yyyy", CultureInfo.InvariantCulture);
                ProjectData.ClearProjectError();
            }
            semanticLayer.Author = Conversions.ToString(NewLateBinding.LateGet(univers, null, "Author", new object[0], null, null, null));
        }
    }
}
