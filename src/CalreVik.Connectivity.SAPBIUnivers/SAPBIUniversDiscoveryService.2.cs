/*
 * Reads one universe's semantic layer through the late-bound Designer COM application and builds a
 * SemanticLayerElement from it. GetSemanticLayer drives the path: it opens and logs on a designer,
 * clears local universe files, finds the universe's folder by CUID, imports and opens the
 * universe, converts its connection, then walks tables, classes, objects and conditions before
 * linking objects. Every call ends by closing the universe and quitting the designer, so the next
 * call logs on afresh. OpenConnection and CloseConnection separately manage a REST logon token,
 * cached for an hour in fields.
 */
using System;
using System.Net;
using CalreVik.Contracts;
using CalreVik.Connectivity.Models.Cartography;
using System.Globalization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NLog;
using System.Xml;
using System.Text;
using System.IO;
using System.Linq;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Core;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Odbc;

namespace CalreVik.Connectivity.SAPBIUnivers
{
	/// <summary>
	/// All universe work goes through the single _designer field. COM objects taken from it are
	/// released through FreeMemory as soon as each one has been used.
	/// </summary>
	public class SAPBIUniversDiscoveryService
	{
		/// <summary>
		/// The backing fields are hidden from debugger views; the public properties below expose
		/// the same values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Login;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Password;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ServerName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _PortCms;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _PortRestFull;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Authentication;

		/// <summary>
		/// The late-bound Designer application object. Null means no designer is open, and
		/// GetDesigner creates one on demand.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object __designer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NLog.Logger _Logger;

		private readonly SemanticLayerObjectTools _semanticLayerObjectTools;

		private readonly SAPBIUniversTableTools _SAPBIUniversTableTools;

		/// <summary>
		/// Built by Connect from ServerName and PortRestFull, and reused by Disconnect to form the
		/// logoff address.
		/// </summary>
		private string _baseUrl;

		/// <summary>
		/// Starts at DateTime.MinValue, so the first call to Connect always requests a token.
		/// </summary>
		private DateTime _tokenValidity;

		/// <summary>
		/// Empty or null means no token is held. Connect requests one in that case, and Disconnect
		/// clears it after a successful logoff.
		/// </summary>
		private string _rwsLogonToken;

