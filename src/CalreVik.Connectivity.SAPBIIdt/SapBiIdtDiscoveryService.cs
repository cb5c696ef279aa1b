/*
 * Discovery service that reaches the SAP BI repository through an InfostoreProvider and builds a
 * semantic layer element from a universe's blx and dfx files. GetSemanticLayer stores the
 * requested id and opens a separate provider connection with the copied settings. It then fetches
 * the universe's info and database and loads the files found in a folder named after the universe
 * under the work path. It runs the dfx analysis and then the blx analysis, and finally deletes glf
 * and trc files from the work path. The dfx step must come first because the blx analysis resolves
 * column references through it. Connection tests and repository listing use the injected provider;
 * most other repository queries throw NotImplementedException.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.IO;
using CalreVik.Connectivity.SAPBIIdt.Analyse;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework;
using CalreVik.BLL.Services.Connectivity.SqlParser;

#endregion

namespace CalreVik.Connectivity.SAPBIIdt
{
    public class SapBiIdtDiscoveryService : ReportingDiscoveryServiceBase
    {
        /// <summary>
        /// Injected provider used by OpenConnection, CloseConnection, TestConnection and
        /// GetRepositories; the constructor copies its settings into the public properties.
        /// </summary>
        private readonly SAPBI.InfostoreProvider _infostoreProvider;
        /// <summary>
        /// Base folder that is concatenated directly with the universe name, so it must end with a
        /// path separator for the result to name a subfolder.
        /// </summary>
        private string _workPath;

        public SapBiIdtDiscoveryService(SAPBI.InfostoreProvider infostoreProvider, NLog.ILogger logger, ISqlParserService sqlParserService) : base(logger, sqlParserService)
        {
            _infostoreProvider = infostoreProvider;
            Login = infostoreProvider.Login;
            Password = infostoreProvider.Password;
            ServerName = infostoreProvider.ServerName;
            PortCms = infostoreProvider.PortCms;
            PortRestFull = infostoreProvider.PortRestFull;
            Authentication = infostoreProvider.Authentication;
        }

        #region Parameters

        public string Login { get; set; }

        public string Password { get; set; }

        public string ServerName { get; set; }

        public string PortCms { get; set; }

        public string PortRestFull { get; set; }

        public string Authentication { get; set; }

        /// <summary>
        /// Set by GetSemanticLayer and read by AnalyzeDfxAndBlx to pick the universe.
        /// </summary>
        public string SemanticLayerIdentifiant { get; set; }

        #endregion

        public override void OpenConnection()
        {
            try
            {
                Logger.Info("Try to open connection to SAP BI server");

                _infostoreProvider.Connect();

                Logger.Info("The connection is open to SAP BI server");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // Wraps the failure in an exception with a generic message and keeps the original
                // as its InnerException.
                throw new Exception("An error has occured during the SAP BI connection opening", ex);
            }
        }

        public override void CloseConnection()
        {
            try
            {
                _infostoreProvider.Disconnect();
            }
            catch (Exception ex)
            {
                // Closing errors are only logged as warnings, so CloseConnection does not throw
                // when Disconnect fails.
                Logger.Warn(ex, "An error has occured during the SAP BI connection closing");
            }
        }

        /// <summary>
        /// A failure in OpenConnection becomes a LoggingConnectivityError message instead of an
        /// exception; IsConnectionOk stays false unless the provider reports a live connection.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var result = new ConnectionResult();

            try
            {
                OpenConnection();

                if (_infostoreProvider.IsConnected())
                {
                    result.IsConnectionOk = true;
                }
            }
            catch (Exception ex)
            {
                result.ReturnMessages.Add(new GlobalConnectivityMessage
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return result;
        }

        /// <summary>
        /// ClearDirectory runs only when the analysis returns normally; an exception from
        /// AnalyzeDfxAndBlx skips the cleanup and reaches the caller.
        /// </summary>
        public override SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant)
        {
            SemanticLayerIdentifiant = semanticLayerIdentifiant;
            var semanticLayer = AnalyzeDfxAndBlx();

            ClearDirectory();

            return semanticLayer;
        }

        private SemanticLayerElement AnalyzeDfxAndBlx()
        {
            AnalyzeBlx anlzBlx = null;
            AnalyzeDfx anlzDfx = null;

            // A new provider built from the stored settings is used here instead of the injected
            // one; PortRestFull is not copied into it.
            var ccms = new SAPBI.InfostoreProvider(Logger)
            {
                ServerName = ServerName,
                Login = Login,
                Password = Password,
                Authentication = Authentication,
                PortCms = PortCms
            };
            ccms.Connect();
            try
            {

            ccms.SaveAllConnectionId();
            var semanticLayerElement = ccms.GetInfoUnivers(SemanticLayerIdentifiant);
            var databaseElement = ccms.GetDataBaseOfUidUnivers(SemanticLayerIdentifiant);

            try
            {
                // Example: work path C:\work\ and universe name Sales give C:\work\Sales.
                var di = new DirectoryInfo(_workPath + semanticLayerElement.Name);

                //Blx 
                foreach (var info in di.GetFiles("*.blx", SearchOption.TopDirectoryOnly))
                {
                    // When several blx files exist, each one is loaded but only the last one
                    // returned is kept for analysis; the same holds for the dfx files below.
                    anlzBlx = new AnalyzeBlx(info);
                    anlzBlx.LoadXml();
                }

                //Dfx
                foreach (var info in di.GetFiles("*.dfx", SearchOption.TopDirectoryOnly))
                {
                    anlzDfx = new AnalyzeDfx(info);
                    anlzDfx.LoadXml();
                }
            }
            catch (Exception e)
            {
                // A missing universe folder makes GetFiles throw DirectoryNotFoundException, which
                // ends up here; the searched path is logged before the exception is rethrown.
                Logger.Debug(e, $"Error during load blx or dfx file for univers {SemanticLayerIdentifiant}, directory name : {_workPath}{semanticLayerElement.Name}");
                throw e;
            }

            // Dfx runs first so its column map is ready for the blx step. With no dfx file,
            // anlzDfx is null, and every column reference in the blx formulas is logged as an
            // error while the raw expression is kept. With no blx file, the element holds only the
            // dfx results.
            anlzDfx?.Analyse(semanticLayerElement, databaseElement);
            anlzBlx?.Analyze(anlzDfx, semanticLayerElement);

            return semanticLayerElement;
            }
            finally
            {
                // Disconnect only logs its own errors.
                ccms.Disconnect();
            }
        }

        /// <summary>
        /// Deletes only the top-level glf and trc files in the work path; the per-universe
        /// subfolder and its blx and dfx files are left in place.
        /// </summary>
        private void ClearDirectory()
        {
            string directoryPath = _workPath;
            foreach (string file in Directory.GetFiles(directoryPath, "*.glf", SearchOption.TopDirectoryOnly))
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }

            foreach (string file in Directory.GetFiles(directoryPath, "*.trc", SearchOption.TopDirectoryOnly))
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Copies every file from sourceDir to destinationDir, replacing files that already exist
        /// there, and with recursive set descends into each subdirectory; a missing source throws
        /// DirectoryNotFoundException.
        /// </summary>
        private void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
        {
            var dir = new DirectoryInfo(sourceDir);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);
            }
            // Subdirectories are listed before destinationDir is created, so a destination placed
            // inside the source is not copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();
            Directory.CreateDirectory(destinationDir);
            foreach (FileInfo file in dir.GetFiles())
            {
                string targetFilePath = Path.Combine(destinationDir, file.Name);
                // The existing target is deleted first because FileInfo.CopyTo without the
                // overwrite flag throws when the file already exists.
                if (File.Exists(targetFilePath))
                {
                    File.Delete(targetFilePath);
                }

                file.CopyTo(targetFilePath);
            }
            if (recursive)
            {
                foreach (var subDir in dirs)
                {
                    string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        }

        /// <summary>
        /// Delegates the repository list to the injected provider.
        /// </summary>
        public override IEnumerable<RepositoryElement> GetRepositories()
        {
            return _infostoreProvider.GetRepositorySemanticLayer();
        }

        /// <summary>
        /// This and the remaining lookups are not supported by this service and always throw
        /// NotImplementedException.
        /// </summary>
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
}
