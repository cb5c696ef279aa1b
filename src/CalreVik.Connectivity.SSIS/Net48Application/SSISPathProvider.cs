using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;

namespace CalreVik.Connectivity.SSIS.Net48Application
{
    public class SSISPathProvider
    {
        private readonly NLog.ILogger _logger;
        private readonly string _pathDirectory;
        private readonly string _pathContextDirectory;

        /// <summary>
        /// No argument is checked here; a null pathDirectory fails later, when GetProjects is
        /// enumerated.
        /// </summary>
        public SSISPathProvider(string pathDirectory,  string patchContextDirectory,  NLog.ILogger logger = null)
        {
            this._pathDirectory = pathDirectory;
            this._pathContextDirectory = patchContextDirectory;    
            this._logger = logger;
        }

        /// <summary>
        /// Return the list of the .dtsx packages found at the given path (single file or directory tree)
        /// </summary>
        /// <returns> the list of the ProjectElement </returns>
        public IEnumerable<ProjectElement> GetProjects()
        {
            string extension = System.IO.Path.GetExtension(this._pathDirectory);
            // Only a path ending in .dtsx counts as a single package; any other path, even a file,
            // is searched as a folder, so GetFiles throws if it is not an existing directory.
            if (extension.Equals(".dtsx", StringComparison.OrdinalIgnoreCase))
            {
                yield return this.GetProject(this._pathDirectory);
            }
            else
            {
                // The whole tree is listed at once, before the first entry is yielded; since the
                // method is an iterator, nothing runs and no error surfaces until the caller
                // enumerates.
                string[] filenames = Directory.GetFiles(this._pathDirectory, "*.dtsx", SearchOption.AllDirectories);
                foreach (string fullPathFile in filenames)
                {
                    yield return this.GetProject(fullPathFile);
                }
            }
        }
        
        /// <summary>
        /// Return an object ProjectElement identified by the package file path
        /// </summary>
        /// <returns>the object ProjectElement </returns>
        public ProjectElement GetProject(string fullPathFile)
        {
           
            // The full file path serves as name, uid and internal identifier alike, so two entries
            // are equal only when their paths match exactly as given.
            ProjectElement pe = new ProjectElement();
            pe.Name = fullPathFile;
            pe.Uid = fullPathFile;
            pe.InternalIdentifiant = fullPathFile;
            return pe;
        }

        public string GetPathDirectory()
        {
            return this._pathDirectory;
        }
        public string GetPathContextDirectory()
        {
            return this._pathContextDirectory;
        }

    }
}
