/*
 * Unpacks an archive and loads the XML inside it into Document, which subclasses then analyse.
 * LoadXml must run before a subclass reads Document. On any failure it logs the error and leaves
 * Document as it was.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using NLog;
// ReSharper disable TooManyChainedReferences

namespace CalreVik.Connectivity.SAPBIIdt.Analyse
{
    public abstract class AnalyzeUnx
    {
        protected readonly ILogger Logger;
        public XmlDocument Document;

        protected FileInfo _FileInfo = null;

        public AnalyzeUnx(FileInfo info, ILogger logger = null)
        {
            Logger = logger ?? LogManager.GetCurrentClassLogger();
            _FileInfo = info;

            Document = new XmlDocument();
        }


        public void LoadXml()
        {
           
            // For "My Uni.dfx" in C:\x, the folder is C:\x\My Uni_dfx. It is created, then deleted
            // with its contents and re-extracted, because ExtractToDirectory throws if a file it
            // would write already exists.
            Directory.CreateDirectory(_FileInfo.DirectoryName + "\\" + _FileInfo.Name.Replace(".", "_"));
            try
            {
                var newFolderPath = _FileInfo.DirectoryName + "\\" + _FileInfo.Name.Replace(".", "_");
                if (Directory.Exists(newFolderPath))
                {
                    Directory.Delete(newFolderPath, true);
                }
                ZipFile.ExtractToDirectory(_FileInfo.FullName, newFolderPath);
            }
            catch (Exception e)
            {
                Logger.Error("Error during extraction of "+ _FileInfo.Name);
                Logger.Error(e.Message + " " + e.StackTrace);
            }

            try { 
                // The XML entry is expected to share the archive's name, with spaces written as
                // %20, for example My%20Uni.dfx.
                var path = _FileInfo.DirectoryName + "\\" + _FileInfo.Name.Replace(".", "_") + "\\" + _FileInfo.Name.Replace(" ", "%20");

                var xmlString = "";
                foreach (var line in File.ReadLines(path))
                {
                    var newline = line;
                    // XmlDocument accepts only a 1.0 declaration, so a 1.1 version attribute is
                    // rewritten. Lines are joined without line breaks.
                    if (newline.Contains("version=\"1.1\""))
                    {
                        newline = newline.Replace("version=\"1.1\"", "version=\"1.0\"");
                    }
                    xmlString += newline;
                }



                Document.LoadXml(xmlString);

            }
            catch (Exception e)
            {
                Logger.Error("Error during XML changed of "+ _FileInfo.Name);
                Logger.Error(e.Message + " " + e.StackTrace);
            }

        }
    }
}
