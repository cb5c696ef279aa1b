/*
 * Turns a file-system path into ProjectElement entries, one per package file. Each entry takes the
 * file's path as both its Name and its Uid.
 */
using System.Collections.Generic;
using System.IO;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.SSIS
{
    public class connexSSIS
    {
        public string _name;
        public string _type;
        public string _ID;
        public string _initialCatalog;
        public string _connexionString;
    }

    public class SSISPathProvider
    {
        private readonly ILogger _logger;
        private readonly string _pathDirectory;

        /// <summary>
        /// The logger is optional and may stay null.
        /// </summary>
        public SSISPathProvider(string pathDirectory, ILogger logger = null)
        {
            _pathDirectory = pathDirectory;
            _logger = logger;
        }
        /// <summary>
        /// Runs lazily through yield, so nothing touches the disk until enumeration starts. A path
        /// ending in ".dtsx" yields one entry; any other path is searched recursively. The
        /// case-sensitive check sends "A.DTSX" down the directory branch.
        /// </summary>
        public IEnumerable<ProjectElement> GetProjects()
        {
            if (_pathDirectory.EndsWith(".dtsx"))
            {
                yield return GetProject(_pathDirectory);
            }
            else
            {
                var files = Directory.GetFiles(_pathDirectory, "*" + ".dtsx", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    yield return GetProject(file);
                }
            }
        }

        /// <summary>
        /// Reads nothing from disk, so equal paths give equal Uids.
        /// </summary>
        public ProjectElement GetProject(string fullPathFile)
        {
            var p = new ProjectElement();
            p.Name = fullPathFile;
            p.Uid = fullPathFile;
            return p;
        }
    }
}
