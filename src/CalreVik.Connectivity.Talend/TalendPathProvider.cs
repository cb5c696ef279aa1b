/*
 * Finds Talend projects under a root directory. A folder counts as a project when it contains a
 * talend.project file, and each Project element in that XML becomes a ProjectElement tied to the
 * folder. GetProject checks the root and then every subdirectory at any depth, lazily, so nested
 * projects are returned too and the disk is read only while the caller enumerates.
 */
using NLog;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
namespace CalreVik.Connectivity.Talend;
public class TalendPathProvider(string pathDirectory, ILogger logger = null)
{
    private readonly ILogger _logger = logger;
    /// <summary>
    /// TestConnection reads this value to check that the root exists.
    /// </summary>
    public readonly string PathDirectory = pathDirectory;

    public IEnumerable<ProjectElement> GetProject()
    {
        foreach (var projectElement in ProjectElements(PathDirectory))
        {
            yield return projectElement;
        }

        // Exceptions from directory enumeration surface to whoever enumerates GetProject, not at
        // call time.
        foreach (var directory in Directory.EnumerateDirectories(PathDirectory, "*", SearchOption.AllDirectories))
        {
            foreach (var projectElement in ProjectElements(directory))
            {
                yield return projectElement;
            }
        }
    }

    private IEnumerable<ProjectElement> ProjectElements(string directory)
    {
        // Directories from EnumerateDirectories already start with PathDirectory, as does the root
        // itself, so the directory is used as given.
        var testFile = Path.Combine(directory, "talend.project");
        {
            // A folder without talend.project yields no projects.
            if (File.Exists(testFile))
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(testFile);
                var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                namespaceManager.AddNamespace("TalendProperties", "http://www.talend.org/properties");
                namespaceManager.AddNamespace("xmi", "http://www.omg.org/XMI");
                foreach (XmlNode xmiElements in xmlDocument.SelectNodes(".//xmi:XMI//TalendProperties:Project", namespaceManager))
                {
                    // Folder is the full directory path; InternalIdentifiant appends the label,
                    // for example "/ws/Demo" and label "DEMO" give "/ws/Demo.DEMO".
                    yield return new ProjectElement
                    {
                        Uid = xmiElements.Attributes["xmi:id"].Value,
                        Name = xmiElements.Attributes["label"].Value,
                        VersionNumber = xmiElements.Attributes["productVersion"].Value,
                        Folder = directory,
                        InternalIdentifiant = directory + "." + xmiElements.Attributes["label"].Value
                    };
                }
            }
        }
    }
}