		public string Login
		{
			get
			{
				return this._Login;
			}
			set
			{
				this._Login = value;
			}
		}

		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				this._Password = value;
			}
		}

		public string ServerName
		{
			get
			{
				return this._ServerName;
			}
			set
			{
				this._ServerName = value;
			}
		}

		public string PortCms
		{
			get
			{
				return this._PortCms;
			}
			set
			{
				this._PortCms = value;
			}
		}

		public string PortRestFull
		{
			get
			{
				return this._PortRestFull;
			}
			set
			{
				this._PortRestFull = value;
			}
		}

		public string Authentication
		{
			get
			{
				return this._Authentication;
			}
			set
			{
				this._Authentication = value;
			}
		}

		/// <summary>
		/// RuntimeHelpers.GetObjectValue copies boxed value types only. The COM reference stored
		/// here keeps its identity.
		/// </summary>
		private object _designer
		{
			get
			{
				return this.__designer;
			}
			set
			{
				this.__designer = RuntimeHelpers.GetObjectValue(value);
			}
		}

		public NLog.Logger Logger
		{
			get
			{
				return this._Logger;
			}
			set
			{
				this._Logger = value;
			}
		}

		/// <summary>
		/// The &amp;&amp; short-circuit calls OpenDesigner only while no designer is held.
		/// Exceptions from OpenDesigner propagate to the caller.
		/// </summary>
		public void GetDesigner()
		{
			if (this._designer == null && this.OpenDesigner())
			{
			}
		}

		/// <summary>
		/// An authentication value of exactly "secEnterprise" (case-sensitive compare) is stored as
		/// "Enterprise"; any other value is kept as given. The stored value feeds both the REST
		/// logon form and the designer Logon.
		/// </summary>
		public SAPBIUniversDiscoveryService(string login, string password, string serverName, string portCms, string portRestFull, string authentication)
		{
			this.PortCms = "6400";
			this.PortRestFull = "6405";
			this._designer = null;
			this._semanticLayerObjectTools = new SemanticLayerObjectTools();
			this._SAPBIUniversTableTools = new SAPBIUniversTableTools();
			this.Login = login;
			this.Password = password;
			this.ServerName = serverName;
			this.PortCms = portCms;
			this.PortRestFull = portRestFull;
			if (Operators.CompareString(authentication, "secEnterprise", false) == 0)
			{
				this.Authentication = "Enterprise";
			}
			else
			{
				this.Authentication = authentication;
			}
			this.Logger = NLog.LogManager.GetCurrentClassLogger();
		}

		/// <summary>
		/// Turns a false result from Connect into an exception. Every failure is then logged with
		/// its stack trace and rethrown inside a new exception whose InnerException is the
		/// original.
		/// </summary>
		public void OpenConnection()
		{
			try
			{
				this.Logger.Info("Try to open connection to SAP BI server");
				if (!this.Connect())
				{
					throw new Exception("Unable to connect to SAP BI server " + this.ServerName);
				}
				this.Logger.Info("The connection is open to SAP BI server");
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Error(ex2.Message + " " + ex2.StackTrace);
				throw new Exception("An error has occured during the SAP BI connection opening", ex2);
			}
		}

		/// <summary>
		/// Returns true when a valid token was already held or a new one was just obtained, and
		/// false on any failure. Errors are logged at debug level and never thrown.
		/// </summary>
		private bool Connect()
		{
			this._baseUrl = "http://" + this.ServerName + ":" + this.PortRestFull + "/biprws/";
			string requestUriString = this._baseUrl + "logon/long";
			try
			{
				// A token past its validity is dropped so that the block below logs on again. A
				// token taken at time T is valid until T plus 60 minutes, so a call at T plus 61
				// minutes clears it.
				if (DateTime.Compare(DateTime.Now, this._tokenValidity) > 0)
				{
					this._rwsLogonToken = "";
					this.Logger.Info("Generate new token SAP BI to the server " + this.ServerName);
				}
				if (string.IsNullOrEmpty(this._rwsLogonToken))
				{
					// The GET returns the logon form as XML. The loop fills the attr elements in
					// place, and the same document is then posted back to the same address.
					WebRequest webRequest = WebRequest.Create(requestUriString);
					webRequest.ContentType = "application/xml";
					webRequest.Method = "GET";
					WebResponse response = webRequest.GetResponse();
					string xml = new StreamReader(response.GetResponseStream()).ReadToEnd();
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.LoadXml(xml);
					foreach (object obj in xmlDocument.GetElementsByTagName("attr"))
					{
						XmlNode xmlNode = (XmlNode)obj;
						// An attr element without a name attribute throws here, and the outer
						// catch turns that into false.
						if (Operators.CompareString(xmlNode.Attributes["name"].Value, "userName", false) == 0)
						{
							xmlNode.InnerText = this.Login;
						}
						if (Operators.CompareString(xmlNode.Attributes["name"].Value, "password", false) == 0)
						{
							xmlNode.InnerText = this.Password;
						}
						if (Operators.CompareString(xmlNode.Attributes["name"].Value, "auth", false) == 0)
						{
							xmlNode.InnerText = this.Authentication;
						}
					}
					WebRequest webRequest2 = WebRequest.Create(requestUriString);
					webRequest2.ContentType = "application/XML";
					webRequest2.Method = "POST";
					byte[] bytes = Encoding.Default.GetBytes(xmlDocument.OuterXml);
					Stream requestStream = webRequest2.GetRequestStream();
					requestStream.Write(bytes, 0, bytes.Length);
					requestStream.Close();
					try
					{
						WebResponse response2 = webRequest2.GetResponse();
						// The token is read from the X-SAP-LogonToken response header and counted
						// as valid for 60 minutes. A missing header makes ToString throw, which
						// yields false.
						this._rwsLogonToken = response2.Headers["X-SAP-LogonToken"].ToString();
						this._tokenValidity = DateTime.Now.AddMinutes(60.0);
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Exception ex2 = ex;
						this.Logger.Debug("Error in communicating with Server" + ex2.Message);
						ProjectData.ClearProjectError();
						return false;
					}
				}
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				this.Logger.Debug(string.Concat(new string[]
				{
					"Processing reporting serveur ",
					this.ServerName,
					" ",
					ex4.Message,
					" ",
					ex4.StackTrace
				}));
				ProjectData.ClearProjectError();
				return false;
			}
			this.Logger.Debug(string.Format("Connection to the server {0}", this.ServerName));
			return true;
		}

		/// <summary>
		/// Disconnect catches its own errors, and any error that still surfaces here is only
		/// logged. Closing therefore never throws.
		/// </summary>
		public void CloseConnection()
		{
			try
			{
				this.Disconnect();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "An error has occured during the SAP BI connection closing", Array.Empty<object>());
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Posts to logoff with the current token in the X-SAP-LogonToken header. The token is
		/// cleared only when the request succeeds; on failure it is kept and the error is logged at
		/// debug level.
		/// </summary>
		private void Disconnect()
		{
			string requestUriString = this._baseUrl + "logoff";
			try
			{
				this.Logger.Debug(string.Format("Close connection to the server {0}", this.ServerName));
				string str = "xml";
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
				httpWebRequest.Method = "POST";
				httpWebRequest.Accept = "application/" + str;
				httpWebRequest.Headers.Set("X-SAP-LogonToken", this._rwsLogonToken);
				Stream responseStream = ((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream();
				this._rwsLogonToken = string.Empty;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Debug("Disconnect : " + ex2.Message + " " + ex2.StackTrace);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Creates the Designer by its ProgID, sets Interactive to false, then logs on through
		/// TryToLogon, which can block for about two hours. Both catches log and rethrow, so a
		/// creation failure is logged twice and always reaches the caller. The method never returns
		/// false.
		/// </summary>
		public bool OpenDesigner()
		{
			try
			{
				if (this._designer == null)
				{
					try
					{
						this._designer = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("Designer.Application.14", ""));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Exception ex2 = ex;
						this.Logger.Warn(ex2, "An error occurred while the creation of designer", Array.Empty<object>());
						throw;
					}
					NewLateBinding.LateSetComplex(this._designer, null, "Interactive", new object[]
					{
						false
					}, null, null, false, true);
					if (!Conversions.ToBoolean(this.TryToLogon()))
					{
						throw new Exception("Unable to logon after 2 hours");
					}
					this.Logger.Debug("New designer created");
				}
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				this.Logger.Warn(ex4, "An error occurred while login to the server while creation of designer", Array.Empty<object>());
				throw;
			}
			return true;
		}

		/// <summary>
		/// Retries Logon until it succeeds or two hours have passed since the first try. Each
		/// failed Logon sleeps 10 minutes, so attempts start near 0, 10, …, 110 minutes, about
		/// twelve in all, before the 120-minute check ends the loop. The result is returned as a
		/// boxed bool.
		/// </summary>
		private object TryToLogon()
		{
			DateTime t = DateTime.Now;
			bool flag = this.Logon();
			while (!flag && DateTime.Compare(DateTime.Now, t.AddHours(2.0)) < 0)
			{
				flag = this.Logon();
			}
			return flag;
		}

		/// <summary>
		/// Calls the designer's Logon with user, password, "server:CMS port" and authentication;
		/// ServerName "bi01" with PortCms "6400" gives "bi01:6400". On any error it sleeps 10
		/// minutes before returning false, which paces the retry loop in TryToLogon.
		/// </summary>
		private bool Logon()
		{
			bool result;
			try
			{
				this.Logger.Info("Logon start");
				object designer = this._designer;
				string methodName = "Logon";
				object[] array = new object[]
				{
					this.Login,
					this.Password,
					this.ServerName + ":" + this.PortCms,
					this.Authentication
				};
				object[] array2 = array;
				// The copyBack flags let LateCall write changed arguments back into the array, and
				// the code then copies them to Login, Password and Authentication. The third
				// argument is a built string with no field behind it, so its flag is false.
				bool[] copyBack = new bool[]
				{
					true,
					true,
					false,
					true
				};
				bool[] array3 = copyBack;
				NewLateBinding.LateCall(designer, null, methodName, array, null, null, copyBack, true);
				if (array3[0])
				{
					this.Login = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(string));
				}
				if (array3[1])
				{
					this.Password = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[1]), typeof(string));
				}
				if (array3[3])
				{
					this.Authentication = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[3]), typeof(string));
				}
				this.Logger.Info("logon : OK");
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "Failed to logon, waiting 10 minutes", Array.Empty<object>());
				Thread.Sleep(600000);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Quit may fail, but the finally block still releases the COM object. FreeMemory nulls the
		/// local copy, which is then assigned back, so _designer always ends null and the next
		/// GetDesigner creates and logs on a new designer.
		/// </summary>
		public void CloseDesigner()
		{
			try
			{
				if (this._designer != null)
				{
					NewLateBinding.LateCall(this._designer, null, "Quit", new object[0], null, null, null, true);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "An error occurred while close the Designer application of SAP BI", Array.Empty<object>());
				ProjectData.ClearProjectError();
			}
			finally
			{
				object obj = RuntimeHelpers.GetObjectValue(this._designer);
				this.FreeMemory(ref obj);
				this._designer = RuntimeHelpers.GetObjectValue(obj);
			}
		}

		/// <summary>
		/// Closes and releases the universe. The caller's reference is null afterwards, because
		/// FreeMemory clears it through ref even when Close failed.
		/// </summary>
		public void CloseUnivers(ref object univers)
		{
			try
			{
				if (univers != null)
				{
					NewLateBinding.LateCall(univers, null, "Close", new object[0], null, null, null, true);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "An error occurred while closing the univers", Array.Empty<object>());
				ProjectData.ClearProjectError();
			}
			finally
			{
				this.FreeMemory(ref univers);
			}
		}

		/// <summary>
		/// Deletes the .unv files directly inside the folder that the designer's
		/// GetInstallDirectory returns; subfolders are left alone. Nothing happens when no designer
		/// is held or the folder is missing. Other errors are logged and rethrown, which aborts
		/// GetSemanticLayer.
		/// </summary>
		private void ClearLocalUniversDirectory()
		{
			this.Logger.Debug("Clear local univers directory");
			try
			{
				if (this._designer != null)
				{
					string text = Conversions.ToString(NewLateBinding.LateGet(this._designer, null, "GetInstallDirectory", new object[]
					{
						3
					}, null, null, null));
					if (Directory.Exists(text))
					{
						string[] files = Directory.GetFiles(text, "*.unv");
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
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "An error occurred while ClearLocalUniversDirector the Designer application of SAP BI", Array.Empty<object>());
				throw;
			}
		}

		/// <summary>
		/// Depth-first search of a folder for the universe whose CUID equals Cuid, first among the
		/// folder's own StoredUniverses and then in each subfolder recursively. A match sets
		/// universName. The innermost folder holding the universe then sets directoryUid and
		/// directoryName, and outer levels keep those values. A universe stored directly in the
		/// folder first passed in leaves both folder values empty. Returns false when nothing
		/// matches or a COM call fails.
		/// </summary>
		private bool GetDirectoryUnivers(string Cuid, object universFolders, ref string directoryName, ref string universName, ref string directoryUid)
		{
			object obj = null;
			object obj2;
			bool result;
			try
			{
				int num = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(universFolders, null, "StoredUniverses", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
				// The COM collections are 1-based, so the loop runs from 1 to Count inclusive, and
				// Count is read once.
				for (int i = 1; i <= num; i++)
				{
					object obj3 = NewLateBinding.LateGet(universFolders, null, "StoredUniverses", new object[0], null, null, null);
					string memberName = "Item";
					object[] array = new object[]
					{
						i
					};
					object[] array2 = array;
					bool[] copyBack = new bool[]
					{
						true
					};
					bool[] array3 = copyBack;
					// The index is passed with copyBack, so the loop variable is reassigned from
					// the array afterwards. With an unchanged index this has no effect.
					object obj4 = NewLateBinding.LateGet(obj3, null, memberName, array, null, null, copyBack);
					if (array3[0])
					{
						i = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(int));
					}
					obj = RuntimeHelpers.GetObjectValue(obj4);
					if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(obj, null, "CUID", new object[0], null, null, null), Cuid, false))
					{
						universName = Conversions.ToString(NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null));
						result = true;
						// Returning from inside the try still runs the finally, so the matched
						// universe object is released.
						return result;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn(ex2, "A problem was encountered while searching for the name of the universe.", Array.Empty<object>());
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			finally
			{
				this.FreeMemory(ref obj);
			}
			obj2 = null;
			try
			{
				int num2 = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(universFolders, null, "Folders", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
				for (int j = 1; j <= num2; j++)
				{
					object obj5 = NewLateBinding.LateGet(universFolders, null, "Folders", new object[0], null, null, null);
					string memberName2 = "Item";
					object[] array4 = new object[]
					{
						j
					};
					object[] array5 = array4;
					bool[] copyBack2 = new bool[]
					{
						true
					};
					bool[] array6 = copyBack2;
					object obj4 = NewLateBinding.LateGet(obj5, null, memberName2, array4, null, null, copyBack2);
					if (array6[0])
					{
						j = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array5[0]), typeof(int));
					}
					obj2 = RuntimeHelpers.GetObjectValue(obj4);
					// Example: root, then folder A, then folder B holding the universe. B's call
					// sets universName and returns true. In A's loop directoryName is still empty,
					// so B's CUID and Path are stored. At root level directoryName is already set
					// and stays as it is.
					if (this.GetDirectoryUnivers(Cuid, RuntimeHelpers.GetObjectValue(obj2), ref directoryName, ref universName, ref directoryUid))
					{
						if (string.IsNullOrEmpty(directoryName))
						{
							directoryUid = Conversions.ToString(NewLateBinding.LateGet(obj2, null, "CUID", new object[0], null, null, null));
							directoryName = Conversions.ToString(NewLateBinding.LateGet(obj2, null, "Path", new object[0], null, null, null));
						}
						result = true;
						return result;
					}
				}
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				this.Logger.Warn(ex4, "A problem was encountered while searching for the name of the universe folder", Array.Empty<object>());
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			finally
			{
				this.FreeMemory(ref obj2);
			}
			result = false;
			return result;
		}

		/// <summary>
		/// Releases one COM wrapper reference and nulls the caller's variable through ref; a null
		/// obj only runs the collections. The two collect-and-wait rounds let finalizers of other
		/// unreachable wrappers run, so their COM objects are released too. Every call runs two
		/// full collections, including the calls inside the per-table and per-object loops.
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
		/// Works in two steps on the designer's Universes collection: Import with the folder CUID
		/// and universe name, then OpenFromEnterprise with the same pair, whose result is returned.
		/// A failure in either step adds a ProcessingConnectivityError warning with the exception
		/// message to semanticLayer and returns null instead of throwing.
		/// </summary>
		private object ImportUnivers(ref string directoryUid, ref string universName, SemanticLayerElement semanticLayer)
		{
			object result;
			object obj = null;
			try
			{
				this.Logger.Info("Import univers : " + universName);
				object universes = NewLateBinding.LateGet(this._designer, null, "Universes", new object[0], null, null, null);
				string methodName = "Import";
				object[] array = new object[]
				{
					directoryUid,
					universName
				};
				object[] array2 = array;
				bool[] copyBack = new bool[]
				{
					true,
					true
				};
				bool[] array3 = copyBack;
				NewLateBinding.LateCall(universes, null, methodName, array, null, null, copyBack, true);
				// Values written back by the call reach the caller's variables through the ref
				// parameters.
				if (array3[0])
				{
					directoryUid = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(string));
				}
				if (array3[1])
				{
					universName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[1]), typeof(string));
				}
				this.Logger.Info("Start analyse univers : " + universName);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				semanticLayer.WarningMessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ProcessingConnectivityError", ex2.Message));
				this.Logger.Warn(ex2, "Impossible to import univers " + universName, Array.Empty<object>());
				result = null;
				ProjectData.ClearProjectError();
				return result;
			}
			try
			{
				this.Logger.Info("Open univers : " + universName);
				object universes2 = NewLateBinding.LateGet(this._designer, null, "universes", new object[0], null, null, null);
				string methodName2 = "OpenFromEnterprise";
				object[] array = new object[]
				{
					directoryUid,
					universName
				};
				object[] array4 = array;
				bool[] copyBack2 = new bool[]
				{
					true,
					true
				};
				bool[] array5 = copyBack2;
				object obj2 = NewLateBinding.LateGet(universes2, null, methodName2, array, null, null, copyBack2);
				if (array5[0])
				{
					directoryUid = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array4[0]), typeof(string));
				}
				if (array5[1])
				{
					universName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array4[1]), typeof(string));
				}
				obj = RuntimeHelpers.GetObjectValue(obj2);
				this.Logger.Info("Univers is open : " + universName);
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				semanticLayer.WarningMessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ProcessingConnectivityError", ex4.Message));
				this.Logger.Warn(ex4, "Impossible to open univers", Array.Empty<object>());
				result = null;
				ProjectData.ClearProjectError();
				return result;
			}
			result = obj;
			return result;
		}

		/// <summary>
		/// The identifier is the universe CUID. It is searched for in the folder tree and also
		/// stored as Uid and InternalIdentifiant. An exception outside the inner connection block
		/// is logged and rethrown as a new Exception carrying only the message. On every path,
		/// including the early return, the finally releases the connection object and closes the
		/// universe and the designer.
		/// </summary>
		public SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
		{
			SemanticLayerElement SemanticLayer = new SemanticLayerElement();
			string directoryName = string.Empty;
			string universName = string.Empty;
			string directoryUid = string.Empty;
			object obj = null;
			object obj2 = null;
			DatabaseElement database = new DatabaseElement();
			try
			{
				Console.WriteLine("getDesign ");
				this.GetDesigner();
				Console.WriteLine("getDesign ok");
				if (this._designer == null)
				{
					this.Logger.Warn("Designer is not open");
					return SemanticLayer;
				}
				else
				{
					this.ClearLocalUniversDirectory();
					// The search result is not checked. When the CUID is not found, the folder and
					// name stay empty, and FillSemanticLayer and the import receive empty strings.
					this.GetDirectoryUnivers(semanticLayerIdentifiant, RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this._designer, null, "UniverseRootFolder", new object[0], null, null, null)), ref directoryName, ref universName, ref directoryUid);
					this.Logger.Debug(string.Concat(new string[]
					{
						"directoryName : ",
						directoryName,
						" - universName : ",
						universName,
						" - directoryUid : ",
						directoryUid
					}));
					Console.WriteLine(string.Concat(new string[]
					{
						"directoryName :  ",
						directoryName,
						" - universName : ",
						universName,
						" - directoryUid : ",
						directoryUid
					}));
					// Runs before the import, so name, path and identifiers are set even when the
					// import fails and no universe content follows.
					this.FillSemanticLayer(semanticLayerIdentifiant, directoryName, universName, SemanticLayer);
					obj = RuntimeHelpers.GetObjectValue(this.ImportUnivers(ref directoryUid, ref universName, SemanticLayer));
					if (obj != null)
					{
						// A universe without a Connection, or a failure while reading it, leaves
						// database null, and AnalyseUnivers then skips the tables.
						if (NewLateBinding.LateGet(obj, null, "Connection", new object[0], null, null, null) != null)
						{
							try
							{
								this.Logger.Info("Get Univers Connection");
								object obj3 = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Connection", new object[0], null, null, null));
								this.Logger.Info("Search Univers Connection :" + obj3.ToString());
								object designer = this._designer;
								string memberName = "Connections";
								object[] array = new object[]
								{
									obj3
								};
								object[] array2 = array;
								bool[] copyBack = new bool[]
								{
									true
								};
								bool[] array3 = copyBack;
								// The designer's Connections collection is indexed by the value of
								// the universe's Connection property, which yields the connection
								// object.
								object obj4 = NewLateBinding.LateGet(designer, null, memberName, array, null, null, copyBack);
								if (array3[0])
								{
									obj3 = RuntimeHelpers.GetObjectValue(array2[0]);
								}
								obj2 = RuntimeHelpers.GetObjectValue(obj4);
								this.Logger.Warn("Convert Univers Connection");
								// Convert swallows its own errors and leaves database partly
								// filled. Only a failure before Convert sets it to null.
								this.Convert(ref obj2, ref database);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								Exception ex2 = ex;
								this.Logger.Warn("Impossible to get connexion information");
								this.Logger.Warn(ex2.Message + " " + ex2.StackTrace);
								database = null;
								ProjectData.ClearProjectError();
							}
						}
						else
						{
							database = null;
						}
						// Throws when neither date format matches. That exception reaches the
						// outer catch and aborts the whole call.
						this.CompleteSemanticLayer(SemanticLayer, RuntimeHelpers.GetObjectValue(obj));
						this.AnalyseUnivers(ref obj, SemanticLayer, ref database);
					}
					else
					{
						this.Logger.Warn("Univers " + universName + " is null");
					}
				}
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				this.Logger.Error(ex4.Message + " " + ex4.StackTrace);
				throw new Exception(ex4.Message);
			}
			finally
			{
				this.FreeMemory(ref obj2);
				this.LogOutDesigner(ref obj);
			}
			this.Logger.Info(SemanticLayer.BuildTextSummary().ToString());
			return SemanticLayer;
		}

		/// <summary>
		/// The universe is closed before the designer quits. Together with the early paths, this is
		/// where GetSemanticLayer gives up the designer after each run.
		/// </summary>
		private void LogOutDesigner(ref object univers)
		{
			this.Logger.Debug("Start logout");
			this.CloseUnivers(ref univers);
			this.CloseDesigner();
			this.Logger.Debug("End logout");
		}

		/// <summary>
		/// Reads engine, user, source and server from the connection, with user and source
		/// upper-cased. Errors are logged with the values read so far and then swallowed, which
		/// leaves database partly filled.
		/// </summary>
		private void Convert(ref object connection, ref DatabaseElement database)
		{
			string text = "";
			string text2 = "";
			string text3 = "";
			string text4 = "";
			try
			{
				text = NewLateBinding.LateGet(connection, null, "DatabaseEngine", new object[0], null, null, null).ToString();
				DBServerElement dbServer = new DBServerElement();
				text2 = NewLateBinding.LateGet(connection, null, "UserName", new object[0], null, null, null).ToString().ToUpper();
				text3 = NewLateBinding.LateGet(connection, null, "DataBaseSource", new object[0], null, null, null).ToString().ToUpper();
				text4 = NewLateBinding.LateGet(connection, null, "Server", new object[0], null, null, null).ToString();
				dbServer.Name = text4;
				database.Name = text3;
				database.User = text2;
				// The first case-insensitive substring match in this chain wins, so an engine such
				// as "MS SQL Server 2012" maps to "SQL Server". An unmatched engine keeps its raw
				// text.
				if (text.ToLower().Contains("oracle"))
				{
					database.Technology = "Oracle";
				}
				else if (text.ToLower().Contains("sql server"))
				{
					database.Technology = "SQL Server";
				}
				else if (text.ToLower().Contains("mysql"))
				{
					database.Technology = "MYSQL";
				}
				else if (text.ToLower().Contains("ms access"))
				{
					database.Technology = "MS_ACCESS";
				}
				else if (text.ToLower().Contains("ms excel"))
				{
					database.Technology = "MS_EXCEL";
				}
				else if (text.ToLower().Contains("db2"))
				{
					database.Technology = "DB2";
				}
				else if (text.ToLower().Contains("sybase iq"))
				{
					database.Technology = "SYBASE_IQ";
				}
				else if (text.ToLower().Contains("teradata"))
				{
					database.Technology = "TERADATA";
				}
				else if (text.Contains("Generic ODBC datasource"))
				{
					// The ODBC test above is case-sensitive, unlike the earlier ones. The system
					// DSN is looked up by the upper-cased DataBaseSource; when found, its
					// technology, database, server and schema replace the connection's values.
					// When it is not found, the raw engine text is kept.
					OdbcSourcesReader odbcSourcesReader = new OdbcSourcesReader();
					OdbcSource systemDataSourceNames = odbcSourcesReader.GetSystemDataSourceNames(text3);
					if (systemDataSourceNames == null)
					{
						this.Logger.Debug("OdbcSource not found for the bddName : " + text3);
						database.Technology = text;
					}
					else
					{
						database.Technology = systemDataSourceNames.Technology.ToUpper();
						database.Name = systemDataSourceNames.DatabaseName;
						dbServer.Name = systemDataSourceNames.ServerName;
						SchemaElement element = new SchemaElement
						{
							Name = systemDataSourceNames.SchemaName
						};
						database.AddElement(element);
					}
				}
				else
				{
					database.Technology = text;
				}
				// A server is attached only when a name was found, so an empty Server leaves
				// DbServer as it was.
				if (!string.IsNullOrEmpty(dbServer.Name))
				{
					database.DbServer = dbServer;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Debug(ex2.Message + " " + ex2.StackTrace);
				this.Logger.Debug("UserName : " + text2);
				this.Logger.Debug("DataBaseSource : " + text3);
				this.Logger.Debug("Server : " + text4);
				this.Logger.Debug("DatabaseEngine : " + text);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Tables are read first because GetSemanticLayerObject receives them. Objects are added
		/// next, and links run last, once every object exists. With a null database, tables stays
		/// null and is passed on as null.
		/// </summary>
		private void AnalyseUnivers(ref object univers, SemanticLayerElement semanticLayerElement, ref DatabaseElement database)
		{
			List<SAPBIUniversTable> tables = null;
			if (database != null)
			{
				this.Logger.Info("Analyse des tables");
				tables = this.AnalyseTable(ref univers, ref database);
			}
			this.Logger.Info("Analyse des objets");
			this.AddSemanticLayerObject(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(univers, null, "Classes", new object[0], null, null, null)), "", ref semanticLayerElement, ref tables, ref database);
			this.Logger.Info("Analyse des liens entre les objets");
			this.LinkBetweenSemanticLayerObject(ref semanticLayerElement);
		}

		/// <summary>
		/// Each table is built by IniWithBoObject without an SQL parser. A failing table is logged
		/// with its 1-based index and skipped, so the list can hold fewer entries than Count. A
		/// failure while reading Count itself propagates to GetSemanticLayer.
		/// </summary>
		private List<SAPBIUniversTable> AnalyseTable(ref object univers, ref DatabaseElement database)
		{
			List<SAPBIUniversTable> list = new List<SAPBIUniversTable>();
			int num = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(univers, null, "Tables", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
			for (int i = 1; i <= num; i++)
			{
				object obj = null;
				try
				{
					object obj2 = NewLateBinding.LateGet(univers, null, "Tables", new object[0], null, null, null);
					string memberName = "Item";
					object[] array = new object[]
					{
						i
					};
					object[] array2 = array;
					bool[] copyBack = new bool[]
					{
						true
					};
					bool[] array3 = copyBack;
					object obj3 = NewLateBinding.LateGet(obj2, null, memberName, array, null, null, copyBack);
					if (array3[0])
					{
						i = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(int));
					}
					obj = RuntimeHelpers.GetObjectValue(obj3);
					SAPBIUniversTable item = new SAPBIUniversTable();
					SqlParserService sqlParserService = null;
					item.IniWithBoObject(ref obj, this.Logger, sqlParserService, ref database);
					list.Add(item);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex2 = ex;
					this.Logger.Warn("Problem during analyse table number: " + i.ToString() + " " + ex2.Message, Array.Empty<object>());
					ProjectData.ClearProjectError();
				}
				finally
				{
					this.FreeMemory(ref obj);
				}
			}
			return list;
		}

		/// <summary>
		/// Walks a Classes collection depth-first. Each class gets a backslash path and one element
		/// per object and per predefined condition, then its sub-classes are walked with that path.
		/// An exception stops only the current level: its remaining classes are skipped, while the
		/// calling level goes on, because each recursive call catches its own errors.
		/// </summary>
		private void AddSemanticLayerObject(object classes, string parent, ref SemanticLayerElement semanticLayer, ref List<SAPBIUniversTable> tables, ref DatabaseElement database)
		{
			object obj = null;
			object obj2 = null;
			object obj3 = null;
			try
			{
				int num = Conversions.ToInteger(NewLateBinding.LateGet(classes, null, "Count", new object[0], null, null, null));
				for (int j = 1; j <= num; j++)
				{
					object obj4 = classes;
					string memberName = "Item";
					object[] array = new object[]
					{
						j
					};
					object[] array2 = array;
					bool[] copyBack = new bool[]
					{
						true
					};
					bool[] array3 = copyBack;
					object obj5 = NewLateBinding.LateGet(obj4, null, memberName, array, null, null, copyBack);
					if (array3[0])
					{
						j = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(int));
					}
					obj = RuntimeHelpers.GetObjectValue(obj5);
					this.Logger.Trace(Operators.AddObject("Analyse des objets (" + NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, "Objects", new object[0], null, null, null), null, "Count", new object[0], null, null, null).ToString() + ") pour la classe ", NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null)));
					string text;
					// Top-level class "Customer" gets the path "Customer"; its sub-class "Address"
					// gets "Customer\Address", which becomes the parent path for deeper classes.
					if (Operators.CompareString(parent, "", false) == 0)
					{
						text = Conversions.ToString(NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null));
					}
					else
					{
						text = Conversions.ToString(Operators.AddObject(parent + "\\", NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null)));
					}
					int num2 = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, "Objects", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
					for (int k = 1; k <= num2; k++)
					{
						object obj6 = obj;
						string memberName2 = "Objects";
						object[] array4 = new object[]
						{
							k
						};
						array2 = array4;
						bool[] copyBack2 = new bool[]
						{
							true
						};
						array3 = copyBack2;
						obj5 = NewLateBinding.LateGet(obj6, null, memberName2, array4, null, null, copyBack2);
						if (array3[0])
						{
							k = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(int));
						}
						obj2 = RuntimeHelpers.GetObjectValue(obj5);
						this.Logger.Trace(Operators.AddObject(Operators.AddObject(Operators.AddObject("Analyse de l'objet ", NewLateBinding.LateGet(obj2, null, "Name", new object[0], null, null, null)), " pour la classe "), NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null)));
						semanticLayer.AddElement(this._semanticLayerObjectTools.GetSemanticLayerObject(RuntimeHelpers.GetObjectValue(obj), RuntimeHelpers.GetObjectValue(obj2), text, ref tables, ref database, semanticLayer.InternalIdentifiant));
						// Each object is released right after its element is built. The class
						// itself is released only after its sub-classes have been walked, because
						// the recursion reads them from it.
						this.FreeMemory(ref obj2);
					}
					int num3 = Conversions.ToInteger(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, "PredefinedConditions", new object[0], null, null, null), null, "Count", new object[0], null, null, null));
					for (int l = 1; l <= num3; l++)
					{
						object obj7 = obj;
						string memberName3 = "PredefinedConditions";
						object[] array5 = new object[]
						{
							l
						};
						array2 = array5;
						bool[] copyBack3 = new bool[]
						{
							true
						};
						array3 = copyBack3;
						obj5 = NewLateBinding.LateGet(obj7, null, memberName3, array5, null, null, copyBack3);
						if (array3[0])
						{
							l = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(int));
						}
						obj3 = RuntimeHelpers.GetObjectValue(obj5);
						this.Logger.Trace(Operators.AddObject(Operators.AddObject(Operators.AddObject("Analyse de la condition ", NewLateBinding.LateGet(obj3, null, "Name", new object[0], null, null, null)), " pour la classe "), NewLateBinding.LateGet(obj, null, "Name", new object[0], null, null, null)));
						semanticLayer.AddElement(this._semanticLayerObjectTools.GetSemanticLayerObjectFromCondition(RuntimeHelpers.GetObjectValue(obj), RuntimeHelpers.GetObjectValue(obj3), text, semanticLayer.InternalIdentifiant));
						this.FreeMemory(ref obj3);
					}
					if (Operators.ConditionalCompareObjectGreater(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, "Classes", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 0, false))
					{
						this.AddSemanticLayerObject(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Classes", new object[0], null, null, null)), text, ref semanticLayer, ref tables, ref database);
					}
					this.FreeMemory(ref obj);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				this.Logger.Warn("Problem while adding of semantic layer object : " + ex2.Message, Array.Empty<object>());
				Console.WriteLine("AddSemanticLayerObject exception : " + ex2.Message);
				ProjectData.ClearProjectError();
			}
			finally
			{
				// Releases whatever an exception left held. After a normal run all three variables
				// are already null.
				this.FreeMemory(ref obj2);
				this.FreeMemory(ref obj3);
				this.FreeMemory(ref obj);
			}
		}

		/// <summary>
		/// Each object is linked against the whole semantic layer, so this must run after all
		/// objects are added. Adding to or removing from SemanticLayerObjects during the loop would
		/// make the enumerator throw InvalidOperationException.
		/// </summary>
		private void LinkBetweenSemanticLayerObject(ref SemanticLayerElement semanticLayer)
		{
			using (List<SemanticLayerObjectElement>.Enumerator enumerator = semanticLayer.SemanticLayerObjects.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SemanticLayerObjectElement semanticLayerObject = enumerator.Current;
					this._semanticLayerObjectTools.LinkBetweenSemanticLayerObject(ref semanticLayerObject, ref semanticLayer);
				}
			}
		}

		/// <summary>
		/// The CUID serves as both Uid and InternalIdentifiant, and the type is always "UNV".
		/// </summary>
		private void FillSemanticLayer(string semanticLayerIdentifiant, string directoryName, string universName, SemanticLayerElement semanticLayer)
		{
			this.Logger.Debug(string.Format("FillSemanticLayer {0} {1} {2}", directoryName, universName, semanticLayerIdentifiant));
			semanticLayer.Name = universName;
			semanticLayer.Uid = semanticLayerIdentifiant;
			semanticLayer.Path = directoryName;
			semanticLayer.SemanticLayerType = "UNV";
			semanticLayer.ServerName = this.ServerName;
			semanticLayer.InternalIdentifiant = semanticLayerIdentifiant;
		}

		/// <summary>
		/// Dates are parsed month-first, then day-first if that fails, both with InvariantCulture
		/// and no time part allowed. When both numbers are 12 or less, the month-first reading
		/// wins. When the first number exceeds 12, only the day-first reading succeeds. If both
		/// fail, the exception leaves this method.
		/// </summary>
		private void CompleteSemanticLayer(SemanticLayerElement semanticLayer, object univers)
		{
			semanticLayer.ProviderComment = Conversions.ToString(NewLateBinding.LateGet(univers, null, "Description", new object[0], null, null, null));
			try
			{
				semanticLayer.UpdatedAt = new DateTime?(DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "ModificationDate", new object[0], null, null, null)), "M/d/yyyy", CultureInfo.InvariantCulture));
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				semanticLayer.UpdatedAt = new DateTime?(DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "ModificationDate", new object[0], null, null, null)), "d/M/yyyy", CultureInfo.InvariantCulture));
				ProjectData.ClearProjectError();
			}
			try
			{
				semanticLayer.CreatedAt = new DateTime?(DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "CreationDate", new object[0], null, null, null)), "M/d/yyyy", CultureInfo.InvariantCulture));
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				semanticLayer.CreatedAt = new DateTime?(DateTime.ParseExact(Conversions.ToString(NewLateBinding.LateGet(univers, null, "CreationDate", new object[0], null, null, null)), "d/M/yyyy", CultureInfo.InvariantCulture));
				ProjectData.ClearProjectError();
			}
			semanticLayer.Author = Conversions.ToString(NewLateBinding.LateGet(univers, null, "Author", new object[0], null, null, null));
		}
	}
}
